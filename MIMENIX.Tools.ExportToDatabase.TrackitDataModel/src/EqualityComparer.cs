namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides <see cref="IEqualityComparer{T}"/> methods for comparing.
    /// </summary>
    public static class EqualityComparer
    {
        /// <summary>
        /// Gets the hash code of the specified string.
        /// </summary>
        /// <param name="p_strProperty">The string which is used to generate the hash code.</param>
        /// <returns>
        /// A hash code for the specified value, or for an empty string if the value is null.
        /// </returns>
        public static int GetNullSafeHashCode(this string p_strProperty)
        {
            // Null and an empty string hash alike.
            return (p_strProperty ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Gets the hash code of the parameter type. Null safe.
        /// </summary>
        /// <typeparam name="T">The underlying value type.</typeparam>
        /// <param name="p_oNullable">The parameter type which is used to generate the hash code.</param>
        /// <returns>
        /// A hash code for the specified value, or for the default value if null.
        /// </returns>
        public static int GetNullSafeHashCode<T>(this T? p_oNullable) where T : struct
        {
            // A null value hashes as default(T), so for int? null and 0 give the same hash.
            return p_oNullable.GetValueOrDefault().GetHashCode();
        }

        /// <summary>
        /// A comparer which allows to compare generic values which implements generic <see cref="IEquatable{T}.Equals(T)"/>.
        /// </summary>
        /// <typeparam name="T">A type which implements generic <see cref="IEquatable{T}"/>.</typeparam>
        public class GenericEquatable<T> : IEqualityComparer<T> where T : IEquatable<T>
        {
            /// <inheritdoc />
            public bool Equals(T p_oFirstObject, T p_oSecondObject)
            {
                // Calls IEquatable<T>.Equals directly, so value types are not boxed.
                return p_oFirstObject.Equals(p_oSecondObject);
            }

            /// <inheritdoc />
            public int GetHashCode(T p_oObject)
            {
                return p_oObject.GetHashCode();
            }
        } // GenericEquatable

        /// <summary>
        /// A comparer which allows to compare objects by their references.
        /// </summary>
        public sealed class ObjectReference : IEqualityComparer<object>
        {
            /// <inheritdoc />
            bool IEqualityComparer<object>.Equals(object p_oFirstObject, object p_oSecondObject)
            {
                // On object, == compares references and ignores any Equals override, so distinct
                // but equal entities stay apart.
                return p_oFirstObject == p_oSecondObject;
            }

            /// <inheritdoc />
            int IEqualityComparer<object>.GetHashCode(object p_oObject)
            {
                // Identity hash that bypasses overridden GetHashCode, consistent with the
                // reference test above.
                return RuntimeHelpers.GetHashCode(p_oObject);
            }
        } // ObjectReference

        /// <summary>
        /// Enables self defined inline comparisons via <see cref="Func{T, T, TResult}"/>.
        /// </summary>
        /// <typeparam name="T">Type which to compare with self defined method.</typeparam>
        public class Parametrised<T> : IEqualityComparer<T> where T : class
        {
            private readonly Func<T, T, bool> m_oEquality;
            private readonly Func<T, int> m_oHashCode;

            /// <inheritdoc />
            public bool Equals(T p_oFirstObject, T p_oSecondObject)
            {
                // Two nulls are equal; the supplied function is never called with null.
                if (p_oFirstObject == null && p_oSecondObject == null)
                {
                    return true;
                }

                if (p_oFirstObject == null || p_oSecondObject == null)
                {
                    return false;
                }

                return this.m_oEquality(p_oFirstObject, p_oSecondObject);
            }

            /// <inheritdoc />
            public int GetHashCode(T p_oObject)
            {
                // Null hashes as 0 without calling the supplied function.
                return p_oObject == null ? 0 : this.m_oHashCode(p_oObject);
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="Parametrised{T}"/> class.
            /// </summary>
            /// <param name="equality">A method to check equality.</param>
            /// <param name="hashCode">A method to get the hash code.</param>
            /// <exception cref="ArgumentNullException">Missing method, comparing doesn't make sense.</exception>
            public Parametrised(Func<T, T, bool> equality, Func<T, int> hashCode)
            {
                // Both functions are required, since equality and hashing must agree for hashed
                // collections.
                if (equality == null || hashCode == null)
                {
                    throw new ArgumentNullException();
                }

                this.m_oEquality = equality;
                this.m_oHashCode = hashCode;
            }
        } // Parametrised
    } // EqualityComparer
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
