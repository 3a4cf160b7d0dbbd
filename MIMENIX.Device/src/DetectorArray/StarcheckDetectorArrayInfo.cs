/*
 * Builds chamber geometry for a detector whose chambers lie on straight profiles through the
 * centre rather than on a grid. Everything is driven by the layout from LayoutFactory or from an
 * override of Layout. The constructor derives the maximum field from it, and the first
 * GetPhysicalChambers call places each profile chamber into a cached array indexed by chamber
 * number - 1. Outline and region queries reuse that array, while the matrix queries throw
 * NotSupportedException or report no matrix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Layouts;
using MIMENIX.Device.DetectorArray.Matrix;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// STARCHECK: chambers on four profiles through the centre (LR, TG and both diagonals), placed as the detector
    /// layout gives them: chamber CenterProfileStartChamber + i lies at PositionStart + i * PositionOffset of its
    /// profile. Chambers that are on none of the four profiles have no position (null in the chamber list).
    /// There is no matrix.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StarcheckDetectorArrayInfo : IDetectorArrayInfo
    {
        /// <summary>
        /// Profiles are placed in this order, so a chamber number shared by two profiles keeps the
        /// position from the later one.
        /// </summary>
        protected static readonly mimenixDetectorProfileDirections[] msro_eDirections =
        {
            mimenixDetectorProfileDirections.LR, mimenixDetectorProfileDirections.TG,
            mimenixDetectorProfileDirections.TL_GR, mimenixDetectorProfileDirections.TR_GL
        };

        private readonly mimenixDetectorKey m_eDetectorKey;
        /// <summary>
        /// Filled on the first GetPhysicalChambers call and reused afterwards.
        /// </summary>
        private IChamberInfo[] m_oChambers;

        public StarcheckDetectorArrayInfo()
            : this(mimenixDetectorKey.StarCheck)
        {
        }

        protected StarcheckDetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
        {
            m_eDetectorKey = p_eDetectorKey;
            // Layout is virtual and is read here in the constructor, so an override in a derived
            // class runs before that class's constructor body.
            IDetectorArrayLayout oLayout = Layout;
            // With the StarCheck Maxi numbers these are (138 - 1) * 3 = 411 mm from TG and (141 -
            // 1) * 3 = 420 mm from LR, each the span from first to last chamber centre.
            MaxFieldSize = new FieldSize((float)((oLayout.ChamberCount.TargetToGun - 1) * oLayout.PositionOffset.TargetToGun),
                                         (float)((oLayout.ChamberCount.LeftToRight - 1) * oLayout.PositionOffset.LeftToRight));
        }

        protected virtual IDetectorArrayLayout Layout
        {
            get { return LayoutFactory.GetLayout(m_eDetectorKey); }
        }

        /// <summary>Position of the point at p_dPosition on the profile in the given direction: x crossplane, y inplane (target side positive).</summary>
        protected static PointF ProfilePoint(mimenixDetectorProfileDirections p_eDirection, double p_dPosition)
        {
            // A diagonal position d is split evenly onto both axes, so 3 mm gives about 2.12 mm in
            // x and in y.
            float fDiagonal = (float)(p_dPosition / Math.Sqrt(2d));
            switch (p_eDirection)
            {
                case mimenixDetectorProfileDirections.LR: return new PointF((float)p_dPosition, 0f);
                // Inplane is negated so that increasing positions run toward the gun side;
                // position -210 lands at y = +210.
                case mimenixDetectorProfileDirections.TG: return new PointF(0f, (float)-p_dPosition);
                // Negative positions lie upper left and positive ones lower right.
                case mimenixDetectorProfileDirections.TL_GR: return new PointF(fDiagonal, -fDiagonal);
                // Any other direction is treated as TR_GL: negative positions lie upper right and
                // positive ones lower left.
                default: return new PointF(-fDiagonal, -fDiagonal);
            }
        }

        /// <summary>Places the chambers of the four main profiles; index is chamber number - 1.</summary>
        protected virtual void PlaceChambers(IChamberInfo[] p_oChambers)
        {
            IDetectorArrayLayout oLayout = Layout;
            foreach (var eDirection in msro_eDirections)
            {
                for (int i = 0; i < oLayout.ChamberCount[eDirection]; i++)
                {
                    // Numbers rise from the profile's start chamber. If start + count - 1 exceeds
                    // the array length, the assignment below throws IndexOutOfRangeException.
                    int iChamber = oLayout.CenterProfileStartChamber[eDirection] + i;
                    PointF oPoint = ProfilePoint(eDirection, oLayout.PositionStart[eDirection] + i * oLayout.PositionOffset[eDirection]);
                    p_oChambers[iChamber - 1] = new ChamberInfo(ChamberSize, ChamberSize, oPoint.X, oPoint.Y, iChamber, false);
                }
            }
        }

        protected float ChamberSize
        {
            // Chambers are drawn square, with the LR chamber spacing as the side length, for
            // example 3 mm.
            get { return (float)Layout.PositionOffset.LeftToRight; }
        }

        public IFieldSize MaxFieldSize { get; private set; }

        public string DetectorDisplayName
        {
            get { return Conversion.GetDisplayName(m_eDetectorKey); }
        }

        public mimenixDetectorKey DetectorKey
        {
            get { return m_eDetectorKey; }
        }

        public bool AreCorrectionsReadOnly
        {
            get { return false; }
        }

        public IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
            throw new NotSupportedException("The detector has no matrix.");
        }

        public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
        {
            return false;
        }

        public int GetPhysicalChambersCount()
        {
            return Layout.ChamberCountTotal;
        }

        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType)
        {
            // The processing type is ignored; the count is the layout total.
            return GetPhysicalChambersCount();
        }

        public IList<IChamberInfo> GetPhysicalChambers()
        {
            if (m_oChambers == null)
            {
                // The cache is set only after placement succeeds, so a failing layout leaves it
                // empty for the next call.
                var oChambers = new IChamberInfo[GetPhysicalChambersCount()];
                PlaceChambers(oChambers);
                m_oChambers = oChambers;
            }
            // Returns a copy of the array, so callers cannot change the cache, though they share
            // the chamber objects.
            return m_oChambers.ToArray();
        }

        public IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType)
        {
            return GetPhysicalChambers();
        }

        public IChamberInfo GetPhysicalChamber(int p_iChamberNo)
        {
            // Returns null outside 1..count and for chambers that lie on no profile.
            return p_iChamberNo < 1 || p_iChamberNo > GetPhysicalChambersCount() ? null : GetPhysicalChambers()[p_iChamberNo - 1];
        }

        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            IList<IDetectorOutline> lstOutlines;
            OutlineData.GetOutlineData(DetectorKey, GetPhysicalChambers(), p_fScalingFactor, out lstOutlines);
            return lstOutlines;
        }

        public IList<IDetectorOutline> GetFieldSizeOutlineData(float p_fScalingFactor)
        {
            IList<IDetectorOutline> lstOutlines;
            OutlineData.GetFieldSizeOutlineData(DetectorKey, p_fScalingFactor, out lstOutlines);
            return lstOutlines;
        }

        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex)
        {
            throw new NotSupportedException("The detector has no matrix.");
        }

        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            IList<IDetectorOutline> lstOutlines = GetOutlineData(p_fScalingFactor, p_eDataProcessedType);
            return p_oRegion.IsEmpty ? lstOutlines : OutlineData.GetOutlineDataInRegion(lstOutlines, p_oRegion);
        }

        public IList<short> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eMatrixDataProcessedType, RectangleF p_oRegion)
        {
            IList<IChamberInfo> lstChambers = GetPhysicalChambers();
            // Passes chamber numbers 1..count in index order, matching the cached array.
            return DetectorArrayInfoHelper.ChamberNumberArrayForRegion(lstChambers, Enumerable.Range(1, lstChambers.Count).Select(i => (short)i).ToList(), p_oRegion);
        }

        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // An empty region counts 0, while the outline overload above returns all outlines for
            // it.
            return p_oRegion.IsEmpty ? 0 : OutlineData.GetOutlineDataInRegion(GetOutlineData(1f, p_eDataProcessedType), p_oRegion).Count;
        }

        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            throw new NotSupportedException("The detector has no matrix.");
        }

        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            throw new NotSupportedException("The detector has no matrix.");
        }

        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            throw new NotSupportedException("The detector has no matrix.");
        }
    }
}
