/*
 * Implements IFile by forwarding each call to System.IO: OpenStream returns a new FileStream with
 * the caller's mode, access and share flags, and Copy and Delete call File.
 */
using Interfaces.Core.SystemApi;
using System.IO;

namespace Core.SystemApi
{
    public class FileSystemFile : IFile
    {
        public Stream OpenStream(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return new FileStream(path, mode, access, share);
        }

        public void Copy(string sourceFileName, string destFileName, bool overwrite)
        {
            File.Copy(sourceFileName, destFileName, overwrite);
        }

        public void Delete(string path)
        {
            File.Delete(path);
        }
    }
}
