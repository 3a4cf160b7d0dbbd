/*
 * Computes the air density factor kAir = Pref·(T + 273.2) / (P·(Tref + 273.2)) from Celsius and
 * hPa; the two-argument overload uses 20 °C and 1013.25 hPa as the references.
 */
using System;

namespace MIMENIX.Framework.Corrections
{
    public static class AirDensityCorrectionsHelper
    {
        public const double ABSOLUTE_ZERO_CELSIUS_ABS = 273.2;

        public static double GetKAirDensity(double p_dTemperatureCelsius, double p_dPressureHPa)
        {
            return AirDensityCorrectionsHelper.GetKAirDensity(p_dTemperatureCelsius,
                                        AirDensityCorrections2.REFERENCE_TEMPERATURE_DEFAULT_CELSIUS,
                                        p_dPressureHPa,
                                        AirDensityCorrections2.REFERENCE_PRESSURE_DEFAULT_HPA);
        }

        public static double GetKAirDensity(double p_dTemperatureCelsius, double p_dReferenceTemperatureCelsius, double p_dPressureHPa, double p_dReferencePressureHPa)
        {
            // Guards the denominator term Tref + 273.2; with double.Epsilon as the bound, only an
            // exact -273.2 is rejected.
            if (Math.Abs(p_dReferenceTemperatureCelsius + ABSOLUTE_ZERO_CELSIUS_ABS) < double.Epsilon)
                throw new ArgumentException(
                    String.Format("Can not get air density correction factor. Reference temperature is -{0:N1}.",
                                  ABSOLUTE_ZERO_CELSIUS_ABS));

            // Example: T = 25 and P = 1000 with default references give 1013.25·298.2 /
            // (1000·293.2) ≈ 1.0305.
            return p_dReferencePressureHPa*(p_dTemperatureCelsius + ABSOLUTE_ZERO_CELSIUS_ABS)/
                   (p_dPressureHPa*(p_dReferenceTemperatureCelsius + ABSOLUTE_ZERO_CELSIUS_ABS));
        }
    }
}
