/*
 * Declares a directory object that exposes its path as SecurePath.
 */
namespace Interfaces.Core.SystemApi
{
    public interface ISecureDirectory
    {
        string SecurePath { get; }
    }
}
