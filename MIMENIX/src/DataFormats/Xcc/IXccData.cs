using MIMENIXDefinesTlb51;
using System;
using System.Linq;
using System.Xml;
using System.Runtime.InteropServices;

namespace MIMENIX.DataFormats.Xcc
{
    // Import mimenixDeviceStoreMode from MIMENIX.Defines but without dependency on it
    [ComVisible(true)]
    [Guid("27F128F8-A134-4dff-BA81-C3F46B521A7B")]
    public enum mimenixDeviceStoreMode
    {
        /// <summary>
        /// Stores data as DoseRate [Gy/min]
        /// </summary>
        [MIMENIX.Attributes.EnumDisplayName("DoseRate")]
        [System.ComponentModel.Description("Stores data as DoseRate [Gy/min]")]
        DoseRate = 0,
        /// <summary>
        /// Stores data as accumulated dose [Gy]
        /// </summary>
        [MIMENIX.Attributes.EnumDisplayName("Accumulated dose")]
        [System.ComponentModel.Description("Stores data as accumulated dose [Gy]")]
        DoseAccumulated = 1,
        /// <summary>
        /// Stores data as dose per interval [Gy]
        /// </summary>
        [MIMENIX.Attributes.EnumDisplayName("Dose per interval")]
        [System.ComponentModel.Description("Stores data as dose per interval [Gy]")]
        DosePerInterval = 2,
    }

    /// <summary>
    /// Kind of match of a found measurement
    /// </summary>
    public enum mimenixMeasResult
    {
        /// <summary>
        /// Exact match
        /// </summary>
        Exact = 1,
        /// <summary>
        /// Interpolated result
        /// </summary>
        Interpolated = 2,
        /// <summary>
        /// Nearest match
        /// </summary>
        Nearest = 3,
    }

    /// <summary>
    /// Interface data in XCC data container. Data can be loaded, saved or modified in interface operations.
    /// </summary>
    [ComVisible(true)]
    [Guid("F793EED1-B4FE-41ab-8975-D48F626F2664")]
    public interface IXccData
    {
        /// <summary>
        /// Set attribute; any valid enumeration in mimenixXccParameters is permitted
        /// </summary>
        void SetProperty(mimenixXccParameters p_eIdent, Object p_oData);

        /// <summary>
        /// Get attribute; any valid enumeration in mimenixXccParameters is permitted
        /// </summary>
        bool GetProperty(mimenixXccParameters p_eIdent, out Object p_oData);

        /// <summary>
        /// Add measurement to global list
        /// </summary>
        void AddMeasurement(IXccMeasurement p_oMeasurement);

        /// <summary>
        /// Get measurement, which fits to specified parmeter and value; throws exception if nothing is found
        /// </summary>
        IXccMeasurement GetMeasurement(mimenixXccParameters p_eIdent, Object p_oData, ref mimenixMeasResult p_eMeasResult);

        /// <summary>
        /// Remove measurements, which fits to specified parmeter and value; throws exception if nothing is found
        /// </summary>
        void RemoveMeasurement(mimenixXccParameters p_eIdent, Object p_oData);

        /// <summary>
        /// Load container from file
        /// </summary>
        void Load(string p_strFileName);


        /// <summary>
        /// Save container to file; general properties
        /// </summary>
        void Save(string p_strFileName);

        /// <summary>
        /// Get property list with doubles
        /// </summary>
        Object GetPropertyList();

        /// <summary>
        /// Get number of measurements
        /// </summary>
        int NumberOfMeasurements();

        /// <summary>
        /// Get property; any valid enumeration in mimenixXccParameters is permitted;
        /// measurement must include this field
        /// </summary>
        bool GetMeasurementPropertyArray(mimenixXccParameters p_eIdent, out Object p_oData);

        /// <summary>
        /// Provide document of result data.
        /// </summary>
        XmlDocument Document { get; set; }

        /// <summary>
        /// Get property "transferred" default values for specified properties
        /// </summary>
        bool GetPropertyDefaultTransferred(mimenixXccParameters p_eIdent, Object p_oDefault, out Object p_oData);        
    }
}
