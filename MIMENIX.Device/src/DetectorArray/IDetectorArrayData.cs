/*
 * Declares the read-only view of one detector array measurement. Its properties hold the
 * measurement's settings and context: detector, mode, preset, angles, timing and chamber state.
 * Its accessors return the values as a stream, a matrix, a set of profiles or a single profile.
 * Each accessor has an overload without a data type and one that takes a mimenixDetectorDataTypes.
 * The profile set can also be chosen by profile type, and a single profile by direction plus an
 * offset.
 */
namespace MIMENIX.Device.DetectorArray
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// One measurement of a detector array: its values as stream, matrix or profiles and the data of the measurement.
    /// </summary>
    [ComVisible(false)]
    public interface IDetectorArrayData
    {
        mimenixDetectorKey DetectorKey { get; }

        mimenixDetectorMeasMode MeasMode { get; }

        mimenixDetectorMeasPreset MeasPreset { get; }

        mimenixDetectorProfileDirections DataSubSet { get; }

        mimenixDetectorDataTypes AvailableDataTypes { get; }

        mimenixDetectorInclinometer Inclinometer { get; }

        mimenixDetectorElectrometer Electrometer { get; }

        mimenixLA48Orientation LA48Orientation { get; }

        float GantryAngle { get; }

        float IntervalTime { get; }

        float MeasDuration { get; }

        int MeasTickCount { get; }

        DateTime MeasDateTime { get; }

        IList<int> DeactivatedChambers { get; }

        /// <summary>
        /// Lets callers test whether matrix or stream values are present before asking for those
        /// views.
        /// </summary>
        bool IsMatrixDataAvailable { get; }

        bool IsStreamDataAvailable { get; }

        IStreamData GetStreamData();

        IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType);

        IMatrixData GetMatrixData();

        IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType);

        IProfilesData GetProfilesData();

        IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType);

        IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType);

        IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset);

        IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType);
    }
}
