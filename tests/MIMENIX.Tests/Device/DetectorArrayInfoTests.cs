/*
 * Looks up detector geometry by detector key through DetectorArrayInfoFactory and LayoutFactory.
 * It checks chamber counts, chamber positions and numbering tables, region and outline queries,
 * and which matrix cells count as gaps under each MatrixDataProcessedType. It also checks that the
 * extension methods mapping the Defines enumerations to detector-array enumerations lead back to
 * the starting value. Each test asks the factories anew and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Layouts;
using MIMENIXDefinesTlb51;
using Xunit;

namespace MIMENIX.Tests.Device
{
    /// <summary>Job 16: detector array information and layouts by detector key, and the Defines mappings.</summary>
    public class DetectorArrayInfoTests
    {
        [Fact]
        public void DetectorInfo_ByKey_GivesGeometryOfTheDetector()
        {
            // This key has 1405 chambers on a 5 mm grid from -130 to +130 mm.
            IDetectorArrayInfo oInfo = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.Octavius_1500);
            Assert.Equal("OCTAVIUS Detector 1500", oInfo.DetectorDisplayName);
            Assert.Equal(1405, oInfo.GetPhysicalChambersCount());
            // The physical chamber list can hold null entries, so only the non-null ones are
            // counted as chambers.
            Assert.Equal(1405, oInfo.GetPhysicalChambers().Count(c => c != null));
            // 260 mm inplane matches 52 grid steps of 5 mm.
            Assert.Equal(260f, oInfo.MaxFieldSize.Inplane);
            Assert.Equal(707, DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.StarCheckMaxi).GetPhysicalChambers().Count(c => c != null));
            // The None key has no info and throws, unlike LayoutFactory, which returns null for
            // it.
            Assert.Throws<ArgumentException>(() => DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.None));
        }

        [Fact]
        public void Layout_ByKey_MatchesTheInfo()
        {
            IDetectorArrayLayout oLayout = LayoutFactory.GetLayout(mimenixDetectorKey.Octavius_1000);
            // There are 45 positions per LR row, with a 2.5 position offset in that direction.
            Assert.Equal(45, oLayout.ChamberCountLR);
            Assert.Equal(2.5, oLayout.PositionOffset[mimenixDetectorProfileDirections.LR]);
            // Entries of ChamberNumbers that are 0 or below mark positions without a chamber.
            Assert.Equal(977, oLayout.ChamberNumbers.Count(n => n > 0));
            // the centre profile starts at the left end of the middle row and runs through chamber 489 at (0, 0)
            int iCenter = oLayout.CenterProfileStartChamber[mimenixDetectorProfileDirections.LR] - 1 + 22 * oLayout.ChamberOffset[mimenixDetectorProfileDirections.LR];
            Assert.Equal(489, oLayout.ChamberNumbers[iCenter]);
            var oChamber = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.Octavius_1000).GetPhysicalChamber(489);
            // Chamber 489 sits at the origin in both directions.
            Assert.Equal(0f, oChamber.OffsetCrossplane);
            Assert.Equal(0f, oChamber.OffsetInplane);
            // The 1500MR key is served by the DetectorLayoutStarCheckMaxi layout class.
            Assert.IsType<DetectorLayoutStarCheckMaxi>(LayoutFactory.GetLayout(mimenixDetectorKey.Octavius_1500MR));
            Assert.Null(LayoutFactory.GetLayout(mimenixDetectorKey.None));
        }

        [Fact]
        public void DefinesMappings_RoundTripBothWays()
        {
            // Values 1 to 15 of mimenixDetector are cast, and each must map to a non-None key. The
            // two mapping routes must agree, and the key must map back to the same detector.
            foreach (mimenixDetector eDetector in Enumerable.Range(1, 15).Cast<mimenixDetector>())
            {
                mimenixDetectorKey eKey = eDetector.GetDetectorKey();
                Assert.NotEqual(mimenixDetectorKey.None, eKey);
                Assert.Equal(eKey, DefinesToDetectorArray.GetDetectorKeyForDetector(eDetector));
                Assert.Equal(eDetector, eKey.GetDetector());
                // the scan device of a key belongs to the design type of the key
                Assert.Equal(Conversion.GetDesignType(eKey), DefinesToDetectorArray.GetDesignTypeForScanDevice(eKey.GetScanDevice(mimenixDetectorInclinometer.None)));
            }
            // The no-detector value maps to the None key.
            Assert.Equal(mimenixDetectorKey.None, mimenixDetector.mimenixNoDetector.GetDetectorKey());
            // Each of these four units must survive the trip to the detector unit and back.
            foreach (var eUnit in new[] { mimenixMeasUnit.mimenixUnit_Gy, mimenixMeasUnit.mimenixUnit_Volt, mimenixMeasUnit.mimenixUnit_AU, mimenixMeasUnit.mimenixUnit_A })
            {
                Assert.Equal(eUnit, eUnit.GetDetectorUnit().GetMeasUnit());
            }
            // Electrometer and measurement preset values must also survive their round trips.
            Assert.Equal(mimenixElectrometer.mimenixElectrometer_Keithley, mimenixElectrometer.mimenixElectrometer_Keithley.GetElectrometer().GetElectrometer());
            Assert.Equal(mimenixMeasPreset.mimenixMeasPreset_Stat, mimenixMeasPreset.mimenixMeasPreset_Stat.GetDetectorMeasPreset().GetMeasPreset());
            // the scan device and the inclinometer read back from it lead to the same scan device
            var eInclinometer = mimenixAccessories.mimenixScanAccessories_None.GetInclinometerTypeNonDemo(mimenixScanDevice.mimenixScanOctavius1DX);
            Assert.Equal(mimenixScanDevice.mimenixScanOctavius1DX, mimenixDetectorKey.TwoDArray.GetScanDevice(eInclinometer));
            // The device type string of a key must parse back to that key.
            Assert.Equal(mimenixDetectorKey.Octavius_729, DeviceDataToDetectorArray.GetDetectorKey(mimenixDetectorKey.Octavius_729.GetDeviceTypeString()));
        }

        [Fact]
        public void ChamberNumbering_FollowsTheNumberTables()
        {
            // OCTAVIUS 1500: chamber n at flat index 2 (n - 1), row by row from the top left
            Assert.Equal(703, Octavius1500DetectorArrayInfo.GetChamberNumber(26, 26));
            Assert.Equal(-1, Octavius1500DetectorArrayInfo.GetChamberNumber(0, 1));
            // 729: numbered column by column from the gun side; chamber 27 is the top left one
            Assert.Equal(27, Seven29FamilyDetectorArrayInfo.GetChamberNumber(0, 0));
            // Chamber 27, at the top left, lies at (-130, 130) mm: left crossplane, up inplane.
            var oChamber = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.TwoDArray).GetPhysicalChamber(27);
            Assert.Equal(new PointF(-130f, 130f), new PointF(oChamber.OffsetCrossplane, oChamber.OffsetInplane));
            // The physical chamber list is indexed by chamber number minus 1, so index 26 is
            // chamber 27.
            Assert.Equal(oChamber.OffsetInplane, DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.TwoDArray).GetPhysicalChambers()[26].OffsetInplane);
            // Row 53 lies past the last row index 52 and is rejected.
            Assert.Throws<ArgumentException>(() => Octavius1500DetectorArrayInfo.GetChamberNumber(53, 0));
        }

        [Fact]
        public void OutlineAndRegionQueries_SelectTheChambersInTheRegion()
        {
            IDetectorArrayInfo oInfo = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.Octavius_1500);
            // 12 mm square around the centre: the 5 x 5 grid positions from -10 to 10 mm, 13 of them chambers
            RectangleF oRegion = OutlineData.GetRectangle(-12f, 12f, 12f, -12f);
            // Only chambers are counted here, not gap positions.
            Assert.Equal(13, oInfo.GetPhysicalChambersCount(MatrixDataProcessedType.Expanded, oRegion));
            // The region array keeps all 25 positions, with numbers of 0 or below at the gaps.
            Assert.Equal(25, oInfo.ChamberNumberArrayForRegion(MatrixDataProcessedType.Expanded, oRegion).Count);
            Assert.Equal(13, oInfo.ChamberNumberArrayForRegion(MatrixDataProcessedType.Expanded, oRegion).Count(n => n > 0));
            // Five grid rows fall inplane inside the region.
            Assert.Equal(5, oInfo.GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType.Expanded, oRegion));
            var lstOutlines = oInfo.GetOutlineData(1f, MatrixDataProcessedType.Expanded, oRegion);
            // An outline extends half of the 5 mm pitch around its chamber centre, so chamber 703
            // at the origin spans -2.5 to 2.5.
            Assert.Equal(new PointF(-2.5f, 2.5f), lstOutlines.Single(o => o.DetectorNumber == 703).UpperLeft);
            // Each outline flattens to FLOATS_PER_OUTLINE floats, for 13 outlines in all.
            Assert.Equal(13 * OutlineData.FLOATS_PER_OUTLINE, OutlineData.ToArrayOfFloats(lstOutlines).Length);
            // scaled outlines: chamber 703 (5 mm) becomes 10 units wide
            Assert.Equal(new PointF(5f, -5f), oInfo.GetOutlineData(2f, MatrixDataProcessedType.Expanded).Single(o => o.DetectorNumber == 703).LowerRight);
            // The field-size outline at scale 1 is a single rectangle whose upper left corner is
            // (-130, 130).
            Assert.Equal(new PointF(-130f, 130f), oInfo.GetFieldSizeOutlineData(1f).Single().UpperLeft);
        }

        [Fact]
        public void InterpolatedChambers_AreTheGapsOfTheMatrix()
        {
            // Integer arguments address matrix cells, while float arguments give positions in mm.
            IDetectorArrayInfo oInfo = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.Octavius_1500);
            Assert.False(oInfo.IsChamberInterpolated(MatrixDataProcessedType.Expanded, 0, 0));
            // In the expanded matrix, cell (0, 1) is a chessboard gap; in the filled matrix the
            // same cell does not count as interpolated.
            Assert.True(oInfo.IsChamberInterpolated(MatrixDataProcessedType.Expanded, 0, 1));
            Assert.False(oInfo.IsChamberInterpolated(MatrixDataProcessedType.Filled, 0, 1));
            Assert.False(oInfo.IsChamberInterpolated(MatrixDataProcessedType.Expanded, 0f, 0f));
            // 5 mm right of the centre is the gap next to chamber 703. 2.5 mm is off the grid and
            // must throw exactly Exception, since Assert.Throws rejects derived types.
            Assert.True(oInfo.IsChamberInterpolated(MatrixDataProcessedType.Expanded, 5f, 0f));
            Assert.Throws<Exception>(() => oInfo.IsChamberInterpolated(MatrixDataProcessedType.Expanded, 2.5f, 0f));
        }

        [Fact]
        public void ThinnedOutMaps_GiveTheirChambersAtTheirPositions()
        {
            IDetectorArrayInfo o1000 = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.Octavius_1000);
            // Cell (22, 22) is the middle of the thinned-out grid and holds a chamber.
            Assert.False(o1000.IsChamberInterpolated(MatrixDataProcessedType.ThinedOut, 22, 22));
            IList<IChamberInfo> oChambers1000 = o1000.GetPhysicalChambers(MatrixDataProcessedType.ThinedOut);
            // 529 = 23 * 23 chambers remain after thinning out, and the one at the origin is still
            // chamber 489.
            Assert.Equal(529, oChambers1000.Count(c => c != null));
            Assert.Equal(489, oChambers1000.Single(c => c != null && c.OffsetCrossplane == 0f && c.OffsetInplane == 0f).ChamberNumber);
            IDetectorArrayInfo o1500 = DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.Octavius_1500);
            Assert.False(o1500.IsChamberInterpolated(MatrixDataProcessedType.ThinedOut, 26, 26));
            IList<IChamberInfo> oChambers1500 = o1500.GetPhysicalChambers(MatrixDataProcessedType.ThinedOut);
            // 729 = 27 * 27 chambers remain for 1405, with chamber 703 still at the origin.
            Assert.Equal(729, oChambers1500.Count(c => c != null));
            Assert.Equal(703, oChambers1500.Single(c => c != null && c.OffsetCrossplane == 0f && c.OffsetInplane == 0f).ChamberNumber);
            // the thinned-out matrix spans the whole field, to its bottom right chamber
            Assert.False(o1500.IsChamberInterpolated(MatrixDataProcessedType.ThinedOut, 130f, -130f));
        }
    }
}
