/*
 * Content data kinds with explicit values: String 0, Number 1, Date 2.
 */
using System;

namespace VELRETEC.StatementDesign
{
    public enum ContentDataType
    {
        String = 0, Number = 1, Date = 2
    }
}
