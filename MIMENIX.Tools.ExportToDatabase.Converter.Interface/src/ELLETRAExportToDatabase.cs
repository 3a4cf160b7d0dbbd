using System;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using System.Xml.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Interface for converter 
    /// </summary>
    public interface ELLETRAExportToDatabase : IDisposable
    {
        #region Properties

        /// <summary>
        /// Exported database location
        /// </summary>
        string ExportPath { get; set; }

        /// <summary>
        /// Identifier of the exporting application
        /// </summary>
        string ApplicationIdentifier { get; }

        #endregion Properties

        #region Members

        /// <summary>
        /// Convert the given XML element data to TrackIt DataModel element
        /// </summary>
        /// <param name="p_oXElement">XML element data</param>
        /// <param name="p_oTrackItModel">The TrackIt DataModel</param>
        void DoConvertFromXElement(XElement p_oXElement, TrackitDataModel.TrackitDataModel p_oTrackItModel);

        #endregion Members
    }
}
