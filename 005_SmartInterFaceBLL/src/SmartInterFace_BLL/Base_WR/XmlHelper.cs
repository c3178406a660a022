/*
 * Reads and edits XML files, loading the whole file into an XmlDocument on every call.
 * GetXmlNodeByXpath returns the first node matching an XPath, or null. UpdateNode sets attributes
 * and child texts on the first element with a given name and saves the file back.
 */
using System.Collections;
using System.Xml;

namespace SmartInterFace_BLL.Base_WR
{
    /// <summary>
    /// XML文件的读写
    /// </summary>
    public class XmlHelper
    {
        public XmlHelper()
        {
        }

        /// <summary>
        /// 按XPath取节点
        /// </summary>
        public XmlNode GetXmlNodeByXpath(string xmlFile, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            return doc.SelectSingleNode(xpath);
        }

        /// <summary>
        /// 更新节点的属性和子节点的值，子节点不存在时添加
        /// </summary>
        public bool UpdateNode(string xmlFile, string nodeName, Hashtable attributes, Hashtable childNodes)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlFile);
                // If no such element exists, node is null and its first use throws, so the method
                // returns false with the file left as it was.
                XmlElement node = (XmlElement)doc.SelectSingleNode("//" + nodeName);
                if (attributes != null)
                    foreach (DictionaryEntry a in attributes)
                        node.SetAttribute(a.Key.ToString(), a.Value.ToString());
                // childNodes is required, because a null table throws here and the method returns
                // false. Each key is used as a relative XPath, so a plain name matches a direct
                // child.
                foreach (DictionaryEntry c in childNodes)
                {
                    XmlNode child = node.SelectSingleNode(c.Key.ToString());
                    if (child == null)
                        child = node.AppendChild(doc.CreateElement(c.Key.ToString()));
                    child.InnerText = c.Value.ToString();
                }
                doc.Save(xmlFile);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
