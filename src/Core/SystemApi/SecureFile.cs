using Interfaces.Core.SystemApi;
using System.IO;

namespace Core.SystemApi
{
    /// <summary>
    /// Creates the file when it is missing.
    /// </summary>
    public class SecureFile : ISecureFile
    {
        public SecureFile(string path)
        {
            if (!File.Exists(path))
            {
                File.Create(path).Dispose();
            }
        }
    }
}
