/*
 * Turns chamber geometry into rectangular outlines. Each non-null chamber becomes one outline
 * scaled by a factor, and the maximum field becomes a single outline looked up through
 * DetectorArrayInfoFactory. Outlines can be filtered by a region, and a list can be flattened to
 * eight floats per outline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MIMENIX.Device.DetectorArray.Chamber;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Outlines of chambers and of the maximum field; y grows upwards, so top is above bottom.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class OutlineData
    {
        /// <summary>Count of floats per outline in ToArrayOfFloats: upper left x/y, lower right x/y, center x/y, detector number, orientation.</summary>
        public const int FLOATS_PER_OUTLINE = 8;

        /// <summary>
        /// Normalises the corners so the rectangle has non-negative size, even though an upper left
        /// corner has the larger y.
        /// </summary>
        public static RectangleF GetRectangle(float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
        {
            return RectangleF.FromLTRB(Math.Min(p_fLeft, p_fRight), Math.Min(p_fTop, p_fBottom), Math.Max(p_fLeft, p_fRight), Math.Max(p_fTop, p_fBottom));
        }

        public static void GetOutlineData(mimenixDetectorKey p_eDetectorKey, IList<IChamberInfo> p_lstChambers, float p_fScalingFactor, out IList<IDetectorOutline> p_lstOutlines)
        {
            p_lstOutlines = new List<IDetectorOutline>();
            // Null entries, such as chambers without a position, are skipped, so the result can be
            // shorter than the input.
            foreach (var oChamber in p_lstChambers.Where(c => c != null))
            {
                float fHalfX = oChamber.SizeCrossplane / 2f, fHalfY = oChamber.SizeInplane / 2f;
                // A 5 mm chamber at (-130, 130) with scale 2 gives upper left (-265, 265), lower
                // right (-255, 255) and centre (-260, 260).
                p_lstOutlines.Add(new DetectorOutline(
                    new PointF((oChamber.OffsetCrossplane - fHalfX) * p_fScalingFactor, (oChamber.OffsetInplane + fHalfY) * p_fScalingFactor),
                    new PointF((oChamber.OffsetCrossplane + fHalfX) * p_fScalingFactor, (oChamber.OffsetInplane - fHalfY) * p_fScalingFactor),
                    new PointF(oChamber.OffsetCrossplane * p_fScalingFactor, oChamber.OffsetInplane * p_fScalingFactor),
                    oChamber.ChamberNumber, oChamber.Orientation));
            }
        }

        public static void GetFieldSizeOutlineData(mimenixDetectorKey p_eDetectorKey, float p_fScalingFactor, out IList<IDetectorOutline> p_lstOutlines)
        {
            IFieldSize oFieldSize = DetectorArrayInfoFactory.GetDetectorArrayInfo(p_eDetectorKey).MaxFieldSize;
            float fHalfX = oFieldSize.Crossplane / 2f * p_fScalingFactor, fHalfY = oFieldSize.Inplane / 2f * p_fScalingFactor;
            // A 260 mm field at scale 1 gives (-130, 130) to (130, -130), with detector number 0
            // and the centre at the origin.
            p_lstOutlines = new List<IDetectorOutline> { new DetectorOutline(new PointF(-fHalfX, fHalfY), new PointF(fHalfX, -fHalfY), PointF.Empty, 0, 0f) };
        }

        public static IList<IDetectorOutline> GetOutlineDataInRegion(IList<IDetectorOutline> p_lstOutlines, RectangleF p_oRegion)
        {
            // RectangleF.IntersectsWith uses strict comparisons, so an outline that only touches
            // the region's edge is dropped.
            return p_lstOutlines.Where(o => p_oRegion.IntersectsWith(GetRectangle(o.UpperLeft.X, o.UpperLeft.Y, o.LowerRight.X, o.LowerRight.Y))).ToList();
        }

        public static float[] ToArrayOfFloats(IList<IDetectorOutline> p_lstOutlines)
        {
            return p_lstOutlines.SelectMany(o => new[] { o.UpperLeft.X, o.UpperLeft.Y, o.LowerRight.X, o.LowerRight.Y, o.Center.X, o.Center.Y, o.DetectorNumber, o.Orientation }).ToArray();
        }
    }
}
