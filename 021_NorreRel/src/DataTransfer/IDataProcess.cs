/*
 * Contract for a transfer process run by StartProcess with a source and a target FENBETOConnection
 * and a TransferOption, raising message and error events.
 */
namespace NorreRel.DataTransfer
{
    public interface IDataProcess
    {
        void StartProcess(FENBETOConnection from, FENBETOConnection to, TransferOption option);

        event ProcessMessageEventHandler ProcessMessage;

        event ProcessMessageErrorEventHandler ProcessErrorMessage;
    }
}
