/*
 * Reads the mean, median, minimum and maximum statistics of the Results/Compare section of a
 * VeriSoft XML element into the objects inherited from ResultsBase, calling its GetMean,
 * GetMedian, GetMinimum and GetMaximum helpers in that order. Each section is looked up from the
 * root through null-conditional navigation, and the first missing section ends Read with a debug
 * entry. The statistics after that section keep their initial values, while those already read
 * remain set.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    #region Using Directives

    using System.Xml.Linq;

    using log4net;

    #endregion Using Directives

    /// <summary>
    ///     This class represents the VeriSoft compare results.
    /// </summary>
    internal class Compare : ResultsBase
    {
        #region Public Methods and Operators

        /// <summary>
        ///     Reads the VeriSoft results.
        /// </summary>
        /// <param name="p_oVeriSoftOutputContent">The VeriSoft output content.</param>
        public override void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading compare results...");

            // Null here means Results, Compare, Mean or Data is absent; an empty Data element
            // still reaches GetMean, which then sets nothing.
            var absoluteDifferenceMeanDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("Compare"))?.Element(XName.Get("Mean"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            if (absoluteDifferenceMeanDataItems == null)
            {
                msro_oLogger.Debug("Reading compare results...");
                return;
            }

            this.GetMean(absoluteDifferenceMeanDataItems);

            var l_oCompareMedianDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("Compare"))?.Element(XName.Get("Median"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            // Returning here leaves Mean filled and Median, Minimum and Maximum untouched.
            if (l_oCompareMedianDataItems == null)
            {
                msro_oLogger.Debug("Reading compare results...");
                return;
            }

            this.GetMedian(l_oCompareMedianDataItems);

            var l_oCompareMinimumDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("Compare"))?.Element(XName.Get("Minimum"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            if (l_oCompareMinimumDataItems == null)
            {
                msro_oLogger.Debug("Reading compare results...");
                return;
            }

            this.GetMinimum(l_oCompareMinimumDataItems);

            var l_oCompareMaximumDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("Compare"))?.Element(XName.Get("Maximum"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            if (l_oCompareMaximumDataItems == null)
            {
                msro_oLogger.Debug("Reading compare results...");
                return;
            }

            this.GetMaximum(l_oCompareMaximumDataItems);

            // Logged only after all four sections were found.
            msro_oLogger.Debug("Reading compare results completed successfully.");
        }

        #endregion Public Methods and Operators
    }
}
