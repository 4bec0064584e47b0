/*
 * Starts the external recovery tool, or asks the service to show it if an instance is already
 * running. A named global mutex serves as the running check. Otherwise the arguments are built as
 * "--lang <name> --dev <device>", plus " --scan <id>" when a scan id is given.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ZALNETRO.Console;
using ZALNETRO.Enums;
using ZALNETRO.WcfClient.Contracts;
using ZALNETRO.WcfClient.RecoveryDataServiceReference;
using File = System.IO.File;

namespace ZALNETRO.Console.Utils
{
    public static class RecoveryToolService
    {
        public static async Task LaunchRecoveryToolAsync(DeviceType device, ICommonService service, Guid? scanId = null)
        {
            if (CheckToolIsRunning())
            {
                await service.RequestRecoveryToolChangeVisibility(true);
                return;
            }

            var args = $"--lang {((App)Application.Current).Language.Name} --dev {device}";
            if (scanId.HasValue)
            {
                args += $" --scan {scanId}";
            }

            // Both paths are relative, so they resolve against the current working directory. The
            // flat RecoveryTool.exe wins when it exists; otherwise the copy in the RecoveryTool
            // subfolder is used.
            Process.Start(new ProcessStartInfo(File.Exists("RecoveryTool.exe") ? "RecoveryTool.exe" : @"RecoveryTool\ZALNETRO.DeviceRecovery.exe", args));
        }

        public static bool CheckToolIsRunning()
        {
            var mutex = new Mutex(false, @"Global\38CB2F70-B546-4B8F-BD4D-F050DD33CE1E");
            // A zero timeout returns at once, and false means another holder owns the mutex. If
            // the probe does acquire it, it releases it right away so the check itself never keeps
            // the mutex.
            if (!mutex.WaitOne(0, false))
            {
                return true;
            }

            mutex.ReleaseMutex();
            return false;
        }
    }
}
