/*
 * Keeps a source and a destination FENBETOConnection, both supplied through the constructor and
 * stored as given, without any check for null.
 */
namespace NorreRel.DataTransfer
{
    public class DataTransferProcess
    {
        private FENBETOConnection connectFrom;
        private FENBETOConnection connectTo;

        public DataTransferProcess(FENBETOConnection from, FENBETOConnection to)
        {
            this.connectFrom = from;
            this.connectTo = to;
        }

        public void StartTransfer()
        {
        }
    }
}
