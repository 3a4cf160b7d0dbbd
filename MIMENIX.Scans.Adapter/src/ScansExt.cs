/*
 * Presents a scans object as a generic list of scans by copying each scan into a private list when
 * constructed. Enumeration, Add and Contains work on that copy, while Count and the indexer read
 * the wrapped scans object directly; Clear empties both. Members that would insert, remove single
 * items, search by index or copy out throw NotImplementedException.
 */
using System.Collections;
using System.Collections.Generic;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    public class ScansExt : IList<ELLETRAScan>
    {
        private ELLETRAScans m_oScans;
        private List<ELLETRAScan> m_oScansList;

        /// <summary>
        /// Scans are copied in enumeration order, so the list holds just the scans present at
        /// construction time.
        /// </summary>
        public ScansExt(ELLETRAScans p_oScans)
        {
            m_oScans = p_oScans;
            m_oScansList = new List<ELLETRAScan>();
            foreach (ELLETRAScan oScan in p_oScans)
            {
                m_oScansList.Add(oScan);
            }
        }

        #region IEnumerable<ELLETRAScan> Members

        public IEnumerator<ELLETRAScan> GetEnumerator()
        {
            return m_oScansList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region ICollection<ELLETRAScan> Members

        public void Add(ELLETRAScan p_oItem)
        {
            // Appends to the copied list only, so Count and the indexer, which read the wrapped
            // scans object, keep their previous values.
            m_oScansList.Add(p_oItem);
        }

        public void Clear()
        {
            m_oScansList.Clear();
            // Also calls RemoveAll on the wrapped scans object, the same instance the caller
            // passed in, not just on the copy.
            m_oScans.RemoveAll();
        }

        public bool Contains(ELLETRAScan p_oItem)
        {
            return m_oScansList.Contains(p_oItem);
        }

        public void CopyTo(ELLETRAScan[] p_oArray, int p_iArrayIndex)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Gets the number of elements contained in the object
        /// </summary>
        public int Count
        {
            get { return m_oScans.Count; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(ELLETRAScan p_oItem)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        #region IList<ELLETRAScan> Members

        public int IndexOf(ELLETRAScan p_oItem)
        {
            throw new System.NotImplementedException();
        }

        public void Insert(int p_oIndex, ELLETRAScan p_oItem)
        {
            throw new System.NotImplementedException();
        }

        public void RemoveAt(int p_oIndex)
        {
            throw new System.NotImplementedException();
        }

        public ELLETRAScan this[int p_iIndex]
        {
            get
            {
                // Only the upper bound is checked here: with Count 4, index 4 throws
                // ArgumentException, while index 3 reads the fourth scan from the wrapped object.
                if (this.Count <= p_iIndex)
                    throw new System.ArgumentException("Can not get scan by index from scan object list. Index is out of range.");
                return m_oScans[p_iIndex];
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        #endregion
    }

}
