// Stand-in for the Windows print spooler (winspool.drv: OpenPrinter, StartDocPrinter,
// WritePrinter, EndDocPrinter, ClosePrinter) through which MyLib._printRaw sends raw printer
// bytes (ESC/POS) to a printer by name. No spooler or printer exists here, so each document's
// bytes are appended to the printer's file under the printer output folder: the same setting
// ("PrinterOutputFolder", default <temp>/erp_printer) and file naming as the label printers of
// PriraLor.Printers.cs, so every printer of the program lands in one place.
using System.IO;

namespace MyLib
{
    public static class _rawPrinterSpool
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// Writes one document (the bytes as they are) to the printer; false when the printer's
        /// file cannot be written.
        /// </summary>
        public static bool _sendBytes(string printerName, byte[] bytes)
        {
            try
            {
                lock (_lock)
                {
                    using (FileStream file = new FileStream(PriraLor._printerOutput._fileName(printerName), FileMode.Append, FileAccess.Write))
                    {
                        file.Write(bytes, 0, bytes.Length);
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>The file that stands for the printer (for a reader of what was printed).</summary>
        public static string _fileName(string printerName)
        {
            return PriraLor._printerOutput._fileName(printerName);
        }
    }
}
