/*
 * Provides null-check extension methods that can be called even on a null receiver. ThrowOnNull
 * throws ArgumentNullException, naming the argument when one is given. ThrowOnNullOrEmpty throws
 * ArgumentException for a null or empty string, with a message that includes argName when
 * supplied.
 */
using System;

namespace SetupRST.Tools
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this object source)
        {
            return source == null;
        }

        public static bool IsNotNull(this object source)
        {
            return !source.IsNull();
        }

        public static void ThrowOnNull(this object source, string argName = null)
        {
            if (source.IsNull())
            {
                if (argName.IsNull())
                {
                    throw new ArgumentNullException();
                }
                throw new ArgumentNullException(argName);
            }
        }

        public static void ThrowOnNullOrEmpty(this string source, string argName = null)
        {
            if (string.IsNullOrEmpty(source))
            {
                if (argName.IsNull())
                {
                    throw new ArgumentException("Provided string can't be null or empty.");
                }
                throw new ArgumentException("Provided string for " + argName + " can't be null or empty");
            }
        }
    }
}
