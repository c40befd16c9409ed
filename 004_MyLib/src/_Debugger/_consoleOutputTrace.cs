/*
 * Prints the runtime type name of className, then the words joined by spaces, for example "Foo: a
 * b".
 */
using System;
using System.Linq;

namespace MyLib._Debugger
{
    public class _consoleOutputTrace
    {
        public static void Trace(Object className, params string[] words)
        {
            String traceMessage = string.Join(" ", words);

            Console.WriteLine(className.GetType().Name + ": " + traceMessage);
        }
    }
}
