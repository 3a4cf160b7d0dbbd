namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;

    using log4net;

    #endregion Using Directives

    /// <summary>
    ///     The hierarchical admin data node from VeriSoft.
    /// </summary>
    internal class AdministrativeData
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="AdministrativeData" /> class.
        /// </summary>
        public AdministrativeData()
        {
            // Empty strings rather than null keep GetHashCode from throwing when an item is
            // absent.
            this.Institution = string.Empty;
            this.Operator = string.Empty;
            this.Comment = string.Empty;
            this.PatientId = string.Empty;
            this.PatientName = string.Empty;
        }

        #endregion Constructors and Destructors

        #region Public Properties

        /// <summary>
        ///     Gets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment { get; private set; }

        /// <summary>
        ///     Gets the institution.
        /// </summary>
        /// <value>The institution.</value>
        public string Institution { get; private set; }

        /// <summary>
        ///     Gets the operator.
        /// </summary>
        /// <value>The operator.</value>
        public string Operator { get; private set; }

        /// <summary>
        ///     Gets the patient identifier.
        /// </summary>
        /// <value>The patient identifier.</value>
        public string PatientId { get; private set; }

        /// <summary>
        ///     Gets the name of the patient.
        /// </summary>
        /// <value>The name of the patient.</value>
        public string PatientName { get; private set; }

        #endregion Public Properties

        #region Public Methods and Operators

        /// <summary>
        ///     Reads the specified VeriSoft output content.
        /// </summary>
        /// <param name="p_oVeriSoftOutputContent">Content of the VeriSoft output.</param>
        public void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading administrative data...");

            // A missing AdministrativeData or Data element gives null through the null-conditional
            // chain, handled below together with an empty item list.
            var l_oAdminNodeItems = p_oVeriSoftOutputContent.Element(XName.Get("AdministrativeData"))
                ?.Element(XName.Get("Data"))?.Elements(XName.Get("Item"));

            IList<XElement> l_oAdminNodeList = l_oAdminNodeItems as IList<XElement> ?? l_oAdminNodeItems?.ToList();
            // With no items at all, every field stays an empty string.
            if (l_oAdminNodeList == null || !l_oAdminNodeList.Any())
            {
                msro_oLogger.Debug("Reading administrative data...");
                return;
            }

            // VERISOFT->3D_Generic->AdministrativeData->Data->Item (name = Institution)
            var l_oInstitution = l_oAdminNodeList.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Institution");
            // Blank or whitespace-only entries are ignored, so the field keeps its empty default
            // rather than storing whitespace.
            if (!string.IsNullOrWhiteSpace(l_oInstitution?.Value))
            {
                this.Institution = l_oInstitution.Value;
            }

            // VERISOFT->3D_Generic->AdministrativeData->Data->Item (name = Operator)
            var l_oOperator = l_oAdminNodeList.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Operator");
            if (!string.IsNullOrWhiteSpace(l_oOperator?.Value))
            {
                this.Operator = l_oOperator.Value;
            }

            // VERISOFT->3D_Generic->AdministrativeData->Data->Item (name = Comment)
            var l_oComment = l_oAdminNodeList.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "Comment");
            if (!string.IsNullOrWhiteSpace(l_oComment?.Value))
            {
                this.Comment = l_oComment.Value;
            }

            // VERISOFT->3D_Generic->AdministrativeData->Data->Item (name = PatientID)
            var l_oPatientId = l_oAdminNodeList.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "PatientID");
            if (!string.IsNullOrWhiteSpace(l_oPatientId?.Value))
            {
                this.PatientId = l_oPatientId.Value;
            }

            // VERISOFT->3D_Generic->AdministrativeData->Data->Item (name = PatientName)
            var l_oPatientName = l_oAdminNodeList.FirstOrDefault(x => x.Attribute(XName.Get("name"))?.Value == "PatientName");
            if (!string.IsNullOrWhiteSpace(l_oPatientName?.Value))
            {
                this.PatientName = l_oPatientName.Value;
            }

            msro_oLogger.Debug("Reading administrative data completed successfully.");
        }

        /// <summary>
        ///     Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Leading 0 does not affect the XOR; two instances with the same five strings hash
            // equally, and equal strings in different fields can cancel each other out.
            return 0 ^ this.Institution.GetHashCode() ^ this.Operator.GetHashCode() ^ this.Comment.GetHashCode()
                   ^ this.PatientId.GetHashCode() ^ this.PatientName.GetHashCode();
        }

        #endregion Public Methods and Operators

        #region Static Fields

        /// <summary>
        ///     The logger used for log messages.
        /// </summary>
        protected static readonly ILog msro_oLogger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Static Fields
    }
}
