using System;
using System.IO;

namespace BeltaDor
{
    /// <summary>
    /// The point of sale keeps its files (slip logos, e-journal) under c:\telrerio. That folder is
    /// the setting "TelrerioFolder" (variable ERP_TELRERIO_FOLDER, default &lt;temp&gt;/telrerio);
    /// a path under it maps there, with \ as the folder separator.
    /// </summary>
    internal static class _posPath
    {
        const string _windowsFolder = @"c:\telrerio";

        public static string _local(string path)
        {
            if (path == null || path.StartsWith(_windowsFolder, StringComparison.OrdinalIgnoreCase) == false)
            {
                return path;
            }
            string folder = MyLib._myFrameWork._setting("TelrerioFolder", "ERP_TELRERIO_FOLDER", Path.Combine(Path.GetTempPath(), "telrerio"));
            string rest = path.Substring(_windowsFolder.Length).Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
            return (rest.Length == 0) ? folder : Path.Combine(folder, rest);
        }
    }
}
