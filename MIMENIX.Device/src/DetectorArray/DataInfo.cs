/*
 * Holds a chamber number together with a flag telling whether its value is interpolated; both are
 * set once in the constructor and cannot change later. ToString gives "12:True" for (12, true).
 */
namespace MIMENIX.Device.DetectorArray
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public class DataInfo : IDataInfo
  {
    public DataInfo(int p_nChamberNumber, bool p_bIsInterpolated)
    {
      ChamberNumber = p_nChamberNumber;
      IsInterpolated = p_bIsInterpolated;
    }

    #region Public Properties

    public int ChamberNumber { get; private set; }

    public bool IsInterpolated { get; private set; }

    #endregion

    #region Overrides

    public override string ToString()
    {
      return string.Format("{0}:{1}", ChamberNumber, IsInterpolated);
    }

    #endregion
  }
}
