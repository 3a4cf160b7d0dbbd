/*
 * Builds a Corrections2 from a scan. The base starts in the invalid construct mode, then Load
 * copies the scan's correction values and replaces the flag list with the scan's correction codes.
 */
using MIMENIX.Framework.Corrections;
using MIMENIXScansLib59;
using MIMENIXDefinesTlb51;
using System.Collections.Generic;
using MIMENIX.Interfaces;

namespace MIMENIX.Scans.Adapter
{
    public class Corrections2Ext:Corrections2
    {
        public Corrections2Ext(ELLETRAScan p_oScan)
            :base(ConstructMode.ConstructToInvalid)
        {
            Load(p_oScan);
        }

        public void Load(ELLETRAScan p_oScan)
        {
            SetCrossCalibration(p_oScan.CrossCalibration);
            SetTemperature(p_oScan.Temperature);
            SetPressure(p_oScan.Pressure);
            SetKUser(p_oScan.CorrectionFactor);
            SetReferenceTemperature(p_oScan.NormTemperature);
            SetCrossCalibration(p_oScan.CrossCalibration);
            SetEnergy(p_oScan.EnergyCorrectionFactor);

            // Clearing first makes the flags match the scan after each Load, so codes from an
            // earlier call are not kept.
            Flags.Clear();
            // Correction is an object that must hold a short[], or the cast throws.
            foreach (short correction in new List<short>((short[])p_oScan.Correction))
            {
                Flags.Add((mimenixCorrections)correction);
            }
        }
    }
}
