/*
 * Wraps an IDataSource and fetches its chamber values for one dose type once, at construction.
 * GetValues, GetEnumerator and GetDataInfo all test the same condition: a 2D array with
 * Sort729ByChamber off is served rotated counterclockwise through MatrixBuilder, so the values and
 * the chamber numbers from GetDataInfo stay aligned. Deactivation is looked up by chamber number
 * in the source's list.
 */
namespace MIMENIX.Device.DetectorArray
{
  using System.Collections.Generic;
  using System.Linq;

  internal class StreamData : IStreamData
  {
    private readonly IDataSource m_oDataSource;
    private readonly ChamberValues<float> m_oValues;

    #region Properties

    public bool Sort729ByChamber { get; set; }

    #endregion

    #region Constructor

    public StreamData(IDataSource p_oData, mimenixDetectorDataTypes p_eDoseType)
    {
      if (p_oData == null)
      {
        throw new System.ArgumentNullException();
      }

      m_oDataSource = p_oData;
      // Read only here; the value-returning members use this field instead of asking the source
      // again.
      m_oValues     = p_oData.GetInternalValues(p_eDoseType);
      this.DataType = p_eDoseType;

      // Defaults to plain chamber order, so no rotation happens unless a caller turns this off.
      this.Sort729ByChamber = true;
    }
    #endregion

    #region IStreamData Members

    public mimenixDetectorKey DetectorKey
    {
      get
      {
        return m_oDataSource.DetectorKey;
      }
    }

    public mimenixDetectorMeasMode MeasMode
    {
      get
      {
        return m_oDataSource.MeasMode;
      }
    }

    public mimenixDetectorUnit Unit
    {
      get
      {
        return Conversion.GetUnit(this.DataType, m_oDataSource.MeasPreset);
      }
    }

    public mimenixDetectorDataTypes DataType { get; private set; }
      

    public float[] GetValues()
    {
      if (!this.Sort729ByChamber && Conversion.GetDesignType(this.DetectorKey) == mimenixDetectorDesignType.TwoDArray)
      {
        return MatrixBuilder.RotateCounterClockwise(m_oValues);
      }

      return m_oValues.ToArray();
    }

    public IDataInfo GetDataInfo(int p_iDataIndex)
    {
      // Bounds come from the stored values, so valid indexes run from 0 to Count - 1.
      if (p_iDataIndex < 0 || p_iDataIndex >= m_oValues.Count)
      {
        throw new System.ArgumentException("Invalid data index");
      }

      bool blIsChamberDeactivated = false;
      int  iChamberNumber         = p_iDataIndex + 1;

      if (!this.Sort729ByChamber && Conversion.GetDesignType(this.DetectorKey) == mimenixDetectorDesignType.TwoDArray)
      {
        //Change the chamber number to -> actual column / row order.
        int iRow, iColumn;

        // Maps a rotated position to its chamber with 27 entries per row. Example: index 28 gives
        // row 1, column 2, chamber 2*27-1 = 53; index 0 gives chamber 27.
        iRow    = p_iDataIndex/27;
        iColumn = p_iDataIndex - iRow*27 + 1;

        iChamberNumber = iColumn*27 - iRow;
      }

      // A null list means no chamber is treated as deactivated.
      if (m_oDataSource.DeactivatedChambers != null)
      {
        blIsChamberDeactivated = (m_oDataSource.DeactivatedChambers.IndexOf(iChamberNumber) >= 0);
      }    

      return new DataInfo(iChamberNumber, blIsChamberDeactivated);
    }

    #endregion

    #region IEnumerable<float> Members

    public IEnumerator<float> GetEnumerator()
    {
      if (!this.Sort729ByChamber && Conversion.GetDesignType(this.DetectorKey) == mimenixDetectorDesignType.TwoDArray)
      {
        return MatrixBuilder.RotateCounterClockwise(m_oValues).AsEnumerable().GetEnumerator();
      }

      return m_oValues.GetEnumerator();
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion
  }
}
