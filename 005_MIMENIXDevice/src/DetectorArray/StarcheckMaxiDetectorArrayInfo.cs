using System.Drawing;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Layouts;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// STARCHECKmaxi (and its MR variant): 707 chambers 3 mm apart. On the main profiles the numbers run as given
    /// by DetectorLayoutStarCheckMaxi (LR 141..1, TG 279..142, diagonals 659..470 and 280..469) with a gap around
    /// the centre chamber (LR chamber 71); chambers 660..707 lie on parallel profiles 50 to 200 mm off the centre.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class StarcheckMaxiDetectorArrayInfo : StarcheckDetectorArrayInfo
    {
        // { offset of the parallel profile, chamber, position on it } - LR profiles (y = offset)
        private static readonly short[,] msro_sParallelLR =
        {
            { 50, 660, -25 }, { 50, 661, 25 }, { -50, 665, -25 }, { -50, 664, 25 }, { 100, 668, -50 }, { 100, 669, 50 }, { -100, 673, -50 }, { -100, 672, 50 },
            { 150, 676, -100 }, { 150, 677, -50 }, { 150, 678, 50 }, { 150, 679, 100 }, { -150, 687, -100 }, { -150, 686, -50 }, { -150, 685, 50 }, { -150, 684, 100 },
            { 200, 692, -150 }, { 200, 693, -50 }, { 200, 694, 50 }, { 200, 695, 150 }, { -200, 703, -150 }, { -200, 702, -50 }, { -200, 701, 50 }, { -200, 700, 150 }
        };

        // { offset of the parallel profile, chamber, position on it } - TG profiles (x = offset)
        private static readonly short[,] msro_sParallelTG =
        {
            { 50, 663, -25 }, { 50, 662, 25 }, { -50, 666, -25 }, { -50, 667, 25 }, { 100, 671, -50 }, { 100, 670, 50 }, { -100, 674, -50 }, { -100, 675, 50 },
            { 150, 683, -100 }, { 150, 682, -50 }, { 150, 681, 50 }, { 150, 680, 100 }, { -150, 688, -100 }, { -150, 689, -50 }, { -150, 690, 50 }, { -150, 691, 100 },
            { 200, 699, -150 }, { 200, 698, -50 }, { 200, 697, 50 }, { 200, 696, 150 }, { -200, 704, -150 }, { -200, 705, -50 }, { -200, 706, 50 }, { -200, 707, 150 }
        };

        public StarcheckMaxiDetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
            : base(p_eDetectorKey)
        {
        }

        protected override void PlaceChambers(IChamberInfo[] p_oChambers)
        {
            IDetectorArrayLayout oLayout = Layout;
            foreach (var eDirection in msro_eDirections)
            {
                // TR_GL counts up from its first chamber, the other profiles count down
                int iStep = eDirection == mimenixDetectorProfileDirections.TR_GL ? 1 : -1;
                for (int i = 0; i < oLayout.ChamberCount[eDirection]; i++)
                {
                    double dPosition = oLayout.PositionStart[eDirection] + i * oLayout.PositionOffset[eDirection];
                    if (eDirection != mimenixDetectorProfileDirections.LR && i >= oLayout.ChamberCount[eDirection] / 2)
                    {
                        // gap around the centre chamber: TG continues at +6 mm, the diagonals at +13.4 mm
                        dPosition += eDirection == mimenixDetectorProfileDirections.TG ? 9d : 23.8;
                    }
                    Place(p_oChambers, oLayout.CenterProfileStartChamber[eDirection] + iStep * i, ProfilePoint(eDirection, dPosition));
                }
            }
            for (int i = 0; i < msro_sParallelLR.GetLength(0); i++)
            {
                Place(p_oChambers, msro_sParallelLR[i, 1], new PointF(msro_sParallelLR[i, 2], msro_sParallelLR[i, 0]));
                Place(p_oChambers, msro_sParallelTG[i, 1], new PointF(msro_sParallelTG[i, 0], msro_sParallelTG[i, 2]));
            }
        }

        private void Place(IChamberInfo[] p_oChambers, int p_iChamber, PointF p_oPoint)
        {
            p_oChambers[p_iChamber - 1] = new ChamberInfo(ChamberSize, ChamberSize, p_oPoint.X, p_oPoint.Y, p_iChamber, false);
        }
    }
}
