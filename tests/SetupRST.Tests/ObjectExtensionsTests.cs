/*
 * Checks the null guards. ThrowOnNull throws ArgumentNullException whose ParamName is the given
 * name, or null when no name is passed. ThrowOnNullOrEmpty throws ArgumentException for null or
 * empty strings. Non-null and non-empty values pass without throwing.
 */
using SetupRST.Tools;
using System;
using Xunit;

namespace SetupRST.Tests
{
    public class ObjectExtensionsTests
    {
        [Fact]
        public void ThrowOnNullNamesTheArgumentOnlyWhenGiven()
        {
            Assert.Equal("config", Assert.Throws<ArgumentNullException>(() => ((object)null).ThrowOnNull("config")).ParamName);
            Assert.Null(Assert.Throws<ArgumentNullException>(() => ((object)null).ThrowOnNull()).ParamName);
            // Passes only if no exception is thrown for a non-null value.
            new object().ThrowOnNull("config");
        }

        [Fact]
        public void ThrowOnNullOrEmptyRejectsNullAndEmptyWithArgumentException()
        {
            // The wording differs with and without a name: the named message has no final period,
            // the unnamed one has.
            Assert.Equal("Provided string for name can't be null or empty",
                Assert.Throws<ArgumentException>(() => "".ThrowOnNullOrEmpty("name")).Message);
            Assert.Equal("Provided string can't be null or empty.",
                Assert.Throws<ArgumentException>(() => ((string)null).ThrowOnNullOrEmpty()).Message);
            "a".ThrowOnNullOrEmpty("name");
        }
    }
}
