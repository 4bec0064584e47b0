/*
 * Service identifier strings of the kind lockdownd_start_service takes. Afc, HouseArrest and
 * Backup2 name the services bound by the AFC, house arrest and backup interop.
 */
namespace ZALNETRO.LibImobileDevice.Lockdown;

public static class ServiceNames
{
    public const string Afc = "com.apple.afc";
    public const string Backup2 = "com.apple.mobilebackup2";
    public const string HouseArrest = "com.apple.mobile.house_arrest";
    public const string NotificationProxy = "com.apple.mobile.notification_proxy";
    public const string InstallationProxy = "com.apple.mobile.installation_proxy";
    public const string DeviceDiagnostic = "com.apple.mobile.diagnostics_relay";
}
