using System;

namespace ErpMain
{
    /// <summary>
    /// The verb "postgl": posts the documents of a date range to the general ledger through
    /// VELRETEC._transProcessGL, as the posting screen does, and prints its progress.
    ///   postgl DATABASE FORMATS FROM_DATE TO_DATE [FROM_DOC_NO [TO_DOC_NO]]
    /// FORMATS is "all" or document format codes separated by commas; dates are yyyy-MM-dd. The
    /// database is on the server of the settings (DbHost, DbPort, DbUser, DbPassword).
    /// </summary>
    public static class GeneralLedgerCommand
    {
        public static int Run(string[] args)
        {
            DateTime date;
            if (args.Length < 5
                || DateTime.TryParseExact(args[3], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date) == false
                || DateTime.TryParseExact(args[4], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date) == false)
            {
                Console.Error.WriteLine("usage: postgl DATABASE FORMATS(all|A,B) FROM_DATE TO_DATE [FROM_DOC_NO [TO_DOC_NO]]");
                return 2;
            }
            bool success = false;
            VELRETEC._transProcessGL process = new VELRETEC._transProcessGL("", "DATA", args[1]);
            process._processMessageEventArgs += () => success = true;
            process.Process(args[2], args[3], args[4], (args.Length > 5) ? args[5] : "", (args.Length > 6) ? args[6] : "", "");
            if (success == false)
            {
                Console.Error.WriteLine("cannot connect to the database " + args[1]);
                return 1;
            }
            return 0;
        }
    }
}
