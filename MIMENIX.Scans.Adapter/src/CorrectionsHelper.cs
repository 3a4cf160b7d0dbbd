/*
 * Moves correction settings between an ICorrections4 and a scan, in either direction. Serialize
 * writes values into the scan, appends correction codes to the scan's existing Correction array
 * and writes the array back. Load copies the scan's values into the corrections object and
 * rebuilds its flags from the scan's codes. Serialize records a flag only under certain
 * conditions, so a Load after Serialize need not give back the same flags.
 */
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Framework;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    public class CorrectionsHelper
    {
        public static void Serialize(ICorrections4 p_oCorrections2, bool p_bIsDetectorLa48, ELLETRAScan p_cScan)
        {
            // Only the corrections object is checked; a null scan fails later with a different
            // exception.
            if (p_oCorrections2 == null)
            {
                throw new System.ArgumentException("Can not serialize corrections object to scans object. Corrections object is null.");
            }

            List<mimenixCorrections> oFlags = p_oCorrections2.Flags;
            // The codes already in the scan are kept and new ones are appended. Only the
            // temperature code is checked before it is added.
            List<short> corrections = new List<short>((short[])p_cScan.Correction);

            // ADC takes precedence. When it is flagged, the air density values are not written,
            // even if air density is flagged too.
            if (oFlags.Contains(mimenixCorrections.mimenixCorrections_ADC))
            {
                p_cScan.CrossCalibration = p_oCorrections2.CrossCalibration;
                corrections.Add((short)mimenixCorrections.mimenixCorrections_ADC);
            }
            else if (
                oFlags.Contains(mimenixCorrections.mimenixCorrections_AirDensity)
                && !(oFlags.Contains(mimenixCorrections.mimenixCorrections_Pressure) || oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature))
                )
            {
                // This branch runs only when air density is flagged alone, without pressure or
                // temperature. For example, the flags {AirDensity, Pressure} write nothing here.
                p_cScan.SetAirDensityParameter("A2473367489E", p_oCorrections2.Pressure, p_oCorrections2.Temperature, p_oCorrections2.ReferenceTemperature);
                corrections.Add((short)mimenixCorrections.mimenixCorrections_AirDensity);
            }

            if (oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature) && !corrections.Contains((short)mimenixCorrections.mimenixCorrections_Temperature))
                corrections.Add((short)mimenixCorrections.mimenixCorrections_Temperature);

            // An invalid KUser counts as 1, which is neutral, so no KUser code is added for it.
            float fkUser = p_oCorrections2.IsKUserValid ? p_oCorrections2.KUser : 1;

            // For the LA48 detector the scan's correction factor is left untouched, yet the KUser
            // code below can still be added.
            if(!p_bIsDetectorLa48)
                p_cScan.SetCorrectionFactor("A2473367489E", fkUser);

            // The code is added only when the factor differs from 1 by CompareTools.IsEqual. A
            // factor of 1.02 adds KUser; 1.0 does not.
            if (!CompareTools.IsEqual((float)(fkUser), 1f))
            {
                corrections.Add((short)mimenixCorrections.mimenixCorrections_KUser);
            }

            // If the energy is invalid or 1, the scan's EnergyCorrectionFactor keeps its earlier
            // value.
            if (p_oCorrections2.IsEnergyValid && 
                !CompareTools.IsEqual((float)(p_oCorrections2.Energy), 1f))
            {
                corrections.Add((short)mimenixCorrections.mimenixCorrections_Energy);

                p_cScan.EnergyCorrectionFactor = p_oCorrections2.Energy;
            }

            // The scan's whole Correction array is replaced with the merged list.
            p_cScan.Correction = corrections.ToArray();
        }

        public static void Load(ICorrections4 p_oCorrections2, ELLETRAScan p_oScan)
        {
            p_oCorrections2.SetCrossCalibration(p_oScan.CrossCalibration);
            p_oCorrections2.SetTemperature(p_oScan.Temperature);
            p_oCorrections2.SetPressure(p_oScan.Pressure);
            p_oCorrections2.SetKUser(p_oScan.CorrectionFactor);
            p_oCorrections2.SetReferenceTemperature(p_oScan.NormTemperature);
            p_oCorrections2.SetCrossCalibration(p_oScan.CrossCalibration);
            p_oCorrections2.SetEnergy(p_oScan.EnergyCorrectionFactor);

            // Clearing before the refill makes the flag list match the scan's codes. The cast in
            // the loop needs Correction to hold a short[].
            p_oCorrections2.Flags.Clear();

            foreach (short correction in new List<short>((short[])p_oScan.Correction))
            {
                p_oCorrections2.Flags.Add((mimenixCorrections)correction);
            }
        }
    }
}
