/*
 * Exposes a noise dose rate constant and passes the per-interval noise dose calculation to
 * DeactivatedChambersBase.
 */
using MIMENIX.Device.DetectorArray.Deactivation;
namespace MIMENIX.Device.DetectorArray
{
    public static class DeactivatedChambersHelper
    {
        public const float NoiseDoseRateGyMin = 0.015f;

        public static float GetNoiseDosePerIntervalValueGy(float p_fIntervalTimeS)
        {
            return DeactivatedChambersBase.GetNoiseDosePerIntervalValueGy (p_fIntervalTimeS);
        }
    }
}
