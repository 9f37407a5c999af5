/*
 * Serves an assembly's manifest resources: it lists their names and reads one named resource fully
 * as text, asynchronously.
 */
using Interfaces.Core.EmbeddedResource;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Core.EmbeddedResource
{
    /// <summary>
    /// Reads the manifest resources of the given assembly.
    /// </summary>
    public class EmbeddedResourceExtractor : IEmbeddedResourceExtractor
    {
        private readonly Assembly _assembly;

        public EmbeddedResourceExtractor(Assembly assembly)
        {
            _assembly = assembly;
        }

        public IEnumerable<string> GetEnumerableResources()
        {
            return _assembly.GetManifestResourceNames();
        }

        public async Task<string> ExtractToString(string resourceName)
        {
            // For an unknown name GetManifestResourceStream returns null, so the StreamReader
            // constructor throws ArgumentNullException; disposing the reader also closes the
            // resource stream.
            using (var reader = new StreamReader(_assembly.GetManifestResourceStream(resourceName)))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }
}
