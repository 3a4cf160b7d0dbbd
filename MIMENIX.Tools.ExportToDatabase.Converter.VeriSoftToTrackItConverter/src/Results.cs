/*
 * Gathers the result sections of an output element into four sub-readers, plus one string taken
 * from a separate request element. The constructor only stores the request. Read fills
 * VolumeCompareIsodoseLevels from the request and then creates and runs the Statistics, Compare,
 * AbsoluteDifference and Settings readers on the output content. Until Read has run, all
 * properties are null.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System;
    using System.Xml.Linq;
    using System.Linq;

    internal class Results
    {
        public Results(XElement p_oRequest)
        {
            this.m_oRequest = p_oRequest;
            this.Statistics = null;
            this.CompareResults = null;
            this.AbsoluteDifferenceResults = null;
            this.Settings = null;
            this.VolumeCompareIsodoseLevels = null;
        }

        public Statistics Statistics { get; private set; }

        public Compare CompareResults { get; private set; }

        public AbsoluteDifference AbsoluteDifferenceResults { get; private set; }

        public Settings Settings { get; private set; }

        public string VolumeCompareIsodoseLevels { get; private set; }

        public void Read(XElement p_oVeriSoftOutputContent)
        {
            // The stored element is expected to contain a Request child; a null request or any
            // missing step along the path leaves requestNode null.
            var requestNode = this.m_oRequest?.Element("Request")?.Element("AdditionalInformation")?.Elements("File").ToList();
            // Takes the first File whose id attribute is VolumeCompareIsodoseLevels; its text
            // becomes the property, or null when there is no such File.
            var isodoseLevelsNode = requestNode?.FirstOrDefault(x => x.HasAttributes && x.Attribute("id")?.Value == "VolumeCompareIsodoseLevels");
            this.VolumeCompareIsodoseLevels = isodoseLevelsNode?.Value;


            // New instances are created on every Read, so a second call replaces the earlier
            // results rather than merging with them.
            this.Statistics = new Statistics();
            this.CompareResults = new Compare();
            this.AbsoluteDifferenceResults = new AbsoluteDifference();
            this.Settings = new Settings();

            this.Statistics.Read(p_oVeriSoftOutputContent);
            this.CompareResults.Read(p_oVeriSoftOutputContent);
            this.AbsoluteDifferenceResults.Read(p_oVeriSoftOutputContent);
            this.Settings.Read(p_oVeriSoftOutputContent);
        }

        public override int GetHashCode()
        {
            // Needs Read to have run first, since the four sub-results are null until then;
            // VolumeCompareIsodoseLevels does not enter the hash.
            return this.Statistics.GetHashCode() ^ this.CompareResults.GetHashCode() ^ this.AbsoluteDifferenceResults.GetHashCode() ^ this.Settings.GetHashCode();
        }

        private readonly XElement m_oRequest;
    }
}
