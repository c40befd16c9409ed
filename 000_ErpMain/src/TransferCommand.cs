/*
 * Runs the transfer verb: flags are pulled out wherever they stand, the rest is read by position
 * and checked, then each database is tested, the source is logged in, and a NorreRel
 * TransferProcess runs over a fixed, ordered list of data processes. Progress goes to stdout and
 * errors to stderr through the process's events, which also count the errors. The exit code is 2
 * for bad arguments and 1 for a refused connection, a failed login or any reported error. LogOut
 * runs even when Start throws.
 */
using System;
using System.Collections.Generic;
using NorreRel.DataTransfer;

namespace ErpMain
{
    /// <summary>
    /// The verb "transfer": copies master data and the documents of a date range from one
    /// database to another through the data transfer of NorreRel.
    ///   transfer FROM_DB TO_DB OPTION FROM_DATE TO_DATE [USER [PASSWORD]] [--doc-t] [--codes LIST]
    /// OPTION 0 copies everything (rows already in the target are replaced), 1 only what the
    /// target does not have, 2 only what it already has. Dates are yyyy-MM-dd. --doc-t keeps only
    /// the documents whose format is marked T (form_code_5). Both databases are on the server of
    /// the settings (DbHost, DbPort, DbUser, DbPassword); USER and PASSWORD are checked in the
    /// sml_user_list of the source (defaults: settings TransferUser, TransferPassword).
    /// </summary>
    public static class TransferCommand
    {
        /// <summary>
        /// args as the start gets them: args[0] is the verb.
        /// </summary>
        public static int Run(string[] args)
        {
            // values keeps the positional arguments after the verb; for "transfer --codes X,Y src
            // dst 0" followed by two dates, values holds src, dst, 0 and the dates, and codeList
            // is X,Y.
            List<string> values = new List<string>();
            bool docTFilter = false;
            string codeList = "";
            for (int index = 1; index < args.Length; index++)
            {
                if (args[index] == "--doc-t")
                {
                    docTFilter = true;
                }
                else if (args[index] == "--codes" && index + 1 < args.Length)
                {
                    // --codes takes the next argument as its list; when it is the last argument
                    // the condition fails and "--codes" itself falls through into values.
                    codeList = args[++index];
                }
                else
                {
                    values.Add(args[index]);
                }
            }
            int option;
            DateTime fromDate;
            DateTime toDate;
            // At least five positionals, OPTION from 0 to 2, and both dates in exactly yyyy-MM-dd
            // with the invariant culture; positionals beyond the seventh are ignored.
            if (values.Count < 5 || int.TryParse(values[2], out option) == false || option < 0 || option > 2
                || DateTime.TryParseExact(values[3], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fromDate) == false
                || DateTime.TryParseExact(values[4], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out toDate) == false)
            {
                Console.Error.WriteLine("usage: transfer FROM_DB TO_DB OPTION(0|1|2) FROM_DATE TO_DATE [USER [PASSWORD]] [--doc-t] [--codes LIST]");
                return 2;
            }
            // Sixth and seventh positionals, else the settings (file, then environment variable,
            // then the default).
            string user = (values.Count > 5) ? values[5] : MyLib._myFrameWork._setting("TransferUser", "ERP_TRANSFER_USER", "SUPERADMIN");
            string password = (values.Count > 6) ? values[6] : MyLib._myFrameWork._setting("TransferPassword", "ERP_TRANSFER_PASSWORD", "");
            // Both connections use the same user and password and differ only in the database
            // name.
            FENBETOConnection from = new FENBETOConnection("", "ERP", "", user, password, values[0]);
            FENBETOConnection to = new FENBETOConnection("", "ERP", "", user, password, values[1]);
            // Both databases are on one server: the user list of the source stands for its login.
            MyLib._myGlobal._mainDatabase = values[0];
            // A failed test of the source is reported as a refused login, a failed test of the
            // target as a connection failure; both return 1 before any login.
            if (from.testConnect() == false)
            {
                Console.Error.WriteLine("login refused: the source database " + values[0] + " has no user " + user + " with this password");
                return 1;
            }
            if (to.testConnect() == false)
            {
                Console.Error.WriteLine("cannot connect to the target database " + values[1]);
                return 1;
            }
            FENBETODataTransferConnection connection = new FENBETODataTransferConnection() { FromConnection = from, ToConnection = to };
            // The login made here is released by LogOut in the finally block below.
            if (connection.Login() == false)
            {
                Console.Error.WriteLine("cannot log in to the source database " + values[0]);
                return 1;
            }
            // Captured by the error handler and read by the finish handler, so the finish line and
            // the exit code report the same count.
            int errors = 0;
            // The parsed dates are written back in yyyy-MM-dd, so the options carry the form that
            // passed the check.
            TransferOption transferOption = new TransferOption() { transferOption = option, fromDate = fromDate.ToString("yyyy-MM-dd"), toDate = toDate.ToString("yyyy-MM-dd") };
            TransferProcess process = new TransferProcess(from, to, transferOption);
            // Every data process gets the same DocTFilter and CodeList and is added in the order
            // of DataProcessList.
            foreach (BaseDataProcess dataProcess in DataProcessList())
            {
                dataProcess.DocTFilter = docTFilter;
                dataProcess.CodeList = codeList;
                process.AddDataProcess(dataProcess);
            }
            // A message spanning lines is joined onto one line, each CRLF becoming " : ".
            process.processMessage += (message) => Console.WriteLine(message.Replace("\r\n", " : "));
            process.processMessageError += (message) => { errors++; Console.Error.WriteLine(message); };
            process.ProcessTransferFinishEventArgs += () => Console.WriteLine("transfer finished, " + errors.ToString() + " error(s)");
            // The finally logs the source out even when Start throws; the exception then leaves
            // Run without a return code.
            try
            {
                process.Start();
            }
            finally
            {
                connection.LogOut();
            }
            // Any error message reported during the run turns the exit code to 1.
            return (errors == 0) ? 0 : 1;
        }

        /// <summary>
        /// One data process for each master table and each document family, masters first.
        /// </summary>
        public static List<BaseDataProcess> DataProcessList()
        {
            List<BaseDataProcess> list = new List<BaseDataProcess>();
            // Nineteen master types, each wrapped in the generic MasterDataProcess rather than a
            // class of its own.
            foreach (Type masterType in new Type[] {
                typeof(NorreRel.MasterData.Bank), typeof(NorreRel.MasterData.BankBranch), typeof(NorreRel.MasterData.BankShortCode),
                typeof(NorreRel.MasterData.CreditCardType), typeof(NorreRel.MasterData.Employee), typeof(NorreRel.MasterData.ExpenseType),
                typeof(NorreRel.MasterData.IncomeType), typeof(NorreRel.MasterData.InventoryLocation), typeof(NorreRel.MasterData.InventoryUnit),
                typeof(NorreRel.MasterData.InventoryWarehouse), typeof(NorreRel.MasterData.PassBook), typeof(NorreRel.MasterData.PassBookType),
                typeof(NorreRel.MasterData.PettyCash), typeof(NorreRel.MasterData.ProductBrand), typeof(NorreRel.MasterData.ProductColor),
                typeof(NorreRel.MasterData.ProductGroupMain), typeof(NorreRel.MasterData.ProductGroupSub), typeof(NorreRel.MasterData.ProductGroupSub2),
                typeof(NorreRel.MasterData.ProductModel) })
            {
                list.Add(new NorreRel.DataTransfer.MasterData.MasterDataProcess(masterType));
            }
            // Branches, document formats and the chart of accounts follow the generic masters and
            // come before customers, suppliers, products and every document family.
            list.Add(new ErpBranchDataTransfer());
            list.Add(new DocFormatDataTransfer());
            list.Add(new ChartOfAccountDataTransfer());
            list.Add(new CustomerDataProcess());
            list.Add(new SupplierDataProcess());
            list.Add(new InventoryDataProcess());
            list.Add(new NorreRel.DataTransfer.Products.InventorySetDataProcess());
            list.Add(new NorreRel.DataTransfer.Products.PriceFormulaDataProcess());
            list.Add(new NorreRel.DataTransfer.Products.PricePurchaseDataProcess());
            list.Add(new NorreRel.DataTransfer.Products.PromotionFormulaDataProcess());
            list.Add(new AssetDataProcess());
            // Journals and assets precede the purchase and sale documents.
            list.Add(new JournalDataProcess());
            list.Add(new PurchaseOrderDataProcess());
            list.Add(new PurchaseOrderApproveDataProcess());
            list.Add(new PurchaseDataProcess());
            list.Add(new PurchaseDebitNoteDataProcess());
            list.Add(new PurchaseCreditNoteDataProcess());
            list.Add(new NorreRel.DataTransfer.Purchases.ReceiveProductDataProcess());
            list.Add(new NorreRel.DataTransfer.Purchases.ReceiveReturnDataProcess());
            list.Add(new NorreRel.DataTransfer.Purchases.ReceiveProductDebtDataProcess());
            list.Add(new NorreRel.DataTransfer.Purchases.ProductReceiveDebitNoteDataProcess());
            list.Add(new NorreRel.DataTransfer.Purchases.ProductReceiveCreditNoteDataProcess());
            list.Add(new SaleOrderDataProcess());
            list.Add(new SaleOrderApproveDataProcess());
            list.Add(new SaleTDataProcess());
            list.Add(new SaleDebitNoteDataProcess());
            list.Add(new SaleCreditNoteTProcess());
            list.Add(new APAdvanceMoney());
            list.Add(new APDepositMoney());
            list.Add(new ARAdvanceMoney());
            list.Add(new ARDepositMoney());
            // On each side the payment notice comes just before the payment.
            list.Add(new APPaymentNotice());
            list.Add(new APPaymentDataProcess());
            list.Add(new ARPaymentNotice());
            list.Add(new ARPaymentDataProcess());
            list.Add(new APDebitOther());
            list.Add(new APDebitNoteOther());
            list.Add(new APCreditNoteOther());
            list.Add(new ARDebitBalance());
            list.Add(new ARCreditNoteBalance());
            list.Add(new ARDebitOther());
            list.Add(new ARDebitNoteOther());
            list.Add(new ARCreditNoteOther());
            list.Add(new OtherIncomeDataProcess());
            list.Add(new OtherIncomeCreditNoteDataProcess());
            list.Add(new OtherIncomeDebitNoteDataProcess());
            list.Add(new OtherExpenseDataProcess());
            list.Add(new OtherExpenseCreditNoteDataProcess());
            list.Add(new OtherExpenseDebitNoteDataProcess());
            list.Add(new PettyCashIssue());
            list.Add(new PettyCashReturn());
            // Cheques received, then cheques paid, then bank transfers, credit cards and stock
            // movements close the list.
            list.Add(new ChequeReceiveBalanceDataProcess());
            list.Add(new ChequeReceiveDepositDataProcess());
            list.Add(new ChequeReceivePassDataProcess());
            list.Add(new ChequeReceiveReturnDataProcess());
            list.Add(new ChequeReceiveCancelDataProcess());
            list.Add(new ChequeReceiveChangeDataProcess());
            list.Add(new ChequeReceiveNewDeptDataProcess());
            list.Add(new ChequePayBalanceDataProcess());
            list.Add(new ChequePayPassDataProcess());
            list.Add(new ChequePayCancelDataProcess());
            list.Add(new ChequePayReturnDataProcess());
            list.Add(new ChequePayChangeDataProcess());
            list.Add(new BankTransferInOutDataProcess());
            list.Add(new CreditCardPassDataProcess());
            list.Add(new CreditCardCancelDataProcess());
            list.Add(new StockWithDrawDataProcess());
            list.Add(new StockWithDrawReturnDataProcess());
            list.Add(new FinishGoodsDataProcess());
            list.Add(new NorreRel.DataTransfer.Products.StockTransferInOutDataProcess());
            // A new list on each call, so the DocTFilter and CodeList that Run sets do not reach
            // any other caller's list.
            return list;
        }
    }
}
