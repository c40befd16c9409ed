/*
 * Interface that produces a new identifier as a string via NewGuid.
 */
namespace MyLib
{
    public interface _IMyGUID
    {
        string NewGuid();
    }
}
