/*
 * Immutable pair of doubles, one for the negative and one for the positive side. A double converts
 * implicitly into a symmetric pair, and ByReference picks a side from the sign of a comparable
 * value.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts {
    /// <summary>
    /// Pair of two double values.
    /// </summary>
    [ComVisible(false)]
    public struct DoublePair : IPair<double> {
        private readonly double m_fNegative;
        private readonly double m_fPositive;

        public DoublePair(double p_fNegative, double p_fPositive) {
            m_fNegative = p_fNegative;
            m_fPositive = p_fPositive;
        }

        public double Negative {
            get {
                return m_fNegative;
            }
        }

        public double Positive {
            get {
                return m_fPositive;
            }
        }

        /// <summary>
        /// Builds a symmetric pair, so 2.5 becomes Negative -2.5 and Positive 2.5.
        /// </summary>
        public static implicit operator DoublePair(double p_fValue) {
            return new DoublePair(-p_fValue, p_fValue);
        }

        /// <summary>
        /// Compares against default(TReference), so zero counts as positive: 0 or 3 returns
        /// Positive, and -1 returns Negative.
        /// </summary>
        public double ByReference<TReference>(TReference p_oNumericValue) where TReference : IComparable {
            if (p_oNumericValue.CompareTo(default(TReference)) >= 0) {
                return Positive;
            }
            return Negative;
        }
    }
}
