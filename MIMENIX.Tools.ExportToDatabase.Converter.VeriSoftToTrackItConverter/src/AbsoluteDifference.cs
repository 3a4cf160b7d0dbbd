/*
 * Reads the mean, median, minimum and maximum statistics of the Results/AbsoluteDifference section
 * of a VeriSoft XML element into the objects inherited from ResultsBase. The Data/Item children of
 * each section are found with null-conditional navigation and passed to the matching ResultsBase
 * helper, in the fixed order mean, median, minimum, maximum. Reading stops at the first absent
 * section, so the statistics after it keep their initial values while those already read stay set.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    #region Using Directives

    using System.Xml.Linq;

    using log4net;

    using MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.Properties;

    #endregion Using Directives

    /// <summary>
    ///     This class represents the VeriSoft absolute difference results.
    /// </summary>
    internal class AbsoluteDifference : ResultsBase
    {
        #region Public Methods and Operators

        /// <summary>
        ///     Reads the VeriSoft results.
        /// </summary>
        /// <param name="p_oVeriSoftOutputContent">The VeriSoft output content.</param>
        public override void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading absolute difference values...");

            // The chain yields null only when Results, AbsoluteDifference, Mean or Data is
            // missing; a Data element with no Item children gives an empty sequence, which passes
            // the check and leaves Mean unchanged.
            var absoluteDifferenceMeanDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("AbsoluteDifference"))?.Element(XName.Get("Mean"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            // A missing Mean section ends the read with only a debug entry, while a missing later
            // section logs the error resource message instead.
            if (absoluteDifferenceMeanDataItems == null)
            {
                msro_oLogger.Debug("Reading absolute difference values...");
                return;
            }

            this.GetMean(absoluteDifferenceMeanDataItems);

            // The path is resolved again from the root for each statistic rather than reusing the
            // AbsoluteDifference element found above.
            var absoluteDifferenceMedianDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("AbsoluteDifference"))?.Element(XName.Get("Median"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            if (absoluteDifferenceMedianDataItems == null)
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingAbsoluteDifference);
                return;
            }

            this.GetMedian(absoluteDifferenceMedianDataItems);

            var absoluteDifferenceMinimumDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("AbsoluteDifference"))?.Element(XName.Get("Minimum"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            if (absoluteDifferenceMinimumDataItems == null)
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingAbsoluteDifference);
                return;
            }

            this.GetMinimum(absoluteDifferenceMinimumDataItems);

            var absoluteDifferenceMaximumDataItems = p_oVeriSoftOutputContent.Element(XName.Get("Results"))
                ?.Element(XName.Get("AbsoluteDifference"))?.Element(XName.Get("Maximum"))?.Element(XName.Get("Data"))
                ?.Elements(XName.Get("Item"));

            if (absoluteDifferenceMaximumDataItems == null)
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingAbsoluteDifference);
                return;
            }

            this.GetMaximum(absoluteDifferenceMaximumDataItems);

            // Reached only when all four sections were found, even if none of their items parsed.
            msro_oLogger.Debug("Reading absolute difference values completed successfully.");
        }

        #endregion Public Methods and Operators
    }
}
