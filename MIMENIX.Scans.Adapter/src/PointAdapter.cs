using System;
using MIMENIX.Device.DetectorArray;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    public class PointAdapter : PointData
    {
        /// <summary>
        /// A null point becomes NaN position and dose, chamber -1 and not interpolated. The point
        /// counts as interpolated when Interpolated is not 0.
        /// </summary>
        public PointAdapter(ELLETRAPoint p_oPoint)
            :base(p_oPoint != null ? p_oPoint.Position : Single.NaN
                , p_oPoint != null ? p_oPoint.Dose : Single.NaN
                , p_oPoint != null ? p_oPoint.Chamber : -1
                , p_oPoint != null ? p_oPoint.Interpolated != 0 : false)
        {            
        }
    }
}
