using System;
using System.Linq;
using System.Xml.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// Reads al parameters from VeriSoft Report Generation
    /// </summary>
    internal class VeriSoftReader : VeriSoftReaderBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VeriSoftReader"/> class.
        /// </summary>
        /// <param name="p_oVeriSoftDocument">Content of the veri soft document.</param>
        /// <param name="p_oSoftwareInformation">The software information.</param>
        public VeriSoftReader(XContainer p_oVeriSoftDocument, Tuple<string, string, string> p_oSoftwareInformation) : base()
        {
            // The XML root element must be named "MIMENIX" with a "Content" child; otherwise
            // VeriSoftContent stays null and Read does nothing.
            XElement root = p_oVeriSoftDocument.Element("MIMENIX");
            if (root != null)
            {
                VeriSoftContent = root.Element("Content");
            }

            SoftwareInformation = p_oSoftwareInformation;

            // All parts are created up front so Read and GetHashCode can call them without null
            // checks, even when the document had no content.
            AdministrativeData = new AdministrativeData();
            DataSet = new MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.DataSet();
            Parameters = new ParametersClass();
            CompareParameters = new CompareParameters();
            // The report reader passes no request element to Results.
            Results = new Results(null);
            Images = new Images();
            Manipulations = new Manipulations();
        }
        /// <summary>
        /// Read all element from Veri Soft
        /// </summary>
        public override void Read()
        {
			// With no content, the parts keep their freshly constructed defaults.
			if (VeriSoftContent == null)
			{
				return;
			}

            // Manipulations is created but not read here, and it is not part of this reader's
            // hash.
            AdministrativeData.Read(VeriSoftContent);
            DataSet.Read(VeriSoftContent);
            Parameters.Read(VeriSoftContent);
            CompareParameters.Read(VeriSoftContent);
            Results.Read(VeriSoftContent);
            Images.Read(VeriSoftContent);
        }

		public override int GetHashCode()
        {
            // XOR ignores order, so two parts with equal hashes cancel each other to zero.
            return AdministrativeData.GetHashCode() ^ DataSet.GetHashCode() ^ Parameters.GetHashCode() ^ CompareParameters.GetHashCode() ^ Results.GetHashCode() ^ Images.GetHashCode();
        }
    }
}
