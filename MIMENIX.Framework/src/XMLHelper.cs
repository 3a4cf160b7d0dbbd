using System;
using System.Xml;

namespace MIMENIX.Framework
{
    /// <summary>
    /// Reads and writes settings as &lt;Item name=".." datatype=".."&gt;value&lt;/Item&gt; elements
    /// under a parent node, along with some helpers that edit XML files directly.
    /// </summary>
    public class XMLHelper
    {
        public static XmlNode CreateFolder(XmlNode p_oNode, string p_strFolderName)
        {
            // The parent node must belong to a document, because the new element is created
            // through OwnerDocument.
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            XmlElement oNode = oXmlDocument.CreateElement(p_strFolderName);
            p_oNode.AppendChild(oNode);
            return oNode;
        }
        public static XmlNode CreateFolder(XmlNode p_oNode, string p_strFolderName, string p_strAttrName, string p_strAttrValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            XmlElement oNode = oXmlDocument.CreateElement(p_strFolderName);
            oNode.SetAttribute(p_strAttrName, p_strAttrValue);
            p_oNode.AppendChild(oNode);
            return oNode;
        }
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, Enum p_eValue)
        {
            CreateEntry(p_oNode, p_sValueName, p_eValue.ToString());
        }

        /// <summary>
        /// Creates an entry with a string value to the xml document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_strValue">the string value</param>
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, string p_strValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            // String values are written as CDATA, so markup characters in the value are kept
            // literally.
            XmlNode oDataNode = oXmlDocument.CreateCDataSection(p_strValue);
            XmlNode ioNode = oXmlDocument.CreateNode(XmlNodeType.Element, "Item", String.Empty);
            XmlAttribute ioAttr = oXmlDocument.CreateAttribute("name");
            ioAttr.Value = p_sValueName;
            ioNode.Attributes.Append(ioAttr);
            ioAttr = oXmlDocument.CreateAttribute("datatype");
            ioAttr.Value = "System.String";
            ioNode.Attributes.Append(ioAttr);
            ioNode.AppendChild(oDataNode);
            p_oNode.AppendChild(ioNode);
        }

        /// <summary>
        /// Creates an entry with a float value to the xml document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_fValue">the float value</param>
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, float p_fValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            // A fixed "." separator makes the file independent of the machine's culture; the
            // readers parse with the same separator.
            numberFormatInfo.NumberDecimalSeparator = ".";
            // Format "f" with 7 digits writes 1.5f as "1.5000000". Values are rounded to that many
            // digits when they are written.
            numberFormatInfo.NumberDecimalDigits = 7;
            XmlNode ioNode = oXmlDocument.CreateNode(XmlNodeType.Element, "Item", String.Empty);
            XmlAttribute ioAttr = oXmlDocument.CreateAttribute("name");
            ioAttr.Value = p_sValueName;
            ioNode.Attributes.Append(ioAttr);
            ioAttr = oXmlDocument.CreateAttribute("datatype");
            ioAttr.Value = "System.Single";
            ioNode.Attributes.Append(ioAttr);
            XmlNode ioTextNode = oXmlDocument.CreateTextNode(p_fValue.ToString("f", numberFormatInfo));
            ioNode.AppendChild(ioTextNode);
            p_oNode.AppendChild(ioNode);
        }

        /// <summary>
        /// Creates an entry with a double value to the xml document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_fValue">the double value</param>
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, double p_fValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            // Uses 15 fixed decimals, so 0.1 is written as "0.100000000000000". Digits beyond the
            // 15th decimal place are lost.
            numberFormatInfo.NumberDecimalDigits = 15;
            XmlNode ioNode = oXmlDocument.CreateNode(XmlNodeType.Element, "Item", String.Empty);
            XmlAttribute ioAttr = oXmlDocument.CreateAttribute("name");
            ioAttr.Value = p_sValueName;
            ioNode.Attributes.Append(ioAttr);
            ioAttr = oXmlDocument.CreateAttribute("datatype");
            ioAttr.Value = "System.Double";
            ioNode.Attributes.Append(ioAttr);
            XmlNode ioTextNode = oXmlDocument.CreateTextNode(p_fValue.ToString("f", numberFormatInfo));
            ioNode.AppendChild(ioTextNode);
            p_oNode.AppendChild(ioNode);
        }

        /// <summary>
        /// Creates an entry with a 32 bit integer value to the xml document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_iValue">the 32 bit integer value</param>
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, int p_iValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            XmlNode ioNode = oXmlDocument.CreateNode(XmlNodeType.Element, "Item", String.Empty);
            XmlAttribute ioAttr = oXmlDocument.CreateAttribute("name");
            ioAttr.Value = p_sValueName;
            ioNode.Attributes.Append(ioAttr);
            ioAttr = oXmlDocument.CreateAttribute("datatype");
            ioAttr.Value = "System.Int32";
            ioNode.Attributes.Append(ioAttr);
            XmlNode ioTextNode = oXmlDocument.CreateTextNode(p_iValue.ToString());
            ioNode.AppendChild(ioTextNode);
            p_oNode.AppendChild(ioNode);
        }

        /// <summary>
        /// Creates an entry with a 64 bit integer value to the xml document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_lValue">the 64 bit integer value</param>
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, long p_lValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            XmlNode ioNode = oXmlDocument.CreateNode(XmlNodeType.Element, "Item", String.Empty);
            XmlAttribute ioAttr = oXmlDocument.CreateAttribute("name");
            ioAttr.Value = p_sValueName;
            ioNode.Attributes.Append(ioAttr);
            ioAttr = oXmlDocument.CreateAttribute("datatype");
            ioAttr.Value = "System.Int64";
            ioNode.Attributes.Append(ioAttr);
            XmlNode ioTextNode = oXmlDocument.CreateTextNode(p_lValue.ToString());
            ioNode.AppendChild(ioTextNode);
            p_oNode.AppendChild(ioNode);
        }

        /// <summary>
        /// Creates an entry with a boolean value to the xml document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_bValue">the boolean value</param>
        public static void CreateEntry(XmlNode p_oNode, string p_sValueName, bool p_bValue)
        {
            XmlDocument oXmlDocument = p_oNode.OwnerDocument;
            XmlNode ioNode = oXmlDocument.CreateNode(XmlNodeType.Element, "Item", String.Empty);
            XmlAttribute ioAttr = oXmlDocument.CreateAttribute("name");
            ioAttr.Value = p_sValueName;
            ioNode.Attributes.Append(ioAttr);
            ioAttr = oXmlDocument.CreateAttribute("datatype");
            ioAttr.Value = "System.Boolean";
            ioNode.Attributes.Append(ioAttr);
            XmlNode ioTextNode;
            if (p_bValue)
            {
                // Booleans are stored as "1" or "0"; the readers below treat only "1" as true.
                ioTextNode = oXmlDocument.CreateTextNode("1");
            }
            else
            {
                ioTextNode = oXmlDocument.CreateTextNode("0");
            }
            ioNode.AppendChild(ioTextNode);
            p_oNode.AppendChild(ioNode);
        }

        /// <summary>
        /// Gets a string value from the document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_sDefaultValue">the default value</param>
        /// <returns>
        /// the value with the value name or the default value
        /// if the value not exist
        /// </returns>
        public static string GetEntry(XmlNode p_oNode, string p_sValueName, string p_sDefaultValue)
        {
            // Only direct Item children of p_oNode are searched. If several items share a name,
            // the first one wins.
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return p_sDefaultValue;
            // An Item with no child node, such as an empty element, counts as absent and yields
            // the default.
            if (ioNode.FirstChild == null)
                return p_sDefaultValue;
            return ioNode.FirstChild.Value;
        }

        /// <summary>
        /// Gets a float value from the document
        /// </summary>
        /// <remarks>
        /// use the <see cref="TryGetEntry"/> if you are not really sure that the value
        /// exists.
        /// </remarks>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_fDefaultValue">the default value</param>
        /// <returns>
        /// the value with the value name or the default value
        /// if the value not exist
        /// </returns>
        public static float GetEntry(XmlNode p_oNode, string p_sValueName, float p_fDefaultValue)
        {
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return p_fDefaultValue;
            if (ioNode.FirstChild == null)
                return p_fDefaultValue;
            // float.Parse throws on text that is not numeric, so the default covers only a missing
            // value and not a malformed one.
            return System.Convert.ToSingle(float.Parse(ioNode.FirstChild.Value, numberFormatInfo));
        }
        public static double GetEntry(XmlNode p_oNode, string p_sValueName, double p_fValue)
        {
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return p_fValue;
            if (ioNode.FirstChild == null)
                return p_fValue;
            return System.Convert.ToDouble(double.Parse(ioNode.FirstChild.Value, numberFormatInfo));
        }

        /// <summary>
        /// Gets a 32 bit integer value from the document
        /// </summary>
        /// <remarks>
        /// use the <see cref="TryGetEntry"/> if you are not really sure that the value
        /// exists.
        /// </remarks>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_iDefaultValue">the default value</param>
        /// <returns>
        /// the value with the value name or the default value
        /// if the value not exist
        /// </returns>
        public static int GetEntry(XmlNode p_oNode, string p_sValueName, int p_iDefaultValue)
        {
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return p_iDefaultValue;
            if (ioNode.FirstChild == null)
                return p_iDefaultValue;
            // Convert.ToInt32 throws on non-numeric or out-of-range text; a float entry such as
            // "1.0000000" also fails here.
            return System.Convert.ToInt32(ioNode.FirstChild.Value);
        }

        /// <summary>
        /// Gets a 64 bit integer value from the document
        /// </summary>
        /// <remarks>
        /// use the <see cref="TryGetEntry"/> if you are not really sure that the value
        /// exists.
        /// </remarks>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_lDefaultValue">the default value</param>
        /// <returns>
        /// the value with the value name or the default value
        /// if the value not exist
        /// </returns>
        public static long GetEntry(XmlNode p_oNode, string p_sValueName, long p_lDefaultValue)
        {
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return p_lDefaultValue;
            if (ioNode.FirstChild == null)
                return p_lDefaultValue;
            return System.Convert.ToInt64(ioNode.FirstChild.Value);
        }

        /// <summary>
        /// Gets a boolean value from the document
        /// </summary>
        /// <remarks>
        /// use the <see cref="TryGetEntry"/> if you are not really sure that the value
        /// exists.
        /// </remarks>
        /// <param name="p_sValueName">the name of the value</param>
        /// <param name="p_bDefaultValue">the default value</param>
        /// <returns>
        /// the value with the value name or the default value
        /// if the value not exist
        /// </returns>
        public static bool GetEntry(XmlNode p_oNode, string p_sValueName, bool p_bDefaultValue)
        {
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return p_bDefaultValue;
            if (ioNode.FirstChild == null)
                return p_bDefaultValue;
            // Any text other than exactly "1", including "true", reads as false.
            if (ioNode.FirstChild.Value == "1")
                return true;
            return false;
        }

        /// <summary>
        /// Gets a string value from the document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <returns>
        ///  true if the value with this name exist otherwise false
        /// </returns>
        public static bool TryGetEntry(XmlNode p_oNode, string p_sValueName, out string p_strValue)
        {
            // On a false return the out value holds this placeholder rather than a real entry.
            p_strValue = String.Empty;
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return false;
            if (ioNode.FirstChild == null)
                return false;
            p_strValue = ioNode.FirstChild.Value;
            return true;
        }
        public static bool TryGetEntry(XmlNode p_oNode, string p_sValueName, out float p_fDefaultValue)
        {
            // -10000 is returned alongside false when the entry is missing. A stored value of
            // -10000 cannot be told apart by the value alone, so check the return value.
            p_fDefaultValue = -10000.0f;
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return false;
            if (ioNode.FirstChild == null)
                return false;
            // A present but non-numeric value throws instead of returning false.
            p_fDefaultValue = System.Convert.ToSingle(float.Parse(ioNode.FirstChild.Value, numberFormatInfo));
            return true;
        }
        public static bool TryGetEntry(XmlNode p_oNode, string p_sValueName, out double p_fValue)
        {
            p_fValue = -10000.0;
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return false;
            if (ioNode.FirstChild == null)
                return false;
            p_fValue = System.Convert.ToDouble(double.Parse(ioNode.FirstChild.Value, numberFormatInfo));
            return true;
        }

        /// <summary>
        /// Gets a 32 value bit integer from the document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <returns>
        ///  true if the value with this name exist otherwise false
        /// </returns>
        public static bool TryGetEntry(XmlNode p_oNode, string p_sValueName, out int p_iDefaultValue)
        {
            // The fallback for a missing entry comes from the shared mimenixInvalidvalue
            // constant.
            p_iDefaultValue = System.Convert.ToInt32(MIMENIXDefinesTlb51.mimenixInvalidvalue.mimenixInvalidvalue);
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return false;
            if (ioNode.FirstChild == null)
                return false;
            p_iDefaultValue = System.Convert.ToInt32(ioNode.FirstChild.Value);
            return true;
        }

        /// <summary>
        /// Gets a 64 value bit integer from the document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <returns>
        ///  true if the value with this name exist otherwise false
        /// </returns>
        public static bool TryGetEntry(XmlNode p_oNode, string p_sValueName, out long p_lDefaultValue)
        {
            p_lDefaultValue = System.Convert.ToInt64(MIMENIXDefinesTlb51.mimenixInvalidvalue.mimenixInvalidvalue);
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return false;
            if (ioNode.FirstChild == null)
                return false;
            p_lDefaultValue = System.Convert.ToInt64(ioNode.FirstChild.Value);
            return true;
        }

        /// <summary>
        /// Gets a boolean value from the document.
        /// </summary>
        /// <param name="p_sValueName">the name of the value</param>
        /// <returns>
        ///  true if the bool value with this name exist otherwise false
        /// </returns>
        public static bool TryGetEntry(XmlNode p_oNode, string p_sValueName, out bool p_bDefaultValue)
        {
            p_bDefaultValue = false;
            XmlNode ioNode = p_oNode.SelectSingleNode(BuildItemXPath(p_sValueName));
            if (ioNode == null)
                return false;
            if (ioNode.FirstChild == null)
                return false;
            // The out value is false for any text other than "1", yet the method still returns
            // true because the entry exists.
            if (ioNode.FirstChild.Value == "1")
                p_bDefaultValue = true;
            return true;
        }

        /// <summary>
        /// Sets the value of a single node in a xml file and saves the file.
        /// </summary>
        /// <param name="p_strFilePath">xml file path</param>
        /// <param name="p_strXmlPath">the matching node path in xpath (for example : //doc/select/node/add)</param>
        /// <param name="p_strValue">the new node value</param>
        public static void SetSingleNode(String p_strFilePath, string p_strXmlPath, string p_strValue)
        {
            // Enerate Xml Document //

            XmlDocument oXmlDocument;
            oXmlDocument = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched while the file loads.
            oXmlDocument.XmlResolver = null;
            oXmlDocument.Load(p_strFilePath);
            XmlNode oNode;

            // Filter out Node //

            oNode = oXmlDocument.SelectSingleNode(p_strXmlPath);
            if (oNode == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }

            if (oNode.FirstChild == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }

            // A child with a null Value is an element rather than text or CDATA, so there is no
            // text to replace.
            if (oNode.FirstChild.Value == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }

            oNode.FirstChild.Value = p_strValue;
            // Writes the whole document back to the same path.
            oXmlDocument.Save(p_strFilePath);
        }
        /// <summary>
        /// set single node
        /// </summary>
        /// <param name="p_strXmlDocument">xml document</param>
        /// <param name="p_strXmlPath">xml path</param>
        /// <param name="p_strValue">the new node value</param>
        public static void SetSingleNode(XmlDocument p_strXmlDocument, string p_strXmlPath, string p_strValue)
        {
            // Filter out Node // 

            XmlNode oNode = p_strXmlDocument.SelectSingleNode(p_strXmlPath);
            if (oNode == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }
            if (oNode.FirstChild == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }
            if (oNode.FirstChild.Value == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }

            oNode.FirstChild.Value = p_strValue;
        }

        /// <summary>
        /// Sets the value of all matching nodes in a xml file and saves the file.
        /// </summary>
        /// <param name="p_strFilePath">xml file path</param>
        /// <param name="p_strXmlPath">the matching node path in xpath (for example : //doc/select/node/add)</param>
        /// <param name="p_strValue">the new node value</param>
        public static void SetMultibleNode(String p_strFilePath, string p_strXmlPath, string p_strValue)
        {
            // Enerate Xml Document //

            XmlDocument oXmlDocument;
            oXmlDocument = new XmlDocument();
            oXmlDocument.XmlResolver = null;
            oXmlDocument.Load(p_strFilePath);

            // Filter out Node //

            XmlNodeList oNodeList = oXmlDocument.SelectNodes(p_strXmlPath);
            // SelectNodes returns an empty list when nothing matches, so no node matching leaves
            // every value unchanged and still rewrites the file.
            if (oNodeList == null)
            {
                throw new Exception("Could not found data node:" + p_strXmlPath);
            }

            foreach (XmlNode oNode in oNodeList)
            {
                // Throwing partway through leaves the nodes before it changed in memory, but
                // nothing is saved to the file.
                if (oNode.FirstChild == null)
                {
                    throw new Exception("Could not found data node:" + p_strXmlPath);
                }

                if (oNode.FirstChild.Value == null)
                {
                    throw new Exception("Could not found data node:" + p_strXmlPath);
                }

                oNode.FirstChild.Value = p_strValue;
            }

            oXmlDocument.Save(p_strFilePath);
        }
        public static void CreateSubNode<TType>(XmlNode p_oDocument, TType p_oValue, string p_strNodeName, string p_strNodeType)
        {
            XmlNode oTextValue;
            System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
            numberFormatInfo.NumberDecimalSeparator = ".";
            numberFormatInfo.NumberDecimalDigits = 7;
            if ((p_oValue is string))
            {
                oTextValue = p_oDocument.OwnerDocument.CreateCDataSection(p_oValue.ToString());
            }
            else
            {
                // The node name is only the starting text; the branches below replace it with the
                // value.
                oTextValue = p_oDocument.OwnerDocument.CreateTextNode(p_strNodeName);
                if ((p_oValue is float) || (p_oValue is double))
                {
                    // Floats are widened to double before formatting, so 0.1f is written with its
                    // double digits (about 0.100000001490116) rather than "0.1".
                    oTextValue.Value = System.Convert.ToDouble(p_oValue, numberFormatInfo).ToString(numberFormatInfo);
                }
                else
                {
                    oTextValue.Value = p_oValue.ToString();
                }
            }
            XmlNode oNode = CreateFolder(p_oDocument, p_strNodeName, "dataType", p_strNodeType);
            oNode.AppendChild(oTextValue);
            // CreateFolder has already appended the node to p_oDocument. Appending it again moves
            // it to the end, so the node appears once.
            p_oDocument.AppendChild(oNode);
        }

        /// <summary>
        /// Builds an XPath that matches Item elements by name and quotes the name so that any quote
        /// characters stay valid in the expression. A name with both quote kinds becomes concat(),
        /// for example a'b"c gives concat('a',"'",'b"c'). A null name is treated as empty.
        /// </summary>
        private static string BuildItemXPath(string p_sValueName)
        {
            string sName = p_sValueName ?? String.Empty;
            string sLiteral;
            if (!sName.Contains("'"))
                sLiteral = "'" + sName + "'";
            else if (!sName.Contains("\""))
                sLiteral = "\"" + sName + "\"";
            else
                sLiteral = "concat('" + sName.Replace("'", "',\"'\",'") + "')";
            return "Item[@name=" + sLiteral + "]";
        }
    }
}
