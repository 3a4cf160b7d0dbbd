/*
 * Loads XML files that have a known extension and a root element named MIMENIX. It compares two
 * such documents by their Version, LastModified and Content children, or compares one document's
 * version with a given version string. IsXMLFile is the gate for the file-based calls: until
 * SetKnownXMLExtensions is called the list is empty, and no file qualifies. A value that is
 * missing or can't be parsed makes the version and date comparisons answer Equal rather than fail.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace MIMENIX.ApplicationData.XML
{
    /// <summary>
    /// Reads and compares MIMENIX XML files (MIMENIX/Version, MIMENIX/LastModified, MIMENIX/Content).
    /// </summary>
    [ComVisible(false)]
    public interface IXmlTools
    {
        bool IsXMLFile(string p_strFile, out XmlDocument p_oDOM);
        mimenixFileVersion CompareVersionDOM(XmlDocument p_oSource, XmlDocument p_oDestination, mimenixCompareVersionMode p_eMode);
        mimenixFileLastModified CompareLastModifiedDOM(XmlDocument p_oSource, XmlDocument p_oDestination);
        bool CompareContentDOM(XmlDocument p_oSource, XmlDocument p_oDestination);
        void SetKnownXMLExtensions(IList<string> p_colExtensions);
        mimenixFileVersion CheckVersionDOM(XmlDocument p_oDOM, string p_strVersion, mimenixCompareVersionMode p_eMode);
        mimenixFileVersion CheckVersionFile(string p_strFile, string p_strVersion, mimenixCompareVersionMode p_eMode);
    }

    [ComVisible(false)]
    public class XMLTools : IXmlTools
    {
        /// <summary>
        /// Kept by reference as given; a file passes only if its lower-cased extension is contained
        /// in the list exactly.
        /// </summary>
        private IList<string> m_colExtensions = new List<string>();

        /// <summary>
        /// Extensions with leading dot in lower case, e.g. ".xml".
        /// </summary>
        public void SetKnownXMLExtensions(IList<string> p_colExtensions)
        {
            m_colExtensions = p_colExtensions;
        }

        /// <summary>
        /// True when the file exists, has a known extension and loads as a MIMENIX XML document.
        /// </summary>
        public bool IsXMLFile(string p_strFile, out XmlDocument p_oDOM)
        {
            p_oDOM = null;
            if (!File.Exists(p_strFile) || !m_colExtensions.Contains(Path.GetExtension(p_strFile).ToLower()))
            {
                return false;
            }
            XmlDocument oDOM = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the file is
            // loaded.
            oDOM.XmlResolver = null;
            try
            {
                oDOM.Load(p_strFile);
            }
            catch (XmlException)
            {
                // Only a parse error gives false here; other exceptions thrown by Load reach the
                // caller.
                return false;
            }
            if (oDOM.DocumentElement == null || oDOM.DocumentElement.Name != "MIMENIX")
            {
                return false;
            }
            p_oDOM = oDOM;
            return true;
        }

        public mimenixFileVersion CompareVersionDOM(XmlDocument p_oSource, XmlDocument p_oDestination, mimenixCompareVersionMode p_eMode)
        {
            return CompareVersions(GetVersion(p_oSource), GetVersion(p_oDestination), p_eMode);
        }

        public mimenixFileLastModified CompareLastModifiedDOM(XmlDocument p_oSource, XmlDocument p_oDestination)
        {
            DateTime dtSource, dtDestination;
            // A missing or badly formatted date on either side counts as Equal, just like
            // identical dates.
            if (!TryGetLastModified(p_oSource, out dtSource) || !TryGetLastModified(p_oDestination, out dtDestination) || dtSource == dtDestination)
            {
                return mimenixFileLastModified.Equal;
            }
            return dtSource > dtDestination ? mimenixFileLastModified.Newer : mimenixFileLastModified.Older;
        }

        /// <summary>
        /// Compares the Content elements, so a file saved again with the same entries is equal.
        /// </summary>
        public bool CompareContentDOM(XmlDocument p_oSource, XmlDocument p_oDestination)
        {
            // Without a Content element the whole root is used. The OuterXml strings are compared
            // as text, so for example a different attribute order counts as different content.
            XmlNode oSource = p_oSource.SelectSingleNode("MIMENIX/Content") ?? p_oSource.DocumentElement;
            XmlNode oDestination = p_oDestination.SelectSingleNode("MIMENIX/Content") ?? p_oDestination.DocumentElement;
            return oSource.OuterXml == oDestination.OuterXml;
        }

        /// <summary>
        /// Higher when the document's version is above the given version; an empty version checks nothing.
        /// </summary>
        public mimenixFileVersion CheckVersionDOM(XmlDocument p_oDOM, string p_strVersion, mimenixCompareVersionMode p_eMode)
        {
            Version oVersion;
            // An empty or unparseable version returns Equal, so nothing is checked.
            if (!Version.TryParse(p_strVersion, out oVersion))
            {
                return mimenixFileVersion.Equal;
            }
            return CompareVersions(GetVersion(p_oDOM), oVersion, p_eMode);
        }

        public mimenixFileVersion CheckVersionFile(string p_strFile, string p_strVersion, mimenixCompareVersionMode p_eMode)
        {
            XmlDocument oDOM;
            if (!IsXMLFile(p_strFile, out oDOM))
            {
                return mimenixFileVersion.Equal;
            }
            return CheckVersionDOM(oDOM, p_strVersion, p_eMode);
        }

        private static Version GetVersion(XmlDocument p_oDOM)
        {
            Version oVersion;
            XmlNode oNode = p_oDOM.SelectSingleNode("MIMENIX/Version");
            // Version.TryParse needs at least major and minor, so a lone "3" or a missing node
            // gives null.
            return oNode != null && Version.TryParse(oNode.InnerText.Trim(), out oVersion) ? oVersion : null;
        }

        private static bool TryGetLastModified(XmlDocument p_oDOM, out DateTime p_dtLastModified)
        {
            p_dtLastModified = DateTime.MinValue;
            XmlNode oNode = p_oDOM.SelectSingleNode("MIMENIX/LastModified");
            // Only this exact format in the invariant culture parses; any other text makes the
            // date count as missing.
            return oNode != null && DateTime.TryParseExact(oNode.InnerText.Trim(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out p_dtLastModified);
        }

        /// <summary>
        /// A missing version cannot be told apart and counts as equal.
        /// </summary>
        private static mimenixFileVersion CompareVersions(Version p_oFirst, Version p_oSecond, mimenixCompareVersionMode p_eMode)
        {
            if (p_oFirst == null || p_oSecond == null)
            {
                return mimenixFileVersion.Equal;
            }
            bool bFull = p_eMode == mimenixCompareVersionMode.Full;
            p_oFirst = new Version(p_oFirst.Major, p_oFirst.Minor, Math.Max(p_oFirst.Build, 0), bFull ? Math.Max(p_oFirst.Revision, 0) : 0);
            p_oSecond = new Version(p_oSecond.Major, p_oSecond.Minor, Math.Max(p_oSecond.Build, 0), bFull ? Math.Max(p_oSecond.Revision, 0) : 0);
            int iResult = p_oFirst.CompareTo(p_oSecond);
            return iResult == 0 ? mimenixFileVersion.Equal : (iResult > 0 ? mimenixFileVersion.Higher : mimenixFileVersion.Lower);
        }
    }
}
