/*
 * Runs a list of data processes in the order they were added, passing each the same source,
 * destination and option, and forwards their progress and error messages to its own events. Start
 * loads the company profile once, runs every process in turn, and then raises the finish event.
 */
namespace NorreRel.DataTransfer
{
    using System.Collections.Generic;

    public class TransferProcess
    {
        private FENBETOConnection connectionFrom;
        private FENBETOConnection connectionTo;
        private TransferOption transferOption;
        private List<IDataProcess> processList;

        public event ProcessMessageErrorResponse processMessageError;

        public event ProcessMessageResponse processMessage;

        public event ProcessFinish ProcessTransferFinishEventArgs;

        public TransferProcess(FENBETOConnection from, FENBETOConnection to, TransferOption option)
        {
            this.connectionFrom = from;
            this.connectionTo = to;
            this.transferOption = option;
            this.processList = new List<IDataProcess>();
        }

        public void AddDataProcess(IDataProcess dataProcess)
        {
            // Removing the handler before adding it means a process added twice still delivers
            // each message once, because delegate removal matches by target and method.
            dataProcess.ProcessMessage -= new ProcessMessageEventHandler(this.DataProcess_ProcessMessage);
            dataProcess.ProcessMessage += new ProcessMessageEventHandler(this.DataProcess_ProcessMessage);
            dataProcess.ProcessErrorMessage -= new ProcessMessageErrorEventHandler(this.DataProcess_ProcessErrorMessage);
            dataProcess.ProcessErrorMessage += new ProcessMessageErrorEventHandler(this.DataProcess_ProcessErrorMessage);
            this.processList.Add(dataProcess);
        }

        private void DataProcess_ProcessErrorMessage(string messsage)
        {
            // When nothing subscribes, the message is dropped.
            if (this.processMessageError != null)
            {
                this.processMessageError(messsage);
            }
        }

        private void DataProcess_ProcessMessage(string messsage)
        {
            if (this.processMessage != null)
            {
                this.processMessage(messsage);
            }
        }

        public void Start()
        {
            _g.g._companyProfileLoad(false);
            foreach (IDataProcess process in this.processList)
            {
                process.StartProcess(this.connectionFrom, this.connectionTo, this.transferOption);
            }
            // The finish event fires only after the loop completes; an exception from any process
            // ends Start before this point, so the event is not raised.
            if (this.ProcessTransferFinishEventArgs != null)
            {
                this.ProcessTransferFinishEventArgs();
            }
        }

        // Nested Types
        public delegate void ProcessFinish();

        public delegate void ProcessMessageErrorResponse(string Message);

        public delegate void ProcessMessageResponse(string Message);
    }
}
