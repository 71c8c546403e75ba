/*
 * Two lists of assembly names serialized by XmlSerializer under a ConfigurationSettings root, each
 * as a wrapper element with one child per name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AutomationManager.Common.Models
{
    [XmlRoot(ElementName = "ConfigurationSettings")]
    public class ConfigurationSettings
    {
        [XmlArray]
        [XmlArrayItem(ElementName = "InternalAssemly")]
        public List<string> InternalAssemlies { get; set; }

        [XmlArray]
        [XmlArrayItem(ElementName = "ThirdPartyAssembly")]
        public List<string> ThirdPartyAssemblies { get; set; }

    }
}
