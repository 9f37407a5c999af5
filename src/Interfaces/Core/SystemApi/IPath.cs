/*
 * Declares joining two path parts into one path.
 */
namespace Interfaces.Core.SystemApi
{
    public interface IPath
    {
        string Combine(string path1, string path2);
    }
}
