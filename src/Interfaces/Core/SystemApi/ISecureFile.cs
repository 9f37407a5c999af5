/*
 * Declares no members, so a value of this type offers no operations.
 */
namespace Interfaces.Core.SystemApi
{
    public interface ISecureFile
    {
    }
}
