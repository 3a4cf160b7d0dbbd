// Stand-in for the detector array data COM type library MIMENIXDetectorArrayDataLib51 (not served here):
// a collection of detector array data objects, kept in memory.
using System.Collections;
using System.Collections.Generic;

namespace MIMENIXDetectorArrayDataLib51
{
    public interface IDetectorArrayDataColl : IEnumerable
    {
        int Count { get; }
        void Add(object p_oDetectorArrayData);
    }

    public class DetectorArrayDataCollClass : IDetectorArrayDataColl
    {
        private readonly List<object> m_oItems = new List<object>();

        public int Count
        {
            get { return m_oItems.Count; }
        }

        public void Add(object p_oDetectorArrayData)
        {
            m_oItems.Add(p_oDetectorArrayData);
        }

        public IEnumerator GetEnumerator()
        {
            return m_oItems.GetEnumerator();
        }
    }
}
