/*
 * Declares turning an object into text for log messages.
 */
namespace Interfaces.Utils
{
    public interface IObjectDecoder
    {
        string DecodeObjData(object obj);
    }
}
