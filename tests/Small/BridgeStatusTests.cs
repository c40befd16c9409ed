using System;
using System.Diagnostics;
using System.Threading;
using FensaFen;
using Xunit;

namespace Tests.Small
{
    public class BridgeStatusTests
    {
        [Fact]
        public void MachineStatusGivesTheSummaryOnceTheBridgeAnswered()
        {
            _IdalredexService service = new _IdalredexService();

            // The call is asynchronous: the first one returns before the bridge answers.
            Assert.Equal("", service.machineStatus("S1", "M1"));

            // An empty string means the bridge has not answered yet. Poll every 50 ms and give up
            // after 10 s, so a bridge that never answers fails the assertion below instead of
            // hanging the run.
            string status = "";
            Stopwatch watch = Stopwatch.StartNew();
            while (status.Length == 0 && watch.ElapsedMilliseconds < 10000)
            {
                Thread.Sleep(50);
                status = service.machineStatus("S1", "M1");
            }

            // The summary carries the current user name, so the expected text is built from
            // Environment.UserName rather than written out.
            Assert.Equal("---------machine status----------ID: S1 User: " + Environment.UserName + " MachineId:M1 Result:Idle", status);
        }
    }
}
