using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.MIMENIXAnalyzeToTrackIt
{
    /// <summary>
    /// Converter for exporting MIMENIXAnalyze xml export document.
    /// </summary>
    public class CydaRa : ConverterBase
    {
        /// <summary>
        /// Property that returns the source application identifier of the converter.
        /// </summary>
        public override String ApplicationIdentifier => "PTWANALYZE";

        /// <summary>
        /// Converts the given export request and its attachments into the intermediate TrackIt output.
        /// </summary>
        /// <param name="p_oRequestContent">Request containing the source application's export.</param>
        /// <param name="p_oTrackitModel">Output TrackIt data model.</param>
        protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
        {
            Request = p_oRequestContent;
            TrackitDataModel = p_oTrackitModel;
            msro_oLogger.Debug("Started creating intermediate output ...");

            TrackitDataModel.TrackItApplicationIdentifier = ExportToDatabase.TrackitDataModel.TrackItApplication.MimenixAnalyze;

            //Get Export-file
            XElement oFileNode = p_oRequestContent.Element("Request")?.Element("Files")?.Element("File");
            // Without an export file, nothing is read and the model keeps only the application
            // identifier set above; no converter name or version is recorded.
            if (null == oFileNode)
            {
                 msro_oLogger.Error(Resource.LOGERROR_FileNotExist);
                return;
            }

            msro_oLogger.Debug($"Reading source file: \'{oFileNode.Value}\'.");

            // The File node's text is used as a path; Load throws if the file is missing or not
            // well-formed XML, and the exception is not caught here.
            XDocument oDoc = XDocument.Load(oFileNode.Value);

            msro_oLogger.Debug($"Reading source file \'{oFileNode.Value}\' successfully completed.");

            //Make Version (TimeStamp in output) ISO8601 conform!!!
            //Get Node "LastModified" from XML-Export:
            XElement oVersionNode = oDoc.Document?.Element("MIMENIX")?.Element("LastModified");
            //Check if node is available:
            if (oVersionNode != null)
            {
                //Convert Date:
                String sISODateTime = ConverterUtilities.GetDateTimeAsISO8601String(oVersionNode.Value);
                //Overwrite Value:
                oVersionNode.Value = sISODateTime;
            }

            //FileVersion of the converter assembly:
            String sFileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

            //Author for exports without author:
            StringBuilder oAuthorStringBuilder = new StringBuilder();
            // The fallback author is built as "AssemblyName, Version=FileVersion" and is used only
            // when the export has no Author node.
            oAuthorStringBuilder.Append(Assembly.GetExecutingAssembly().GetName().Name); //Use AssemblyName as fallback...
            oAuthorStringBuilder.Append(", Version=");
            oAuthorStringBuilder.Append(sFileVersion);

            //If "Author" node is NOT in the export:
            if (null == oDoc.Document?.Element("MIMENIX")?.Element("Author"))
            {
                // Create Tag for Author:
                oDoc.Document?.Element("MIMENIX")?.Add(new XElement("Author", oAuthorStringBuilder.ToString()));
            }

            // Runs after LastModified was converted and after the Author node was added; only
            // elements named "Date" are rewritten here, so LastModified depends on the earlier
            // step.
            foreach (XElement oNode in oDoc.Document.Descendants("Date"))
            {
                //Replace all "Date":
                oNode.Value = ConverterUtilities.GetDateTimeAsISO8601String(oNode.Value);
            }
            msro_oLogger.Debug("Replaced all dates with ISO8601 conform dates.");

            //Remove duplicate measurements (same serial, date, in different folders):
            RemoveMeasurementDuplicates(oDoc.Document?.Element("MIMENIX")?.Element("Content")?.Element("Measurements"));

            XElement oContentNode = oDoc.Document?.Element("MIMENIX")?.Element("Content");

            //Additional properties:
            TrackitDataModel.ApplicationVersion = new Version(1, 1, 0, 0);
            // The converter name and file version are taken from the executing assembly, so they
            // describe this converter, not the exported application.
            TrackitDataModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
            TrackitDataModel.ConverterAssemblyFileVersion = sFileVersion;

            // When the export has no Content node, the model is not deserialized but still carries
            // the converter name and version.
            if (null != oContentNode)
            {
                // Must run before Deserialize so the data model reads the unit from the Values
                // node; when Values already has a unit, the MeasValues attribute is left in place.
                CorrectBug5683(oContentNode);
                TrackitDataModel.Deserialize(oContentNode);
            }

            msro_oLogger.Debug("Finished creating intermediate  output.");
        }

        /// <summary>
        /// Releasing converter.
        /// </summary>
        /// <param name="p_bDisposing">Disposing indicator.</param>
        protected override void Dispose(Boolean p_bDisposing)
        {
            // There are no resources to release, so only the disposed flag is set; repeated calls
            // leave it true.
            if (!IsDisposed)
            {
            }

            IsDisposed = true;
        }

        /// <summary>
        /// Moves the unit attribute from the MeasValues node to the Values node inside the MeasValues node
        /// </summary>
        /// <param name="p_oContentNode">Content node of the export.</param>
        private void CorrectBug5683(XElement p_oContentNode)
        {
            //Go to MeasData:
            foreach (XElement oMeasurementNode in p_oContentNode?.Element("Measurements")?.Elements("Measurement") ?? Enumerable.Empty<XElement>())
            {
                //Go to MeasValues (there can be more than one per MeasData):
                foreach (XElement oMeasValuesNode in oMeasurementNode.Element("MeasData")?.Elements("MeasValues") ?? Enumerable.Empty<XElement>())
                {
                    //Does MeasValues have a unit?
                    XAttribute oUnitAttribute = oMeasValuesNode?.Attribute("unit");
                    // A MeasValues node without a Values child keeps its unit attribute unchanged.
                    if (oUnitAttribute != null)
                    {
                        //Get Values node from MeasValues:
                        XElement oValuesNode = oMeasValuesNode.Element("Values");

                        //Does Values node already have a unit attribute?
                        if (oValuesNode != null && oValuesNode.Attribute("unit") == null)
                        {
                            //Copy string of unit and add to Values node:
                            oValuesNode.Add(new XAttribute("unit", oUnitAttribute.Value));

                            //Remove unit attribute from MeasValues node:
                            oMeasValuesNode.Attribute("unit")?.Remove();
                        }
                    }
                }
            }
        }
    }
}
