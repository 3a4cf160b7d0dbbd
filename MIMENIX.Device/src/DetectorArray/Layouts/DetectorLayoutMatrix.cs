/*
 * Describes a square n x n detector grid to profile-based code. For each profile direction it
 * gives chamber counts, start positions, spacing, the chamber where the central profile starts and
 * the number steps between chambers and profiles. Straight profiles (LR, TG) use the grid spacing
 * directly, while diagonal profiles scale positions by sqrt(2) and have 2n - 1 parallel lines.
 * Derived layouts only pass constants to a constructor: the default one derives the profile
 * numbering for row-by-row storage, and the other lets a layout supply its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>
    /// Layout of a square detector matrix of n x n positions with equal spacing. Values are stored row by row,
    /// row 0 at the target side (y+), column 0 at the left (x-), unless a derived layout gives its own order.
    /// Diagonal neighbours are spacing * sqrt(2) apart, parallel diagonals spacing / sqrt(2).
    /// </summary>
    [ComVisible(false)]
    public abstract class DetectorLayoutMatrix : IDetectorArrayLayout
    {
        /// <summary>
        /// Positions per side. The grid has m_iCount * m_iCount positions, which can exceed the
        /// chamber total when some positions hold no chamber.
        /// </summary>
        private readonly int m_iCount;
        private readonly double m_dSpacing;
        private readonly int m_iChamberCountTotal;
        private readonly short[] m_sChamberNumbers;
        /// <summary>
        /// With the default constructor and n = 53, the LR value is 26 * 53 + 1 = 1379, the first
        /// position of the middle row, and the TG value is 27, the middle column of row 0.
        /// </summary>
        private readonly ProfileProperty<int> m_oCenterProfileStartChamber;
        /// <summary>
        /// Number step between neighbours on one profile. By default it is 1 along a row, n down a
        /// column, and n + 1 and n - 1 along the diagonals that start at the two top corners.
        /// </summary>
        private readonly ProfileProperty<int> m_oChamberOffset;
        private readonly ProfileProperty<IntegerPair> m_oProfileOffset;

        /// <summary>Row by row layout, row 0 at the target side.</summary>
        protected DetectorLayoutMatrix(int p_iCount, double p_dSpacing, int p_iChamberCountTotal, short[] p_sChamberNumbers)
            : this(p_iCount, p_dSpacing, p_iChamberCountTotal, p_sChamberNumbers,
                   new ProfileProperty<int>(p_iCount / 2 * p_iCount + 1, p_iCount / 2 + 1, 1, p_iCount),
                   new ProfileProperty<int>(1, p_iCount, p_iCount + 1, p_iCount - 1),
                   new ProfileProperty<IntegerPair>(new IntegerPair(p_iCount, -p_iCount), 1, new IntegerPair(p_iCount, 1), new IntegerPair(-1, p_iCount)))
        {
        }

        protected DetectorLayoutMatrix(int p_iCount, double p_dSpacing, int p_iChamberCountTotal, short[] p_sChamberNumbers,
            ProfileProperty<int> p_oCenterProfileStartChamber, ProfileProperty<int> p_oChamberOffset, ProfileProperty<IntegerPair> p_oProfileOffset)
        {
            m_iCount = p_iCount;
            m_dSpacing = p_dSpacing;
            m_iChamberCountTotal = p_iChamberCountTotal;
            m_sChamberNumbers = p_sChamberNumbers;
            m_oCenterProfileStartChamber = p_oCenterProfileStartChamber;
            m_oChamberOffset = p_oChamberOffset;
            m_oProfileOffset = p_oProfileOffset;
        }

        /// <summary>Chamber numbers 1..count in storage order.</summary>
        protected static short[] Sequence(int p_iCount)
        {
            // Numbers are cast to short, so the count must stay within the short range.
            return Enumerable.Range(1, p_iCount).Select(i => (short)i).ToArray();
        }

        public int ChamberCountTotal
        {
            get { return m_iChamberCountTotal; }
        }

        public int ChamberCountGT
        {
            get { return m_iCount; }
        }

        public int ChamberCountLR
        {
            get { return m_iCount; }
        }

        public ProfileProperty<int> ChamberCount
        {
            get { return new ProfileProperty<int>(m_iCount, m_iCount, m_iCount, m_iCount); }
        }

        public ProfileProperty<double> PositionStart
        {
            get
            {
                // Centres the grid on zero: n = 53 with 5 mm spacing gives -26 * 5 = -130 mm, or
                // about -183.8 mm on the diagonals.
                double dStart = -(m_iCount - 1) / 2d * m_dSpacing;
                return new ProfileProperty<double>(dStart, dStart, dStart * Math.Sqrt(2d), dStart * Math.Sqrt(2d));
            }
        }

        public ProfileProperty<double> PositionOffset
        {
            get { return new ProfileProperty<double>(m_dSpacing, m_dSpacing, m_dSpacing * Math.Sqrt(2d), m_dSpacing * Math.Sqrt(2d)); }
        }

        public ProfileProperty<double> InterProfilePositionOffset
        {
            // Parallel diagonals are spacing / sqrt(2) apart, so 5 mm gives about 3.54 mm.
            get { return new ProfileProperty<double>(m_dSpacing, m_dSpacing, m_dSpacing / Math.Sqrt(2d), m_dSpacing / Math.Sqrt(2d)); }
        }

        public ProfileProperty<int> CenterProfileStartChamber
        {
            get { return m_oCenterProfileStartChamber; }
        }

        public ProfileProperty<IntegerPair> ProfileOffset
        {
            get { return m_oProfileOffset; }
        }

        public ProfileProperty<int> ChamberOffset
        {
            get { return m_oChamberOffset; }
        }

        public ProfileProperty<int> ProfilesCount
        {
            // A 53 x 53 grid has 53 rows and 53 columns but 105 diagonals in each direction.
            get { return new ProfileProperty<int>(m_iCount, m_iCount, 2 * m_iCount - 1, 2 * m_iCount - 1); }
        }

        public IList<short> ChamberNumbers
        {
            // Returns the array given to the constructor, not a copy.
            get { return m_sChamberNumbers; }
        }
    }
}
