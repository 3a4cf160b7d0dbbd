using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Mutable.Profile;
using MIMENIX.Framework;
using MIMENIX.Framework.Corrections;
using MIMENIX.Inclinometer;
using MIMENIX.Scans.Adapter;
using MIMENIXScansLib59;
using Xunit;

namespace MIMENIX.Tests.Scans
{
    /// <summary>Job 18: scans adapter - detector array data written as scans and read back; the rules it rests on.</summary>
    public class ScansAdapterTests
    {
        [Fact]
        public void ScansAdapter_WritesDataAsScansAndReadsItBack()
        {
            // dose of chamber n is n/10, chamber 5 deactivated
            float[] afDose = Enumerable.Range(1, 47).Select(i => i / 10f).ToArray();
            IDetectorArrayData oData = DetectorArrayDataFactory.Create(mimenixDetectorKey.LA48, afDose, null, null, new List<int> { 5 },
                12.5f, new DateTime(2026, 1, 2, 3, 4, 5), 0, 12.5f, 0f, mimenixDetectorProfileDirections.LR, mimenixDetectorMeasMode.Standard,
                mimenixDetectorMeasPreset.Time, mimenixDetectorInclinometer.None, mimenixLA48Orientation.Left, mimenixDetectorElectrometer.None);
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            try
            {
                ScansHelper.SaveAsMcc(oData, mimenixDetectorDataTypes.Dose, new Accelerator(), "Tests", new Version(1, 2, 0, 0), new InclinometerConfig(),
                    mimenixDetectorMeasPreset.Time, eMeasModuleMeasMode.DOSE, string.Empty, "DET-1", "IF-1", string.Empty, new Corrections2(), false,
                    SawToothCorrected.NotApplicable, double.NaN, strFile);

                FileReaderMcc oReader = new FileReaderMcc(strFile);
                IProfileData oProfile = oReader.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
                Assert.Equal(mimenixDetectorKey.LA48, oReader.DetectorKey);
                Assert.Equal("DET-1", oReader.DetectorSerialNumber);
                Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), oReader.MeasDateTime);
                Assert.Equal(12.5f, oReader.MeasDuration);
                Assert.Equal(new[] { 5 }, oReader.DeactivatedChambers);
                Assert.Equal(oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f).Select(p => p.Value), oProfile.Select(p => p.Value));
                Assert.Equal(-184f, oProfile[0].Position);
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void Interpolation_IsKeptFromProfileToScanAndBack()
        {
            ProfileData oProfile = new ProfileData(mimenixDetectorKey.LA48, mimenixDetectorMeasMode.Standard, mimenixDetectorMeasPreset.Time,
                mimenixDetectorDataTypes.Dose, mimenixDetectorProfileDirections.LR, 0f);
            oProfile.AddPoint(new PointData(-8f, 1f, 1, false));
            oProfile.AddPoint(new PointData(0f, 2f, 2, true));

            ELLETRAScan oScan = ScanHelper.GetProfileDataAsMIMENIXScan(oProfile, null);

            Assert.Equal(new[] { false, true }, oScan.Points.Cast<ELLETRAPoint>().Select(p => new PointAdapter(p).IsInterpolated));
        }

        [Fact]
        public void MeasDuration_GroupnameWithoutTimeGivesNoTime()
        {
            Assert.Equal(12.5f, ScanHelper.GetTimeFromGroupname("LR_12.5"));
            Assert.True(float.IsNaN(ScanHelper.GetTimeFromGroupname("LR")));
        }

        [Fact]
        public void MeasModuleMeasMode_DoseRateTaskIsNotDose()
        {
            Assert.Equal(eMeasModuleMeasMode.DOSERATE, ScanHelper.GetMeasModuleMeasMode("DOSERATE", MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixUnit_NoUnit));
            Assert.Equal(eMeasModuleMeasMode.DOSE, ScanHelper.GetMeasModuleMeasMode("DOSE", MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixUnit_NoUnit));
        }

        [Fact]
        public void LoadScans_MissingOrForeignFileIsRejected()
        {
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            Assert.Contains("does not exist", Assert.Throws<Exception>(() => ScansHelper.LoadScans(strFile)).Message);
            File.WriteAllText(strFile, "not a scans file");
            try
            {
                Assert.Throws<Exception>(() => new FileReaderMcc(strFile));
            }
            finally
            {
                File.Delete(strFile);
            }
            Assert.Throws<ArgumentException>(() => new ScansAdapter(new MIMENIXScansClass()));
        }
    }
}
