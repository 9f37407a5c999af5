using Interfaces.Core.SystemApi;
using System.IO;

namespace Core.SystemApi
{
    /// <summary>
    /// IFileSystem over System.IO.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public IPath Path { get; } = new FileSystemPath();
        public IFile File { get; } = new FileSystemFile();

        /// <summary>
        /// Deletes the path only when it exists and is a symbolic link; a plain file or a missing
        /// path is left alone.
        /// </summary>
        public void DeleteIfSymlink(string path)
        {
            if (System.IO.File.Exists(path)
                && (System.IO.File.GetAttributes(path) & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint)
            {
                System.IO.File.Delete(path);
            }
        }
    }
}
