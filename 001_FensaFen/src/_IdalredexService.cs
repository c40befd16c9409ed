using System;
using System.Threading;
using FensaFen.dalredexcasloop;

namespace FensaFen { 

      /// <summary>
      /// Holds one bridge client. The status summary lives in a field that the completion handler
      /// fills in; machineStatus waits for that handler before it returns the field.
      /// </summary>
      public class _IdalredexService
      {
        FensaFen.dalredexcasloop.BridgeService bridge = new FensaFen.dalredexcasloop.BridgeService();
        private string _getstatus = "";
        private readonly ManualResetEvent _statusDone = new ManualResetEvent(false);
        private void getStatus(string getStatus, string machineId)
        {
            GetStatusRequestType request = new GetStatusRequestType();
            request.Id= getStatus;
            request.MachineId= machineId;
            // The sequence number comes from the local clock time of day, so it repeats across
            // days.
            request.SequenceNumber= DateTime.Now.ToString("HHmmsss");
            _statusDone.Reset();
            bridge.GetStatusCompleted += Bridge_GetStatusCompleted;
            bridge.GetStatusAsync(request, 2);

        }
        private void Bridge_GetStatusCompleted(object sender, FensaFen.dalredexcasloop.GetStatusCompletedEventArgs e)
        {
            // The summary is built only when the call ended without error. Otherwise the error
            // message is stored in its place.
            if (e.Error == null)
            {
                FensaFen.dalredexcasloop.GetStatusResponseType result = e.Result;
                _getstatus= "---------machine status----------" +
                                       "ID: " + result.Id + " " +
                                       "User: " + result.User + " " +
                                       "MachineId:" + result.MachineId + " " +
                                       "Result:" + result.Status.Controller;
            }
            else {
                _getstatus = "Error: " + e.Error.Message;
            }
            // This detaches the handler so repeated calls do not stack subscribers. It is reached
            // on success and on error.
            bridge.GetStatusCompleted -= Bridge_GetStatusCompleted;
            _statusDone.Set();
        }

        public string machineStatus(string getStatus, string machineId)
        {
            this.getStatus(getStatus, machineId);
            // The completion may be posted to this thread's message loop, so it is pumped while
            // waiting; the field then holds the answer to this call.
            while (!_statusDone.WaitOne(10))
            {
                System.Windows.Forms.Application.DoEvents();
            }
            return _getstatus;
        }
      
        public void sentTransection() 
        {
        
        }

        public void checktransection() 
        { 
        
        }

      }
       
}
