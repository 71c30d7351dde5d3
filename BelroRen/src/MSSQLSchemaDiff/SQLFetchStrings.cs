/*
 * Reads named string settings from an XML document loaded through the write-only SQLFetchXML
 * property.
 */
using System.Xml;

namespace BelroRen.MSSQLSchemaDiff
{
	public class SQLFetchStrings
    {
        public string SQLFetchXML { set { _Doc.LoadXml(value); } }
        private XmlDocument _Doc = new XmlDocument();

        public string GetSetting(string Name)
        {
            return (GetSetting(Name, string.Empty));
        }
        
        public string GetSetting(string Name, string DefaultValue)
        {
            // Takes the first matching value element in document order under a setting with that
            // name attribute; no match, or no document loaded yet, returns DefaultValue.
            XmlElement xmlValue = (XmlElement)_Doc.SelectSingleNode("//setting[@name='" + Name + "']//value");
            if (xmlValue != null)
            {
                return (xmlValue.InnerText);
            }
            else
            {
                return DefaultValue;
            }
        }
    }
}
