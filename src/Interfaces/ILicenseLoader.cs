/*
 * Declares loading license text asynchronously; LicenseContent is meant to be read after that load
 * completes.
 */
using System.Threading.Tasks;

namespace Interfaces
{
    public interface ILicenseLoader
    {
        string LicenseContent { get; }

        Task LoadLicenseAsync();
    }
}
