using System;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts {
    /// <summary>
    /// Factory to create pairs.
    /// </summary>
	[ComVisible(false)]
    public static class Pair {
        /// <summary>
        /// Creates a new pair from two types of double.
        /// </summary>
        /// <param name="p_fNegative">Object- instance which represents the negative value of the pair.</param>
        /// <param name="p_fPositive">Object- instance which represents the positive value of the pair.</param>
        /// <returns>Return an instance of DoublePair.</returns>
        public static DoublePair New(double p_fNegative, double p_fPositive) {
            // Values are stored as given. Nothing checks that p_fNegative is below zero or below
            // p_fPositive.
            return new DoublePair(p_fNegative, p_fPositive);
        }

        /// <summary>
        /// Creates a new pair from two types of int.
        /// </summary>
        /// <param name="p_iNegative">Object- instance which represents the negative value of the pair.</param>
        /// <param name="p_iPositive">Object- instance which represents the positive value of the pair.</param>
        /// <returns>Return an instance of IntegerPair.</returns>
        public static IntegerPair New(int p_iNegative, int p_iPositive) {
            // Overload resolution picks this for int arguments. Mixing int and double arguments
            // picks the DoublePair overload.
            return new IntegerPair(p_iNegative, p_iPositive);
        }
    }
}
