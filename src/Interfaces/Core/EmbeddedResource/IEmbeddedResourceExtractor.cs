/*
 * Declares access to embedded resources: listing their names and reading one by name as text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Interfaces.Core.EmbeddedResource
{
    public interface IEmbeddedResourceExtractor
    {
        IEnumerable<string> GetEnumerableResources();

        Task<string> ExtractToString(string resourceName);
    }
}
