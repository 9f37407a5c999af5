/*
 * Picks the embedded HTML license that fits the current UI language and loads it as text.
 * LoadLicenseAsync must run before LicenseContent is set. It gathers the language tags found in
 * embedded resource names, matches them against the current UI culture and region, builds a
 * resource name from the chosen tag and extracts that resource. An empty tag selects the untagged
 * resource name.
 */
using Interfaces;
using Interfaces.Core.EmbeddedResource;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace SetupRST.Tools
{
    public class LicenseLoader : ILicenseLoader
    {
        public string LicenseContent { get; private set; }
        private const string _prefix = "SetupRST.License";
        private const string _postfix = "html";
        private readonly IEmbeddedResourceExtractor _embeddedResourceExtractor;

        public LicenseLoader(IEmbeddedResourceExtractor embeddedResourceExtractor)
        {
            _embeddedResourceExtractor = embeddedResourceExtractor;
        }

        public async Task LoadLicenseAsync()
        {
            LicenseContent = await GetLocalizedLicenseAsync();
        }

        private IEnumerable<string> GetSupportedLangTags()
        {
            var langTags = new List<string>(); 
            foreach(var str in _embeddedResourceExtractor.GetEnumerableResources())
            {
                if(str.StartsWith(_prefix))
                {
                    var words = str.Split('.');
                    // The tag is the third dot-separated segment, so "SetupRST.License.es-ES.html"
                    // gives "es-ES", since the hyphen is not split. The untagged
                    // "SetupRST.License.html" contributes "html".
                    langTags.Add(words[2]);
                }
            }
            return langTags;
        }

        private async Task<string> GetLocalizedLicenseAsync()
        {
            string tag = GetLicenseTagForCurrnetUILanguage();
            string resourceName = GetManifestLicenseName(tag);
            return await _embeddedResourceExtractor.ExtractToString(resourceName);
        }



        private string GetLicenseTagForCurrnetUILanguage()
        {
            var supportedLangTags = GetSupportedLangTags();
            var tag = string.Empty;
            var twoLetterLangName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            var twoLetterISORegionName = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            // The region comes from the machine's current region, not from the UI culture. A
            // French UI on a machine set to Canada gives "fr-CA".
            var twoLetterLangNameWithRegion = twoLetterLangName + "-" + twoLetterISORegionName;

            // Chinese skips the supported-tag check and takes the parent culture's IETF tag, so
            // zh-CN yields its parent's tag, such as "zh-Hans".
            if (twoLetterLangName == "zh")
            {
                tag = CultureInfo.CurrentUICulture.Parent.IetfLanguageTag;
            }
            else if (supportedLangTags.Contains(twoLetterLangNameWithRegion)) //example: es-ES, fr-FR
            {
                tag = twoLetterLangNameWithRegion;
            }
            else if (supportedLangTags.Contains(twoLetterLangName)) //example: en, sv, pt
            {
                tag = twoLetterLangName;
            }
            else if (twoLetterLangName == "no" || twoLetterLangName == "nb" || twoLetterLangName == "nn") //Norwegian are not consistant
            {
                // All three Norwegian codes map to "no" without consulting supportedLangTags.
                tag = "no";
            }
            // This is empty when no branch matched, which makes GetManifestLicenseName return the
            // untagged name.
            return tag;
        }

        private string GetManifestLicenseName(string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                return _prefix + "." + _postfix;
            }
            // Tag "fr" gives "SetupRST.License.fr.html".
            return _prefix + "." + tag + "." + _postfix;
        }
    }
}
