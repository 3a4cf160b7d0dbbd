using System;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>
    /// Generic interface for a pair of values.
    /// </summary>
    /// <typeparam name="T">
    /// Type parameter constrained to <see cref="ValueType"/>.
    /// </typeparam>
    [ComVisible(false)]
    public interface IPair<T> where T : struct
    {
        #region Properties

        /// <summary> Type-safe negative member. </summary>
        T Negative { get; }

        /// <summary> Type-safe positive member. </summary>
        T Positive { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Accesses the pair object by reference providing type-safe access
        /// to the <see cref="IPair{T}"/> members.
        /// </summary>
        /// <typeparam name="TReference">Type of the reference.</typeparam>
        /// <param name="p_oNumericValue">The numeric value.</param>
        /// <returns>Type-safe T element.</returns>
        T ByReference<TReference>(TReference p_oNumericValue) where TReference : IComparable;

        #endregion
    }
}
