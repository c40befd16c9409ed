/*
 * Raises the process event from a repeating System.Timers.Timer that starts in the constructor and
 * logs a timestamped console line on every tick. The file also declares the JSON body that
 * UpdateLastIP sends.
 */
using System;
using System.Timers;

namespace MyLib
{
    public class ProcessRegister
    {
        public delegate void RegisterProcessDoing();
        public event RegisterProcessDoing process;

        static System.Timers.Timer aTimer;

        public ProcessRegister(int intervalSecond)
        {
            // The interval is given in seconds and converted to milliseconds, so 30 becomes 30000.
            int _second = intervalSecond * 1000;
            aTimer = new System.Timers.Timer(_second);

            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += new ElapsedEventHandler(ATimer_Elapsed);

            aTimer.AutoReset = true;
            aTimer.Enabled = true;
        }

        void ATimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            System.Console.WriteLine("Register Process : " + System.DateTime.Now.ToString());
            // If no handler is attached, the tick only writes the log line.
            if (process != null)
            {
                process();
            }
        }

    }

    public class UpdateAddrRequestBody
    {
        public string product_code { get; set; }
        public string address { get; set; }
    }
}
