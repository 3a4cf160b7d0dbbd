/*
 * An immutable, fixed-length list of value-type elements with value equality, serializable by data
 * contract. Instances come from two places. The public constructor copies any non-empty sequence
 * into an array. DefaultValue builds a list holding one repeated value, going through a static
 * cache keyed by length and value that holds weak references, so equal requests share one instance
 * while it is alive. Both paths compute the hash once with the same formula over the length and
 * the first, middle and last elements; GetHashCode returns it and Equals uses it as a quick
 * reject. Every mutating member throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MIMENIX.Device.DetectorArray
{
    [ComVisible(false)]

    [DataContract(Namespace = "http://www.mimenix.example/")]
    public sealed class ChamberValues<T> : IList<T>, IEquatable<ChamberValues<T>> where T : struct
    {
        /// <summary>
        /// Always a T[] built by a constructor; the indexer setter and the other mutating members
        /// throw, so the contents never change after construction.
        /// </summary>
        [DataMember(Name = "Values")]
        private readonly IList<T> m_oValues;
        /// <summary>
        /// Kept as data next to the values, so a deserialized instance carries the stored hash
        /// rather than computing one.
        /// </summary>
        [DataMember(Name = "HashCode")]
        private readonly int m_iHashCode;

        /// <summary>
        /// A count of zero or less throws. For any count above zero, calls with the same count and
        /// value return the same object as long as that object is still referenced somewhere.
        /// </summary>
        public static ChamberValues<T> DefaultValue(int p_iCount, T p_oValue)
        {
            if (p_iCount <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            else
            {
                return ChamberValueCache.GetCachedOrNew(p_iCount, p_oValue);
            }
        }

        /// <summary>
        /// Reached only through the cache. A new T[] already holds default(T) in each slot, so the
        /// fill loop runs only for other values. The value is passed three times because first,
        /// middle and last are all that value, which matches what the public constructor computes
        /// for the same contents.
        /// </summary>
        private ChamberValues(int p_iCount, T p_oValue)
        {
            var _oValues = new T[p_iCount];

            if (!p_oValue.Equals(default(T)))
            {
                for (int i = 0; i < p_iCount; i++)
                {
                    _oValues[i] = p_oValue;
                }
            }

            m_oValues = _oValues;
            m_iHashCode = ComputeHashCode(p_iCount, p_oValue, p_oValue, p_oValue);
        }

        public ChamberValues(IEnumerable<T> p_oValues)
        {
            // A null sequence and an empty sequence both raise ArgumentNullException.
            if ((p_oValues == null) || !p_oValues.Any())
            {
                throw new ArgumentNullException();
            }
            else
            {
                // The copy means later changes to the caller's sequence do not reach this list.
                var _oValues = p_oValues.ToArray();

                // The hash samples only the length and three elements: first, middle and last. For
                // a length of 4 the middle index is 4 / 2 = 2, the third element. For a length of
                // 1, all three samples are the same element.
                m_iHashCode = ComputeHashCode(_oValues.Length, _oValues.First(), _oValues.ElementAt(_oValues.Length / 2), _oValues.Last());
                m_oValues = _oValues;
            }
        }

        public int Count
        {
            get
            {
                return m_oValues.Count;
            }
        }

        public T this[int p_iIndex]
        {
            get
            {
                return m_oValues[p_iIndex];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_oValues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public override bool Equals(object p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            var _oOther = p_oOther as ChamberValues<T>;

            if (_oOther == null)
            {
                return false;
            }

            return this.Equals(_oOther);
        }

        public bool Equals(ChamberValues<T> p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Both hashes come from one formula, so a mismatch proves the contents differ. A match
            // still needs the length check and the element-by-element comparison below.
            if (m_iHashCode != p_oOther.m_iHashCode)
            {
                return false;
            }

            if (this.Count != p_oOther.Count)
            {
                return false;
            }

            // Elements are compared in order with T.Equals, and the first mismatch ends the check.
            for (int i = 0; i < this.Count; i++)
            {
                if (!m_oValues[i].Equals(p_oOther.m_oValues[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return m_iHashCode;
        }

        /// <summary>
        /// The one hash formula of both constructors, so lists with equal contents hash alike.
        /// Arithmetic wraps on overflow in the default unchecked context.
        /// </summary>
        private static int ComputeHashCode(int p_iCount, T p_oFirst, T p_oMiddle, T p_oLast)
        {
            // Worked start for count 1: 263 * 373 + 1 = 98100. Each element hash is then added
            // after another multiply by 373.
            int _iHashCode = 263;
            _iHashCode = (_iHashCode * 373) + p_iCount;
            _iHashCode = (_iHashCode * 373) + p_oFirst.GetHashCode();
            _iHashCode = (_iHashCode * 373) + p_oMiddle.GetHashCode();
            _iHashCode = (_iHashCode * 373) + p_oLast.GetHashCode();
            return _iHashCode;
        }

        public static bool operator ==(ChamberValues<T> a, ChamberValues<T> b)
        {
            // Also covers both operands being null.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            else if ((null == (object)a) || (null == (object)b))
            {
                return false;
            }
            else
            {
                return a.Equals(b);
            }
        }

        public static bool operator !=(ChamberValues<T> a, ChamberValues<T> b)
        {
            return !(a == b);
        }

        int IList<T>.IndexOf(T item)
        {
            throw new NotSupportedException();
        }

        void IList<T>.Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        void IList<T>.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void ICollection<T>.Add(T item)
        {
            throw new NotSupportedException();
        }

        void ICollection<T>.Clear()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Contains and CopyTo only read, so they pass straight through to the backing array.
        /// </summary>
        bool ICollection<T>.Contains(T item)
        {
            return m_oValues.Contains(item);
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            m_oValues.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        bool ICollection<T>.Remove(T item)
        {
            throw new NotSupportedException();
        }

        [ComVisible(false)]
        private static class ChamberValueCache
        {
            /// <summary>
            /// Nested in a generic class, so each closed ChamberValues&lt;T&gt; gets its own
            /// dictionary. Every access happens under a lock on it.
            /// </summary>
            private static readonly Dictionary<SizeAndValue, WeakReference> msro_oFixedValues = new Dictionary<SizeAndValue, WeakReference>();

            public static ChamberValues<T> GetCachedOrNew(int p_iCount, T p_oValue)
            {
                ChamberValues<T> _oResult;

                WeakReference _oReference;

                var _oKey = new SizeAndValue(p_oValue, p_iCount);

                lock (msro_oFixedValues)
                {
                    // The target is read into _oResult before the null test. That local keeps the
                    // object alive, so it cannot be collected between the check and the return. A
                    // missing key or a collected target leads to a new instance that overwrites
                    // the entry.
                    if (!msro_oFixedValues.TryGetValue(_oKey, out _oReference) ||
                        ((_oResult = (ChamberValues<T>)_oReference.Target) == null))
                    {
                        _oResult = new ChamberValues<T>(p_iCount, p_oValue);
                        msro_oFixedValues[_oKey] = new WeakReference(_oResult);
                    }
                }

                return _oResult;
            }

            [ComVisible(false)]
            private struct SizeAndValue : IEquatable<SizeAndValue>
            {
                private readonly T m_oValue;
                private readonly int m_iSize;
                private readonly int m_iHashCode;

                public SizeAndValue(T p_oValue, int p_iSize)
                {
                    m_oValue = p_oValue;
                    m_iSize = p_iSize;

                    // The anonymous type's hash combines both fields, and it is computed once here
                    // because the fields never change.
                    m_iHashCode = new { Value = p_oValue, Size = p_iSize }.GetHashCode();
                }

                public override bool Equals(object p_oObject)
                {
                    return (p_oObject is SizeAndValue) && this.Equals((SizeAndValue)p_oObject);
                }

                public bool Equals(SizeAndValue p_oOther)
                {
                    // Two keys match only when both the fill value and the length are equal, so
                    // lists of different lengths are never shared.
                    return p_oOther.m_oValue.Equals(m_oValue) && (p_oOther.m_iSize == m_iSize);
                }

                public override int GetHashCode()
                {
                    return this.m_iHashCode;
                }
            }
        }
    }
}
