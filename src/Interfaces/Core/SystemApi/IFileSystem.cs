/*
 * Groups path and file operations with deleting a path that is a symbolic link.
 */
namespace Interfaces.Core.SystemApi
{
    public interface IFileSystem
    {
        IPath Path { get; }
        IFile File { get; }

        void DeleteIfSymlink(string path);
    }
}
