using MIMENIXDefinesTlb51;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace MIMENIX.DataFormats.Xcc
{
    /// <summary>
    /// Interface data in XCC data container. Data can be loaded, saved or modified in interface operations.
    /// </summary>
    [ComVisible(true)]
    [Guid("3E70A690-C09C-44bb-9C27-E7E0F068AF43")]
    public interface IXccMeasurement
    {
        /// <summary>
        /// Set attribute; any valid enumeration in mimenixXccParameters is permitted
        /// </summary>
        void SetProperty(mimenixXccParameters p_eIdent, object p_oData);

        /// <summary>
        /// Get attribute; any valid enumeration in mimenixXccParameters is permitted
        /// </summary>
        bool GetProperty(mimenixXccParameters p_eIdent, out object p_oData);

        /// <summary>
        /// Provide document of measurement data.
        /// </summary>
        XmlDocument Document { get; }

        /// <summary>
        /// Get property list with doubles
        /// </summary>
        object GetPropertyList();
    }
}
