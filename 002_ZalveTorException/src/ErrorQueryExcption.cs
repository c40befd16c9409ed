/*
 * An exception type carrying just a message passed to the base exception.
 */
using System;

namespace ZalveTor.Exception
{
    public class ErrorQueryExcption : System.Exception
    {
        public ErrorQueryExcption(string message)
            : base(message)
        {

        }

    }
}
