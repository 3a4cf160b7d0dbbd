/*
 * Holds the four summary statistics of one VeriSoft result section and the parsing shared by the
 * derived readers. A derived class's Read locates the Data/Item elements of each section and
 * passes them to GetMean, GetMedian, GetMinimum or GetMaximum. These helpers pick items by their
 * name attribute and write the parsed values into the statistic objects created by the
 * constructor. Numbers are parsed with '.' as the decimal separator whatever the machine's
 * culture. Any item that is missing, blank or unparsable leaves the earlier value in place, so a
 * partial document yields partial results rather than an exception.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    using log4net;

    #endregion Using Directives

    /// <summary>
    ///     The base class of all results.
    /// </summary>
    internal abstract class ResultsBase
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ResultsBase" /> class.
        /// </summary>
        protected ResultsBase()
        {
            // The four properties are get-only and assigned once here; the helpers never replace
            // them but set their members in place, so they are not null even when a derived Read
            // returns before reaching a section.
            this.Mean = new ValueUnitPair();
            this.Median = new ValueUnitPair();
            this.Maximum = new MaxMin();
            this.Minimum = new MaxMin();
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        ///     Gets the maximum.
        /// </summary>
        /// <value>The maximum.</value>
        public MaxMin Maximum { get; }

        /// <summary>
        ///     Gets the mean.
        /// </summary>
        /// <value>The mean.</value>
        public ValueUnitPair Mean { get; }

        /// <summary>
        ///     Gets the median.
        /// </summary>
        /// <value>The median.</value>
        public ValueUnitPair Median { get; }

        /// <summary>
        ///     Gets the minimum.
        /// </summary>
        /// <value>The minimum.</value>
        public MaxMin Minimum { get; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        ///     Returns the hash code for the results.
        /// </summary>
        /// <returns>The hash code for the results.</returns>
        public override int GetHashCode()
        {
            // XOR of the four statistic objects' hash codes; the order of the operands does not
            // change the result.
            return this.Mean.GetHashCode() ^ this.Median.GetHashCode() ^ this.Maximum.GetHashCode()
                   ^ this.Minimum.GetHashCode();
        }

        /// <summary>
        ///     Reads the VeriSoft results.
        /// </summary>
        /// <param name="p_oVeriSoftOutputContent">The VeriSoft output content.</param>
        public abstract void Read(XElement p_oVeriSoftOutputContent);

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        ///     Gets the maximum.
        /// </summary>
        /// <param name="p_oMaximum">The maximum XML.</param>
        protected void GetMaximum(IEnumerable<XElement> p_oMaximum)
        {
            // Parses the Value, XPosition, YPosition and ZPosition items as floats and copies Unit
            // as text into Maximum. The fixed '.' separator makes parsing independent of the
            // current culture: with NumberStyles.Float, '12.5' and '1.25e1' both give 12.5, while
            // '12,5' fails and leaves Maximum.Value as it was.
            var l_oNumberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };

            // Materializes the sequence once, because it is searched five times below and a lazy
            // Elements query would otherwise be enumerated again on each search.
            var l_oMaximumXMLContents = p_oMaximum as IList<XElement> ?? p_oMaximum.ToList();

            // VERISOFT->3D_Generic->Results->Compare->Maximum->Data->Item (name = Value)
            var l_oValue = l_oMaximumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Value");
            // FirstOrDefault takes the first Item whose name attribute is Value, so duplicates are
            // ignored and items without a name attribute never match; a null match or blank text
            // skips parsing.
            if (!string.IsNullOrWhiteSpace(l_oValue?.Value)
                && float.TryParse(l_oValue.Value, NumberStyles.Float, l_oNumberFormat, out var l_fMaximumValue))
            {
                this.Maximum.Value = l_fMaximumValue;
            }

            // VERISOFT->3D_Generic->Results->Compare->Maximum->Data->Item (name = Unit)
            var l_oUnit = l_oMaximumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Unit");
            if (!string.IsNullOrWhiteSpace(l_oUnit?.Value))
            {
                // The unit is stored as it stands: XElement.Value joins all descendant text, and
                // surrounding whitespace is kept.
                this.Maximum.Unit = l_oUnit.Value;
            }

            // VERISOFT->3D_Generic->Results->Compare->Maximum->Data->Item (name = XPosition)
            var l_oPositionX =
                l_oMaximumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "XPosition");
            // Each coordinate is handled on its own, so a missing X does not prevent Y or Z from
            // being read.
            if (!string.IsNullOrWhiteSpace(l_oPositionX?.Value)
                && float.TryParse(l_oPositionX.Value, NumberStyles.Float, l_oNumberFormat,
                    out var l_fMaximumPositionX))
            {
                this.Maximum.PositionX = l_fMaximumPositionX;
            }

            // VERISOFT->3D_Generic->Results->Compare->Maximum->Data->Item (name = YPosition)
            var l_oPositionY =
                l_oMaximumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "YPosition");
            if (!string.IsNullOrWhiteSpace(l_oPositionY?.Value)
                && float.TryParse(l_oPositionY.Value, NumberStyles.Float, l_oNumberFormat,
                    out var l_fMaximumPositionY))
            {
                this.Maximum.PositionY = l_fMaximumPositionY;
            }

            // VERISOFT->3D_Generic->Results->Compare->Maximum->Data->Item (name = ZPosition)
            var l_oPositionZ =
                l_oMaximumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "ZPosition");
            if (!string.IsNullOrWhiteSpace(l_oPositionZ?.Value)
                && float.TryParse(l_oPositionZ.Value, NumberStyles.Float, l_oNumberFormat,
                    out var l_fMaximumPositionZ))
            {
                this.Maximum.PositionZ = l_fMaximumPositionZ;
            }
        }

        /// <summary>
        ///     Gets the mean.
        /// </summary>
        /// <param name="p_oMean">The mean XML.</param>
        protected void GetMean(IEnumerable<XElement> p_oMean)
        {
            // Reads only Value and Unit into Mean, with the same culture-independent '.' parsing
            // as GetMaximum; no positions are looked up for the mean.
            var l_oNumberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };

            // Converted to a list because the sequence is searched twice below.
            var l_oMeanXMLContents = p_oMean as IList<XElement> ?? p_oMean.ToList();

            // VERISOFT->3D_Generic->Results->Compare->Mean->Data->Item (name = Value)
            var l_oValue = l_oMeanXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Value");
            // For example an Item named Value with text ' 0.25 ' parses to 0.25, since
            // NumberStyles.Float allows leading and trailing white space; text such as 'n/a' fails
            // TryParse and Mean.Value keeps its earlier value.
            if (!string.IsNullOrWhiteSpace(l_oValue?.Value)
                && float.TryParse(l_oValue.Value, NumberStyles.Float, l_oNumberFormat, out var l_fMeanValue))
            {
                this.Mean.Value = l_fMeanValue;
            }

            // VERISOFT->3D_Generic->Results->Compare->Mean->Data->Item (name = Unit)
            var l_oUnit = l_oMeanXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Unit");
            if (!string.IsNullOrWhiteSpace(l_oUnit?.Value))
            {
                this.Mean.Unit = l_oUnit.Value;
            }
        }

        /// <summary>
        ///     Gets the median.
        /// </summary>
        /// <param name="p_oMedian">The median XML.</param>
        protected void GetMedian(IEnumerable<XElement> p_oMedian)
        {
            // Same logic as GetMean, targeting Median.
            var l_oNumberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };

            var l_oMedianXMLContents = p_oMedian as IList<XElement> ?? p_oMedian.ToList();

            // VERISOFT->3D_Generic->Results->Compare->Median->Data->Item (name = Value)
            var l_oValue = l_oMedianXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Value");
            // Only the first Item named Value counts; a failed parse leaves Median.Value
            // unchanged.
            if (!string.IsNullOrWhiteSpace(l_oValue?.Value)
                && float.TryParse(l_oValue.Value, NumberStyles.Float, l_oNumberFormat, out var l_fMedianValue))
            {
                this.Median.Value = l_fMedianValue;
            }

            // VERISOFT->3D_Generic->Results->Compare->Median->Data->Item (name = Unit)
            var l_oUnit = l_oMedianXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Unit");
            // Whitespace-only unit text is skipped, so Median.Unit keeps its earlier value.
            if (!string.IsNullOrWhiteSpace(l_oUnit?.Value))
            {
                this.Median.Unit = l_oUnit.Value;
            }
        }

        /// <summary>
        ///     Gets the minimum.
        /// </summary>
        /// <param name="p_oMinimum">The minimum XML.</param>
        protected void GetMinimum(IEnumerable<XElement> p_oMinimum)
        {
            // Mirrors GetMaximum for Minimum: Value and the three positions are parsed as floats
            // with '.' decimals, and Unit is copied as text.
            var l_oNumberFormat = new NumberFormatInfo { NumberDecimalSeparator = "." };

            var l_oMinimumXMLContents = p_oMinimum as IList<XElement> ?? p_oMinimum.ToList();

            // VERISOFT->3D_Generic->Results->Compare->Minimum->Data->Item (name = Value)
            var l_oValue = l_oMinimumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Value");
            if (!string.IsNullOrWhiteSpace(l_oValue?.Value)
                && float.TryParse(l_oValue.Value, NumberStyles.Float, l_oNumberFormat, out var l_fMinimumValue))
            {
                this.Minimum.Value = l_fMinimumValue;
            }

            // VERISOFT->3D_Generic->Results->Compare->Minimum->Data->Item (name = Unit)
            var l_oUnit = l_oMinimumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Unit");
            if (!string.IsNullOrWhiteSpace(l_oUnit?.Value))
            {
                this.Minimum.Unit = l_oUnit.Value;
            }

            // VERISOFT->3D_Generic->Results->Compare->Minimum->Data->Item (name = XPosition)
            var l_oPositionX =
                l_oMinimumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "XPosition");
            // Thousands separators are not part of NumberStyles.Float, so text like '1,000.5'
            // fails and PositionX is left unchanged.
            if (!string.IsNullOrWhiteSpace(l_oPositionX?.Value)
                && float.TryParse(l_oPositionX.Value, NumberStyles.Float, l_oNumberFormat,
                    out var l_fMinimumPositionX))
            {
                this.Minimum.PositionX = l_fMinimumPositionX;
            }

            // VERISOFT->3D_Generic->Results->Compare->Minimum->Data->Item (name = YPosition)
            var l_oPositionY =
                l_oMinimumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "YPosition");
            if (!string.IsNullOrWhiteSpace(l_oPositionY?.Value)
                && float.TryParse(l_oPositionY.Value, NumberStyles.Float, l_oNumberFormat,
                    out var l_fMinimumPositionY))
            {
                this.Minimum.PositionY = l_fMinimumPositionY;
            }

            // VERISOFT->3D_Generic->Results->Compare->Minimum->Data->Item (name = ZPosition)
            var l_oPositionZ =
                l_oMinimumXMLContents.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "ZPosition");
            // As with X and Y, float.TryParse accepts a sign and an exponent here, so '-3.0E-2'
            // gives -0.03 for PositionZ.
            if (!string.IsNullOrWhiteSpace(l_oPositionZ?.Value)
                && float.TryParse(l_oPositionZ.Value, NumberStyles.Float, l_oNumberFormat,
                    out var l_fMinimumPositionZ))
            {
                this.Minimum.PositionZ = l_fMinimumPositionZ;
            }
        }

        #endregion Methods

        #region Static Fields

        /// <summary>
        ///     The logger used for log messages.
        /// </summary>
        protected static readonly ILog msro_oLogger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Static Fields
    }
}
