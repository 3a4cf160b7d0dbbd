namespace MIMENIX.Device.DetectorArray
{
  using System;
  using System.Collections.Generic;
  using MIMENIX.Device.DetectorArray.Layouts;

  /// <summary>
  /// Internal source for one measurement: the values plus the layout, key, mode, preset and timing
  /// needed to interpret them.
  /// </summary>
  internal interface IDataSource
  {
    /// <summary>
    /// Gets the internal values.
    /// </summary>    
    /// <param name="p_eDoseType">All dose type refers to <see cref="mimenixDetectorDataTypes.DoseCorrected"/> or <see cref="mimenixDetectorDataTypes.DoseRateCorrected"/>.</param>
    ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType);

    /// <summary>
    /// Gets the detector layout.
    /// </summary>
    IDetectorArrayLayout Layout
    {
      get;
    }

    /// <summary>
    /// Gets the key of the detector.
    /// </summary>
    mimenixDetectorKey DetectorKey
    {
      get;
    }

    /// <summary>
    /// Gets the meas mode.
    /// </summary>
    mimenixDetectorMeasMode MeasMode
    {
      get;
    }

    /// <summary>
    /// Gets the meas preset.
    /// </summary>
    mimenixDetectorMeasPreset MeasPreset
    {
      get;
    }

    /// <summary>
    /// Gets the interval time.
    /// </summary>
    float IntervalTime
    {
      // Same unit and type as the interval time passed to IDeactivatedChambers interpolation.
      get;
    }

    /// <summary>
    /// Gets the meas time.
    /// </summary>
    DateTime MeasDateTime
    {
      get;
    }

    /// <summary>
    /// Gets the deactivated chambers.
    /// </summary>
    IList<int> DeactivatedChambers
    {
      // Same shape as IDeactivatedChambers.Chambers.
      get;
    }

    /// <summary>
    /// Gets the data subset.
    /// </summary>
    mimenixDetectorProfileDirections DataSubSet
    {
      get;
    }

    /// <summary>
    /// Gets the multi leaf collimator type.
    /// </summary>
    mimenixLA48Orientation LA48Orientation
    {
      get;
    }
  }
}
