/*
 * Wraps a SCORM version enum so lists can bind to it, with ToString giving the label shown for
 * each entry.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NeverTranslateNS;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter.SCORM
{
    public class SCORMVersionItem
    {
        /// <summary>
        /// Serialized to JSON as the enum member name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public InteropDependencies.Production.SCORMVersion Version { get; set; }
        /// <summary>
        /// Version 1.2 uses a fixed string and the editions use localized resources. Any other enum
        /// value throws NotImplementedException, which also surfaces from ToString.
        /// </summary>
        private string DisplayName()
        {
            string result;

            switch (Version)
            {
                case InteropDependencies.Production.SCORMVersion.OnePointTwo:
                {
                    result = NeverTranslateClass.NeverTranslate("1.2");
                    break;
                }
                case InteropDependencies.Production.SCORMVersion.SecondEdition:
                {
                    result = Resources.IDS_Scorm_Version_2nd_Edition;
                    break;
                }
                case InteropDependencies.Production.SCORMVersion.ThirdEdition:
                {
                    result = Resources.IDS_Scorm_Version_3rd_Edition;
                    break;
                }
                case InteropDependencies.Production.SCORMVersion.FourthEdition:
                {
                    result = Resources.IDS_Scorm_Version_4th_Edition;
                    break;
                }
                default:
                {
                    throw new NotImplementedException();
                }
            }

            return result;
        }
        /// <summary>
        /// Item controls that have no template display this text for each entry.
        /// </summary>
        public override string ToString()
        {
            return DisplayName();
        }
    }
}
