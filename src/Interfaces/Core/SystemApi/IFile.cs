/*
 * Declares file operations: opening a stream with a given mode, access and share, copying, and
 * deleting.
 */
using System.IO;

namespace Interfaces.Core.SystemApi
{
    public interface IFile
    {
        Stream OpenStream(string path, FileMode mode, FileAccess access, FileShare share);
        void Copy(string sourceFileName, string destFileName, bool overwrite);
        void Delete(string path);
    }
}
