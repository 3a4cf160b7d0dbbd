using System;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// This file has defined the appropriate enums and their match from a VeriSoft Matrix to TrackIt Matrix.
    /// </summary>
    public enum eIsReferenceDataset
    {
        /// <summary>
        /// -1 means no reference has been chosen yet, so the default value 0 already means DatasetA
        /// rather than unset.
        /// </summary>
        NotSet              = -1,
        DatasetA            = 0,
        DatasetB            = 1
    }

}
