/*
 * Holds the geometry of one detector chamber: its crossplane and inplane size, offsets, chamber
 * number, interpolation flag and orientation. A constructor fixes every value, and the properties
 * are read-only. The shorter constructors fill in defaults, so callers through either IChamberInfo
 * or IRegularChamberInfo always get a complete set.
 */
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Chamber {
    /// <summary>
    /// Information about an octavius ionisation chamber- geometry.
    /// </summary>
	[ComVisible(false)]
    public class ChamberInfo : IChamberInfo, IRegularChamberInfo {

        /// <summary>
        /// Size-only form: it chains to the six-argument constructor with zero offsets, chamber
        /// number -1 and no interpolation, and that constructor leaves Orientation at 0.
        /// </summary>
        public ChamberInfo(float p_fSizeCrossplane, float p_fSizeInplane) : this(p_fSizeCrossplane, p_fSizeInplane, 0f, 0f, -1, false) { }

        public ChamberInfo(float p_fSizeCrossplane, float p_fSizeInplane, float p_fOffsetCrossplane, float p_fOffsetInplane, int p_iChamberNumber, bool p_bIsInterpolated, float p_fOrientation) {
            SizeCrossplane = p_fSizeCrossplane;
            SizeInplane = p_fSizeInplane;
            ChamberNumber = p_iChamberNumber;
            OffsetCrossplane = p_fOffsetCrossplane;
            OffsetInplane = p_fOffsetInplane;
            IsInterpolated = p_bIsInterpolated;
            Orientation = p_fOrientation;
        }

        /// <summary>
        /// Same as the seven-argument constructor except that Orientation is fixed at 0. The two
        /// bodies assign the fields separately, so a new property must be set in both.
        /// </summary>
        public ChamberInfo(float p_fSizeCrossplane, float p_fSizeInplane, float p_fOffsetCrossplane, float p_fOffsetInplane, int p_iChamberNumber, bool p_bIsInterpolated) {
            SizeCrossplane = p_fSizeCrossplane;
            SizeInplane = p_fSizeInplane;
            ChamberNumber = p_iChamberNumber;
            OffsetCrossplane = p_fOffsetCrossplane;
            OffsetInplane = p_fOffsetInplane;
            IsInterpolated = p_bIsInterpolated;
            Orientation = 0f;
        }

        public int ChamberNumber { 
            get; private set;
        }

        public float OffsetCrossplane { 
            get; private set;
        }

        public float OffsetInplane { 
            get; private set;
        }

        public bool IsInterpolated { 
            get; private set;
        }

        public float SizeCrossplane { 
            get; private set;
        }

        public float SizeInplane { 
            get; private set;
        }

        public float Orientation { 
            get; private set; 
        }
    }
}
