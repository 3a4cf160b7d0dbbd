// Stand-in for the scans COM type library MIMENIXScansLib59 (not served here): points of a scan, kept in memory.
using System.Collections;
using System.Collections.Generic;

namespace MIMENIXScansLib59
{
    public interface ELLETRAPoint
    {
        int Chamber { get; set; }
        float Dose { get; set; }
        short Interpolated { get; set; }
        float Position { get; set; }
    }

    public interface ELLETRAPoints : IEnumerable
    {
        int Count { get; }
        MIMENIXPoint Item(int p_iIndex);
        void Add(MIMENIXPoint p_oPoint);
        void RemoveAll();
    }

    public class MIMENIXPoint : ELLETRAPoint
    {
        public int Chamber { get; set; } = -1;
        public float Dose { get; set; }
        public short Interpolated { get; set; }
        public float Position { get; set; }
    }

    public class MIMENIXPointClass : MIMENIXPoint
    {
    }

    internal class MIMENIXPoints : ELLETRAPoints
    {
        private readonly List<MIMENIXPoint> m_oPoints = new List<MIMENIXPoint>();

        public int Count { get { return m_oPoints.Count; } }
        public MIMENIXPoint Item(int p_iIndex) { return m_oPoints[p_iIndex]; }
        public void Add(MIMENIXPoint p_oPoint) { m_oPoints.Add(p_oPoint); }
        public void RemoveAll() { m_oPoints.Clear(); }
        public IEnumerator GetEnumerator() { return m_oPoints.GetEnumerator(); }
    }
}
