using System.Collections.Generic;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Chamber;

namespace MIMENIX.Device.DetectorArray.Matrix {
    /// <summary>
    ///  The matrix structure is the reference point for all detector measuring planes (e.g. reference, measure) - and the arrangement of all chambers within the array.
    /// Information about matrix structure which is an innate part of each detector-type.
    /// </summary>
	[ComVisible(false)]
    public class Octavius1000MatrixInfo : IMatrixInfo {

        public int NumberOfChambersCrossplane {
            get; private set;
        }

        public int NumberOfChambersInplane {
            get; private set;
        }

        public float TopLeftHandCornerX {
            get; private set;
        }

        public float TopLeftHandCornerY {
            get; private set;
        }

        public float ResolutionCrossplane {
            get; private set;
        }

        public float ResolutionInplane {
            get; private set;
        }

		public mimenixDetectorKey DetectorKey {
			get {
				return m_eDetectorKey;
			}
		}

		private readonly mimenixDetectorKey m_eDetectorKey;

        /// <summary>
        /// Creates an instance of <see cref="Octavius1000MatrixInfo"/>.
        /// </summary>
        /// <param name="p_eProcessType">Defines how the stored and displayed data are processed.</param>
        [System.Obsolete("Use constructor with mimenixDetectorKey argument instead.")]
        internal Octavius1000MatrixInfo(MatrixDataProcessedType p_eProcessType, short[] p_iChamberNumberArray) : this(mimenixDetectorKey.Octavius_1000, p_eProcessType, p_iChamberNumberArray) {}

        /// <summary>
        /// Creates an instance of <see cref="Octavius1000MatrixInfo"/>.
        /// </summary>
        /// <param name="p_eDetectorKey">The detector this object refers to.</param>
        /// <param name="p_eProcessType">Defines how the stored and displayed data are processed.</param>
        internal Octavius1000MatrixInfo(mimenixDetectorKey p_eDetectorKey, MatrixDataProcessedType p_eProcessType, short[] p_iChamberNumberArray) {
            // Only the Octavius1000_0 and Octavius1000_SRS keys are accepted. Any other key throws
            // ArgumentOutOfRangeException, with the message passed as the parameter name.
            switch (p_eDetectorKey) {
                case mimenixDetectorKey.Octavius_1000:
                case mimenixDetectorKey.Octavius_1000XDR:
                    m_eDetectorKey = p_eDetectorKey;
                    DataProcessedType = p_eProcessType;
                    TopLeftHandCornerX = -55;
                    TopLeftHandCornerY = 55;
                    // The grid is square, so inplane always copies the crossplane count and
                    // resolution. Standard gives 23 chambers at 5 mm: (23-1)*5 = 110, spanning -55
                    // to 55. The XDR types give 45 at 2.5 mm: (45-1)*2.5 = 110, the same span.
                    switch (DataProcessedType) {
                        case MatrixDataProcessedType.ThinedOut:
                            NumberOfChambersCrossplane = 23;
                            NumberOfChambersInplane = NumberOfChambersCrossplane;
                            ResolutionCrossplane = 5.0f;
                            ResolutionInplane = ResolutionCrossplane;
                            break;
                        case MatrixDataProcessedType.Expanded:
                        case MatrixDataProcessedType.Filled:
                        case MatrixDataProcessedType.MergeTarget:
                        case MatrixDataProcessedType.MergeRight:
                        case MatrixDataProcessedType.MergeTargetRight:
                            NumberOfChambersCrossplane = Octavius1000DetectorArrayInfo.COUNTOFCOLUMNS;
                            NumberOfChambersInplane = NumberOfChambersCrossplane;
                            ResolutionCrossplane = 2.5f;
                            ResolutionInplane = ResolutionCrossplane;
                            // A process type not listed above leaves both counts and both
                            // resolutions at 0.
                            break;
                    }
                    // The caller's array is stored as the list without a copy, so later changes to
                    // that array show through ChamberNumberArray.
                    ChamberNumberArray = p_iChamberNumberArray;
                    // The chamber size is 2.5 for every process type, independent of the grid
                    // resolution chosen above.
                    ChamberInfo = new ChamberInfoRegular(2.5f);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(string.Format("Unsupported type of Ocatvius Detector 1000 {0} detected.",p_eDetectorKey));
            }

        }

        public MatrixDataProcessedType DataProcessedType {
            get; private set;
        }

        public IRegularChamberInfo ChamberInfo { get; private set; }

        public IList<short> ChamberNumberArray { get; private set; }

    }
}
