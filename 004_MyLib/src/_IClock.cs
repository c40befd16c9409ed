/*
 * Interface exposing the current time as a read-only Now property.
 */
using System;

namespace MyLib
{
    public interface _IClock
    {
        DateTime Now {get;}
    }
}
