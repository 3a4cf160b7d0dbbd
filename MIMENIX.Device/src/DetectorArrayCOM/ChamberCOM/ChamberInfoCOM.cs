/*
 * Read-only COM view of one chamber. Every property forwards to the wrapped IChamberInfo, so each
 * read reflects that object at the moment of the call. One instance serves both IChamberInfoCOM
 * and IRegularChamberInfoCOM.
 */
using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray.Chamber;

namespace MIMENIX.Device.DetectorArrayCOM.ChamberCOM
{
  [Guid("062D6127-9CAD-472C-BF6F-5CA2D4F78F27")]
  [ClassInterface(ClassInterfaceType.None)]
  public class ChamberInfoCOM : IChamberInfoCOM, IRegularChamberInfoCOM
  {
    /// <summary>
    /// Set only by the public constructor.
    /// </summary>
    private readonly IChamberInfo m_oChamberInfo;

    private ChamberInfoCOM()
    {
    }

    /// <summary>
    /// Null is rejected with ArgumentException, so a wrapper built through this constructor always
    /// has a chamber to read from.
    /// </summary>
    public ChamberInfoCOM(IChamberInfo p_oChamberInfo)
    {
      if (null == p_oChamberInfo)
      {
        throw new ArgumentException("Can not instanciate ChamberInfoCOM object from object which is null.");
      }
      m_oChamberInfo = p_oChamberInfo;
    }

    public float SizeCrossplane
    {
      get { return m_oChamberInfo.SizeCrossplane; }
    }

    public float SizeInplane
    {
      get { return m_oChamberInfo.SizeInplane; }
    }

    public int ChamberNumber
    {
      get { return m_oChamberInfo.ChamberNumber; }
    }

    public float OffsetCrossplane
    {
      get { return m_oChamberInfo.OffsetCrossplane; }
    }

    public float OffsetInplane
    {
      get { return m_oChamberInfo.OffsetInplane; }
    }

    public float Orientation
    {
      get { return m_oChamberInfo.Orientation; }
    }

    public bool IsInterpolated
    {
      get { return m_oChamberInfo.IsInterpolated; }
    }
  }
}
