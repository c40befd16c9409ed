/*
 * Runs a general-ledger posting pass and reports its messages on the console. Process first calls
 * _testConnect, which retries the web-service connection. On success, _testConnect writes the URL,
 * database name and provider code into MyLib._myGlobal, the shared state that later queries such
 * as the List methods read. Process then loads the account period and configures a
 * _transProcessUserControl with the document formats, the date and document-number ranges and the
 * warning flag. It runs the control and raises _processMessageEventArgs once the run returns.
 */
using System;
using System.Linq;

namespace VELRETEC
{
    public class _transProcessGL
    {
        private string _configFileName
        {
            // The provider code is upper-cased, so provider "abc" gives "SMLConfigABC.xml".
            get { return "SMLConfig" + _providerCode.ToUpper() + ".xml"; }
        }
        private string _webServiceURL = "";
        private string _providerCode = "";
        private string _databaseName = "";

        public _transProcessGL(string webServiceURL, string providerCode, string databaseName)
        {
            _webServiceURL = webServiceURL;
            _providerCode = providerCode;
            _databaseName = databaseName;
        }


        /// <summary>
        /// When no connection can be made, nothing is processed, no event fires and no error is
        /// raised. docFormatList is either "all" in any letter case or a comma-separated list
        /// passed on one format at a time without trimming, so "A, B" hands on " B" as written. Any
        /// warning value other than "" turns warnings on.
        /// </summary>
        public void Process(string docFormatList, string fromDate, string toDate, string fromDocNo, string toDocNo, string warning)
        {
            if (_testConnect())
            {
                VelreTecobal._g.g._accountPeriodGet();

                VELRETEC._transProcessUserControl _control = new VELRETEC._transProcessUserControl();
                // Removing the handler before adding it leaves exactly one subscription, so each
                // message is printed once.
                _control.processMessageEventArgs -= new VELRETEC._transProcessUserControl._processMessageEvent(_control_processMessageEventArgs);
                _control.processMessageEventArgs += new VELRETEC._transProcessUserControl._processMessageEvent(_control_processMessageEventArgs);
                _control._processWarning = false;
                if (docFormatList.ToLower() == "all")
                {
                    _control.setDocProcessAll(true);
                }
                else
                {
                    foreach (string _format in docFormatList.Split(','))
                    {
                        _control.setProcessDoc(_format);
                    }
                }
                _control.setProcessDate(fromDate, toDate, fromDocNo, toDocNo);

                if (warning != "")
                {
                    _control._processWarning = true;
                }
                _control._process();

                // This runs only after a connected run, and only when someone has subscribed to
                // the event.
                if (_processMessageEventArgs != null)
                {
                    _processMessageEventArgs();
                }
            }
        }

        public delegate void _processSuccessEvent();

        public event _processSuccessEvent _processMessageEventArgs;

        private void _control_processMessageEventArgs(string message)
        {
            Console.WriteLine(message);
        }

        private bool _testConnect()
        {
            MyLib._myFrameWork _myFrameWork = new MyLib._myFrameWork(_webServiceURL, _configFileName, MyLib._myGlobal._databaseType.PostgreSql);
            bool _result = false;
            // Up to ten attempts are made back to back, with no pause between them.
            for (int _i = 0; _i < 10; _i++)
            {
                if (_myFrameWork._testConnect())
                {
                    _result = true;
                    break;
                }
            }

            // Each successful connect adds a new entry to _webServiceServerList, so repeated
            // Process calls build up entries.
            if (_result == true)
            {
                MyLib._myGlobal._webServiceServer = _webServiceURL;
                MyLib._myGlobal._databaseName = _databaseName;
                MyLib._myGlobal._providerCode = _providerCode;
                MyLib._myGlobal._guid = "SMLX";
                MyLib._myWebserviceType _service = new MyLib._myWebserviceType();
                _service._webServiceName = _webServiceURL;
                _service._webServiceConnected = false;
                MyLib._myGlobal._webServiceServerList.Add(_service);

                // This default-constructed framework depends on the globals assigned just above.
                MyLib._myFrameWork _myFrameWork1 = new MyLib._myFrameWork();
                _myFrameWork1._query(MyLib._myGlobal._databaseName, " select * from erp_company_profile");
            }
            
            return _result;
        }
    }
}
