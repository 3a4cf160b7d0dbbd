/*
 * Extends the image reader with a fourth payload, the first Item of the Image whose id is
 * ImageHistogram, which it reads after the base class has filled the other three.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System;
    using System.Linq;
    using System.Xml.Linq;
    using MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.Properties;
    internal class ImagesProject : Images
    {
        public string ImageHistogram { get; set; }

        /// <summary>
        /// Declared with new, so it hides Images.Read: a call through an Images-typed reference
        /// runs only the base reader and never sets ImageHistogram.
        /// </summary>
        public new void Read(XElement p_oVeriSoftOutputContent)
        {
            base.Read(p_oVeriSoftOutputContent);

            msro_oLogger.Debug("Reading images ...");
            try
            {
                var images = p_oVeriSoftOutputContent.Element("Images")?.Elements("Image")?.ToList();
                XElement imageHistogram = images?.FirstOrDefault(x => x.Attribute("id")?.Value == "ImageHistogram")?.Element("Item");

                if (imageHistogram != null)
                {
                    ImageHistogram = imageHistogram.Value;
                }
            }
            catch (Exception e)
            {
                // Failures here are logged and end the method early, after the base values have
                // already been set.
                msro_oLogger.Error(Resource.LOGERROR_ReadingImages, e);
                return;
            }

            msro_oLogger.Debug("Reading images completed successfully.");
        }

        public override int GetHashCode()
        {
            int result = base.GetHashCode();

            if (this.ImageHistogram != null)
            {
                // Example: a base hash of 3 and a histogram hash of 5 give 3 * 47 + 5 = 146.
                result = (result * 47) + this.ImageHistogram.GetHashCode();
            }

            return result;
        }
    }
}
