using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Operations on the XML document
    /// </summary>
    internal class XmlInteraction
    {
        /// <summary>
        /// Constructor using <paramref name="p_strFileName"/> instead of <see cref="XDocument"/>
        /// </summary>
        /// <param name="p_strFileName">Name of file to read</param>
        public XmlInteraction(string p_strFileName)
            : this(ReadFile(p_strFileName)) { }

        /// <summary>
        /// Constructor reading the xml file within the given XElement values.
        /// </summary>
        /// <param name="p_oXmlDocument">XML target file</param>
        public XmlInteraction(XDocument p_oXmlDocument)
        {
            if (p_oXmlDocument == null)
            {
                ArgumentNullException oEx = new ArgumentNullException();
                Logger.Instance.Exception(oEx);
                throw new ExporterException(Properties.Resources.LOGERROR_ErrorReadXml, ExitCodes.FailureXmlRead, oEx);
            }

            // Do not change order of method call in interest of keeping course of actions.
            if (!AreMeasurementGuidsUnique(p_oXmlDocument))
            {
                throw new ExporterException(
                    Properties.Resources.LOGERROR_ErrorMeasurementGuidsNotUnique,
                    ExitCodes.FailureXmlRead);
            }

            // Document is only assigned after both checks pass, so a constructed instance never
            // holds an unchecked document.
            XDocument oTransformedXmlDocument = CorrectDates(p_oXmlDocument);

            Document = oTransformedXmlDocument;
        }

        /// <summary>
        /// Corrected <see cref="XDocument"/>
        /// </summary>
        public XDocument Document { get; private set; }

        /// <summary>
        /// Detects the number of measurements in loaded XML file.
        /// </summary>
        /// <returns>Number of measurements in the target document.</returns>
        public static int GetNumberOfMeasurements(XContainer p_oDocument)
        {
            int iMeasurements = 0;
            
            // Only the first Measurements element is counted; a document without one yields zero.
            XElement oXmlMeasurements = p_oDocument
                .Descendants("Measurements")
                .FirstOrDefault();

            if (oXmlMeasurements != null)
            {
                iMeasurements = oXmlMeasurements
                    .Elements("Measurement")
                    .Count();
            }

            return iMeasurements;
        }

        /// <summary>
        /// Reads <see cref="XDocument"/> from File <paramref name="p_strFileName"/>
        /// </summary>
        /// <param name="p_strFileName">Filename to read</param>
        /// <returns>New <see cref="XDocument"/></returns>
        private static XDocument ReadFile(string p_strFileName)
        {
            try
            {
                // DTDs are ignored and no resolver is set, so external entities and schemas are
                // never fetched while reading.
                XmlReaderSettings oSettings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Ignore,
                    XmlResolver = null
                };
                using (XmlReader oReader = XmlReader.Create(p_strFileName, oSettings))
                {
                    return XDocument.Load(oReader);
                }
            }
            catch (Exception oEx)
            {
                Logger.Instance.Exception(oEx);
                throw new ExporterException(Properties.Resources.LOGERROR_ErrorReadXml, ExitCodes.FailureXmlRead, oEx);
            }
        }

        /// <summary>
        /// Detects <see cref="XElement"/>s Date, <seealso cref="DateTimeKind"/> is unspecified and iterates to local time.
        /// These elements are whipped out by a newly date/time stamp. The detected XML file follows the path <see cref="InputParameters.InputFile"/>.
        /// </summary>
        /// <param name="p_oDocument">XML target file</param>
        /// <returns>Corrected XML file in manner of an unknown date/time.</returns>
        private static XDocument CorrectDates(XDocument p_oDocument)
        {
            try
            {
                // Work on a copy so the caller's document keeps its original date strings.
                XDocument oXDoc = new XDocument(p_oDocument);
                foreach (XElement oXmlDate in oXDoc.Descendants("Date"))
                {
                    // An unparsable Date value throws and ends the whole load with the date error
                    // code.
                    DateTime oDate = DateTime.Parse(oXmlDate.Value);
                    // Dates that already carry a zone or UTC marker are left as they are; only
                    // unzoned ones are treated as local time.
                    if (oDate.Kind == DateTimeKind.Unspecified)
                    {
                        oDate = DateTime.SpecifyKind(oDate, DateTimeKind.Local);
                        // The round-trip format adds the offset, e.g. 2020-03-01T10:00:00 becomes
                        // 2020-03-01T10:00:00.0000000+01:00 on a machine at UTC+1.
                        oXmlDate.Value = oDate.ToString("o"); // ISO 8601
                    }
                }

                return oXDoc;
            }
            catch (Exception oEx)
            {
                Logger.Instance.Exception(oEx);
                throw new ExporterException(Properties.Resources.LOGERROR_ErrorXmlDate, ExitCodes.FailureXmlRead, oEx);
            }
        }

        /// <summary>
        /// Detects two or more XML file identical <see cref="XElement"/>s Measurement with same Guid Attribute.
        /// </summary>
        /// <param name="p_oDocument">XML target file</param>
        /// <returns>True on success else false</returns>
        private static bool AreMeasurementGuidsUnique(XDocument p_oDocument)
        {
            XDocument oXDoc = new XDocument(p_oDocument);
            HashSet<string> hsGuid = new HashSet<string>();
            foreach (XElement oXmlMeasurement in oXDoc.Descendants("Measurement"))
            {
                XAttribute oXmlGuid = oXmlMeasurement.Attribute("guid");

                // Measurements with a missing or blank guid are not compared, so any number of
                // them may coexist.
                if (oXmlGuid == null ||
                    string.IsNullOrWhiteSpace(oXmlGuid.Value))
                {
                    // Ok, there is no Guid to check against.
                    continue;
                }

                // Comparison is ordinal and case sensitive, so guids that differ only in letter
                // case count as different.
                if (!hsGuid.Add(oXmlGuid.Value))
                {
                    // Guid already exists in hash set, therefore value is not unique!
                    return false;
                }
            }

            return true;
        }
    }
}
