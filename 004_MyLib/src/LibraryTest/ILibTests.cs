/*
 * Contract for a test run through doTest, exposing a processName.
 */
namespace MyLib.LibraryTest
{
    public interface ILibTests
    {
        bool doTest();
        string processName { get; }
    }
}
