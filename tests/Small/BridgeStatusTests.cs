/*
 * Checks that _IdalredexService.machineStatus returns a fixed status line echoing the given ids,
 * the current user name and Idle.
 */
using System;
using FensaFen;
using Xunit;

namespace Tests.Small
{
    public class BridgeStatusTests
    {
        [Fact]
        public void MachineStatusGivesTheBridgesAnswerToEachCall()
        {
            _IdalredexService service = new _IdalredexService();

            Assert.Equal("---------machine status----------ID: S1 User: " + Environment.UserName + " MachineId:M1 Result:Idle", service.machineStatus("S1", "M1"));
            // A second pair of ids shows that nothing from the first call carries over.
            Assert.Equal("---------machine status----------ID: S2 User: " + Environment.UserName + " MachineId:M2 Result:Idle", service.machineStatus("S2", "M2"));
        }
    }
}
