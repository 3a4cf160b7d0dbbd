using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Framework;
using MIMENIX.Framework.Corrections;
using MIMENIX.Inclinometer;
using MIMENIX.Scans.Adapter;

namespace ScansAdapterExample
{
    /// <summary>
    /// Creates detector array data from values, writes it as scans with ScansHelper, reads the file back
    /// with FileReaderMcc and prints the profile.
    /// Usage: mono ScansAdapter.exe [file]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string strFileName = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ScansAdapterExample.mcc");

            // One dose value per chamber of the LA48 line array (47 chambers): a 10 cm field with a penumbra.
            float[] afDose = Enumerable.Range(0, 47).Select(i => (float)(2.0 / (1.0 + Math.Exp((Math.Abs(-184 + 8 * i) - 50) / 4.0)))).ToArray();
            IDetectorArrayData oData = DetectorArrayDataFactory.Create(mimenixDetectorKey.LA48, afDose, null, null, new List<int>(),
                60f, DateTime.Now, 0, 60f, 0f, mimenixDetectorProfileDirections.LR, mimenixDetectorMeasMode.Standard,
                mimenixDetectorMeasPreset.Time, mimenixDetectorInclinometer.None, mimenixLA48Orientation.Left, mimenixDetectorElectrometer.None);

            ScansHelper.SaveAsMcc(oData, mimenixDetectorDataTypes.Dose, new Accelerator(), "ScansAdapterExample", new Version(1, 0, 0, 0),
                new InclinometerConfig(), mimenixDetectorMeasPreset.Time, eMeasModuleMeasMode.DOSE, string.Empty, "DET-0001", "IF-0001",
                string.Empty, new Corrections2(), false, SawToothCorrected.NotApplicable, double.NaN, strFileName);
            Console.WriteLine("Written: {0}", strFileName);

            FileReaderMcc oReader = new FileReaderMcc(strFileName);
            IProfileData oProfile = oReader.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
            Console.WriteLine("Read back: detector {0}, {1} points, {2:yyyy-MM-dd HH:mm:ss}", oReader.DetectorKey, oProfile.Count, oReader.MeasDateTime);
            Console.WriteLine("position [mm]   value");
            foreach (IPointData oPoint in oProfile)
                Console.WriteLine("{0,12:0.0}   {1:0.0000}", oPoint.Position, oPoint.Value);
            return 0;
        }
    }
}
