/*
 * Plain data holder for one Android device's name, OS version, model and serial number.
 */
namespace ZALNETRO.Infrastructure.Data
{

    public class AndroidDevice 
    {
        public string Name { get; set; }
        public string AndroidVersion { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }

    }
}
