/*
 * Collects library self-tests; the constructor fills the list with a single Json.NET test object.
 */
using System.Collections.Generic;
using System.Web;

namespace MyLib
{
    public class SystemTests
    {
        public List<LibraryTest.ILibTests> tests;

        public SystemTests()
        {
            tests = new List<LibraryTest.ILibTests>();
            tests.Add(new LibraryTest.jsonNewTonSoftTests());
        }
    }
}
