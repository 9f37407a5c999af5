/*
 * Implements IPath by forwarding Combine to System.IO.Path.Combine.
 */
using Interfaces.Core.SystemApi;
using System.IO;

namespace Core.SystemApi
{
    public class FileSystemPath : IPath
    {
        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}
