using System;
using System.IO;
using System.Management;

namespace MyLib
{
    /// <summary>Identity of the machine's disks, used to bind a branch sync to its computer.</summary>
    public class _getInfoStatus
    {
        /// <summary>
        /// The volume serial of a drive ("C") on Windows; elsewhere, where drives have no serial,
        /// the first 8 characters of the machine id (/etc/machine-id). "" when none can be read.
        /// </summary>
        public string GetVolumeSerial(string driveLetter)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    using (ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + driveLetter.TrimEnd(':', '\\') + ":\""))
                    {
                        disk.Get();
                        object serial = disk["VolumeSerialNumber"];
                        return (serial == null) ? "" : serial.ToString();
                    }
                }
                if (File.Exists("/etc/machine-id"))
                {
                    string id = File.ReadAllText("/etc/machine-id").Trim();
                    return (id.Length > 8) ? id.Substring(0, 8).ToUpper() : id.ToUpper();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
    }
}
