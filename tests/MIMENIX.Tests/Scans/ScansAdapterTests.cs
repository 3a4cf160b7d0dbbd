/*
 * Checks the scans adapter by writing detector array data to a scans file through
 * ScansHelper.SaveAsMcc and reading it back with FileReaderMcc. It also reads files that were
 * written by hand or edited after saving. Each file-based test uses a unique temp path and deletes
 * the file in a finally block. The remaining tests cover single rules: the interpolation flag from
 * profile point to scan point, the time taken from a group name, and the mapping of task text to a
 * measurement mode. They also check that an invalid file or scans object is rejected.
 */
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
            // Chamber 5 goes in the deactivated list; the date and 12.5 are what the reader must
            // return as measurement time and duration.
            IDetectorArrayData oData = DetectorArrayDataFactory.Create(mimenixDetectorKey.LA48, afDose, null, null, new List<int> { 5 },
                12.5f, new DateTime(2026, 1, 2, 3, 4, 5), 0, 12.5f, 0f, mimenixDetectorProfileDirections.LR, mimenixDetectorMeasMode.Standard,
                mimenixDetectorMeasPreset.Time, mimenixDetectorInclinometer.None, mimenixLA48Orientation.Left, mimenixDetectorElectrometer.None);
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            try
            {
                // Written with detector serial DET-1, which the reader must return.
                SaveAsMcc(oData, strFile);

                FileReaderMcc oReader = new FileReaderMcc(strFile);
                IProfileData oProfile = oReader.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
                Assert.Equal(mimenixDetectorKey.LA48, oReader.DetectorKey);
                Assert.Equal("DET-1", oReader.DetectorSerialNumber);
                Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), oReader.MeasDateTime);
                Assert.Equal(12.5f, oReader.MeasDuration);
                Assert.Equal(new[] { 5 }, oReader.DeactivatedChambers);
                // The reread profile must match, point by point, the profile taken from the source
                // data in the same direction.
                Assert.Equal(oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f).Select(p => p.Value), oProfile.Select(p => p.Value));
                // -184 is the first chamber's position, (1 − 24) × 8, the same rule the
                // hand-written file below uses.
                Assert.Equal(-184f, oProfile[0].Position);
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void ScansAdapter_DoseDataWithoutIntervalTimeIsWritten()
        {
            // Same data shape as above, but the second 12.5 argument is 0; the duration read back
            // is still 12.5.
            IDetectorArrayData oData = DetectorArrayDataFactory.Create(mimenixDetectorKey.LA48, Enumerable.Range(1, 47).Select(i => (float)i), null, null, new List<int>(),
                12.5f, new DateTime(2026, 1, 2, 3, 4, 5), 0, 0f, 0f, mimenixDetectorProfileDirections.LR, mimenixDetectorMeasMode.Standard,
                mimenixDetectorMeasPreset.Time, mimenixDetectorInclinometer.None, mimenixLA48Orientation.Left, mimenixDetectorElectrometer.None);
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            try
            {
                SaveAsMcc(oData, strFile);

                Assert.Equal(12.5f, new FileReaderMcc(strFile).MeasDuration);
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void FileReaderMcc_TwoScanLA48FileGivesTheProfileOfTheFirstScan()
        {
            // a scans file as written by hand: two LA48 scans (gantry 0 and 90), dose of chamber n is 0.02 n and 0.01 n
            Func<int, float, string> fnScan = (p_iGantry, p_fFactor) => string.Join("\n", new[] { "BEGIN_SCAN", "Detector=1", "ScanDevice=6", "MeasUnit=1",
                "Task=DOSE", "ProfileType=2", "ScanDiagonal=1", "InplaneAxisDirection=1", "Groupname=LR_60.0", "MeasTime=60", "ProgramName=Tests 1.0.0.0", "Gantry=" + p_iGantry, "BEGIN_DATA" }
                .Concat(Enumerable.Range(1, 47).Select(n => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t0", (n - 24) * 8, p_fFactor * n, n)))
                .Concat(new[] { "END_DATA", "END_SCAN" }));
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            // Each data line of fnScan holds the position (n − 24) × 8, the dose factor × n, the
            // chamber number n and 0, tab-separated and formatted invariantly so the decimal mark
            // is a dot; the header line precedes a gantry 0 scan with factor 0.02 and a gantry 90
            // scan with 0.01.
            File.WriteAllText(strFile, "MIMENIXSCANS 1\n" + fnScan(0, 0.02f) + "\n" + fnScan(90, 0.01f) + "\n");
            try
            {
                FileReaderMcc oReader = new FileReaderMcc(strFile);
                IProfileData oProfile = oReader.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
                // Rounded to five places because 0.02 × n computed in float does not exactly equal
                // the double product.
                Assert.Equal(Enumerable.Range(1, 47).Select(n => Math.Round(0.02 * n, 5)), oProfile.Select(p => Math.Round(p.Value, 5)));
                Assert.Equal(0f, oReader.GantryAngle);
                // Only one profile comes back although the file holds two scans.
                Assert.Single(oReader.GetProfilesData());
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        [Fact]
        public void FileReaderMcc_DeactivatedAndMissingChambersKeepTheirChamberNumbers()
        {
            // 729 data, value of chamber n is n, chamber 400 deactivated; the points of chamber 401 are taken out of the file
            float[] afDose = Enumerable.Range(1, 729).Select(n => (float)n).ToArray();
            IDetectorArrayData oData = DetectorArrayDataFactory.Create(mimenixDetectorKey.TwoDArray, afDose, null, null, new List<int> { 400 },
                60f, new DateTime(2026, 1, 2, 3, 4, 5), 0, 60f, 0f, mimenixDetectorProfileDirections.None, mimenixDetectorMeasMode.Standard,
                mimenixDetectorMeasPreset.Time, mimenixDetectorInclinometer.None, mimenixLA48Orientation.Target, mimenixDetectorElectrometer.None);
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            try
            {
                SaveAsMcc(oData, strFile);
                // Removes only lines that have four tab-separated fields with 401 in the third
                // field, which are the data lines of chamber 401.
                File.WriteAllLines(strFile, File.ReadAllLines(strFile).Where(l => l.Split('\t').Length != 4 || l.Split('\t')[2] != "401"));

                FileReaderMcc oReader = new FileReaderMcc(strFile);
                // The stream keeps one slot per chamber, so chamber n sits at index n − 1.
                float[] afRead = oReader.GetStreamData().GetValues();
                Assert.Equal(729, afRead.Length);
                // Chamber 400 at index 399 keeps its value although it is deactivated, while the
                // removed chamber 401 at index 400 reads NaN.
                Assert.Equal(400f, afRead[399]);
                Assert.True(float.IsNaN(afRead[400]));
                // Apart from chamber 401, every value comes back in chamber order.
                Assert.Equal(afDose.Where(f => f != 401f), afRead.Where(f => !float.IsNaN(f)));
                // the file holds dose only: no dose rate matrix stands in for it
                Assert.ThrowsAny<Exception>(() => oReader.GetMatrixData(mimenixDetectorDataTypes.Doserate));
            }
            finally
            {
                File.Delete(strFile);
            }
        }

        private static void SaveAsMcc(IDetectorArrayData p_oData, string p_strFile)
        {
            ScansHelper.SaveAsMcc(p_oData, mimenixDetectorDataTypes.Dose, new Accelerator(), "Tests", new Version(1, 2, 0, 0), new InclinometerConfig(),
                mimenixDetectorMeasPreset.Time, eMeasModuleMeasMode.DOSE, string.Empty, "DET-1", "IF-1", string.Empty, new Corrections2(), false,
                SawToothCorrected.NotApplicable, double.NaN, p_strFile);
        }

        [Fact]
        public void Interpolation_IsKeptFromProfileToScanAndBack()
        {
            ProfileData oProfile = new ProfileData(mimenixDetectorKey.LA48, mimenixDetectorMeasMode.Standard, mimenixDetectorMeasPreset.Time,
                mimenixDetectorDataTypes.Dose, mimenixDetectorProfileDirections.LR, 0f);
            // The fourth argument is the interpolated flag: false for the first point and true for
            // the second.
            oProfile.AddPoint(new PointData(-8f, 1f, 1, false));
            oProfile.AddPoint(new PointData(0f, 2f, 2, true));

            // The expected sequence false, true also shows that the points keep their order in the
            // scan.
            ELLETRAScan oScan = ScanHelper.GetProfileDataAsMIMENIXScan(oProfile, null);

            Assert.Equal(new[] { false, true }, oScan.Points.Cast<ELLETRAPoint>().Select(p => new PointAdapter(p).IsInterpolated));
        }

        [Fact]
        public void MeasDuration_GroupnameWithoutTimeGivesNoTime()
        {
            Assert.Equal(12.5f, ScanHelper.GetTimeFromGroupname("LR_12.5"));
            // A group name without a time gives NaN rather than 0.
            Assert.True(float.IsNaN(ScanHelper.GetTimeFromGroupname("LR")));
        }

        [Fact]
        public void MeasModuleMeasMode_DoseRateTaskIsNotDose()
        {
            // The task text decides the mode: DOSERATE does not fall back to DOSE when no unit is
            // given.
            Assert.Equal(eMeasModuleMeasMode.DOSERATE, ScanHelper.GetMeasModuleMeasMode("DOSERATE", MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixUnit_NoUnit));
            Assert.Equal(eMeasModuleMeasMode.DOSE, ScanHelper.GetMeasModuleMeasMode("DOSE", MIMENIXDefinesTlb51.mimenixMeasUnit.mimenixUnit_NoUnit));
        }

        [Fact]
        public void LoadScans_ForeignFileIsRejected()
        {
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mcc");
            File.WriteAllText(strFile, "not a scans file");
            try
            {
                // The reader constructor rejects a file that does not start as a scans file.
                Assert.Throws<Exception>(() => new FileReaderMcc(strFile));
            }
            finally
            {
                File.Delete(strFile);
            }
            // A newly created scans object passed to the adapter throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new ScansAdapter(new MIMENIXScansClass()));
        }
    }
}
