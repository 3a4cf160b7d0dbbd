using System.Drawing;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.DetectorSpecific;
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
        public StarcheckMaxiDetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
            : base(p_eDetectorKey)
        {
        }

        /// <summary>Both keys use the STARCHECKmaxi layout.</summary>
        protected override IDetectorArrayLayout Layout
        {
            get { return LayoutFactory.GetLayout(mimenixDetectorKey.StarCheckMaxi); }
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
            // the parallel profiles as StarCheckMaxiProfilesExtractor reads them, { offset, chamber, position } per entry:
            // its LR profiles (TG offset) from ms_arrTG, its TG profiles (LR offset) from ms_arrLR; TG runs along -y as in ProfilePoint
            short[,,] arrLR = StarCheckMaxiProfilesExtractor.ms_arrTG, arrTG = StarCheckMaxiProfilesExtractor.ms_arrLR;
            for (int i = 0; i < arrLR.GetLength(0); i++)
            {
                for (int j = 0; j < arrLR.GetLength(1) && arrLR[i, j, 1] != 0; j++)
                {
                    Place(p_oChambers, arrLR[i, j, 1], new PointF(arrLR[i, j, 2], -arrLR[i, j, 0]));
                    Place(p_oChambers, arrTG[i, j, 1], new PointF(arrTG[i, j, 0], -arrTG[i, j, 2]));
                }
            }
        }

        private void Place(IChamberInfo[] p_oChambers, int p_iChamber, PointF p_oPoint)
        {
            p_oChambers[p_iChamber - 1] = new ChamberInfo(ChamberSize, ChamberSize, p_oPoint.X, p_oPoint.Y, p_iChamber, false);
        }
    }
}
