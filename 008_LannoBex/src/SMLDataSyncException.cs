using System;

namespace LannoBex
{
    /// <summary>A batch the centre refused (the message is the database's error text); the rows are then sent one by one.</summary>
    public class SMLDataSyncException : Exception
    {
        public SMLDataSyncException(string message) : base(message)
        {
        }
    }
}
