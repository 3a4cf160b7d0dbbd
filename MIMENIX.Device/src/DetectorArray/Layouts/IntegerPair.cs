/*
 * Immutable pair of ints, one for the negative and one for the positive side. An int converts
 * implicitly into a symmetric pair, and ByReference picks a side from the sign of a comparable
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts {
    /// <summary>
    /// Pair of two integer values.
    /// </summary>
    [ComVisible(false)]
    public struct IntegerPair : IPair<int> {
        private readonly int m_iNegative;
        private readonly int m_iPositive;

        public IntegerPair(int p_iNegative, int p_iPositive) {
            m_iNegative = p_iNegative;
            m_iPositive = p_iPositive;
        }

        public int Negative {
            get {
                return m_iNegative;
            }
        }

        public int Positive {
            get {
                return m_iPositive;
            }
        }

        /// <summary>
        /// Builds a symmetric pair, so 4 becomes Negative -4 and Positive 4.
        /// </summary>
        public static implicit operator IntegerPair(int p_iValue) {
            return new IntegerPair(-p_iValue, p_iValue);
        }

        /// <summary>
        /// Compares against default(TReference), so zero counts as positive: 0 returns Positive,
        /// and -2 returns Negative.
        /// </summary>
        public int ByReference<TReference>(TReference p_oNumericValue) where TReference : IComparable {
            if (p_oNumericValue.CompareTo(default(TReference)) >= 0) {
                return Positive;
            }
            return Negative;
        }
    }
}
