/*
 * Exposes a detector array description to COM by forwarding each call to the wrapped
 * IDetectorArrayInfo. Results are converted to COM-friendly forms on the way out: outlines become
 * flat float arrays through OutlineData.ToArrayOfFloats, chamber and matrix descriptions are
 * wrapped in new ChamberInfoCOM and MatrixInfoCOM objects, and region lists become arrays. Regions
 * arrive as four floats and are turned into a rectangle by OutlineData.GetRectangle before being
 * passed on.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArrayCOM.ChamberCOM;
using MIMENIX.Device.DetectorArrayCOM.MatrixCOM;

namespace MIMENIX.Device.DetectorArrayCOM
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("26D26DBC-2A9C-4E04-BC42-AEF50C3C3601")]
  public class DetectorArrayInfoCOM : IDetectorArrayInfoCOM
  {
    private readonly IDetectorArrayInfo m_oDetectorArrayInfo;

    private DetectorArrayInfoCOM()
    {
    }

    /// <summary>
    /// Null is refused with a plain Exception rather than an ArgumentException.
    /// </summary>
    public DetectorArrayInfoCOM(IDetectorArrayInfo p_oDetectorArrayInfo)
    {
      if (null == p_oDetectorArrayInfo)
      {
        throw new System.Exception("Can not instanciate a DetectorArrayInfoCOM object. Source net object is null.");
      }
      m_oDetectorArrayInfo = p_oDetectorArrayInfo;
    }

    public IMatrixInfoCOM GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
    {
      // A new wrapper is created on every call, so callers get a different COM object each time.
      return new MatrixInfoCOM(m_oDetectorArrayInfo.GetMatrixInfo(p_eDataProcessedType));
    }

    public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
    {
      return m_oDetectorArrayInfo.IsMatrixInfoAvailable(p_eDataProcessedType);
    }

    public string DetectorDisplayName
    {
      get { return m_oDetectorArrayInfo.DetectorDisplayName; }
    }

    public mimenixDetectorKey DetectorKey
    {
      get { return m_oDetectorArrayInfo.DetectorKey; }
    }

    public bool AreCorrectionsReadOnly
    {
      get { return m_oDetectorArrayInfo.AreCorrectionsReadOnly; }
    }

    /// <summary>
    /// If the wrapped info returns null for this chamber number, the ChamberInfoCOM constructor
    /// throws ArgumentException.
    /// </summary>
    public IChamberInfoCOM GetPhysicalChamber(int p_iChamberNo)
    {
      return new ChamberInfoCOM(m_oDetectorArrayInfo.GetPhysicalChamber(p_iChamberNo));
    }

    public int GetPhysicalChambersCount()
    {
      return m_oDetectorArrayInfo.GetPhysicalChambersCount();
    }

    /// <summary>
    /// COM interfaces cannot expose overloads, so the count overload that takes a processing type
    /// is published under this longer name. IsChamberInterpolatedByDetectorCenter does the same for
    /// the position-based overload.
    /// </summary>
    public int GetPhysicalChambersCountByMatrixDataProcessedType(MatrixDataProcessedType p_eDataProcessedType)
    {
      return m_oDetectorArrayInfo.GetPhysicalChambersCount(p_eDataProcessedType);
    }

    public float[] GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
    {
      var oOutlineData = m_oDetectorArrayInfo.GetOutlineData(p_fScalingFactor, p_eDataProcessedType);
      return OutlineData.ToArrayOfFloats(oOutlineData);
    }

    public float[] GetFieldSizeOutlineData(float p_fScalingFactor)
    {
      var oOutlineData = m_oDetectorArrayInfo.GetFieldSizeOutlineData(p_fScalingFactor);
      return OutlineData.ToArrayOfFloats(oOutlineData);
    }

    public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex)
    {
      return m_oDetectorArrayInfo.IsChamberInterpolated(p_eDataProcessedType, p_iRowIndex, p_iColumnIndex);
    }

    /// <summary>
    /// The four edges are given in the order left, top, right, bottom, and every region method
    /// below uses the same order.
    /// </summary>
    public float[] GetOutlineDataForRegion(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
    {
      var oRegion = OutlineData.GetRectangle(p_fLeft, p_fTop, p_fRight, p_fBottom);
      var oOutlineData = m_oDetectorArrayInfo.GetOutlineData(p_fScalingFactor, p_eDataProcessedType, oRegion);
      return OutlineData.ToArrayOfFloats(oOutlineData);
    }

    public short[] ChamberNumberArrayForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
    {
      var oRegion = OutlineData.GetRectangle(p_fLeft, p_fTop, p_fRight, p_fBottom);
      // ToArray copies the list into a short array for COM; an empty list yields an empty array.
      return m_oDetectorArrayInfo.ChamberNumberArrayForRegion(p_eDataProcessedType, oRegion).ToArray();
    }

    public int GetPhysicalChambersCountForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
    {
      var oRegion = OutlineData.GetRectangle(p_fLeft, p_fTop, p_fRight, p_fBottom);
      return m_oDetectorArrayInfo.GetPhysicalChambersCount(p_eDataProcessedType, oRegion);
    }

    public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
    {
      var oRegion = OutlineData.GetRectangle(p_fLeft, p_fTop, p_fRight, p_fBottom);
      return m_oDetectorArrayInfo.GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(p_eDataProcessedType, oRegion);
    }

    public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
    {
      var oRegion = OutlineData.GetRectangle(p_fLeft, p_fTop, p_fRight, p_fBottom);
      return m_oDetectorArrayInfo.GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(p_eDataProcessedType, oRegion);
    }

    /// <summary>
    /// Matches a chamber by its centre position instead of by row and column indices.
    /// </summary>
    public bool IsChamberInterpolatedByDetectorCenter(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
    {
      return m_oDetectorArrayInfo.IsChamberInterpolated(p_eDataProcessedType, p_fDetectorCenterX, p_fDetectorCenterY);
    }
  }
}
