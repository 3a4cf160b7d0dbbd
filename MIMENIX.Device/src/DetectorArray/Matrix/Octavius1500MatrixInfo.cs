/*
 * Describes the chamber grid of a square detector matrix for the data-processing type passed to
 * the constructor. The constructor sets every value, and the setters are private. Thinned-out data
 * gives 27 × 27 chambers at 10 mm; expanded, filled and merge-target data give
 * Octavius1500DetectorArrayInfo.COUNTOFCOLUMNS per side at 5 mm. A type not handled by the switch
 * leaves the counts and resolutions at zero.
 */
namespace MIMENIX.Device.DetectorArray.Matrix
{
    using MIMENIX.Device.DetectorArray;
    using MIMENIX.Device.DetectorArray.Chamber;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Octavius1500MatrixInfo : IMatrixInfo
    {
        /// <summary>
        /// Forwards to the main constructor with the detector key fixed to Octavius_1500.
        /// </summary>
        [Obsolete("Use contstuctor which specifies whether od is xdr or not instead.")]
        internal Octavius1500MatrixInfo(MatrixDataProcessedType p_eProcessType, short[] p_iChamberNumberArray) : this(mimenixDetectorKey.Octavius_1500, p_eProcessType, p_iChamberNumberArray)
        {
        }

        /// <summary>
        /// The chamber number array is stored as given, with no length check against the grid size.
        /// </summary>
        internal Octavius1500MatrixInfo(mimenixDetectorKey p_eDetectorKey, MatrixDataProcessedType p_eProcessType, short[] p_iChamberNumberArray)
        {
            this.DetectorKey = p_eDetectorKey;
            this.DataProcessedType = p_eProcessType;
            // The corner at (-130, 130) centres the 260 mm square on the origin: -130 + 26 × 10 =
            // 130 in the thinned-out case.
            this.TopLeftHandCornerX = -130f;
            this.TopLeftHandCornerY = 130f;
            switch (this.DataProcessedType)
            {
                case MatrixDataProcessedType.ThinedOut:
                    // Every second row and column: 27 chambers at 10 mm pitch span 26 × 10 = 260
                    // mm, the whole square.
                    this.NumberOfChambersCrossplane = 27;
                    this.NumberOfChambersInplane = this.NumberOfChambersCrossplane;
                    this.ResolutionCrossplane = 10f;
                    this.ResolutionInplane = this.ResolutionCrossplane;
                    break;

                // These three types share the full-resolution layout: 5 mm pitch and the same
                // count on both axes.
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.Filled:
                case MatrixDataProcessedType.MergeTarget:
                    this.NumberOfChambersCrossplane = Octavius1500DetectorArrayInfo.COUNTOFCOLUMNS;
                    this.NumberOfChambersInplane = this.NumberOfChambersCrossplane;
                    this.ResolutionCrossplane = 5f;
                    this.ResolutionInplane = this.ResolutionCrossplane;
                    break;
            }
            this.ChamberNumberArray = p_iChamberNumberArray;
            // Chamber geometry stays at 5 mm even when the grid pitch is 10 mm.
            this.ChamberInfo = new ChamberInfoRegular(5f);
        }

        public MIMENIX.Device.DetectorArray.Chamber.IRegularChamberInfo ChamberInfo { get; private set; }

        public IList<short> ChamberNumberArray { get; private set; }

        public MIMENIX.Device.DetectorArray.mimenixDetectorKey DetectorKey { get; private set; }

        public MatrixDataProcessedType DataProcessedType { get; private set; }

        public int NumberOfChambersCrossplane { get; private set; }

        public int NumberOfChambersInplane { get; private set; }

        public float ResolutionCrossplane { get; private set; }

        public float ResolutionInplane { get; private set; }

        public float TopLeftHandCornerX { get; private set; }

        public float TopLeftHandCornerY { get; private set; }
    }
}
