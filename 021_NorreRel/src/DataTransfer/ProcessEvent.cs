/*
 * Declares the two string-message delegate types used by the ProcessMessage and
 * ProcessErrorMessage events of IDataProcess.
 */
namespace NorreRel.DataTransfer
{
    public delegate void ProcessMessageEventHandler(string messsage);

    public delegate void ProcessMessageErrorEventHandler(string messsage);

}
