// Stand-in for the label printer libraries that 007_PriraLor calls: TSC's TSCLIB.dll (P/Invoke,
// TSPL commands to a TSC label printer) and the winspool raw-print helper (RawPrinterHelper,
// ZPL bytes to a printer). Neither printer nor driver exists here, so each writes what it is
// given to a file per printer under the printer output folder: the appSettings key
// "PrinterOutputFolder", default <temp>/erp_printer. A printer named like a path
// (c:\labels\out.prn, \\server\tsc) lands at that path under the folder (c/labels/out.prn,
// server/tsc.prn).
using System;
using System.Configuration;
using System.IO;
using System.Text;

namespace PriraLor
{
    internal static class _printerOutput
    {
        public static string _folder()
        {
            string folder = ConfigurationManager.AppSettings["PrinterOutputFolder"];
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Path.GetTempPath(), "erp_printer");
            }
            return folder;
        }

        /// <summary>The file that stands for a printer: its name, split on \ / and :, under the folder.</summary>
        public static string _fileName(string printerName)
        {
            string[] parts = (printerName ?? "").Split(new char[] { '\\', '/', ':' }, StringSplitOptions.RemoveEmptyEntries);
            StringBuilder path = new StringBuilder(_folder());
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i].Trim();
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    part = part.Replace(c, '_');
                }
                if (part.Length == 0 || part == "." || part == "..")
                {
                    part = "_";
                }
                path.Append(Path.DirectorySeparatorChar).Append(part);
            }
            if (parts.Length == 0)
            {
                path.Append(Path.DirectorySeparatorChar).Append("default");
            }
            string fileName = path.ToString();
            if (Path.GetExtension(fileName).Length == 0)
            {
                fileName += ".prn";
            }
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            return fileName;
        }
    }

    /// <summary>TSCLIB.dll: each call writes its TSPL command line to the open printer's file.</summary>
    public static class TSCLIB_DLL
    {
        private static readonly object _lock = new object();
        private static StreamWriter _port;

        private static int _write(string command)
        {
            lock (_lock)
            {
                if (_port == null)
                {
                    return 0;
                }
                _port.Write(command + "\r\n");
                return 1;
            }
        }

        public static int openport(string printername)
        {
            lock (_lock)
            {
                if (_port != null)
                {
                    _port.Dispose();
                }
                _port = new StreamWriter(_printerOutput._fileName(printername), true, new UTF8Encoding(false));
                return 1;
            }
        }

        public static int closeport()
        {
            lock (_lock)
            {
                if (_port == null)
                {
                    return 0;
                }
                _port.Dispose();
                _port = null;
                return 1;
            }
        }

        /// <summary>width/height in mm, speed, density, sensor 0 = gap / 1 = black mark, gap or mark height and offset in mm.</summary>
        public static int setup(string width, string height, string speed, string density, string sensor, string vertical, string offset)
        {
            _write("SIZE " + width + " mm, " + height + " mm");
            _write("SPEED " + speed);
            _write("DENSITY " + density);
            return _write((sensor == "1" ? "BLINE " : "GAP ") + vertical + " mm, " + offset + " mm");
        }

        public static int sendcommand(string printercommand)
        {
            return _write(printercommand);
        }

        public static int clearbuffer()
        {
            return _write("CLS");
        }

        /// <summary>A Windows font text: written as a TSPL TEXT line with the font face and the height as its size (style and underline are not kept).</summary>
        public static int windowsfont(int x, int y, int fontheight, int rotation, int fontstyle, int fontunderline, string szFaceName, string content)
        {
            return _write("TEXT " + x + "," + y + ",\"" + szFaceName + "\"," + rotation + "," + fontheight + "," + fontheight + ",\"" + (content ?? "").Replace("\"", "\\[\"]") + "\"");
        }

        public static int barcode(string x, string y, string type, string height, string readable, string rotation, string narrow, string wide, string code)
        {
            return _write("BARCODE " + x + "," + y + ",\"" + type + "\"," + height + "," + readable + "," + rotation + "," + narrow + "," + wide + ",\"" + code + "\"");
        }

        public static int printlabel(string set, string copy)
        {
            return _write("PRINT " + set + "," + copy);
        }
    }

    /// <summary>winspool raw printing: the bytes go to the printer's file as they are.</summary>
    public static class RawPrinterHelper
    {
        public static bool sendPrint(string printerName, string raw)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(raw ?? "");
            using (FileStream file = new FileStream(_printerOutput._fileName(printerName), FileMode.Append, FileAccess.Write))
            {
                file.Write(bytes, 0, bytes.Length);
            }
            return true;
        }
    }
}
