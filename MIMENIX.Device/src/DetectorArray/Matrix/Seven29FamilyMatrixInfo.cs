/*
 * Holds fixed matrix geometry for a seven29-family detector. The internal constructor copies every
 * value except the detector key, processing type and chamber number array once from the
 * Seven29FamilyDetectorArrayInfo constants. All properties are read-only afterwards.
 */
namespace MIMENIX.Device.DetectorArray.Matrix
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using MIMENIX.Device.DetectorArray.Chamber;

    /// <summary>
    /// Matrix of the 2D-ARRAY seven29 family: 27 x 27 chambers of 5 mm, 10 mm apart, top left corner at (-130 mm, 130 mm).
    /// </summary>
    [ComVisible(false)]
    public class Seven29FamilyMatrixInfo : IMatrixInfo
    {
        /// <summary>
        /// Only code in the same assembly can create instances. The caller chooses the chamber
        /// number array, which is kept as given, not copied.
        /// </summary>
        internal Seven29FamilyMatrixInfo(mimenixDetectorKey p_eDetectorKey, MatrixDataProcessedType p_eProcessType, short[] p_iChamberNumberArray)
        {
            DetectorKey = p_eDetectorKey;
            DataProcessedType = p_eProcessType;
            TopLeftHandCornerX = Seven29FamilyDetectorArrayInfo.TOPLEFTHANDCORNERX;
            TopLeftHandCornerY = Seven29FamilyDetectorArrayInfo.TOPLEFTHANDCORNERY;
            // Columns set the crossplane count and rows set the inplane count, so crossplane runs
            // along a row.
            NumberOfChambersCrossplane = Seven29FamilyDetectorArrayInfo.COUNTOFCOLUMNS;
            NumberOfChambersInplane = Seven29FamilyDetectorArrayInfo.COUNTOFROWS;
            ResolutionCrossplane = Seven29FamilyDetectorArrayInfo.RESOLUTIONCROSSPLANE;
            ResolutionInplane = Seven29FamilyDetectorArrayInfo.RESOLUTIONINPLANE;
            ChamberNumberArray = p_iChamberNumberArray;
            // One regular chamber shape, sized by the LR chamber dimension, serves all chambers.
            ChamberInfo = new ChamberInfoRegular(Seven29FamilyDetectorArrayInfo.TWODARRAYCHAMBERDIMENSIONLRMM);
        }

        public IRegularChamberInfo ChamberInfo { get; private set; }

        public IList<short> ChamberNumberArray { get; private set; }

        public mimenixDetectorKey DetectorKey { get; private set; }

        public MatrixDataProcessedType DataProcessedType { get; private set; }

        public int NumberOfChambersCrossplane { get; private set; }

        public int NumberOfChambersInplane { get; private set; }

        public float ResolutionCrossplane { get; private set; }

        public float ResolutionInplane { get; private set; }

        public float TopLeftHandCornerX { get; private set; }

        public float TopLeftHandCornerY { get; private set; }
    }
}
