/*
 * Builds detector array data through DetectorArrayDataFactory in three ways: from per-chamber
 * doses, from a single profile, and by deserialization. It then checks what the data gives back as
 * stream, matrix, profiles and per-chamber info. The Create helper gives chamber n the dose n, so
 * every value read back names its chamber and the expected numbers below are chamber numbers. The
 * matrix checks cover a square grid and a chessboard grid whose gaps get filled. The profile
 * checks cover several detector keys, deactivated chambers, a requested direction subset and
 * positions just past the profile ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using Xunit;

namespace MIMENIX.Tests.Device
{
    /// <summary>Job 17: detector array data from values, profiles and matrices, deactivated chambers, serialization.</summary>
    public class DetectorArrayDataTests
    {
        /// <summary>
        /// Calls the factory with doses 1 to p_iCount in chamber order and fixed measurement
        /// metadata. A null deactivated list becomes an empty one. p_eSubSet is passed through as
        /// the profile direction argument and defaults to None.
        /// </summary>
        private static IDetectorArrayData Create(mimenixDetectorKey p_eKey, int p_iCount, IList<int> p_oDeactivated = null,
            mimenixDetectorProfileDirections p_eSubSet = mimenixDetectorProfileDirections.None)
        {
            // dose of chamber n is n
            return DetectorArrayDataFactory.Create(p_eKey, Enumerable.Range(1, p_iCount).Select(i => (float)i), null, null, p_oDeactivated ?? new List<int>(),
                12.5f, new DateTime(2026, 1, 2, 3, 4, 5), 3, 100f, 90f, p_eSubSet, mimenixDetectorMeasMode.Standard,
                mimenixDetectorMeasPreset.Time, mimenixDetectorInclinometer.None, mimenixLA48Orientation.None, mimenixDetectorElectrometer.MultidosMe48);
        }

        [Fact]
        public void DataFromValues_GivesStreamMatrixAndProfiles()
        {
            // 729 doses form a 27 by 27 square grid. Only dose values are supplied, so Dose is
            // expected as the available data type.
            IDetectorArrayData oData = Create(mimenixDetectorKey.TwoDArray, 729);
            Assert.Equal(mimenixDetectorDataTypes.Dose, oData.AvailableDataTypes);
            Assert.Equal(729, oData.GetStreamData().GetValues().Length);
            IMatrixData oMatrix = oData.GetMatrixData();
            Assert.Equal(27, oMatrix.RowCount);
            // rows and columns count from 1 at the bottom left: chamber 1 there, chamber 27 at the top left
            Assert.Equal(1f, oMatrix.GetRowColumnValue(1, 1));
            // Row 27, column 1 holding chamber 27 shows that chambers are counted up the first
            // column from the bottom, so chamber n lies in column (n - 1) / 27 + 1.
            Assert.Equal(27f, oMatrix.GetRowColumnValue(27, 1));
            IProfileData oProfile = oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
            Assert.Equal(27, oProfile.Count);
            // The LR profile at 0 mm runs along middle row 14, one chamber per column, so values
            // step by 27: 14, 41, 68 and on to 716.
            Assert.Equal(new[] { 14f, 41f, 68f }, oProfile.Take(3).Select(p => p.Value));
            // The first of 27 chambers sits at -130 mm, which gives a pitch of 260 / 26 = 10 mm.
            Assert.Equal(-130f, oProfile[0].Position);
            Assert.Equal(mimenixDetectorUnit.Gray, oProfile.Unit);
            // A second value array of 728 entries against 729 doses is rejected with an
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => DetectorArrayDataFactory.Create(mimenixDetectorKey.TwoDArray, new float[729], new float[728], null, null,
                0, DateTime.Now, 0, 0, 0, mimenixDetectorProfileDirections.None, mimenixDetectorMeasMode.Standard, mimenixDetectorMeasPreset.None,
                mimenixDetectorInclinometer.None, mimenixLA48Orientation.None, mimenixDetectorElectrometer.None));
        }

        [Fact]
        public void DataFromMatrix_FillsTheGapsOfTheChessboard()
        {
            // 1405 chambers on a chessboard fill every other cell of a 53 by 53 grid: (2809 + 1) /
            // 2 = 1405.
            IDetectorArrayData oData = Create(mimenixDetectorKey.Octavius_1500, 1405);
            float[] arrValues = oData.GetMatrixData().GetValues();
            Assert.Equal(53 * 53, arrValues.Length);
            // No NaN remains, so every gap cell received a value.
            Assert.DoesNotContain(arrValues, float.IsNaN);
            // centre chamber 703, the gap right of it is the mean of chambers 703, 704, 677 and 730
            Assert.Equal(703f, arrValues[26 * 53 + 26]);
            // Flat index 26 * 53 + 26 = 1404 holds chamber 1404 / 2 + 1 = 703. The gap at 1405
            // lies between 703 and 704, with chambers 677 and 730 in the rows above and below, so
            // its expected value is 2814 / 4 = 703.5.
            Assert.Equal((703f + 704f + 677f + 730f) / 4f, arrValues[26 * 53 + 27]);
            // the detector profiles hold only the chambers: 27 on the centre row
            IProfileData oProfile = oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
            Assert.Equal(27, oProfile.Count);
            // Row 26 starts at flat index 1378, which is chamber 690, and its chambers sit on
            // every second cell. The profile therefore steps 690, 691 and holds 27 points, leaving
            // out the filled gaps.
            Assert.Equal(new[] { 690f, 691f }, oProfile.Take(2).Select(p => p.Value));
        }

        [Fact]
        public void DataFromProfiles_KeepsTheProfile()
        {
            // A profile cut from full 707-chamber data serves as the only source of a
            // profile-built data set.
            IDetectorArrayData oFull = Create(mimenixDetectorKey.StarCheckMaxi, 707);
            IProfileData oProfile = oFull.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
            IDetectorArrayData oData = DetectorArrayDataFactory.CreateFromProfile(mimenixDetectorKey.StarCheckMaxi, oProfile, null, null, 1f, DateTime.Now, 1, 100f, 0f,
                mimenixDetectorProfileDirections.LR, mimenixDetectorMeasMode.Fast, mimenixDetectorMeasPreset.None, mimenixDetectorElectrometer.None);
            // Data built from one profile carries no matrix.
            Assert.False(oData.IsMatrixDataAvailable);
            // For its own direction, the stored profile instance itself comes back.
            Assert.Same(oProfile, oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f));
            // A direction the data doesn't hold is rejected.
            Assert.Throws<ArgumentException>(() => oData.GetProfileData(mimenixDetectorProfileDirections.TG, 0f));
            // The direction argument must match the profile's LR direction, so passing TG is
            // rejected at creation.
            Assert.Throws<ArgumentException>(() => DetectorArrayDataFactory.CreateFromProfile(mimenixDetectorKey.StarCheckMaxi, oProfile, null, null, 1f, DateTime.Now, 1, 100f, 0f,
                mimenixDetectorProfileDirections.TG, mimenixDetectorMeasMode.Fast, mimenixDetectorMeasPreset.None, mimenixDetectorElectrometer.None));
        }

        [Fact]
        public void Serialization_RoundTrip_GivesEqualData()
        {
            // The cast to the concrete type is needed for Serialize and DeSerialize<T>. Chambers 5
            // and 489 are deactivated so that the round trip must carry that list too.
            var oData = (DetectorArrayData)Create(mimenixDetectorKey.Octavius_1000, 977, new List<int> { 5, 489 });
            // A GUID file name keeps parallel or repeated runs from sharing a file in the temp
            // folder.
            string strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                oData.Serialize(strFile);
                var oRead = Serialization.DeSerialize<DetectorArrayData>(strFile);
                // The read copy is compared as a whole, then by its deactivated list and its dose
                // stream.
                Assert.Equal(oData, oRead);
                Assert.Equal(new[] { 5, 489 }, oRead.DeactivatedChambers);
                Assert.Equal(oData.GetStreamData().GetValues(), oRead.GetStreamData().GetValues());
            }
            finally
            {
                // Removes the file even when an assertion fails.
                File.Delete(strFile);
            }
        }

        [Fact]
        public void DeactivatedChambers_AreMarkedInterpolated()
        {
            // Chamber 41 is deactivated, which makes it the second point of the centre LR profile
            // (14, 41, 68).
            IDetectorArrayData oData = Create(mimenixDetectorKey.TwoDArray, 729, new List<int> { 41 });
            IProfileData oProfile = oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
            // Index 1, chamber 41, must be flagged, while index 0, chamber 14, must not.
            Assert.True(oProfile[1].IsInterpolated);
            Assert.False(oProfile[0].IsInterpolated);
            // Flat index 13 * 27 + 1 = 352 is middle row 13, column index 1, which holds chamber
            // 27 + 14 = 41.
            IDataInfo oInfo = oData.GetMatrixData().GetDataInfo(13 * 27 + 1);
            Assert.Equal(41, oInfo.ChamberNumber);
            Assert.True(oInfo.IsInterpolated);
        }

        [Fact]
        public void ProfileExtraction_PerDetector()
        {
            // STARCHECK: the four profiles through the centre, centre chamber 43 on LR at 0 mm
            IProfilesData oStar = Create(mimenixDetectorKey.StarCheck, 597).GetProfilesData();
            // The 597 chambers give two profiles of 82 points and two of 108.
            Assert.Equal(new[] { 82, 82, 108, 108 }, oStar.Select(p => p.Count));
            // Chamber 43 is the 0 mm point of the first profile; it is index 42 of the zero-based
            // doses.
            Assert.Equal(43, oStar[0].GetPoint(0f).ChamberNumber);
            // STARCHECKmaxi: LR runs from chamber 141 at -210 mm to chamber 1 at +210 mm
            IProfileData oMaxi = Create(mimenixDetectorKey.StarCheckMaxi, 707).GetProfileData(mimenixDetectorProfileDirections.LR, 0f);
            // 141 points from -210 to +210 mm give a pitch of 420 / 140 = 3 mm.
            Assert.Equal(141, oMaxi.Count);
            // The profile starts at the highest chamber number, so chamber numbers fall as the
            // position rises.
            Assert.Equal(141, oMaxi[0].ChamberNumber);
            Assert.Equal(210f, oMaxi[140].Position);
            // a STARCHECKmaxi measurement that holds dose only is smoothed without dose rate or interval data
            var oSmoothed = (MIMENIX.Device.DetectorArray.Mutable.IDetectorArrayDataMutable)Create(mimenixDetectorKey.StarCheckMaxi, 707);
            // Only doses are present; the call must still run and keep all 707 values.
            oSmoothed.SmoothDataStarCheckMaxi();
            Assert.Equal(707, oSmoothed.GetStreamData().GetValues().Length);
            // OCTAVIUS 1000: the base profiles include LR through the centre, where every position is a chamber
            IProfilesData oOctavius = Create(mimenixDetectorKey.Octavius_1000, 977).GetProfilesData(mimenixDetectorDataTypes.Dose, mimenixDetectorProfilesType.Base);
            // The LR base profile holds 45 points, one for each position of the centre row.
            Assert.Equal(45, oOctavius.Single(p => p.Direction == mimenixDetectorProfileDirections.LR).Count);
            // Every base profile must hold at least 4 points.
            Assert.All(oOctavius, p => Assert.True(p.Count >= 4));
        }

        [Fact]
        public void Profiles_OfARequestedSubsetAndJustBeyondTheEnds()
        {
            // Data limited to the LR subset yields a single profile when profiles of type None are
            // requested.
            IDetectorArrayData oData = Create(mimenixDetectorKey.TwoDArray, 729, null, mimenixDetectorProfileDirections.LR);
            IProfileData oProfile = Assert.Single(oData.GetProfilesData(mimenixDetectorDataTypes.Dose, mimenixDetectorProfilesType.None));
            Assert.Equal(mimenixDetectorProfileDirections.LR, oProfile.Direction);
            // positions within the margin beyond the first and the last chamber give those chambers
            Assert.Equal(14f, oProfile.GetPoint(-130.105f).Value);
            Assert.Equal(716f, oProfile.GetPoint(130.105f).Value);
        }

        [Fact]
        public void StarCheckCenterChamber_IsInterpolatedAboveTheThreshold()
        {
            // All 597 chambers read 100 except index 42, which is centre chamber 43, raised to
            // 150.
            var arrValues = Enumerable.Repeat(100f, 597).ToArray();
            arrValues[42] = 150f;
            IDetectorArrayData oData = DetectorArrayDataFactory.Create(mimenixDetectorKey.StarCheck, arrValues, null, null, null, 10f, 1f, DateTime.Now, 1, 100f, 0f,
                mimenixDetectorProfileDirections.None, mimenixDetectorMeasMode.Standard, mimenixDetectorMeasPreset.None, mimenixDetectorInclinometer.None,
                mimenixLA48Orientation.None, mimenixDetectorElectrometer.None);
            // Reading the centre point at 0 mm on LR gives 100, not 150: the raised centre value
            // is replaced by the level around it and flagged as interpolated.
            IPointData oCenter = oData.GetProfileData(mimenixDetectorProfileDirections.LR, 0f).GetPoint(0f);
            Assert.Equal(100f, oCenter.Value);
            Assert.True(oCenter.IsInterpolated);
        }
    }
}
