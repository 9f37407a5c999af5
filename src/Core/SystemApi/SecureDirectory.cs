using Interfaces.Core.SystemApi;
using System.IO;

namespace Core.SystemApi
{
    /// <summary>
    /// Creates the directory when it is missing; SecurePath is its full path.
    /// </summary>
    public class SecureDirectory : ISecureDirectory
    {
        public string SecurePath { get; private set; }

        public SecureDirectory(string path)
        {
            SecurePath = Directory.CreateDirectory(path).FullName;
        }
    }
}
