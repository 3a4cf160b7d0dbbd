/*
 * Reads the selected record, class name and linac name from the ParametersClass section of an
 * output element into three strings. Each value is taken from the first Item under that section's
 * Data element.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System.Reflection;
    using System.Xml.Linq;
    using log4net;

    internal class ParametersClass
    {
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Empty strings rather than null are the defaults, so GetHashCode can call GetHashCode on
        /// each property after a Read that found nothing.
        /// </summary>
        public ParametersClass()
        {
            this.Record = string.Empty;
            this.Classname = string.Empty;
            this.RadiationUnit = string.Empty;
        }

        public string Record { get; set; }

        public string Classname { get; set; }
        public string RadiationUnit { get; set; }

        public void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading parameters class...");
            XElement selectedRecord = p_oVeriSoftOutputContent.Element("ParametersClass")?.Element("SelectedRecord")?.Element("Data")?.Element("Item");
            XElement selectedClassname = p_oVeriSoftOutputContent.Element("ParametersClass")?.Element("SelectedClassname")?.Element("Data")?.Element("Item");
            // RadiationUnit comes from the SelectedLinacname element; element names are matched
            // case-sensitively.
            XElement selectedLinacName = p_oVeriSoftOutputContent.Element("ParametersClass")?.Element("SelectedLinacname")?.Element("Data")?.Element("Item");

            // Blank or whitespace-only values do not overwrite the current value.
            if (!string.IsNullOrWhiteSpace(selectedRecord?.Value))
            {
                this.Record = selectedRecord.Value;
            }

            if (!string.IsNullOrWhiteSpace(selectedClassname?.Value))
            {
                this.Classname = selectedClassname.Value;
            }

            if (!string.IsNullOrWhiteSpace(selectedLinacName?.Value))
            {
                this.RadiationUnit = selectedLinacName.Value;
            }

            msro_oLogger.Debug("Reading parameters class completed successfully.");
        }

        public override int GetHashCode()
        {
            // XOR of the three strings; each must be non-null when this runs.
            return this.Record.GetHashCode() ^ this.Classname.GetHashCode() ^ this.RadiationUnit.GetHashCode();
        }
    }
}
