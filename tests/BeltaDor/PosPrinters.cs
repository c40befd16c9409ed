using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Tests.Pos
{
    /// <summary>
    /// Reading back what the point of sale sent to its printers: a CUPS queue printing to a file
    /// (the PrintDocument path; its PostScript read as text with ghostscript), the raw printer
    /// files (ESC/POS raster images, searched for rendered texts) and a listener on
    /// 127.0.0.1:9100 (the network printer).
    /// </summary>
    internal static class PosPrinters
    {
        /// <summary>A test database name of this test process (runs of the suite side by side do not share it).</summary>
        public static string Database(string name)
        {
            return name + "_" + Process.GetCurrentProcess().Id;
        }

        /// <summary>A CUPS queue (generic PostScript, 300 dpi, or the given model, e.g. raw) whose jobs land in the printer's file; gives the file.</summary>
        public static string AddQueue(string name, string model = null)
        {
            string file = global::MyLib._rawPrinterSpool._fileName(name);
            File.Delete(file);
            _run("lpadmin", "-p " + name + " -E -v file://" + file + " -m " + (model ?? "drv:///sample.drv/generic.ppd"));
            _forgetPrinters();
            return file;
        }

        /// <summary>Removes the queue (if there is one) and the printer's file.</summary>
        public static void RemoveQueue(string name)
        {
            try
            {
                _run("lpadmin", "-x " + name);
            }
            catch (InvalidOperationException)
            {
            }
            _forgetPrinters();
            File.Delete(global::MyLib._rawPrinterSpool._fileName(name));
        }

        /// <summary>Mono reads the CUPS printers once; emptying its list makes it read them again.</summary>
        static void _forgetPrinters()
        {
            Type unix = typeof(System.Drawing.Printing.PrinterSettings).Assembly.GetType("System.Drawing.Printing.PrintingServicesUnix");
            FieldInfo printers = (unix == null) ? null : unix.GetField("installed_printers", BindingFlags.Static | BindingFlags.NonPublic);
            if (printers != null && printers.GetValue(null) is System.Collections.IDictionary)
            {
                ((System.Collections.IDictionary)printers.GetValue(null)).Clear();
            }
        }

        /// <summary>Fails unless the page holds the lines (compared as Clean gives them).</summary>
        public static void HasLines(string page, string lines)
        {
            Xunit.Assert.Contains(Clean(lines), page);
        }

        /// <summary>The text of the PostScript job that CUPS writes to file (waits for it), one string per page, spaces collapsed, Thai in NFKC.</summary>
        public static string[] PostScriptPages(string file)
        {
            Stopwatch wait = Stopwatch.StartNew();
            while (!(File.Exists(file) && File.ReadAllText(file).Contains("%%EOF")))
            {
                if (wait.Elapsed.TotalSeconds > 60)
                {
                    throw new TimeoutException("no print job in " + file);
                }
                Thread.Sleep(200);
            }
            string pages = _run("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=txtwrite -sOutputFile=" + file + ".%d.txt " + file);
            List<string> result = new List<string>();
            for (int page = 1; File.Exists(file + "." + page + ".txt"); page++)
            {
                result.Add(Clean(File.ReadAllText(file + "." + page + ".txt")));
                File.Delete(file + "." + page + ".txt");
            }
            File.Delete(file);
            return result.ToArray();
        }

        /// <summary>
        /// Spaces of a line collapsed, lines kept, Thai in NFKC and without tone marks (ghostscript
        /// gives sara am decomposed and a tone mark stacked on a vowel as a control character).
        /// </summary>
        public static string Clean(string text)
        {
            StringBuilder result = new StringBuilder();
            foreach (string line in System.Text.RegularExpressions.Regex.Replace(text.Normalize(NormalizationForm.FormKC), "[\u0E48-\u0E4B\u0000-\u0009\u000B-\u001F]", "").Split('\n'))
            {
                string trimmed = string.Join(" ", line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries));
                if (trimmed.Length > 0)
                {
                    result.Append(trimmed).Append('\n');
                }
            }
            return result.ToString();
        }

        /// <summary>Every ESC/POS raster image (GS v 0) in a printer's bytes, as dark pixels.</summary>
        public static List<bool[,]> Rasters(byte[] bytes)
        {
            List<bool[,]> result = new List<bool[,]>();
            for (int i = 0; i + 8 <= bytes.Length; i++)
            {
                if (bytes[i] == 0x1D && bytes[i + 1] == 0x76 && bytes[i + 2] == 0x30 && bytes[i + 3] == 0)
                {
                    int rowBytes = bytes[i + 4] + bytes[i + 5] * 256;
                    int rows = bytes[i + 6] + bytes[i + 7] * 256;
                    bool[,] image = new bool[rowBytes * 8, rows];
                    for (int y = 0; y < rows; y++)
                    {
                        for (int x = 0; x < rowBytes * 8; x++)
                        {
                            image[x, y] = (bytes[i + 8 + y * rowBytes + x / 8] & (0x80 >> (x % 8))) != 0;
                        }
                    }
                    result.Add(image);
                    i += 7 + rowBytes * rows;
                }
            }
            return result;
        }

        /// <summary>
        /// Whether a text drawn as the slip draws it (on a _printRaw canvas with the slip's
        /// settings) stands somewhere in the image, pixel for pixel, with a clear column on each side.
        /// </summary>
        public static bool HasText(bool[,] image, string text, Font font)
        {
            foreach (float offset in new[] { 0f, 0.25f, 0.5f, 0.75f })
            {
                bool[,] template = _render(text, font, offset);
                if (template != null && _find(image, template))
                {
                    return true;
                }
            }
            return false;
        }

        static bool[,] _render(string text, Font font, float offset)
        {
            global::MyLib._printRaw canvas = new global::MyLib._printRaw(600, 80);
            try
            {
                canvas._g.CompositingQuality = CompositingQuality.HighQuality;
                canvas._g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                canvas._g.SmoothingMode = SmoothingMode.HighQuality;
                canvas._g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                canvas._g.PageUnit = GraphicsUnit.Pixel;
                canvas._g.DrawString(text, font, Brushes.Black, 10f + offset, 10f + offset);
                int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
                for (int y = 0; y < 80; y++)
                {
                    for (int x = 0; x < 600; x++)
                    {
                        if (_dark(canvas._bitmap.GetPixel(x, y)))
                        {
                            left = Math.Min(left, x);
                            right = Math.Max(right, x);
                            top = Math.Min(top, y);
                            bottom = Math.Max(bottom, y);
                        }
                    }
                }
                if (right < 0)
                {
                    return null;
                }
                bool[,] result = new bool[right - left + 1, bottom - top + 1];
                for (int y = top; y <= bottom; y++)
                {
                    for (int x = left; x <= right; x++)
                    {
                        result[x - left, y - top] = _dark(canvas._bitmap.GetPixel(x, y));
                    }
                }
                return result;
            }
            finally
            {
                canvas._dispose();
            }
        }

        static bool _dark(Color c)
        {
            return c.A >= 128 && (c.R * 299 + c.G * 587 + c.B * 114) < 128000;
        }

        static bool _find(bool[,] image, bool[,] template)
        {
            int width = template.GetLength(0), height = template.GetLength(1);
            List<Point> dark = new List<Point>(), light = new List<Point>();
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    (template[x, y] ? dark : light).Add(new Point(x, y));
                }
            }
            for (int top = 0; top + height <= image.GetLength(1); top++)
            {
                for (int left = 1; left + width < image.GetLength(0); left++)
                {
                    if (dark.All(p => image[left + p.X, top + p.Y]) && light.All(p => !image[left + p.X, top + p.Y]) &&
                        Enumerable.Range(top, height).All(y => !image[left - 1, y] && !image[left + width, y]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the action and fails if it shows a message box (the print code reports its errors
        /// in one): the box is closed so that the test does not wait on it.
        /// </summary>
        public static void NoMessageBox(Action action)
        {
            List<string> shown = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 300;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal)
                        {
                            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                            shown.Add(form.Text + ": " + (message == null ? "" : message.GetValue(form)));
                            form.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            Xunit.Assert.Empty(shown);
        }

        static string _run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(program + " " + arguments + ": " + error);
                }
                return output;
            }
        }
    }

    /// <summary>A network slip printer on 127.0.0.1:9100: keeps the bytes of each connection.</summary>
    internal sealed class NetworkPrinter : IDisposable
    {
        readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 9100);
        readonly Thread _thread;
        public readonly List<byte[]> Jobs = new List<byte[]>();

        public NetworkPrinter()
        {
            // Another run of the suite may hold the port for a moment: wait for it.
            Stopwatch wait = Stopwatch.StartNew();
            while (true)
            {
                try
                {
                    _listener.Start();
                    break;
                }
                catch (SocketException) when (wait.Elapsed.TotalSeconds < 60)
                {
                    Thread.Sleep(500);
                }
            }
            _thread = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = _listener.AcceptTcpClient())
                        using (MemoryStream job = new MemoryStream())
                        {
                            client.GetStream().CopyTo(job);
                            lock (Jobs)
                            {
                                Jobs.Add(job.ToArray());
                            }
                        }
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            });
            _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>The jobs received once count connections were closed (waits up to 10 s).</summary>
        public List<byte[]> Wait(int count)
        {
            Stopwatch wait = Stopwatch.StartNew();
            while (wait.Elapsed.TotalSeconds < 10)
            {
                lock (Jobs)
                {
                    if (Jobs.Count >= count)
                    {
                        return new List<byte[]>(Jobs);
                    }
                }
                Thread.Sleep(50);
            }
            throw new TimeoutException("network printer got " + Jobs.Count + " of " + count + " jobs");
        }

        public void Dispose()
        {
            _listener.Stop();
            _thread.Join(2000);
        }
    }
}
