/*
 * Tests how LicenseLoader picks an embedded license page from the current UI culture. The theory
 * loads real pages from the loader's assembly and checks the lang attribute of the page chosen for
 * each culture. The fact uses a fake extractor whose content is the resource name itself, so the
 * name that was chosen can be asserted directly. A helper sets CurrentUICulture around each load
 * and restores it afterwards.
 */
using Core.EmbeddedResource;
using Interfaces.Core.EmbeddedResource;
using SetupRST.Tools;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xunit;

namespace SetupRST.Tests
{
    public class LicenseLoaderTests
    {
        [Theory]
        [InlineData("de-DE", "lang=\"en\"")]
        [InlineData("nb-NO", "lang=\"no\"")]
        [InlineData("zh-CN", "lang=\"zh-Hans\"")]
        [InlineData("zh-TW", "lang=\"zh-Hant\"")]
        public void LoadLicenseAsyncLoadsTheEmbeddedPageForTheUILanguage(string culture, string expected)
        {
            var content = Load(culture, new EmbeddedResourceExtractor(typeof(LicenseLoader).Assembly));

            Assert.Contains(expected, content);
        }

        [Fact]
        public void LoadLicenseAsyncPrefersLanguageWithRegionThenBareLanguage()
        {
            // The expected name joins the UI language with the machine's current region, not the
            // culture's own region: on a machine whose region is US, fr-FR must pick
            // SetupRST.License.fr-US.html over SetupRST.License.fr.html.
            var withRegion = "fr-" + RegionInfo.CurrentRegion.TwoLetterISORegionName;
            var extractor = new NameExtractor("SetupRST.License.html", "SetupRST.License." + withRegion + ".html",
                "SetupRST.License.fr.html", "SetupRST.License.sv.html");

            Assert.Equal("SetupRST.License." + withRegion + ".html", Load("fr-FR", extractor));
            // No sv page with a region exists, so sv-SE must fall back to the bare sv page rather
            // than to the plain SetupRST.License.html.
            Assert.Equal("SetupRST.License.sv.html", Load("sv-SE", extractor));
        }

        private static string Load(string culture, IEmbeddedResourceExtractor extractor)
        {
            // Kept so the finally block can restore the culture even when the load throws, and
            // later tests do not run under the changed culture.
            var previous = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            try
            {
                var loader = new LicenseLoader(extractor);
                // Blocks on the load so LicenseContent is filled before it is returned.
                loader.LoadLicenseAsync().GetAwaiter().GetResult();
                return loader.LicenseContent;
            }
            finally
            {
                CultureInfo.CurrentUICulture = previous;
            }
        }

        /// <summary>
        /// Lists the given resource names and hands back the name asked for as its content.
        /// </summary>
        private class NameExtractor : IEmbeddedResourceExtractor
        {
            private readonly string[] _names;

            public NameExtractor(params string[] names)
            {
                _names = names;
            }

            public IEnumerable<string> GetEnumerableResources()
            {
                return _names;
            }

            public Task<string> ExtractToString(string resourceName)
            {
                // Returns the requested name as the content, so Load hands back which resource the
                // loader chose.
                return Task.FromResult(resourceName);
            }
        }
    }
}
