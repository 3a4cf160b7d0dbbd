/*
 * Converts a BeamAdjust request into the TrackIt data model. The request names a source XML file,
 * which is loaded, normalised in place and then handed to the model for deserialisation. The
 * LastModified value and every Date element are rewritten as ISO 8601 strings. A missing Author is
 * filled with this converter's assembly name and file version. Measurement duplicates are removed,
 * MeasValues unit attributes are moved onto their Values child, and one UserDefined MeasValues per
 * measurement is dropped before the model's converter fields are set and its content is read.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Text;

using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.BeamAdjustToTrackIt
{
  public class BeamAdjustToTrackItConverter : ConverterBase
  {
    public override string ApplicationIdentifier
    {
      get { return "BEAMADJUST"; }
    }

    protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
    {
      Request = p_oRequestContent;
      TrackitDataModel = p_oTrackitModel;

      msro_oLogger.Debug("Started creating intermediate output ...");
      TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.BeamAdjust;
      // Only the first File element is read. If the path is absent, an error is logged and the
      // model keeps only its application identifier.
      XElement oSourceFilenameElement = p_oRequestContent.Element("Request")?.Element("Files")?.Element("File");
      if (oSourceFilenameElement == null)
      {
        msro_oLogger.Error(Interface.Properties.Resource.LOGERROR_FileNotExist);
        return;
      }
      msro_oLogger.Debug($"Reading source file: '{oSourceFilenameElement.Value}'.");
      XDocument oResultDataDocument = XDocument.Load(oSourceFilenameElement.Value);
      msro_oLogger.Debug($"Reading source file '{oSourceFilenameElement.Value}' successfully completed.");
      XElement lastModifiedNode = oResultDataDocument.Document?.Element("MIMENIX")?.Element("LastModified");
      if (lastModifiedNode != null)
      {
        string lastModifiedAsISO8601Date = ConverterUtilities.GetDateTimeAsISO8601String(lastModifiedNode.Value);
        lastModifiedNode.Value = lastModifiedAsISO8601Date;
      }

      //correct assembly
      // Version of the installed assembly
      string installedAssemblyVersion = System.Diagnostics.FileVersionInfo
        .GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location)
        .FileVersion;

      StringBuilder sb = new StringBuilder();
      sb.Append(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
      sb.Append(", Version=");
      sb.Append(installedAssemblyVersion);
      XElement documentAuthor = oResultDataDocument.Document?.Element("MIMENIX")?.Element("Author");
      if (documentAuthor == null)
      {
        oResultDataDocument.Document?.Element("MIMENIX")?.Add(new XElement("Author", sb.ToString()));
      }

      // correct all dates
      foreach (XElement dateElement in oResultDataDocument.Document.Descendants("Date"))
      {
        string correctedDate = ConverterUtilities.GetDateTimeAsISO8601String(dateElement.Value);
        dateElement.Value = correctedDate;
      }
      msro_oLogger.Debug("Replaced all dates with ISO8601 conform dates.");

      // Duplicates are removed before the Content node is fetched and corrected, so the two
      // corrections below work on the reduced measurement list.
      RemoveMeasurementDuplicates(oResultDataDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("Measurements"));

      XElement oContentNode = oResultDataDocument.Document?.Element("MIMENIX")?.Element("Content");

      TrackitDataModel.ApplicationVersion = new Version(1, 1, 0, 0);
      TrackitDataModel.ConverterName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
      TrackitDataModel.ConverterAssemblyFileVersion = installedAssemblyVersion;

      // Without a Content node nothing is deserialised, but the version and converter fields set
      // above are still kept on the model.
      if (oContentNode != null)
      {
        CorrectBug5683(oContentNode);
        CorrectBug6768(oContentNode);
        
        TrackitDataModel.Deserialize(oContentNode);
      }

      msro_oLogger.Debug("Finished creating intermediate  output.");
    }

    /// <summary>
    /// The converter holds no resources of its own, so disposing only records that the instance is
    /// disposed.
    /// </summary>
    protected override void Dispose(bool p_bDisposing)
    {
      if (!IsDisposed)
      {
      }
      IsDisposed = true;
    }

    /// <summary>
    /// Moves a MeasValues unit onto its Values child, but only when Values exists and has no unit
    /// yet; otherwise the MeasValues keeps its unit. For example, &lt;MeasValues
    /// unit="mm"&gt;&lt;Values/&gt;&lt;/MeasValues&gt; becomes &lt;MeasValues&gt;&lt;Values
    /// unit="mm"/&gt;&lt;/MeasValues&gt;.
    /// </summary>
    private void CorrectBug5683(XElement p_oContentNode)
    {
      // BUG entry 5683: Wrong Units position
      foreach (XElement item in p_oContentNode?.Element("Measurements")?.Elements("Measurement") ?? Enumerable.Empty<XElement>())
      {
        foreach (XElement measValuesElement in item.Element("MeasData")?.Elements("MeasValues") ?? Enumerable.Empty<XElement>())
        {
          XAttribute unitAttribute = measValuesElement?.Attribute("unit");
          if (unitAttribute != null)
          {
            XElement valueElement = measValuesElement.Element("Values");
            if (valueElement != null && valueElement.Attribute("unit") == null)
            {
              valueElement.Add(new XAttribute("unit", unitAttribute.Value));
              measValuesElement.Attribute("unit")?.Remove();
            }
          }
        }
      }
    }

    private void CorrectBug6768(XElement p_oContentNode)
    {
      // BUG entry 6768: MeasValues of type UserDefined are removed.
      foreach (XElement measurementElement in p_oContentNode?.Element("Measurements")?.Elements("Measurement") ?? Enumerable.Empty<XElement>())
      {
        // Only the first MeasValues of type UserDefined in each measurement is removed; any
        // further ones remain.
        XElement elementToRemove = measurementElement.Element("MeasData")?.Elements("MeasValues")?.FirstOrDefault(x => x.Attribute("type").Value == "UserDefined");
        if (elementToRemove == null)
        {
          continue;
        }
        elementToRemove.Remove();
      }
    }
  }
}
