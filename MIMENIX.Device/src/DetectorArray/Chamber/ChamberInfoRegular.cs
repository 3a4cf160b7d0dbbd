using System;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Chamber {
    /// <summary>
    /// A regular chamber - can not be interpolated or have any other attributes other than a cubus form - is a class which contains information about a regular chamber.
    /// </summary>
	[ComVisible(false)]
    public class ChamberInfoRegular : IRegularChamberInfo {
        public float SizeCrossplane { 
            get; 
            private set; 
        }

        public float SizeInplane { 
            get; 
            private set; 
        }

        /// <summary>
        /// Sets a square chamber with both sizes equal. Zero, negative and NaN are handled
        /// differently: the first two throw, but NaN passes this check.
        /// </summary>
        public ChamberInfoRegular(float p_fRectangleSize) {
            if (p_fRectangleSize <= 0) {
                throw new ArgumentException(string.Format("Can not instanciate ChamberInfoRegular object. Rectangle size must be larger than zero but was {0}", p_fRectangleSize));
            }
            this.SizeCrossplane = p_fRectangleSize;
            this.SizeInplane = p_fRectangleSize;
        }
    }
}
