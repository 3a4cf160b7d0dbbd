/*
 * Returns the values from a detector's matrix readings whose chamber outlines overlap a
 * rectangular region given in millimetres. The single extension method looks up the detector's
 * array description from its key. It uses the expanded chamber layout when the description offers
 * one, and the filled layout otherwise. It then requires exactly one chamber entry per value. For
 * two-dimensional arrays the values and the chamber list are stored in different orders, so two
 * separate indices walk them; for other designs one index serves both.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Framework;

namespace MIMENIX.Device.DetectorArray.Matrix
{
    /// <summary>
    /// Extension methods for matrix data
    /// </summary>
    public static class MatrixDataHelper
    {
        /// <summary>
        /// Returns an array of values for a given region in mm.
        /// Position of chamber corners are taken into account.
        /// Value of chambers outside of region are removed.
        /// An exception is thrown if an error best describing occurred.
        /// </summary>
        /// <param name="p_oData"></param>
        /// <param name="p_dLeftMm">Position of left point of the rectangle of interest.</param>
        /// <param name="p_dTopMm">Position of top point of the rectangle of interest.</param>
        /// <param name="p_dRightMm">Position of right point of the rectangle of interest.</param>
        /// <param name="p_dBottomMm">Position of bottom point of the rectangle of interest.</param>
        /// <returns></returns>
        public static float[] GetValues(this IMatrixData p_oData, double p_dLeftMm, double p_dTopMm, double p_dRightMm, double p_dBottomMm)
        {
            //*******************************
            // Checks arguments
            //*******************************

            #region Check parameters

            if (p_oData == null)
            {
                throw new ArgumentException(@"Can get values for a given region from matrix data object. Argument is null.");
            }

            // The values are fetched once and reused below. An empty array is rejected just like a
            // null one.
            Single[] oMatrixValues = p_oData.GetValues();

            if ((oMatrixValues == null) || (oMatrixValues.Length < 1))
            {
                throw new ArgumentException(@"Can get values for a given region from matrix data object. Source object does not contain any data.");
            }

            mimenixDetectorKey eDetectorKey = p_oData.DetectorKey;
            System.Collections.Generic.IList<IChamberInfo> oPhysicalChambers;
            IDetectorArrayInfo oDetectorArrayInfo;
            // The design type chooses the index mapping used in the switch further down.
            mimenixDetectorDesignType eDesignType = Conversion.GetDesignType(eDetectorKey);

            try
            {
                oDetectorArrayInfo = DetectorArrayInfoFactory.GetDetectorArrayInfo(eDetectorKey);
            }
            catch (Exception oException)
            {
                // Factory errors are rethrown as ArgumentException carrying only the inner
                // message, so callers see a single exception type for every failure.
                throw new ArgumentException(string.Format("Can get values for a given region from matrix data object. {0}", oException.Message));
            }

            // The chosen layout is used both for the chamber list and for the matrix dimensions,
            // which keeps the two consistent with each other.
            MatrixDataProcessedType eMatrixDataProcessedType = oDetectorArrayInfo.IsMatrixInfoAvailable(MatrixDataProcessedType.Expanded) 
                ? MatrixDataProcessedType.Expanded
                : MatrixDataProcessedType.Filled;

            try
            {
                oPhysicalChambers = DetectorArrayInfoFactory.GetDetectorArrayInfo(eDetectorKey).GetPhysicalChambers(eMatrixDataProcessedType);
            }
            catch (Exception oException)
            {
                throw new ArgumentException(string.Format("Can get values for a given region from matrix data object. Chamber info is not available for {0}.", eDetectorKey), oException);
            }

            if (oPhysicalChambers == null)
            {
                throw new ArgumentException(string.Format("Can get values for a given region from matrix data object. Chamber info is null for {0}.", eDetectorKey));
            }

            // This check lets the default branch use a chamber's index directly as its value
            // index, and it keeps the two-dimensional branch's sequential value index within the
            // array.
            if (oPhysicalChambers.Count != oMatrixValues.Length)
            {
                throw new ArgumentException(string.Format("Can get values for a given region from matrix data object. Count of chamber object is {0} and dose not match lenght {1} of data object.", oPhysicalChambers.Count, oMatrixValues.Length));
            }

            #endregion

            //*******************************
            // Gets array of values
            //*******************************

            #region Get values

            var lstValues = new System.Collections.Generic.List<Single>();

            switch (eDesignType)
            {
                case mimenixDetectorDesignType.TwoDArray:
                {
                    Int32 iCrossplaneSize = oDetectorArrayInfo.GetMatrixInfo(eMatrixDataProcessedType).NumberOfChambersCrossplane;
                    Int32 iInplaneSize = oDetectorArrayInfo.GetMatrixInfo(eMatrixDataProcessedType).NumberOfChambersInplane;
                    // idx walks the values array sequentially. It starts at -1 because it is
                    // incremented before each use.
                    int idx = -1;

                    // Rows are visited from the highest inplane index down to 0, and crossplane
                    // columns from left to right. This is the order in which the values array is
                    // read, while the chamber list is addressed crossplane-major.
                    for (int iInplane = iInplaneSize - 1; iInplane >= 0; iInplane--)
                    {
                        for (int iCrossplane = 0; iCrossplane < iCrossplaneSize; iCrossplane++)
                        {
                            // idx is advanced before the null check, so a missing chamber still
                            // consumes its value slot and the later values stay aligned.
                            idx++;

                            // Example with 3 inplane and 2 crossplane chambers: idx 0 maps to i 2,
                            // idx 1 to i 5, idx 2 to i 1, idx 3 to i 4, idx 4 to i 0 and idx 5 to
                            // i 3.
                            int i = iCrossplane * iInplaneSize + iInplane;
                            IChamberInfo oChamber = oPhysicalChambers[i];
                            if (oChamber != null)
                            {
                                // The outline is built from the chamber's centre offset and size,
                                // with top at offset plus half size. For example, an inplane
                                // offset of 10 and size 5 give top 12.5 and bottom 7.5.
                                RectangleF oOutland = OutlineData.GetRectangle(
                                    oChamber.OffsetCrossplane - oChamber.SizeCrossplane / 2f,
                                    oChamber.OffsetInplane + oChamber.SizeInplane / 2f,
                                    oChamber.OffsetCrossplane + oChamber.SizeCrossplane / 2f,
                                    oChamber.OffsetInplane - oChamber.SizeInplane / 2f);
                                RectangleF oArea = OutlineData.GetRectangle((Single)p_dLeftMm, (Single)p_dTopMm, (Single)p_dRightMm, (Single)p_dBottomMm);
                                // Any overlap is enough, so a chamber only partly inside the
                                // region still contributes its value.
                                if (oArea.IntersectsWith(oOutland))
                                {
                                    lstValues.Add(oMatrixValues[idx]);
                                }
                            }
                        }
                    }
                    break;
                }

                default:
                {
                    // For non-2D designs, chambers and values share the same order and therefore
                    // the same index.
                    for (int i = 0; i < oPhysicalChambers.Count; i++)
                    {
                        IChamberInfo oChamber = oPhysicalChambers[i];
                        if (oChamber != null)
                        {
                            RectangleF oOutland = OutlineData.GetRectangle(
                                oChamber.OffsetCrossplane - oChamber.SizeCrossplane / 2f,
                                oChamber.OffsetInplane + oChamber.SizeInplane / 2f,
                                oChamber.OffsetCrossplane + oChamber.SizeCrossplane / 2f,
                                oChamber.OffsetInplane - oChamber.SizeInplane / 2f);
                            RectangleF oArea = OutlineData.GetRectangle((Single)p_dLeftMm, (Single)p_dTopMm, (Single)p_dRightMm, (Single)p_dBottomMm);
                            if (oArea.IntersectsWith(oOutland))
                            {
                                lstValues.Add(oMatrixValues[i]);
                            }
                        }
                    }
                    break;
                }
            }

            // The values keep the traversal order. The array is empty when no chamber overlaps the
            // region.
            return lstValues.ToArray();

            #endregion

        }
    }
}
