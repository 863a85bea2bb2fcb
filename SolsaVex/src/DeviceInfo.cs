/*
 * Holds the device details that GetDeviceInfo reads from the device's JSON reply. DeviceType is
 * the only derived member: it picks a name from the Sdk number instead of reporting the raw Device
 * string.
 */
namespace SolsaVex
{
    // @formatter:off
    public class DeviceInfo
    {
        public string Board { get; set; }
        public string Brand { get; set; }
        public string Device { get; set; }
        public string Display { get; set; }
        public string Fingerprint { get; set; }
        public string Hardware { get; set; }
        public string Host { get; set; }
        public string Id { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string Product { get; set; }
        public string Serial { get; set; }
        public string CpuAbi { get; set; }
        public string CpuAbi2 { get; set; }
        public string OsVersion { get; set; }
        public int Sdk { get; set; }
        public string AndroidId { get; set; }

        public string DeviceType
        {
            get
            {
                // Only Sdk 16 and 23 map to fixed names. Any other value, such as 25, falls back
                // to Device, which stays null if the reply lacked it.
                switch (Sdk)
                {
                    case 16: return "Elionic100";
                    case 23: return "Elionic200";
                    default: return Device;
                }
            }
        }
    }
    // @formatter:on
}
