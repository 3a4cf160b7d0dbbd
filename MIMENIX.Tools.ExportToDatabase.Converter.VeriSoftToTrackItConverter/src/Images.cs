/*
 * Pulls three image payloads out of the Images section of an output element. For each Image whose
 * id is MatrixA, MatrixB or ImageCompare, Read stores the text of its first Item child. When no
 * Image elements exist, Read logs an error and returns early, leaving all three properties null.
 * GetHashCode combines whichever of the three are set.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using log4net;
    using MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.Properties;

    internal class Images
    {
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public string DoseDistributionDataSetA { get; protected set; }

        public string DoseDistributionDataSetB { get; protected set; }

        /// <summary>
        /// Unlike the two dose properties, this one has a public setter, so callers can replace it
        /// after Read.
        /// </summary>
        public string ImageCompare { get; set; }

        public void Read(XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading images ...");
            // ToList lets the sequence be searched three times below without re-querying; a
            // missing Images element gives null.
            IEnumerable<XElement> images = p_oVeriSoftOutputContent.Element("Images")?.Elements("Image")?.ToList();

            if (images == null || !images.Any())
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingImages);
                return;
            }

            // When several Images share an id only the first is used, and an Image without an id
            // attribute never matches.
            XElement imageDoseDistributionDataSetA = images.FirstOrDefault(x => x.Attribute("id")?.Value == "MatrixA");
            XElement imageDoseDistributionDataSetB = images.FirstOrDefault(x => x.Attribute("id")?.Value == "MatrixB");
            XElement imageCompare = images.FirstOrDefault(x => x.Attribute("id")?.Value == "ImageCompare");

            // A matching Image without an Item child leaves the property at its previous value,
            // which is null on a fresh instance.
            if (imageDoseDistributionDataSetA != null)
            {
                XElement element = imageDoseDistributionDataSetA.Element("Item");
                if (element != null)
                {
                    this.DoseDistributionDataSetA = element.Value;
                }
            }

            if (imageDoseDistributionDataSetB != null)
            {
                XElement element = imageDoseDistributionDataSetB.Element("Item");
                if (element != null)
                {
                    this.DoseDistributionDataSetB = element.Value;
                }
            }

            if (imageCompare != null)
            {
                XElement element = imageCompare.Element("Item");
                if (element != null)
                {
                    this.ImageCompare = element.Value;
                }
            }

            msro_oLogger.Debug("Reading images completed successfully.");
        }

        /// <summary>
        /// XOR of the non-null properties; with none set the result is 0.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;

            if (this.DoseDistributionDataSetA != null)
            {
                result = result ^ this.DoseDistributionDataSetA.GetHashCode();
            }

            if (this.DoseDistributionDataSetB != null)
            {
                result = result ^ this.DoseDistributionDataSetB.GetHashCode();
            }

            if (this.ImageCompare != null)
            {
                result = result ^ this.ImageCompare.GetHashCode();
            }

            return result;
        }
    }
}
