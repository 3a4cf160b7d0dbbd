/*
 * Translates a MIMENIX.Interfaces inclinometer value into the detector array's inclinometer enum
 * with a fixed switch. Fasa values become Inclinometer, Dis2 values become the RotationUnit
 * members, and each Demo input maps to the matching Demo output.
 */
using MIMENIX.Interfaces;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Mappings from the enums of MIMENIX.Interfaces to the detector array enums.
    /// </summary>
    public static class InterfacesToDetectorArrayInterfaces
    {
        public static mimenixDetectorInclinometer GetDetectorInclinometer(mimenixInclinometer p_eInclinometer)
        {
            switch (p_eInclinometer)
            {
                case mimenixInclinometer.Fasa: return mimenixDetectorInclinometer.Inclinometer;
                case mimenixInclinometer.FasaDemo: return mimenixDetectorInclinometer.InclinometerDemo;
                case mimenixInclinometer.Dis2: return mimenixDetectorInclinometer.RotationUnit;
                case mimenixInclinometer.Dis2Demo: return mimenixDetectorInclinometer.RotationUnitDemo;
                case mimenixInclinometer.Dis2Modular17Diam: return mimenixDetectorInclinometer.RotationUnitModular17Diam;
                case mimenixInclinometer.Dis2Modular17DiamDemo: return mimenixDetectorInclinometer.RotationUnitModular17DiamDemo;
                case mimenixInclinometer.Dis2Modular5Planar: return mimenixDetectorInclinometer.RotationUnitModular5Planar;
                case mimenixInclinometer.Dis2Modular5PlanarDemo: return mimenixDetectorInclinometer.RotationUnitModular5PlanarDemo;
                // Every value not listed, including any mimenixInclinometer value added later,
                // falls through to None instead of throwing, so an unmapped inclinometer reads as
                // no inclinometer.
                default: return mimenixDetectorInclinometer.None;
            }
        }
    }
}
