// Stand-in for the web-reference proxy FensaFen.dalredexcasloop: the SOAP client of the cash
// machine's bridge service (BridgeService with its GetStatus operation), which 001_FensaFen's
// _IdalredexService calls. There is no cash machine or bridge here, so BridgeService answers
// GetStatus itself, the way the generated proxy does: GetStatusAsync returns at once and
// GetStatusCompleted is raised later through an AsyncOperation (on the caller's
// synchronization context, or a pool thread). The answer echoes the request's Id and MachineId,
// names the user the bridge runs as, and reports the simulated machine's controller state
// ("Idle": this stand-in never has a deposit or dispense under way).
using System;
using System.ComponentModel;
using System.Threading;

namespace FensaFen.dalredexcasloop
{
    public delegate void GetStatusCompletedEventHandler(object sender, GetStatusCompletedEventArgs e);

    public class BridgeService
    {
        public event GetStatusCompletedEventHandler GetStatusCompleted;

        public void GetStatusAsync(GetStatusRequestType GetStatusRequest, object userState)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
            ThreadPool.QueueUserWorkItem(delegate
            {
                GetStatusResponseType response = null;
                Exception error = null;
                try
                {
                    response = this.GetStatus(GetStatusRequest);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                operation.PostOperationCompleted(delegate
                {
                    GetStatusCompletedEventHandler handler = this.GetStatusCompleted;
                    if (handler != null)
                    {
                        handler(this, new GetStatusCompletedEventArgs(new object[] { response }, error, false, userState));
                    }
                }, null);
            });
        }

        private GetStatusResponseType GetStatus(GetStatusRequestType request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("GetStatusRequest");
            }
            GetStatusResponseType response = new GetStatusResponseType();
            response.Id = request.Id;
            response.MachineId = request.MachineId;
            response.User = Environment.UserName;
            response.Status = new StatusType();
            response.Status.Controller = "Idle";
            return response;
        }
    }

    public class GetStatusRequestType
    {
        public string Id { get; set; }
        public string SequenceNumber { get; set; }
        public string MachineId { get; set; }
    }

    public class GetStatusResponseType
    {
        public string Id { get; set; }
        public string User { get; set; }
        public string MachineId { get; set; }
        public StatusType Status { get; set; }
    }

    public class StatusType
    {
        public string Controller { get; set; }
    }

    public class GetStatusCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal GetStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public GetStatusResponseType Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return (GetStatusResponseType)this.results[0];
            }
        }
    }
}
