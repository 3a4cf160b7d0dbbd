using System;
using System.Collections.Generic;
using System.Linq;

using MIMENIX.Device.DetectorArray.Layouts;


namespace MIMENIX.Device.DetectorArray.Profile
{
  /// <summary>
  /// Data wrapper class that allows uniform access to the internal matrix data from a single profile.
  /// </summary>
  internal class ProfileData : ProfileDataBase
  {
    #region data
    private readonly IDataSource m_oDataSource = null;
    private readonly ChamberValues<float> m_oValues = null;
    /// <summary>
    /// Point i of the profile sits at matrix index m_iStartIndex + i * ChamberOffset[Direction].
    /// m_iStartIndex is zero-based and fixed at construction.
    /// </summary>
    private readonly int m_iStartIndex = 0;
    #endregion

    #region IProfileData Members

    /// <summary>
    /// Gets the <see cref="mimenixDetectorKey"/> of the detector from which the profile is originating.
    /// </summary>
    /// <value>The detector key.</value>
    public override mimenixDetectorKey DetectorKey
    {
      get { return m_oDataSource.DetectorKey;} 
    }

    /// <summary>
    /// Gets the <see cref="mimenixDetectorMeasMode"/> of the detector from which the profile is originating.
    /// </summary>
    /// <value>The measurement mode.</value>
    public override mimenixDetectorMeasMode MeasMode
    {
      get { return m_oDataSource.MeasMode;}
    }

    /// <summary>
    /// Gets the detector unit of the data.
    /// </summary>
    /// <value>The detector unit.</value>
    public override mimenixDetectorUnit Unit
    {
      get { return Conversion.GetUnit(DataType, m_oDataSource.MeasPreset); }
    }
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfileData"/> class.
    /// <para>Usually not called from outside.</para>
    /// </summary>
    /// <param name="p_oData">The data from where to extract the profile.</param>
    /// <param name="p_eDataType">The desired detector data type, e.g. dose, partial dose or signal.</param>
    /// <param name="p_eProfileType">The desired direction of the profile.</param>
    /// <param name="p_fOffset">Zero for a profile through the center. Nonzero to specify a profile offset.</param>
    /// <remarks>Optionally offset the profile in positive or negative direction.<para>An offset of 0 corresponds to the center profile.</para> <para>An offset of half an interchamber spacing just gives the next chamber under the selected line (up or down).</para> <para>This can be seen in the two-dimensional figure.</para></remarks>
    public ProfileData(IDataSource p_oData, mimenixDetectorDataTypes p_eDataType, mimenixDetectorProfileDirections p_eProfileType, float p_fOffset) : base(p_eDataType, p_eProfileType, p_fOffset)
    {
      if (null == p_oData)
        throw new ArgumentNullException();

      m_oDataSource = p_oData;
      // The value matrix for the requested data type is fetched once here, and every later read
      // goes through this reference.
      m_oValues = p_oData.GetInternalValues(p_eDataType);

      // Offsets may reach half the span of all profiles in this direction. For example, 27
      // profiles 5 mm apart allow ±65 mm.
      double dOffsetMax = (m_oDataSource.Layout.ProfilesCount[Direction] - 1) * 0.5 * m_oDataSource.Layout.InterProfilePositionOffset[Direction];
      double dOffsetMin = dOffsetMax * -1;
      // The 0.01 margin absorbs float rounding, so an offset computed as exactly the outermost
      // profile is not rejected.
      if (Offset + 0.01 < dOffsetMin || Offset - 0.01 > dOffsetMax)
        throw new ArgumentOutOfRangeException("p_fOffset", string.Format("Offset out of range: {0}", p_fOffset));

      // Offsets within 0.01 of zero count as the center profile. Other offsets snap to the nearest
      // profile step and keep their sign, so −9.8 mm at 5 mm spacing gives −2.
      OffsetIndex = (Math.Abs(Offset) < 0.01) ? 0 : (int)Math.Round(Offset / m_oDataSource.Layout.InterProfilePositionOffset[Direction]);

      // Only off-center diagonals are shorter than the center line, and Count depends on this
      // flag.
      IsOffCenterDiagonal = Direction.IsAny(mimenixDetectorProfileDirections.TL_GR, mimenixDetectorProfileDirections.TR_GL) && OffsetIndex != 0;

      // CenterProfileStartChamber is one-based, hence the −1. Only the size of OffsetIndex is used
      // here; the signed Offset is passed to ByReference for the per-step shift.
      m_iStartIndex = m_oDataSource.Layout.CenterProfileStartChamber[Direction] - 1 + Math.Abs(OffsetIndex) * m_oDataSource.Layout.ProfileOffset[Direction].ByReference((float)Offset);
    }

	#region IEnumerable< IPointData > Members

    /// <summary>
    /// Gets the count of points on the profile.
    /// </summary>
    /// <value>The count of points on this profile.</value>
    public override int Count
    {
      get
      {
        int iCount = m_oDataSource.Layout.ChamberCount[Direction]; // get the count of all chambers in the desired profile direction

        if (IsOffCenterDiagonal) iCount -= Math.Abs(OffsetIndex); // subtract the profile offset in chamber numbers. This code is entered only for diagonal and off-center profiles

        return iCount; // return the total count of chambers for the desired profile
      }
    }

    /// <summary>
    /// Gets the point at the specified index.
    /// </summary>
    /// <param name="p_iIndex">The index.</param>
    /// <returns>
    /// The data point at the specified index.
    /// </returns>
    public override IPointData this[int p_iIndex]
    {
      get
      {
        // throw an exception if the passed index is out of range
        if (p_iIndex < 0 || p_iIndex >= Count)
          throw new ArgumentOutOfRangeException();

        // get the internal matrix index of the chamber corresponding to the passed index
        int iIndex = m_iStartIndex + p_iIndex * m_oDataSource.Layout.ChamberOffset[Direction];
        
        // get the value from the data matrix
        float fValue = ValueFromMatrixIndex(iIndex);

        // get the chamber number of the chamber
        int iChamberNumber = ChamberNumberFromMatrixIndex(iIndex);

        // check if the chamber has been interpolated or is missing
        bool bInterpolated = IsInterpolated(iChamberNumber);

        // Positions are centred on the middle point, and 2d keeps the half-step for even counts.
        // For example, with 27 points 10 mm apart, index 0 is −130 mm, index 13 is 0 and index 26
        // is +130 mm.
        double dPosition = (p_iIndex - (Count - 1) / 2d) * m_oDataSource.Layout.PositionOffset[Direction];

        return new PointData((float)dPosition, fValue, iChamberNumber, bInterpolated);
      }
    }

    /// <summary>
    /// Gets the data at the specified point.
    /// </summary>
    /// <param name="p_fPosition">The position, in millimeters.</param>
    /// <returns>
    /// The data point that represents the profile data at the requested position.
    /// </returns>
    public override IPointData GetPoint(float p_fPosition)
    {
      double dMaximumPosition = (Count - 1) * 0.5 * m_oDataSource.Layout.PositionOffset[Direction];
      // The 0.11 mm margin tolerates requested positions slightly beyond either end of the
      // profile.
      if (p_fPosition + 0.11 < -dMaximumPosition || p_fPosition - 0.11 > dMaximumPosition)
        throw new ArgumentOutOfRangeException("p_fPosition", string.Format("Position out of range: {0}", p_fPosition));
          
      // calculate the distance of the requested position from the border of the profile for simpler calculations
      double dPosition = dMaximumPosition+p_fPosition;
    
      // This is the fractional distance from the first point in chamber spacings. Its whole part
      // picks the lower neighbour.
      double dDistanceFromStartInChambers = dPosition / m_oDataSource.Layout.PositionOffset[Direction];
      dDistanceFromStartInChambers = Math.Max(0, Math.Min(Count - 1, dDistanceFromStartInChambers));

      // Within 0.01 spacing of a chamber the stored value is returned without interpolation.
      // Because of this, Floor and Ceiling below always differ by one.
      if (Math.Abs(dDistanceFromStartInChambers - Math.Round(dDistanceFromStartInChambers)) < 0.01)
      {
        // exactly on a chamber position
        int iIndex = GetMatrixIndexFromDistance((int)Math.Round(dDistanceFromStartInChambers));

        // get the value from the data matrix
        float fValue = ValueFromMatrixIndex(iIndex);

        // get the chamber number of the chamber
        int iChamberNumber = ChamberNumberFromMatrixIndex(iIndex);

        return new PointData(p_fPosition, fValue, iChamberNumber, IsInterpolated(iChamberNumber));
      }
      // determine, which border chambers need to be accessed in order to calculate the linear interpolation
      int iBorderIndex_1 = GetMatrixIndexFromDistance((int)Math.Floor(dDistanceFromStartInChambers));
      int iBorderIndex_2 = GetMatrixIndexFromDistance((int)Math.Ceiling(dDistanceFromStartInChambers));

      // get the values of both chambers
      double fValue1 = ValueFromMatrixIndex(iBorderIndex_1);
      double fValue2 = ValueFromMatrixIndex(iBorderIndex_2);

      // calculate the slope
      double fSlope = (fValue2 - fValue1) / m_oDataSource.Layout.PositionOffset[Direction];

      // calculate the distance of the position from the other border in millimeters
      double dOffsetFromLeftBorderInMillimeters = (Math.Floor(dDistanceFromStartInChambers) * m_oDataSource.Layout.PositionOffset[Direction]);

      // calculate the linear interpolation value
      double dValue = (fValue1 + fSlope * Math.Abs(dPosition - dOffsetFromLeftBorderInMillimeters));

      // Linear interpolation, for example with 10 mm spacing, 100 at 20 mm and 80 at 30 mm from
      // the start: 24 mm gives 100 − 2 × 4 = 92. Interpolated points carry chamber number −1 and
      // are always flagged as interpolated.
      return new PointData(p_fPosition, (float)dValue, -1, true);
    }
	#endregion

    /// <summary>
    /// gets the index in the data matrix as it corresponds to the distance of the chamber index in relation to the start of the phantom
    /// </summary>
    /// <param name="p_iDistanceFromStartInChambers">The distance from start, measured in chambers.</param>
    /// <returns>The index in thedata matrix relating to the distance from start</returns>
    private int GetMatrixIndexFromDistance(int p_iDistanceFromStartInChambers)
    {
      // The index in the data matrix as it corresponds to the distance of the chamber index in relation to the start of the phantom
      return m_iStartIndex + p_iDistanceFromStartInChambers * m_oDataSource.Layout.ChamberOffset[Direction];
    }

    #region IEnumerable< IPointData > Members

    /// <summary>
    /// Returns an enumerator that iterates through the profile data.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be used to iterate through the profile data.
    /// </returns>
    public override System.Collections.Generic.IEnumerator<IPointData> GetEnumerator()
    {
      // Count is re-read on each step, and every point is built anew from the matrix.
      for (int i = 0; i < Count; i++)
        yield return this[i];
    }
    #endregion

    /// <summary>
    /// Gets the value in the internal data matrix at the specified matrix index.
    /// </summary>
    /// <param name="p_iIndex">Index of the element in the matrix.</param>
    /// <returns>The chamber's value.</returns>
    private float ValueFromMatrixIndex(int p_iIndex)
    {
      // Takes a matrix index, not a profile index. There is no range check here; callers keep the
      // index on the profile.
      return m_oValues[p_iIndex];
    }

    /// <summary>
    /// Gets the chamber number of the chamber at the specified matrix index.
    /// </summary>
    /// <param name="p_iIndex">Index of the element in the matrix.</param>
    /// <returns>The chamber number, or -1 if the chamber is a border chamber.</returns>
    private int ChamberNumberFromMatrixIndex(int p_iIndex)
    {
      return m_oDataSource.Layout.ChamberNumbers[p_iIndex];
    }


    /// <summary>
    /// Gets if the requested chamber has been interpolated or is missing.
    /// </summary>
    /// <param name="p_iChamberNumber">The chamber number to check.</param>
    /// <returns>True if this chamber has been interpolated or is missing.</returns>
    private bool IsInterpolated(int p_iChamberNumber)
    {
      // The layout marks border positions that have no real chamber with −1.
      bool bIsBorderChamber = p_iChamberNumber == -1;

      // A null DeactivatedChambers list means no chamber is deactivated.
      bool bIsMissingChamber = m_oDataSource.DeactivatedChambers != null && m_oDataSource.DeactivatedChambers.Contains(p_iChamberNumber);

      return bIsBorderChamber || bIsMissingChamber;
    }
  }
}
