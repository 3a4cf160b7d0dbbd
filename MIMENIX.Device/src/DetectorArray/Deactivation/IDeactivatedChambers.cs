namespace MIMENIX.Device.DetectorArray.Deactivation
{
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using MIMENIX.Device.DetectorArray;

  /// <summary>
  /// Interface to get infos and rules for deactivated chambers.
  /// </summary>
  [ComVisible(false)]
  public interface IDeactivatedChambers
  {
    /// <summary>
    /// Initializes the class with a list of deactivated chambers.
    /// </summary>
    /// <param name="p_strDeactivatedCambers">Deactivated chambers in the format "002;003;123;543" etc. Divide the chambers by a ';'.</param>
    void Init(string p_strDeactivatedCambers);

    /// <summary>
    /// Clears the list of deactivated chambers. Only sets <see cref="IDeactivatedChambers.Chambers"/> to null.
    /// </summary>
    void Clear();

    /// <summary>
    /// Gets the deactivated chambers. Returns null if no chambers are deactivated.
    /// </summary>
    IList<int> Chambers
    {
      // Null, not an empty list, when no chambers are deactivated, and Clear resets it to null.
      // Check for null before iterating or reading Count.
      get;
    }

    /// <summary>
    /// Gets the chambers used for calculation.
    /// </summary>
    Dictionary<int, IList<int>> ChambersUsed
    {
      get;
    }

    /// <summary>
    /// Gets the chambers used for calculation in a comma separated string.
    /// </summary>
    string ChambersUsedAsString
    {
      get;
    }

    /// <summary>
    /// Gets deactivation information for a given deactivation type. Also see <see cref="DeactivationType"/>.
    /// </summary>
    /// <param name="p_oType">The deactivation type.</param>
    /// <returns>Info containing information about the chamber deactivation.</returns>
    DeactivationInfo GetDeactivationInfo(DeactivationType p_oType);

    /// <summary>
    /// Gets or sets the detectorkey for which the chambers were deactivated.
    /// </summary>
    mimenixDetectorKey DetectorKey
    {
      // Read-only here; the list applies to one detector key. Call IsValidDetectorKey before
      // applying the deactivation to data from another detector.
      get;
    }

    /// <summary>
    /// Interpolates the value of a deactivated chamber. This method is designed for interpolation of a single chamber.
    /// For easier interpolation of many chambers at the same time, use the <see cref="IDeactivatedChambers.InterpolateChambers"/> method.
    /// </summary>
    /// <param name="p_arrValues">Matrix values to interpolate.</param>
    /// <param name="p_iChamber">The 1 based chamber number to interpolate.</param>
    /// <param name="p_fIntervalTime">Interval time for correct interpolation calculation.</param>
    /// <returns>Interpolated value.</returns>
    float InterpolateChamber(float[] p_arrValues, int p_nChamber, IList<int> p_arrUsedChambers, float p_fIntervalTime); // nChamber bedeutet der aktuell zu interpolierende Kammerindex

    /// <summary>
    /// Interpolates the value of a deactivated chamber. This method is designed for interpolation of a single chamber.
    /// For easier interpolation of many chambers at the same time, use the <see cref="IDeactivatedChambers.InterpolateChambers"/> method.
    /// </summary>
    /// <param name="p_arrValues">Matrix values to interpolate.</param>
    /// <param name="p_iChamber">The 1 based chamber number to interpolate.</param>
    /// <param name="p_fIntervalTime">Interval time for correct interpolation calculation.</param>
    /// <returns>Interpolated value.</returns>
    double InterpolateChamber(double[] p_arrValues, int p_nChamber, IList<int> p_arrUsedChambers, float p_fIntervalTime); // nChamber bedeutet der aktuell zu interpolierende Kammerindex

    /// <summary>
    /// Interpolates all chambers in <see cref="IDeactivatedChambers.Chambers"/>.
    /// </summary>
    /// <param name="p_fValues">Matrix values to interpolate.</param>
    /// <param name="p_fIntervalTime">Interval time for correct interpolation calculation.</param>
    void InterpolateChambers(float[] p_arrValues, float p_fIntervalTime);

    /// <summary>
    /// Interpolates all chambers in <see cref="IDeactivatedChambers.Chambers"/>.
    /// </summary>
    /// <param name="p_fValues">Matrix values to interpolate.</param>
    /// <param name="p_fIntervalTime">Interval time for correct interpolation calculation.</param>
    void InterpolateChambers(double[] p_arrValues, float p_fIntervalTime);

    /// <summary>
    /// Tests if a chamber is in the deactivated list.
    /// </summary>
    /// <param name="p_nChamberNumber">The 1 based chamber number.</param>
    /// <returns>True if is deactivated. False otherwise.</returns>
    bool IsDeactivated(int p_nChamberNumber);


    /// <summary>
    /// Maximum number of deactivated chambers.
    /// </summary>
    int MaxChambers
    {
      // Upper bound on how many chambers may be in the deactivated list.
      get;
    }

    /// <summary>
    /// Overrides ToString()
    /// </summary>
    /// <returns>A string</returns>
    string ToString();

    /// <summary>
    /// Gets or sets a value indicating whether the chambers are sorted by chamber numbers or the rotated chamber order (row, column).
    /// </summary>
    /// <value>
    /// 	<c>true</c> if [if sort by chambers]; otherwise, <c>false</c>.
    /// </value>
    /// <remarks>If data are sorted by row, use the FacounterClockwise property of the data interface to rotate the interpolated data correctly - to use the rotated chamber numbers.
    /// If data are not rotated but sorted by chamber number, use <see cref="IDataInfo.DataIndex"/> of the DataInfo interface to query the correct chamber because this property
    /// contains the correct chamber number.</remarks>
    bool SortedByChamber
    {
      // Set this to match the order of the value array before calling InterpolateChamber or
      // InterpolateChambers. Array positions mean chamber numbers when true and rotated row/column
      // order when false.
      get;
      // Settable at any time, so a change affects every later interpolation call on the same
      // instance.
      set;
    }

    /// <summary>
    /// Tests if this class is valid for the given detectorkey.
    /// </summary>
    /// <param name="p_eDetectorKey">The detector key.</param>
    /// <returns>True if valid. False otherwise.</returns>
    bool IsValidDetectorKey(mimenixDetectorKey p_eDetectorKey);
  }
}
