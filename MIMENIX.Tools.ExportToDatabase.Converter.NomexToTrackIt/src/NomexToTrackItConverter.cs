/*
 * Turns a Nomex detailed report, whose path comes from the request, into measurements in a TrackIt
 * data model. ConvertFromXElement registers the measuring equipment and software once, loads the
 * report file and walks every Measurement element under MIMENIX/Content/Nomex/MeasurementSeries.
 * For each one it builds a Measurement, then fills in parameters, data types with data points, and
 * measured values, in that order. It then replaces the measurement's temporary MD5 guid with a
 * hash of the date and data points. The static helpers all find values by matching the "name"
 * attribute of direct "Item" children, turn numeric codes into display text and call
 * ConverterUtilities.UiInvoke after each step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using log4net;

using MIMENIX.Framework;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;


namespace MIMENIX.Tools.ExportToDatabase.Converter.NomexToTrackIt
{
  /// <summary>
  /// Nomex converter: sets the base-class Request and TrackitDataModel properties and adds one
  /// Measurement to the model for each usable report entry.
  /// </summary>
  public class NomexToTrackItConverter : ConverterBase
  {
    #region Properties

    /// <summary>
    /// Passed as the only entry of the identifier set given to AddMeasuringDevicesToTarget.
    /// </summary>
    public override string ApplicationIdentifier => "NOMEX";

    #endregion Properties

    #region Methods

    /// <summary>
    /// Function to create TrackIt Measured Value from an item (at container element level)
    /// </summary>
    public static void CreateMeasValue(XElement p_oMeasurement, Measurement p_oNewMeasurement, string p_strItemName,
                                       string p_strConverterValueName, MeasValueType p_eDataType, string p_strUnit)
    {
      // Missing arguments return without logging and without UiInvoke. A missing Item, by
      // contrast, is logged below.
      if (p_oMeasurement == null || p_oNewMeasurement == null || string.IsNullOrWhiteSpace(p_strItemName) ||
          string.IsNullOrWhiteSpace(p_strConverterValueName))
        return;

      // Only direct children of the given element are searched. Callers therefore pass the
      // Calibration, MeasurementSettings or AirDensity element to reach nested items. An Item that
      // exists but is empty is still passed on, as an empty trimmed string.
      XElement oItemValue = p_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == p_strItemName);
      if (oItemValue != null)
        CreateMeasValue(p_oNewMeasurement, oItemValue.Value.Trim(), p_strConverterValueName, p_eDataType, p_strUnit);
      else
        msro_oLogger.Debug($"Missing measurement value: '{p_strConverterValueName}'.");

      ConverterUtilities.UiInvoke();
    }

    public static void CreateMeasValueDetector(XElement p_oMeasurement, Measurement p_oNewMeasurement)
    {
      if (p_oMeasurement == null || p_oNewMeasurement == null)
        return;

      // Both items sit directly on the measurement. The serial is appended only when a name
      // exists, e.g. name "D1" and serial "42" give "D1 (SN: 42)". A serial without a name writes
      // nothing.
      XElement oDetectorName = p_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "DetectorName");
      XElement oDetectorSerialNumber = p_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "DetectorSerialNumber");
      if (!(string.IsNullOrWhiteSpace(oDetectorName?.Value)))
      {
        string l_strDetector = oDetectorName.Value;
        if (!string.IsNullOrWhiteSpace(oDetectorSerialNumber?.Value))
          l_strDetector += $" (SN: {oDetectorSerialNumber.Value})";

        CreateMeasValue(p_oNewMeasurement, l_strDetector, "Detector", MeasValueType.String, string.Empty);
      }
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Detector"}'.");

      ConverterUtilities.UiInvoke();
    }

    public static void CreateMeasValueDeviceID(XElement p_oMeasurement, Measurement p_oNewMeasurement)
    {
      if (p_oMeasurement == null || p_oNewMeasurement == null)
        return;

      // Parent.Parent of a Measurement is the Nomex element (Measurement, then MeasurementSeries,
      // then Nomex). The dosemeter items are therefore report-level and are the same for every
      // measurement.
      XElement oDosemeterValue = p_oMeasurement.Parent?.Parent?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "DosemeterName");
      XElement oDosemeterSerialNumber = p_oMeasurement.Parent?.Parent?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "DosemeterSerialNumber");
      if (!(string.IsNullOrWhiteSpace(oDosemeterValue?.Value)))
      {
        string l_strDosemeterValue = oDosemeterValue.Value;
        if (!string.IsNullOrWhiteSpace(oDosemeterSerialNumber?.Value))
          l_strDosemeterValue += $" (SN: {oDosemeterSerialNumber.Value})";

        // The value name is formatted to "Device ID 1".
        CreateMeasValue(p_oNewMeasurement, l_strDosemeterValue, string.Format("Device ID {0}", 1), MeasValueType.String, string.Empty);
      }
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Device ID {0}"}'.");

      ConverterUtilities.UiInvoke();
    }

    public static void CreateMeasValueRangeKV(XElement p_oMeasurement, Measurement p_oNewMeasurement)
    {
      if (p_oMeasurement == null || p_oNewMeasurement == null)
        return;

      // The range code is read from MeasurementSettings as raw text and compared as a string, not
      // parsed.
      XElement CurrentkvRange = p_oMeasurement.Element("MeasurementSettings")?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "CurrentkvRange");
      if (!(string.IsNullOrWhiteSpace(CurrentkvRange?.Value)))
      {
        string l_strCurrentkvRange = CurrentkvRange.Value;
        // Codes "0" and "8" map straight to fixed texts. Their returns leave before the final
        // UiInvoke.
        switch (l_strCurrentkvRange)
        {
          case "0":
            CreateMeasValue(p_oNewMeasurement, "Not available", "Range kV", MeasValueType.String, string.Empty);
            return;
          case "8":
            CreateMeasValue(p_oNewMeasurement, "Auto", "Range kV", MeasValueType.String, string.Empty);
            return;
          default:
            // Any other code is resolved through the kVRangeInfoList entries. A missing list is
            // logged and ends the method.
            IEnumerable<XElement> oKVCurrentRange = p_oMeasurement.Element("MeasurementSettings")?.Element("kVRangeInfoList")?.Elements("kvRangeInfo");
            if (oKVCurrentRange == null)
            {
              msro_oLogger.Debug($"Missing measurement value: '{"Range kV"}'.");
              return;
            }
            // The first kvRangeInfo whose kVRange item equals the code and has both MinValue and
            // MaxValue wins. For example, code "3" with 40 and 150 gives "40 kV - 150 kV".
            foreach (XElement l_oKVRangeInfo in oKVCurrentRange)
            {
              if (l_oKVRangeInfo.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "kVRange" && x.Value == l_strCurrentkvRange) == null)
                continue;

              XElement KVRangeInfoMin = l_oKVRangeInfo.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "MinValue");
              XElement KVRangeInfoMax = l_oKVRangeInfo.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "MaxValue");
              if (!(string.IsNullOrWhiteSpace(KVRangeInfoMin?.Value)) && !(string.IsNullOrWhiteSpace(KVRangeInfoMax?.Value)))
              {
                string l_strCurrentKVValue = $"{KVRangeInfoMin.Value} kV" + " - " + $"{KVRangeInfoMax.Value} kV";
                CreateMeasValue(p_oNewMeasurement, l_strCurrentKVValue, "Range kV", MeasValueType.String, string.Empty);
                return;
              }
            }
            // Reached when no entry matched or none had both limits. No Range kV value is added,
            // and control goes on to the final UiInvoke.
            break;
        }
      }
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Range kV"}'.");

      ConverterUtilities.UiInvoke();
    }

    public static void CreateMeasValueRangeTF(XElement p_oMeasurement, Measurement p_oNewMeasurement)
    {
      if (p_oMeasurement == null || p_oNewMeasurement == null)
        return;

      // The filtration setting is the Value item of MeasurementSettings/TFFiltration.
      XElement TMValue = p_oMeasurement.Element("MeasurementSettings")?.Element("TFFiltration")?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "Value");
      if (!(string.IsNullOrWhiteSpace(TMValue?.Value)))
      {
        double l_dTMValue = BaseTypes.ToDouble(TMValue.Value);
        // A value equal to -1 (within 1E-15) adds no Range TF value at all and returns early.
        if (CompareTools.IsEqual(l_dTMValue, -1, 1E-15))
        {
          ConverterUtilities.UiInvoke();
          return;
        }
        else
        {
          // The two conditions are complementary, so exactly one value is written. For example, -2
          // gives "Auto", and "2.5" gives "Manual 2.5 mm Al", using the raw text rather than the
          // parsed number.
          if (l_dTMValue < 0)
            CreateMeasValue(p_oNewMeasurement, "Auto", "Range TF", MeasValueType.String, string.Empty);

          if (l_dTMValue >= 0)
            CreateMeasValue(p_oNewMeasurement, $"Manual {TMValue.Value} mm Al", "Range TF", MeasValueType.String, string.Empty);
        }
      }
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Range TF"}'.");

      ConverterUtilities.UiInvoke();
    }

    /// <summary>
    /// Always writes the constant 1013.25 hPa, the standard atmospheric pressure, without reading
    /// the report. Unlike the other helpers it does not check its argument for null.
    /// </summary>
    public static void CreateMeasValueReferencePressure(Measurement p_oNewMeasurement)
    {
      CreateMeasValue(p_oNewMeasurement, "1013.25", "Reference pressure", MeasValueType.Double, "hPa");
      ConverterUtilities.UiInvoke();
    }

    public static void CreateMeasValueSoftwareID(XElement p_oMeasurement, Measurement p_oNewMeasurement)
    {
      if (p_oMeasurement == null || p_oNewMeasurement == null)
        return;

      // Like the dosemeter items, ProgramInfo is read from the report-level Nomex element.
      XElement oSoftwareID = p_oMeasurement.Parent?.Parent?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "ProgramInfo");
      // The interpolated constant makes the value name "Software ID 1".
      if (!(string.IsNullOrWhiteSpace(oSoftwareID?.Value)))
        CreateMeasValue(p_oNewMeasurement, oSoftwareID.Value, $"Software ID {1}", MeasValueType.String, string.Empty);
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Software ID {0}"}'.");

      ConverterUtilities.UiInvoke();
    }

    /// <summary>
    /// Entry point of the conversion: fills p_oTrackitModel from the report file listed in
    /// p_oRequestContent and logs progress along the way.
    /// </summary>
    protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
    {
      // The request and model are stored on the base-class properties. The rest of the method
      // reads them back through those properties.
      Request = p_oRequestContent;
      TrackitDataModel = p_oTrackitModel;
      TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.Nomex;

      msro_oLogger.Debug("Started creating intermediate output ...");
      ConverterUtilities.UiInvoke();

      // Read input file first!
      IEnumerable<XElement> oFileListFromRequest = ReadFileListFromRequest(Request);

      // Materialises the sequence once so it is not enumerated again. The result is null only when
      // ReadFileListFromRequest returned null.
      IList<XElement> oFilePathSource = oFileListFromRequest as IList<XElement> ?? oFileListFromRequest?.ToList();

      if (oFilePathSource == null)
      {
        msro_oLogger.Error(Resource.LOGERROR_FileNotExist);
        return;
      }

      // Only the first entry of the file list is used as the source report.
      msro_oLogger.Debug($"Reading source file: '{oFilePathSource[0].Value}'.");
      ConverterUtilities.UiInvoke();

      // Add measuring equipments to target
      AddMeasuringDevicesToTarget(p_oTrackitModel, new HashSet<string>() { ApplicationIdentifier });
      SoftwareInformationFromRequest = GetSoftwareInformationFromRequest(Request);
      AddMeasurementSoftwareToTarget(p_oTrackitModel, SoftwareInformationFromRequest.Item2, SoftwareInformationFromRequest.Item3, 1);

      ConverterUtilities.UiInvoke();

      // A failure anywhere in loading or in one measurement is logged with the file path and ends
      // the loop. Measurements already added stay in the model, and the converter information
      // below is still set.
      try
      {
        // If any element on this path is missing, the result is null.
        XElement l_oNomexDetailedReport = XDocument.Load(oFilePathSource[0].Value)
                                                   .Element("MIMENIX")?.Element("Content")?.Element("Nomex");
        XElement l_oMeasurementSeries = l_oNomexDetailedReport?.Element("MeasurementSeries");

        // A null series makes this foreach throw, and the catch below logs the error.
        foreach (XElement l_oMeasurement in l_oMeasurementSeries?.Elements("Measurement"))
        {
          ConverterUtilities.UiInvoke();

          XElement MeasurementDate = l_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "MeasurementDate");
          XElement l_oTime = l_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "MeasurementTime");
          // Measurements lacking a date or time item are skipped silently.
          if (MeasurementDate == null || l_oTime == null)
            continue;

          // Date and time are joined with one space. Convert.ToDateTime parses the result with the
          // current culture, and a parse failure throws into the catch.
          var l_strFullDateTime = $"{MeasurementDate.Value} {l_oTime.Value}";
          // The MD5 text serves as a temporary guid and as the identifier in the log messages.
          // UpdateMeasurementGuid overwrites the guid later.
          string l_strFullDateTimeMd5 = CalculateMd5StringHash(l_strFullDateTime);
          msro_oLogger.Debug($"Creating measurement '{l_strFullDateTimeMd5}' ...");

          var l_oNewMeasurement = new Measurement(Convert.ToDateTime(l_strFullDateTime)) { Guid = l_strFullDateTimeMd5 };

          XElement l_oComment = l_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "Comment");
          if (!(string.IsNullOrWhiteSpace(l_oComment?.Value)))
            l_oNewMeasurement.Comments.Add(new Comment(l_oComment.Value));

          // Relies on the Add…ToTarget calls above having put at least one entry in each list.
          l_oNewMeasurement.MeasuringEquipment = TrackitDataModel.MeasuringEquipment[0];
          l_oNewMeasurement.MeasuringSoftware = TrackitDataModel.MeasuringSoftware[0];
          TrackitDataModel.Measurements.Add(l_oNewMeasurement);

          // Called after the measurement is linked to the equipment and software and added to the
          // model.
          AddMeasuringDeviceRefIdToMeasurement(l_oNewMeasurement);
          AddMeasuringSoftwareRefIdToMeasurement(l_oNewMeasurement);

          //Necessary Parameters
          CreateParameters(l_oMeasurement, l_oNewMeasurement);

          //Necessary DataPoints
          CreateDataTypesAndDataPoints(l_oMeasurement, l_oNewMeasurement);

          //CreateMeasured Values
          CreateMeasurementData(l_oMeasurement, l_oNewMeasurement);

          // Calculate and update measurement guid
          UpdateMeasurementGuid(l_oNewMeasurement);

          msro_oLogger.Debug($"Creating measurement '{l_strFullDateTimeMd5}' successfully completed.");
          ConverterUtilities.UiInvoke();
        }
      }
      catch (Exception p_oException)
      {
        msro_oLogger.Error(string.Format(Resource.LOGERROR_ConvertingFile, oFilePathSource[0].Value), p_oException);
        ConverterUtilities.UiInvoke();
      }

      // File version info of the executing assembly, used below for the assembly file version.
      var oAssembly = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

      // The application version is a fixed value, not one read from the report.
      TrackitDataModel.ApplicationVersion = new Version(1, 2, 0, 0);
      TrackitDataModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
      TrackitDataModel.ConverterAssemblyFileVersion = oAssembly.FileVersion;

      msro_oLogger.Debug("Finished creating intermediate  output.");
      ConverterUtilities.UiInvoke();
    }

    
    /// <summary>
    /// Only sets IsDisposed, whatever the value of p_bDisposing.
    /// </summary>
    protected override void Dispose(bool p_bDisposing)
    {
      if (!IsDisposed)
      {
      }

      IsDisposed = true;
    }

    private static void CreateMeasurementData(XElement p_oMeasurement, Measurement p_oNewMeasurement)
    {
      msro_oLogger.Debug($"Creating measurement values ...");
      ConverterUtilities.UiInvoke();

      // QuantityType in Calibration picks the calibration factor label and unit. A missing or
      // blank item counts as 0, and non-numeric text makes Convert.ToInt32 throw.
      XElement QuantityType = p_oMeasurement.Element("Calibration")?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "QuantityType");

      int l_iQuantityType = 0;
      if (!(string.IsNullOrWhiteSpace(QuantityType?.Value)))
        l_iQuantityType = Convert.ToInt32(QuantityType.Value);

      CreateMeasValue(p_oMeasurement, p_oNewMeasurement, "ADCRange", "ADC range", MeasValueType.String, string.Empty);
      // If Calibration is missing, Element returns null and CreateMeasValue returns without adding
      // a value.
      CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "NextCalibrationDate", "Calibration due date", MeasValueType.String, string.Empty);

      // The five codes map as follows: 0 is air kerma Gy/C, 8 is ambient dose equivalent Sv/C, 2
      // is dose length product, 1 is exposure, and 4 is exposure length product. Any other code
      // writes no calibration factor.
      if (l_iQuantityType == 0)
        CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "CalibrationFactor", "Calibration factor air kerma", MeasValueType.Double, "Gy/C");

      if (l_iQuantityType == 8)
        CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "CalibrationFactor", "Calibration factor ambient dose equivalent", MeasValueType.Double, "Sv/C");

      if (l_iQuantityType == 2)
        CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "CalibrationFactor", "Calibration factor dose length product", MeasValueType.Double, "Gy * cm/C");

      if (l_iQuantityType == 1)
        CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "CalibrationFactor", "Calibration factor exposure", MeasValueType.Double, "R/C");

      if (l_iQuantityType == 4)
        CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "CalibrationFactor", "Calibration factor exposure length product", MeasValueType.Double, "R * cm/C");

      // The measured values are added in this fixed order. Only the list order of Measurement
      // values depends on it.
      CreateMeasValue(p_oMeasurement, p_oNewMeasurement, "IsDemoData", "Demo mode", MeasValueType.Boolean, string.Empty); 
      CreateMeasValueDetector(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValueDeviceID(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "ChamberVoltage", "High voltage", MeasValueType.Double, "V");
      // Pressure and Temperature live one level deeper, in MeasurementSettings/AirDensity.
      CreateMeasValue(p_oMeasurement.Element("MeasurementSettings")?.Element("AirDensity"), p_oNewMeasurement, "AirPressure", "Pressure", MeasValueType.Double,"hPa");
      CreateMeasValueRangeKV(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValueRangeTF(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValueReferencePressure(p_oNewMeasurement);
      CreateMeasValue(p_oMeasurement.Element("Calibration"), p_oNewMeasurement, "ReferenceTemperature", "Reference temperature", MeasValueType.Double, "°C");
      CreateMeasValue(p_oMeasurement.Element("MeasurementSettings"), p_oNewMeasurement, "kVSamplingRate", "Sampling rate", MeasValueType.String, string.Empty);
      CreateMeasValueSensitivityMode(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValueSoftwareID(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValue(p_oMeasurement.Element("MeasurementSettings"), p_oNewMeasurement, "kVDelay", "Start delay kV", MeasValueType.Double, "ms");
      CreateMeasValueStopDelay(p_oMeasurement, p_oNewMeasurement);
      CreateMeasValue(p_oMeasurement.Element("MeasurementSettings")?.Element("AirDensity"), p_oNewMeasurement, "Temperature", "Temperature", MeasValueType.Double,"°C");

      msro_oLogger.Debug($"Creating measurement values successfully completed.");
      ConverterUtilities.UiInvoke();
    }

    /// <summary>
    /// Maps the MeasurementSettings SensitivityMode code to text. Codes 0, 1, 2 and 4 have entries,
    /// and any other integer adds nothing. Non-numeric text throws.
    /// </summary>
    private static void CreateMeasValueSensitivityMode(XContainer p_oMeasurement, Measurement p_oNewMeasurement)
    {
      XElement SensitivityMode = p_oMeasurement?.Element("MeasurementSettings")?.Elements("Item").FirstOrDefault(x => x?.Attribute("name")?.Value == "SensitivityMode");

      if (SensitivityMode != null)
      {
        switch (Convert.ToInt32(SensitivityMode.Value))
        {
          case 0:
            CreateMeasValue(p_oNewMeasurement, "Not available", "Sensitivity mode", MeasValueType.String, string.Empty);
            break;
          case 1:
            CreateMeasValue(p_oNewMeasurement, "Normal, >5 µGy/s", "Sensitivity mode", MeasValueType.String, string.Empty);
            break;
          case 2:
            CreateMeasValue(p_oNewMeasurement, "High, HF, <5 µGy/s", "Sensitivity mode", MeasValueType.String, string.Empty);
            break;
          case 4:
            CreateMeasValue(p_oNewMeasurement, "Heavily filtered, HF, TF >1 mm Cu", "Sensitivity mode", MeasValueType.String, string.Empty);
            break;
        }
      }
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Sensitivity mode"}'.");
      ConverterUtilities.UiInvoke();
    }

    /// <summary>
    /// Maps the MeasStopDelay code to text. Codes 1, 2, 4, 8, 16 and 32 give "Off", then 1 s
    /// through 5 s, and 0 gives "Not available". Other integers add nothing, and non-numeric text
    /// throws.
    /// </summary>
    private static void CreateMeasValueStopDelay(XContainer p_oMeasurement, Measurement p_oNewMeasurement)
    {
      XElement StopDelay = p_oMeasurement?.Element("MeasurementSettings")?.Elements("Item").FirstOrDefault(x => x?.Attribute("name")?.Value == "MeasStopDelay");

      if (StopDelay != null)
      {
        switch (Convert.ToInt32(StopDelay.Value))
        {
          case 0:
            CreateMeasValue(p_oNewMeasurement, "Not available", "Stop delay", MeasValueType.String, string.Empty);
            break;
          case 1:
            CreateMeasValue(p_oNewMeasurement, "Off", "Stop delay", MeasValueType.String, string.Empty);
            break;
          case 2:
            CreateMeasValue(p_oNewMeasurement, "1 s", "Stop delay", MeasValueType.String, string.Empty);
            break;
          case 4:
            CreateMeasValue(p_oNewMeasurement, "2 s", "Stop delay", MeasValueType.String, string.Empty);
            break;
          case 8:
            CreateMeasValue(p_oNewMeasurement, "3 s", "Stop delay", MeasValueType.String, string.Empty);
            break;
          case 16:
            CreateMeasValue(p_oNewMeasurement, "4 s", "Stop delay", MeasValueType.String, string.Empty);
            break;
          case 32:
            CreateMeasValue(p_oNewMeasurement, "5 s", "Stop delay", MeasValueType.String, string.Empty);
            break;
        }
      }
      else
        msro_oLogger.Debug($"Missing measurement value: '{"Stop delay"}'.");
      ConverterUtilities.UiInvoke();
    }

    /// <summary>
    /// Adds up to three parameters. An Accessory is added when Paddle is set and not "0".
    /// DetectorType decides the rest: 1 adds a Modality from DetectorName, a value above 1 adds the
    /// beam quality from Calibration/CalibrationName, and 0 or a missing type adds neither.
    /// </summary>
    private static void CreateParameters(XContainer p_oMeasurement, Measurement p_oNewMeasurement)
    {
      XElement Accessory = p_oMeasurement.Element("MeasurementSettings")?.Elements("Item").FirstOrDefault(x => x?.Attribute("name")?.Value == "Paddle");
      if (!(string.IsNullOrWhiteSpace(Accessory?.Value)) && Accessory.Value != "0")
      {
        CreateParameter(p_oNewMeasurement, "Accessory", ParameterValueType.String, null, "Compression paddle");
      }

      XElement oModality = p_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "DetectorType");

      int l_iModality = 0;
      if (!string.IsNullOrWhiteSpace(oModality?.Value))
        l_iModality = Convert.ToInt32(oModality.Value);

      if (l_iModality == 1)
      {
        XElement MeasModality = p_oMeasurement.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "DetectorName");
        if (!string.IsNullOrWhiteSpace(MeasModality?.Value))
        {
          string l_strModality;

          // The uppercase report spellings map to the enum-style names, e.g. "MAM" becomes "Mam".
          // The default case keeps a value only when it equals the description of one of the five
          // listed Modality members. Otherwise the text is empty and no parameter is created.
          switch (MeasModality.Value)
          {
            case "DENT-PAN":
              l_strModality = "DentPan";
              break;
            case "CT":
              l_strModality = "CT";
              break;
            case "MAM":
              l_strModality = "Mam";
              break;
            case "RAD/FLU/DENT":
              l_strModality = "RadFluDent";
              break;
            default:
              if (MeasModality.Value == Modality.RadFluDent.GetDescription() ||
                  MeasModality.Value == Modality.DentPan.GetDescription() ||
                  MeasModality.Value == Modality.NM.GetDescription() || MeasModality.Value == Modality.Mam.GetDescription() ||
                  MeasModality.Value == Modality.CT.GetDescription()
                )
                l_strModality = MeasModality.Value;
              else
                l_strModality = string.Empty;

              break;
          }

          if (!(string.IsNullOrWhiteSpace(l_strModality)))
            CreateParameter(p_oNewMeasurement, "Modality", ParameterValueType.Modality, null, l_strModality);
        }
      }

      if (l_iModality > 1)
      {
        XElement Quality = p_oMeasurement.Element("Calibration")?.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "CalibrationName");
        if (!(string.IsNullOrWhiteSpace(Quality?.Value)))
          CreateParameter(p_oNewMeasurement, "X-ray beam quality", ParameterValueType.String, null, Quality.Value);
      }
    }

    /// <summary>
    /// Returns the first MeasValue child whose Quantity item equals p_strSearchItem exactly. It
    /// returns null on a null container, a blank search or no match.
    /// </summary>
    private static XElement SearchInMeasurementData(XContainer p_oMeasValueItems, string p_strSearchItem)
    {
      if (p_oMeasValueItems == null || string.IsNullOrWhiteSpace(p_strSearchItem))
        return null;

      foreach (XElement l_oMeasValue in p_oMeasValueItems.Elements("MeasValue"))
      {
        XElement oQuantity = l_oMeasValue.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "Quantity" && x.Value == p_strSearchItem);
        if (oQuantity != null)
          return l_oMeasValue;
      }

      return null;
    }

    /// <summary>
    /// Builds a deterministic guid from the content. It starts at 269 and, for each piece,
    /// multiplies by 47 and adds that piece's hash: first the date, then the "Detector" data
    /// sequence if present, then each data point in list order. It must run after the data points
    /// are created, and reordering them changes the result.
    /// </summary>
    private static void UpdateMeasurementGuid(Measurement p_oNewMeasurement)
    {
      int hashedString = 269;
      hashedString = (hashedString * 47) + p_oNewMeasurement.Date.GetHashCode();

      DataSequence l_oDsDetectorCharge = p_oNewMeasurement.DataSequences.FirstOrDefault(x => x.Name == "Detector");
      if (l_oDsDetectorCharge != null)
        hashedString = (hashedString * 47) + l_oDsDetectorCharge.Value.GetHashCode();

      foreach (DataPoint l_oDataPoint in p_oNewMeasurement.DataPoints)
        hashedString = (hashedString * 47) + l_oDataPoint.Value.GetHashCode();

      p_oNewMeasurement.Guid = hashedString.ToString();
    }

    /// <summary>
    /// Looks up the MeasValue whose Quantity equals p_strMeasValue and skips it when ValueString is
    /// blank, "+++" or "---". Otherwise it creates the data type first, even if the Value item then
    /// turns out to be empty. A String type only creates the data type and adds no value.
    /// </summary>
    private void CreateDataTypeAndDataPoint(XContainer p_oMeasurement, string p_strMeasValue, Measurement p_oNewMeasurement,
                                            string p_strRefKey, AnalyzeValueType p_oValueType, string p_strUnit, int? p_iPrecision = null)
    {
      XElement MeasData = SearchInMeasurementData(p_oMeasurement?.Element("MeasurementData"), p_strMeasValue);
      XElement ValueString = MeasData?.Elements("Item").FirstOrDefault(x => x?.Attribute("name")?.Value == "ValueString");

      if (!string.IsNullOrWhiteSpace(ValueString?.Value))
      {
        if (ValueString.Value == "+++" || ValueString.Value == "---")
        {
          msro_oLogger.Debug($"Missing or invalid data point.");
          return;
        }

        if (ValueString.Value != "+++")
        {
          DataType l_oDataType = CreateDataType(p_strRefKey, ConverterUtilities.CreateDataTypeRef(p_strRefKey), string.Empty, p_oValueType, p_strUnit, p_iPrecision);
          XElement MeasValue = MeasData.Elements("Item").FirstOrDefault(x => x.Attribute("name")?.Value == "Value");

          if (String.IsNullOrWhiteSpace(MeasValue?.Value))
            return;

          switch (p_oValueType)
          {
            case AnalyzeValueType.String:
              break;
            case AnalyzeValueType.Long:
              // The text is parsed as a double and then rounded by Convert.ToInt32 to the nearest
              // integer, with ties going to even. For example, "12.5" gives 12 and "13.5" gives
              // 14.
              CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, (Convert.ToInt32(BaseTypes.ToDouble(MeasValue.Value))));
              break;
            case AnalyzeValueType.Double:
              CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, BaseTypes.ToDouble(MeasValue.Value));
              break;
            default:
              throw new ArgumentOutOfRangeException(nameof(p_oValueType), p_oValueType, null);
          }
        }
      }
    }

    private void CreateDataTypesAndDataPoints(XContainer p_oMeasurement, Measurement p_oNewMeasurement)
    {
      msro_oLogger.Debug("Creating data types and data points...");
      ConverterUtilities.UiInvoke();

      // The same QuantityType code as in CreateMeasurementData decides which dose quantities are
      // read, with a missing code again counting as 0.
      XElement QuantityType = p_oMeasurement.Element("Calibration")?.Elements("Item").FirstOrDefault(x => x?.Attribute("name")?.Value == "QuantityType");

      int l_iQuantityType = 0;
      if (!string.IsNullOrWhiteSpace(QuantityType?.Value))
        l_iQuantityType = Convert.ToInt32(QuantityType.Value);

      // DoseGy and DoseRateGy are reused under labels that depend on the type: 8 is ambient dose
      // equivalent, 0 is X-ray dose, and 2 is dose length product. Codes 1 and 4 produce no dose
      // data points.
      if (l_iQuantityType == 8)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DoseGy", p_oNewMeasurement, "Ambient dose equivalent", AnalyzeValueType.Double, "Sv");

      if (l_iQuantityType == 8)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DoseRateGy", p_oNewMeasurement, "Ambient dose equivalent rate", AnalyzeValueType.Double, "Sv/s");

      // Charge and current pass a precision of 11. All other calls leave the precision null.
      CreateDataTypeAndDataPoint(p_oMeasurement, "Charge", p_oNewMeasurement, "Charge", AnalyzeValueType.Double, "C", 11);
      CreateDataTypeAndDataPoint(p_oMeasurement, "Current", p_oNewMeasurement, "Current", AnalyzeValueType.Double, "A", 11);

      if (l_iQuantityType == 0)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DosePulseGy", p_oNewMeasurement, "Dose per pulse", AnalyzeValueType.Double, "Gy");

      // ExpTime is labelled "Exposure time" for every type except 8, which labels it "Measurement
      // time" further down.
      if (l_iQuantityType != 8)
        CreateDataTypeAndDataPoint(p_oMeasurement, "ExpTime", p_oNewMeasurement, "Exposure time", AnalyzeValueType.Double, "s");

      CreateDataTypeAndDataPoint(p_oMeasurement, "HVL", p_oNewMeasurement, "Half value layer", AnalyzeValueType.Double, "mm Al");
      CreateDataTypeAndDataPoint(p_oMeasurement, "VoltageMax", p_oNewMeasurement, "Max. kVp", AnalyzeValueType.Double, "kV/keV");
      CreateDataTypeAndDataPoint(p_oMeasurement, "VoltageMean", p_oNewMeasurement, "Mean kVp", AnalyzeValueType.Double, "kV/keV");

      if (l_iQuantityType == 8)
        CreateDataTypeAndDataPoint(p_oMeasurement, "ExpTime", p_oNewMeasurement, "Measurement time", AnalyzeValueType.Double, "s");

      CreateDataTypeAndDataPoint(p_oMeasurement, "VoltagePPV", p_oNewMeasurement, "Practical peak voltage", AnalyzeValueType.Double, "kV/keV");
      CreateDataTypeAndDataPoint(p_oMeasurement, "Pulses", p_oNewMeasurement, "Pulses", AnalyzeValueType.Long, string.Empty);
      CreateDataTypeAndDataPoint(p_oMeasurement, "TF", p_oNewMeasurement, "Total filtration", AnalyzeValueType.Double, "mm Al");

      if (l_iQuantityType == 0)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DoseGy", p_oNewMeasurement, "X-ray dose", AnalyzeValueType.Double, "Gy");

      if (l_iQuantityType == 2)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DoseGy", p_oNewMeasurement, "X-ray dose length product", AnalyzeValueType.Double, "Gy*cm");

      if (l_iQuantityType == 2)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DoseRateGy", p_oNewMeasurement, "X-ray dose length product rate", AnalyzeValueType.Double, "Gy*cm/s");

      if (l_iQuantityType == 0)
        CreateDataTypeAndDataPoint(p_oMeasurement, "DoseRateGy", p_oNewMeasurement, "X-ray dose rate", AnalyzeValueType.Double, "Gy/s");

      CreateDataTypeAndDataPoint(p_oMeasurement, "Frequency", p_oNewMeasurement, "X-ray pulse frequency", AnalyzeValueType.Double, "Hz");
      CreateDataTypeAndDataPoint(p_oMeasurement, "mAs", p_oNewMeasurement, "X-ray tube charge measured", AnalyzeValueType.Double, "mA s");
      CreateDataTypeAndDataPoint(p_oMeasurement, "mAsPulse", p_oNewMeasurement, "X-ray tube charge per pulse measured", AnalyzeValueType.Double, "mA s");
      CreateDataTypeAndDataPoint(p_oMeasurement, "mA", p_oNewMeasurement, "X-ray tube current measured", AnalyzeValueType.Double, "A");
      CreateDataTypeAndDataPoint(p_oMeasurement, "ChargePulse", p_oNewMeasurement, "Charge per pulse", AnalyzeValueType.Double, "C");

      msro_oLogger.Debug("Creating data types and data points completed.");
    }

    #endregion Methods
  }
}
