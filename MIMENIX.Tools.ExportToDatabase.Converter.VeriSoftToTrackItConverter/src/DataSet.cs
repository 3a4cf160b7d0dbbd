/*
 * Reads the DataSetA and DataSetB sections of an output element into two lists of file paths and
 * two optional depths. Read walks DataSet/Data/DataSetA and DataSetB and collects each Item named
 * "File" after stripping its prefix tags. It then hands the same Item lists to ReadFileDepths,
 * which looks for FileDepthA among the A items and FileDepthB among the B items. Missing sections
 * leave the lists empty and the depths null, and GetHashCode folds all four properties into one
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Globalization;
using System.Xml.Linq;
using log4net;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    internal class DataSet
    {
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Starts with both depths null and both lists empty, so a Read that finds nothing still
        /// leaves non-null collections to enumerate.
        /// </summary>
        public DataSet()
        {
            this.FileDepthA = default(double?);
            this.FileDepthB = default(double?);
            this.FilesA = new List<String>();
            this.FilesB = new List<String>();
        }

        public double? FileDepthA { get; protected set; }

        public double? FileDepthB { get; protected set; }

        public IList<string> FilesA { get; protected set; }

        public IList<string> FilesB { get; protected set; }

        /// <summary>
        /// Read appends to FilesA and FilesB and never clears them, so calling it twice on one
        /// instance accumulates the paths from both calls.
        /// </summary>
        public void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading data set...");
            // Each ?. step yields null when an element on the path is absent, so a missing
            // DataSet, Data or DataSetA makes xElementsA null rather than empty. ToList
            // materialises the items once, so both the File filter and ReadFileDepths can
            // enumerate them.
            var xElementsA = p_oVeriSoftOutputContent.Element("DataSet")?.Element("Data")?.Element("DataSetA")?.Elements("Item").ToList();
            var xElementsB = p_oVeriSoftOutputContent.Element("DataSet")?.Element("Data")?.Element("DataSetB")?.Elements("Item").ToList();

            // Only Items whose name attribute is exactly "File" are kept; the comparison is
            // case-sensitive.
            var fileElementsA = xElementsA?.Where(x => x.Attribute("name")?.Value == "File");
            var fileElementsB = xElementsB?.Where(x => x.Attribute("name")?.Value == "File");

            if (fileElementsA != null)
            {
                foreach (XElement xFile in fileElementsA)
                {
                    // Blank or whitespace-only values are skipped before any string work.
                    if (!string.IsNullOrWhiteSpace(xFile.Value))
                    {
                        try
                        {
                            //Remove GL: and TL: tags and trim
                            string filePath = xFile.Value.Replace("GL: ", string.Empty);
                            // Example: " GL: plan.dcm " becomes " plan.dcm " after the first
                            // Replace and "plan.dcm" after Trim; only the exact forms with one
                            // trailing space are removed.
                            filePath = filePath.Replace("TL: ", string.Empty).Trim();
                            // Constructing a FileInfo checks the path's format without requiring
                            // the file to exist; when the constructor throws, the empty catch
                            // drops the entry, so only paths it accepts are added.
                            FileInfo test = new FileInfo(filePath);
                            this.FilesA.Add(filePath);
                        }
                        catch { }
                    }
                }
            }

            // Same steps as for set A, adding into FilesB.
            if (fileElementsB != null)
            {
                foreach (XElement xFile in fileElementsB)
                {
                    if (!string.IsNullOrWhiteSpace(xFile.Value))
                    {
                        try
                        {
                            //Remove GL: and TL: tags and trim
                            string filePath = xFile.Value.Replace("GL: ", string.Empty);
                            filePath = filePath.Replace("TL: ", string.Empty).Trim();
                            FileInfo test = new FileInfo(filePath);
                            this.FilesB.Add(filePath);
                        }
                        catch { }
                    }
                }
            }

            // Depths are read after the files, from the same materialised Item lists, and either
            // list may be null.
            this.ReadFileDepths(xElementsA, xElementsB);

            msro_oLogger.Debug("Reading data set completed successfully.");
        }

        /// <summary>
        /// Combines both depths and every path with XOR, so the result does not depend on the order
        /// of paths within a list or on which list holds a given path.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = this.FileDepthA.GetHashCode() ^ this.FileDepthB.GetHashCode();

            if (this.FileDepthA != null)
            {
                hash = hash ^ this.FileDepthA.GetHashCode();
            }

            if (this.FileDepthB != null)
            {
                hash = hash ^ this.FileDepthB.GetHashCode();
            }

            foreach (string file in this.FilesA)
            {
                hash ^= file.GetHashCode();
            }

            foreach (string file in this.FilesB)
            {
                hash ^= file.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Looks up FileDepthA only among the A items and FileDepthB only among the B items; a
        /// depth stays null when its Item is absent, blank or unparsable.
        /// </summary>
        protected void ReadFileDepths(IEnumerable<XElement> p_oXElementsA, IEnumerable<XElement> p_oXElementsB)
        {
            // A fixed '.' decimal separator makes parsing independent of the current culture:
            // "2.5" gives 2.5, while "2,5" fails TryParse under NumberStyles.Float and leaves the
            // depth unchanged.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            // An Item without a name attribute is skipped, as with the ?. checks used elsewhere.
            XElement xElementFileDepthA = p_oXElementsA?.FirstOrDefault(x => x.Attribute("name")?.Value == "FileDepthA");
            if (!string.IsNullOrWhiteSpace(xElementFileDepthA?.Value))
            {
                // The value is parsed as a float and widened to double on assignment, so it
                // carries only float precision.
                if (float.TryParse(xElementFileDepthA.Value, NumberStyles.Float, nfi, out float value))
                {
                    this.FileDepthA = value;
                }
            }

            XElement xElementFileDepthB = p_oXElementsB?.FirstOrDefault(x => x.Attribute("name")?.Value == "FileDepthB");
            if (!string.IsNullOrWhiteSpace(xElementFileDepthB?.Value))
            {
                if (float.TryParse(xElementFileDepthB.Value, NumberStyles.Float, nfi, out float value))
                {
                    this.FileDepthB = value;
                }
            }
        }
    }
}
