// Stand-in for the scans COM type library MIMENIXScansLib59 (not served here): a collection of scans kept in memory;
// ExportData writes them to a plain text file of its own format, ImportData reads such a file back.
// The password is stored; no key is checked and none is made.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MIMENIXDefinesTlb51;

namespace MIMENIXScansLib59
{
    public interface ELLETRAScans : IEnumerable
    {
        string Password { get; set; }
        int Count { get; }
        ELLETRAScan Item(int p_iIndex);
        [IndexerName("Scan")]
        ELLETRAScan this[int p_iIndex] { get; }
        void Add(MIMENIXScan p_oScan);
        void RemoveAll();
        mimenixScansError ImportData(string p_strFileName, ref short p_nScans);
        mimenixScansError ExportData(string p_strFileName, mimenixDataFormat p_eFormat, mimenixFileMode p_eMode);
        mimenixScansError GetMeasValuesAccordingChamberNo(out object p_oValues);
        mimenixScansError GetScanDeviceText(mimenixScanDevice p_eScanDevice, out string p_strText);
        string GetErrorString(mimenixScansError p_eError);
    }

    public class MIMENIXScans : ELLETRAScans
    {
        private const string FILEHEADER = "MIMENIXSCANS 1";
        private static readonly CultureInfo ms_oCulture = CultureInfo.InvariantCulture;
        private static readonly PropertyInfo[] ms_oFields = typeof(MIMENIXScan).GetProperties().Where(p_oProperty => p_oProperty.CanWrite).ToArray();
        private readonly List<MIMENIXScan> m_oScans = new List<MIMENIXScan>();

        public string Password { get; set; }

        public int Count
        {
            get { return m_oScans.Count; }
        }

        public ELLETRAScan Item(int p_iIndex)
        {
            return m_oScans[p_iIndex];
        }

        [IndexerName("Scan")]
        public ELLETRAScan this[int p_iIndex]
        {
            get { return m_oScans[p_iIndex]; }
        }

        public void Add(MIMENIXScan p_oScan)
        {
            m_oScans.Add(p_oScan);
        }

        public void RemoveAll()
        {
            m_oScans.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_oScans.GetEnumerator();
        }

        /// <summary>
        /// Writes all scans: a header line, then per scan "BEGIN_SCAN", one "Name=value" line per header value,
        /// "BEGIN_DATA", one "position TAB dose TAB chamber TAB interpolated" line per point, "END_DATA", "END_SCAN".
        /// </summary>
        public mimenixScansError ExportData(string p_strFileName, mimenixDataFormat p_eFormat, mimenixFileMode p_eMode)
        {
            if (m_oScans.Count == 0)
                return mimenixScansError.mimenixScansError_NoData;
            try
            {
                using (StreamWriter oWriter = new StreamWriter(p_strFileName, false))
                {
                    oWriter.WriteLine(FILEHEADER);
                    foreach (MIMENIXScan oScan in m_oScans)
                    {
                        oWriter.WriteLine("BEGIN_SCAN");
                        foreach (PropertyInfo oField in ms_oFields)
                            oWriter.WriteLine(oField.Name + "=" + ToText(oField.GetValue(oScan, null)));
                        oWriter.WriteLine("BEGIN_DATA");
                        foreach (ELLETRAPoint oPoint in oScan.Points)
                            oWriter.WriteLine(string.Join("\t", oPoint.Position.ToString("R", ms_oCulture), oPoint.Dose.ToString("R", ms_oCulture),
                                                          oPoint.Chamber.ToString(ms_oCulture), oPoint.Interpolated.ToString(ms_oCulture)));
                        oWriter.WriteLine("END_DATA");
                        oWriter.WriteLine("END_SCAN");
                    }
                }
            }
            catch (Exception oException) when (oException is IOException || oException is UnauthorizedAccessException || oException is ArgumentException)
            {
                return mimenixScansError.mimenixScansError_FileWrite;
            }
            return mimenixScansError.mimenixScansError_None;
        }

        /// <summary>
        /// Reads a file written by <see cref="ExportData"/> and appends its scans; p_nScans gets the number of scans read.
        /// </summary>
        public mimenixScansError ImportData(string p_strFileName, ref short p_nScans)
        {
            if (!File.Exists(p_strFileName))
                return mimenixScansError.mimenixScansError_FileNotFound;
            string[] astrLines = File.ReadAllLines(p_strFileName);
            if (astrLines.Length == 0 || astrLines[0] != FILEHEADER)
                return mimenixScansError.mimenixScansError_FileFormat;

            List<MIMENIXScan> oRead = new List<MIMENIXScan>();
            MIMENIXScan oScan = null;
            bool bIsData = false;
            try
            {
                for (int i = 1; i < astrLines.Length; i++)
                {
                    string strLine = astrLines[i];
                    if (strLine == "BEGIN_SCAN")
                        oScan = new MIMENIXScanClass();
                    else if (strLine == "END_SCAN")
                    {
                        oRead.Add(oScan);
                        oScan = null;
                    }
                    else if (strLine == "BEGIN_DATA" || strLine == "END_DATA")
                        bIsData = strLine == "BEGIN_DATA";
                    else if (bIsData)
                    {
                        string[] astrValues = strLine.Split('\t');
                        oScan.Points.Add(new MIMENIXPointClass
                        {
                            Position = float.Parse(astrValues[0], ms_oCulture),
                            Dose = float.Parse(astrValues[1], ms_oCulture),
                            Chamber = int.Parse(astrValues[2], ms_oCulture),
                            Interpolated = short.Parse(astrValues[3], ms_oCulture)
                        });
                    }
                    else
                    {
                        int iSeparator = strLine.IndexOf('=');
                        PropertyInfo oField = ms_oFields.Single(p_oField => p_oField.Name == strLine.Substring(0, iSeparator));
                        oField.SetValue(oScan, FromText(strLine.Substring(iSeparator + 1), oField.PropertyType), null);
                    }
                }
            }
            catch (Exception)
            {
                return mimenixScansError.mimenixScansError_FileFormat;
            }
            if (oScan != null || oRead.Contains(null))
                return mimenixScansError.mimenixScansError_FileFormat;

            m_oScans.AddRange(oRead);
            p_nScans = (short)oRead.Count;
            return mimenixScansError.mimenixScansError_None;
        }

        /// <summary>
        /// Gives the values of all scans ordered by chamber number: slot i holds chamber i+1, up to the highest chamber number.
        /// A deactivated (interpolated) chamber keeps its value; a chamber with no point gets NaN.
        /// </summary>
        public mimenixScansError GetMeasValuesAccordingChamberNo(out object p_oValues)
        {
            Dictionary<int, float> oValues = new Dictionary<int, float>();
            foreach (MIMENIXScan oScan in m_oScans)
            {
                foreach (ELLETRAPoint oPoint in oScan.Points)
                {
                    if (oPoint.Chamber > 0 && !oValues.ContainsKey(oPoint.Chamber))
                        oValues.Add(oPoint.Chamber, oPoint.Dose);
                }
            }
            float fValue;
            p_oValues = oValues.Count > 0 ? Enumerable.Range(1, oValues.Keys.Max()).Select(p_iChamber => oValues.TryGetValue(p_iChamber, out fValue) ? fValue : float.NaN).ToArray() : null;
            return oValues.Count > 0 ? mimenixScansError.mimenixScansError_None : mimenixScansError.mimenixScansError_NoData;
        }

        public mimenixScansError GetScanDeviceText(mimenixScanDevice p_eScanDevice, out string p_strText)
        {
            p_strText = Enum.GetName(typeof(mimenixScanDevice), p_eScanDevice);
            if (p_strText != null)
                return mimenixScansError.mimenixScansError_None;
            p_strText = string.Empty;
            return mimenixScansError.mimenixScansError_UnknownDevice;
        }

        public string GetErrorString(mimenixScansError p_eError)
        {
            switch (p_eError)
            {
                case mimenixScansError.mimenixScansError_None: return "No error.";
                case mimenixScansError.mimenixScansError_FileNotFound: return "The file does not exist.";
                case mimenixScansError.mimenixScansError_FileFormat: return "The file is not a scans file or is damaged.";
                case mimenixScansError.mimenixScansError_FileWrite: return "The file can not be written.";
                case mimenixScansError.mimenixScansError_NoData: return "There are no scan data.";
                case mimenixScansError.mimenixScansError_UnknownDevice: return "Unknown scan device.";
                default: return string.Format("Unknown error {0}.", (int)p_eError);
            }
        }

        private static string ToText(object p_oValue)
        {
            if (p_oValue is string)
                return ((string)p_oValue).Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
            if (p_oValue is short[])
                return string.Join(";", ((short[])p_oValue).Select(p_nValue => p_nValue.ToString(ms_oCulture)));
            if (p_oValue is Enum)
                return Convert.ToInt64(p_oValue, ms_oCulture).ToString(ms_oCulture);
            if (p_oValue is float)
                return ((float)p_oValue).ToString("R", ms_oCulture);
            return Convert.ToString(p_oValue, ms_oCulture);
        }

        private static object FromText(string p_strText, Type p_oType)
        {
            if (p_oType == typeof(string))
                return p_strText.Replace("\\\\", "\0").Replace("\\r", "\r").Replace("\\n", "\n").Replace("\0", "\\");
            if (p_oType == typeof(object))
                return p_strText.Length == 0 ? new short[0] : p_strText.Split(';').Select(p_strValue => short.Parse(p_strValue, ms_oCulture)).ToArray();
            if (p_oType.IsEnum)
                return Enum.ToObject(p_oType, long.Parse(p_strText, ms_oCulture));
            return Convert.ChangeType(p_strText, p_oType, ms_oCulture);
        }
    }

    public class MIMENIXScansClass : MIMENIXScans
    {
    }
}
