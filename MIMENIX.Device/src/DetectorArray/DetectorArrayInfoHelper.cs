using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Chamber;
using System.Drawing;

namespace MIMENIX.Device.DetectorArray
{
  /// <summary>
  /// Geometry helpers shared by the detector array info classes; chamber rectangles are built from
  /// center offset plus and minus half the chamber size.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public static class DetectorArrayInfoHelper
  {
    /// <summary>
    /// Get chamber number from row and column index.
    /// Throws exception if row or column index is wrong.
    /// </summary>
    /// <param name="p_oKey">A string identifying the detetor for error description.</param>
    /// <param name="p_iCountOfRows">Count of rows in matrix data.</param>
    /// <param name="p_iCountOfColumns">Count of columns in matrix data.</param>
    /// <param name="p_sChamberNumberArray">1D array of unpacked chamber numbers. Index is row*countOfColumns+col.</param>
    /// <param name="p_iRowIndex">Index in direction inplane, starting with 0.</param>
    /// <param name="p_iColIndex">Index in direction crossplane, starting with 0.</param>
    public static int GetChamberNumber(string p_oKey, int p_iCountOfRows, int p_iCountOfColumns, short[] p_sChamberNumberArray, int p_iRowIndex, int p_iColIndex)
    {
      // Both indices are checked against the matrix size before use, so an index that only lands
      // inside the flat array is still rejected.
      if ((p_iRowIndex < 0) || (p_iCountOfRows <= p_iRowIndex))
      {
        throw new ArgumentException((string.Format("Can not get chamber index from row and column index for {0}. Row index {1} is out of range. ", p_oKey, p_iRowIndex)));
      }

      if ((p_iColIndex < 0) || (p_iCountOfColumns <= p_iColIndex))
      {
        throw new ArgumentException((string.Format("Can not get chamber index from row and column index for {0}. Column index {1} is out of range. ", p_oKey, p_iColIndex)));
      }

      // Row-major order, for example with 5 columns, row 2 and column 3 give index 3 + 5*2 = 13.
      var iIndex = p_iColIndex + p_iCountOfColumns * p_iRowIndex;
      return p_sChamberNumberArray[iIndex];

    }

    /// <summary>
    /// Returns a list containing a number for each point in the region indicating whether
    /// it describes a physical chamber or an interpolated one.
    /// </summary>
    /// <param name="p_lstChamberInfos">List of information for any element of a data matrix. Has to have same count of element as p_lstChamberIsInterpolInfo</param>
    /// <param name="p_lstChamberIsInterpolInfo">List of numbers where 0 stands for a physical chamber and 1 for an interpolated one. Has to have same count of element as p_lstChamberInfos</param>
    /// <param name="p_oRegion">Outline of exposed detector area in mm and positive x-axis pointing towards snout.</param>
    /// <returns>Returns a list containing a number for each point in the region indicating whether it describes a physical chamber or an interpolated one.</returns>
    public static IList<short> ChamberNumberArrayForRegion(IList<IChamberInfo> p_lstChamberInfos, IList<short> p_lstChamberIsInterpolInfo, RectangleF p_oRegion)
    {
      IList<short> lstChamberIsInterpol = new List<short>();
      // A length mismatch returns an empty list instead of throwing, so callers cannot tell it
      // apart from a region that hits no chamber.
      if (p_lstChamberInfos.Count != p_lstChamberIsInterpolInfo.Count)
      {
        return lstChamberIsInterpol;
      }

      // The result keeps matrix order but holds only the flags of chambers whose rectangle
      // intersects the region, so list positions do not match chamber numbers.
      for (var i = 0; i < p_lstChamberInfos.Count; i++)
      {
        var oChamberInfo = p_lstChamberInfos[i];

        // Null entries are skipped and add nothing to the result.
        if (null == oChamberInfo)
        {
          continue;
        }
        // Top uses plus and bottom uses minus, which matches a y-axis growing upward, the same
        // convention as the inplane offsets.
        var oChamberRegion = OutlineData.GetRectangle(oChamberInfo.OffsetCrossplane - oChamberInfo.SizeCrossplane / 2, //left
                                                       oChamberInfo.OffsetInplane + oChamberInfo.SizeInplane / 2, //top
                                                       oChamberInfo.OffsetCrossplane + oChamberInfo.SizeCrossplane / 2, //right
                                                       oChamberInfo.OffsetInplane - oChamberInfo.SizeInplane / 2 //bottom
                                                       );

        // RectangleF.IntersectsWith returns false when the shapes only touch at an edge, so a
        // chamber sitting exactly on the region border is left out.
        if (p_oRegion.IntersectsWith(oChamberRegion))
        {
          lstChamberIsInterpol.Add(p_lstChamberIsInterpolInfo[i]);
        }
      }
      return lstChamberIsInterpol;
    }

    /// <summary>
    /// Number of columns that are visible in a region, ignoring interpolated chambers.
    /// Crossplane is the direction opposite to the snout.
    /// Only valid for detectors od1500 and od3000. Better use overload with argument mimenixDetectorDesignType.
    /// </summary>
    /// <param name="p_lstChamberInfos">List of information for any element of a data matrix.</param>
    /// <param name="p_oRegion">Outline of exposed detector area in mm and positive x-axis pointing towards snout.</param>
    /// <param name="p_eUnusedArgument">Not used.</param>
    /// <param name="p_iCountOfPhysicalChambersCrossplane">The count of physical chambers in cross plane direction (equals count of columns).</param>
    /// <returns>number of columns that are visible in a region, ignoring interpolated chambers</returns>
    [Obsolete("Only valid for detectors od1500 and od3000. Better use overload with argument mimenixDetectorDesignType.")]
    public static int NoOfChambersCrossplaneForRegion(IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, MatrixDataProcessedType p_eUnusedArgument, int p_iCountOfPhysicalChambersCrossplane)
    {
      // The design type argument is ignored; this always uses the layout where chamber numbers
      // increase crossplane first.
      return NoOfChambersCrossplaneForRegionChambernumbersIncrementCrossplane(p_lstChamberInfos, p_oRegion, p_iCountOfPhysicalChambersCrossplane);
    }

    /// <summary>
    /// Number of columns that are visible in a region, ignoring interpolated chambers.
    /// Crossplane is the direction opposite to the snout.
    /// </summary>
    /// <param name="p_eDesignType">Variable indicating the matrix data design type.</param>
    /// <param name="p_lstChamberInfos">List of information for any element of a data matrix.</param>
    /// <param name="p_oRegion">Outline of exposed detector area in mm and positive x-axis pointing towards snout.</param>
    /// <param name="p_iCountOfPhysicalChambersInplane">The count of physical chambers in inplane direction (equals rows).</param>
    /// <param name="p_iCountOfPhysicalChambersCrossplane">The count of physical chambers in cross plane direction (equals columns).</param>
    /// <returns>number of columns that are visible in a region, ignoring interpolated chambers</returns>
    public static int NoOfChambersCrossplaneForRegion(mimenixDetectorDesignType p_eDesignType, IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, int p_iCountOfPhysicalChambersInplane, int p_iCountOfPhysicalChambersCrossplane)
    {
      // The design type picks which way chamber numbers run through the list, which decides the
      // step used to walk one row or one column.
      switch (p_eDesignType)
      {
        case mimenixDetectorDesignType.None:
        case mimenixDetectorDesignType.LA48:
        case mimenixDetectorDesignType.StarCheck:
        case mimenixDetectorDesignType.StarCheckMaxi:
          throw new ArgumentException(string.Format("Can not get number of chambers in cross plane direction for design type {0}.", p_eDesignType));
        case mimenixDetectorDesignType.TwoDArray:
          return NoOfChambersCrossplaneForRegionChambernumbersIncrementInplane(p_lstChamberInfos, p_oRegion, p_iCountOfPhysicalChambersInplane, p_iCountOfPhysicalChambersCrossplane);
        case mimenixDetectorDesignType.Octavius_1000:
        case mimenixDetectorDesignType.Octavius_3000:
        case mimenixDetectorDesignType.Octavius_1500:
          return NoOfChambersCrossplaneForRegionChambernumbersIncrementCrossplane(p_lstChamberInfos, p_oRegion, p_iCountOfPhysicalChambersCrossplane);
        default:
          throw new ArgumentException(string.Format("Can not get number of chambers in cross plane direction. Design type {0} is not supported.", p_eDesignType));
      }
    }

    /// <summary>
    /// Walks the first p_iCountOfPhysicalChambersCrossplane entries, which are the first row when
    /// numbers increase crossplane, and counts those hitting the region.
    /// </summary>
    private static int NoOfChambersCrossplaneForRegionChambernumbersIncrementCrossplane(IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, int p_iCountOfPhysicalChambersCrossplane)
    {
      var iCountOfVisibleChambers = 0;
      // The region is widened by 130 on each side in the second axis, making 260 in all, so
      // first-row chambers count by their crossplane position alone; inflating a copy leaves the
      // caller's rectangle unchanged because RectangleF is a struct.
      p_oRegion.Inflate(0, 130);
      // The list must hold at least this many entries, or indexing throws
      // ArgumentOutOfRangeException.
      for (var i = 0; i < p_iCountOfPhysicalChambersCrossplane; i++)
      {
        var oChamberInfo = p_lstChamberInfos[i];

        if (null == oChamberInfo)
        {
          continue;
        }
        var oChamberRegion = OutlineData.GetRectangle(oChamberInfo.OffsetCrossplane - oChamberInfo.SizeCrossplane / 2, //left
                                                       oChamberInfo.OffsetInplane + oChamberInfo.SizeInplane / 2, //top
                                                       oChamberInfo.OffsetCrossplane + oChamberInfo.SizeCrossplane / 2, //right
                                                       oChamberInfo.OffsetInplane - oChamberInfo.SizeInplane / 2 //bottom
                                                       );

        if (p_oRegion.IntersectsWith(oChamberRegion))
        {
          ++iCountOfVisibleChambers;
        }
      }
      return iCountOfVisibleChambers;
    }

    /// <summary>
    /// When numbers increase inplane first, one column index per step gives a single chamber from
    /// each crossplane position.
    /// </summary>
    private static int NoOfChambersCrossplaneForRegionChambernumbersIncrementInplane(IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, int p_iCountOfPhysicalChambersInplane, int p_iCountOfPhysicalChambersCrossplane)
    {
      var iNoOfChambers = 0;
      p_oRegion.Inflate(0, 130);
      // Steps through the indices 0, crossplane count, twice that and so on up to the product of
      // both counts.
      for (var iChamberIndex = 0; iChamberIndex < (p_iCountOfPhysicalChambersCrossplane * p_iCountOfPhysicalChambersInplane); iChamberIndex += p_iCountOfPhysicalChambersCrossplane)
      {
        var oChamberInfo = p_lstChamberInfos[iChamberIndex];

        if (null == oChamberInfo)
        {
          continue;
        }
        var oChamberRegion = OutlineData.GetRectangle(oChamberInfo.OffsetCrossplane - oChamberInfo.SizeCrossplane / 2, //left
                                                       oChamberInfo.OffsetInplane + oChamberInfo.SizeInplane / 2, //top
                                                       oChamberInfo.OffsetCrossplane + oChamberInfo.SizeCrossplane / 2, //right
                                                       oChamberInfo.OffsetInplane - oChamberInfo.SizeInplane / 2 //bottom
                                                       );

        if (p_oRegion.IntersectsWith(oChamberRegion))
        {
          ++iNoOfChambers;
        }
      }
      return iNoOfChambers;
    }

    /// <summary>
    /// Number of rows that are visible in a region, ignoring interpolated chambers.
    /// Inplane is the direction along the snout.
    /// Only valid for detectors od1500 and od3000. Better use overload with argument mimenixDetectorDesignType.
    /// </summary>
    /// <param name="p_lstChamberInfos">List of information for any element of a data matrix.</param>
    /// <param name="p_oRegion">Outline of exposed detector area in mm and positive x-axis pointing towards snout.</param>
    /// <param name="p_eMatrixDataProcessedType">Variable to specify how matrix data is processed.</param>
    /// <param name="p_iCountOfPhysicalChambersInplane">The count of physical chambers in inplane direction (equals rows).</param>
    /// <param name="p_iCountOfPhysicalChambersCrossplane">The count of physical chambers in crossplane direction (equals columns).</param>
    /// <returns>number of rows that are visible in a region, ignoring interpolated chambers</returns>
    [Obsolete("Only valid for detectors od1500 and od3000. Better use overload with argument mimenixDetectorDesignType.")]
    public static int NoOfChambersInplaneForRegion(IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, MatrixDataProcessedType p_eMatrixDataProcessedType, int p_iCountOfPhysicalChambersInplane, int p_iCountOfPhysicalChambersCrossplane)
    {
      // The matrix type argument is ignored, and this always uses the layout where numbers
      // increase crossplane first.
      return NoOfChambersInplaneForRegionChambernumbersIncrementCrossplane(p_lstChamberInfos, p_oRegion, p_iCountOfPhysicalChambersInplane, p_iCountOfPhysicalChambersCrossplane);
    }

    /// <summary>
    /// Number of rows that are visible in a region, ignoring interpolated chambers.
    /// Inplane is the direction along the snout.
    /// </summary>
    /// <param name="p_eDesignType">Variable indicating the matrix data design type.</param>
    /// <param name="p_lstChamberInfos">List of information for any element of a data matrix.</param>
    /// <param name="p_oRegion">Outline of exposed detector area in mm and positive x-axis pointing towards snout.</param>
    /// <param name="p_iCountOfPhysicalChambersInplane">The count of physical chambers in inplane direction (equals rows).</param>
    /// <param name="p_iCountOfPhysicalChambersCrossplane">The count of physical chambers in cross plane direction (equals columns).</param>
    /// <returns>number of rows that are visible in a region, ignoring interpolated chambers</returns>
    public static int NoOfChambersInplaneForRegion(mimenixDetectorDesignType p_eDesignType, IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, int p_iCountOfPhysicalChambersInplane, int p_iCountOfPhysicalChambersCrossplane)
    {
      switch (p_eDesignType)
      {
        case mimenixDetectorDesignType.None:
        case mimenixDetectorDesignType.LA48:
        case mimenixDetectorDesignType.StarCheck:
        case mimenixDetectorDesignType.StarCheckMaxi:
          throw new ArgumentException(string.Format("Can not get number of chambers in cross plane direction for design type {0}.", p_eDesignType));
        case mimenixDetectorDesignType.TwoDArray:
          return NoOfChambersInplaneForRegionChambernumbersIncrementInplane(p_lstChamberInfos, p_oRegion, p_iCountOfPhysicalChambersCrossplane);
        case mimenixDetectorDesignType.Octavius_1000:
        case mimenixDetectorDesignType.Octavius_3000:
        case mimenixDetectorDesignType.Octavius_1500:
          return NoOfChambersInplaneForRegionChambernumbersIncrementCrossplane(p_lstChamberInfos, p_oRegion, p_iCountOfPhysicalChambersInplane, p_iCountOfPhysicalChambersCrossplane);
        default:
          throw new ArgumentException(string.Format("Can not get number of chambers in cross plane direction. Design type {0} is not supported.", p_eDesignType));
      }
    }

    /// <summary>
    /// Steps by the crossplane count so it visits the first chamber of each row, that is one
    /// chamber for every inplane position.
    /// </summary>
    private static int NoOfChambersInplaneForRegionChambernumbersIncrementCrossplane(IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, int p_iCountOfPhysicalChambersInplane, int p_iCountOfPhysicalChambersCrossplane)
    {
      var iNoOfChambers = 0;
      // Widened by 130 on each side in the first axis, so only the inplane position decides
      // whether a chamber counts.
      p_oRegion.Inflate(130, 0);
      for (var iChamberIndex = 0; iChamberIndex < (p_iCountOfPhysicalChambersCrossplane * p_iCountOfPhysicalChambersInplane); iChamberIndex += p_iCountOfPhysicalChambersCrossplane)
      {
        var oChamberInfo = p_lstChamberInfos[iChamberIndex];
        if (null == oChamberInfo)
        {
          continue;
        }
        var oChamberRegion = OutlineData.GetRectangle(oChamberInfo.OffsetCrossplane - oChamberInfo.SizeCrossplane / 2, //left
                                                       oChamberInfo.OffsetInplane + oChamberInfo.SizeInplane / 2, //top
                                                       oChamberInfo.OffsetCrossplane + oChamberInfo.SizeCrossplane / 2, //right
                                                       oChamberInfo.OffsetInplane - oChamberInfo.SizeInplane / 2 //bottom
                                                       );

        if (p_oRegion.IntersectsWith(oChamberRegion))
        {
          ++iNoOfChambers;
        }
      }
      return iNoOfChambers;
    }

    /// <summary>
    /// With numbers running inplane first, the first p_iCountOfPhysicalChambersCrossplane entries
    /// are taken as the chambers of one column.
    /// </summary>
    private static int NoOfChambersInplaneForRegionChambernumbersIncrementInplane(IList<IChamberInfo> p_lstChamberInfos, RectangleF p_oRegion, int p_iCountOfPhysicalChambersCrossplane)
    {
      var iNoOfChambers = 0;
      p_oRegion.Inflate(130, 0);
      for (var i = 0; i < p_iCountOfPhysicalChambersCrossplane; i++)
      {
        var oChamberInfo = p_lstChamberInfos[i];
        if (null == oChamberInfo)
        {
          continue;
        }
        var oChamberRegion = OutlineData.GetRectangle(oChamberInfo.OffsetCrossplane - oChamberInfo.SizeCrossplane / 2, //left
                                                       oChamberInfo.OffsetInplane + oChamberInfo.SizeInplane / 2, //top
                                                       oChamberInfo.OffsetCrossplane + oChamberInfo.SizeCrossplane / 2, //right
                                                       oChamberInfo.OffsetInplane - oChamberInfo.SizeInplane / 2 //bottom
                                                       );

        if (p_oRegion.IntersectsWith(oChamberRegion))
        {
          ++iNoOfChambers;
        }
      }
      return iNoOfChambers;
    }

    /// <summary>
    /// Finds the row and column whose point center matches the given coordinates; on failure it
    /// returns false with both indices left at -1.
    /// </summary>
    internal static bool GetColNRowByDetectorCenter(Matrix.IMatrixInfo p_oMatrixInfo, float p_fDetectorCenterX, float p_fDetectorCenterY, out int p_iColumnIndex, out int p_iRowIndex)
    {
      p_iColumnIndex = -1;
      p_iRowIndex = -1;

      if (p_oMatrixInfo == null)
      {
        return false;
      }

      int crossplaneElements = p_oMatrixInfo.NumberOfChambersCrossplane;
      int inPlaneElements = p_oMatrixInfo.NumberOfChambersInplane;

      // These hold the step sizes between neighbouring points, not positions.
      float fXPosition = p_oMatrixInfo.ResolutionCrossplane;
      float fYPosition = p_oMatrixInfo.ResolutionInplane;

      float fXCenterProbing = p_oMatrixInfo.TopLeftHandCornerX;
      float fYCenterProbing = p_oMatrixInfo.TopLeftHandCornerY;
      for (int iRowIndex = 0; iRowIndex < inPlaneElements; iRowIndex++)
      {
        for (int iColumnIndex = 0; iColumnIndex < crossplaneElements; iColumnIndex++)
        {
          // A match needs both coordinates within 0.00001 of a point center, so a point taken from
          // anywhere else in a chamber is not found.
          if ((Math.Abs(fXCenterProbing - p_fDetectorCenterX) < 0.00001) && (Math.Abs(fYCenterProbing - p_fDetectorCenterY) < 0.00001))
          {
            p_iColumnIndex = iColumnIndex;
            p_iRowIndex = iRowIndex;
            return true;
          }
          // Computes the next point from the corner and the index, so float rounding does not
          // build up along a row.
          fXCenterProbing = p_oMatrixInfo.TopLeftHandCornerX + (iColumnIndex + 1) * fXPosition;
        }
        // Rows run downward from the top-left corner, so y goes down by one inplane step for each
        // row and x resets to the corner.
        fYCenterProbing = p_oMatrixInfo.TopLeftHandCornerY - (iRowIndex + 1) * fYPosition;
        fXCenterProbing = p_oMatrixInfo.TopLeftHandCornerX;
      }
      return false;
    }
  }
}
