/*
 * Reads one XML export file named by the request and fills the shared target data model with a
 * treatment unit, a measuring device, measurement software and one measurement.
 * ConvertFromXElement drives the run. It stores the request and model in inherited properties,
 * loads the first listed source file, registers the accelerator, electrometer and software, and
 * then calls CreateMeasurementNode. That method adds the measurement and fills it in order:
 * administrative data and parameters, then data types with analyze values, then measurement
 * values. Every value is found by a fixed element path, and a missing or blank element is logged
 * at debug level and skipped.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MIMENIX.Framework;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Measurement=MIMENIX.Tools.ExportToDatabase.TrackitDataModel.Measurement;

namespace MIMENIX.Tools.ExportToDatabase.Converter.BeamDoseToTrackIt
{
	/// <summary>
	/// Converts one BeamDose export into a TrackIt measurement. Every value is read below
	/// MIMENIX/Content.
	/// </summary>
	public class BeamDoseToTrackItConverter : ConverterBase
	{
		/// <summary>
		/// Fixed identifier string that this converter reports through the base class.
		/// </summary>
		public override string ApplicationIdentifier => "BEAMDOSE";

		[Localizable(false)]
		protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
		{
			// Both are kept on the instance because the private instance methods below read them
			// instead of taking them as arguments, for example CreateMeasurementNode reading
			// TrackitDataModel.TreatmentUnits and Measurements.
			Request = p_oRequestContent;
			TrackitDataModel = p_oTrackitModel;
			TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.BeamDose;
			msro_oLogger.Debug("Started creating intermediate output ...");

			IEnumerable<XElement> oSourceFileList = ReadFileListFromRequest(Request);
			// Reuses the sequence if it already is a list, otherwise materializes it once so the
			// repeated [0] lookups below do not re-enumerate it; a null result passes through the
			// ?. and ends the conversion with an error log.
			IList<XElement> oSourceFiles = oSourceFileList as IList<XElement> ?? oSourceFileList?.ToList();
			if (oSourceFiles == null)
			{
				msro_oLogger.Error(Resource.LOGERROR_FileNotExist);
				return;
			}

			ConverterUtilities.UiInvoke();

			// Only the first entry is used, and its element text is taken as the file path; the
			// code expects the list to hold at least one entry.
			msro_oLogger.Debug($"Reading source file: '{oSourceFiles[0].Value}'.");
			XDocument oBeamDoseData = XDocument.Load(oSourceFiles[0].Value);
			msro_oLogger.Debug($"Reading source file '{oSourceFiles[0].Value}' successfully completed.");

			// This element's text is the only source of the treatment unit; CreateMeasurementNode
			// later copies the model's first treatment unit into the measurement.
			XElement oSlitUnit = oBeamDoseData.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("Accelerator");

			if (!string.IsNullOrWhiteSpace(oSlitUnit?.Value))
			{
				// A one-element set is built because the base helper takes a set of names; when
				// the element is blank no unit is added and only a debug line is written.
				HashSet<string> oRadiationUnits = new HashSet<string> { oSlitUnit.Value };
				AddTreatmentUnitsToTarget(TrackitDataModel, oRadiationUnits);
			}
			else
			{
				msro_oLogger.Debug(Resource.LOGERROR_MissingRadiationUnit);
			}

			// Only the electrometer name is registered as a measuring device here; the serial
			// number is used later in the measurement hash and the device measurement values.
			Tuple<string, string> oElectrometer = ExtractElectrometerNameAndSn(oBeamDoseData.Document?.Root);
			if (!string.IsNullOrWhiteSpace(oElectrometer?.Item1))
			{
				HashSet<string> oMeasuringDevice = new HashSet<string> { oElectrometer.Item1 };
				AddMeasuringDevicesToTarget(TrackitDataModel, oMeasuringDevice);
			}

			// Must run before CreateMeasurementNode, because Item2 and Item3 of this tuple are
			// read again when the measurement's software and the Software ID value are created.
			SoftwareInformationFromRequest = GetSoftwareInformationFromRequest(Request);
			AddMeasurementSoftwareToTarget(TrackitDataModel, SoftwareInformationFromRequest.Item2,
				SoftwareInformationFromRequest.Item3, 1);

			ConverterUtilities.UiInvoke();

			// Any exception thrown while building the measurement, including a date that
			// Convert.ToDateTime cannot parse, is logged with the source path and swallowed, so
			// the version fields below are still written even if the measurement was left partly
			// filled.
			try
			{
				CreateMeasurementNode(oBeamDoseData.Document?.Root);
			}
			catch (Exception oEx)
			{
				msro_oLogger.Error(string.Format(Resource.LOGERROR_ConvertingFile, oSourceFiles[0].Value), oEx);
			}

			ConverterUtilities.UiInvoke();

			// The file version is read from the executing assembly's file, while
			// ApplicationVersion below is a fixed value and does not come from this file.
			FileVersionInfo oConverterVersionInfo =
				FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			p_oTrackitModel.ApplicationVersion = new Version(1, 1, 0, 0);
			p_oTrackitModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
			p_oTrackitModel.ConverterAssemblyFileVersion = oConverterVersionInfo.FileVersion;
			msro_oLogger.Debug("Finished creating intermediate  output.");
			ConverterUtilities.UiInvoke();
		}

		protected override void Dispose(bool p_bDisposing)
		{
			// The IsDisposed check turns repeated Dispose calls into no-ops.
			if (IsDisposed)
			{
				// This object is already disposed
				return;
			}

			if (p_bDisposing)
			{
				// Dispose managed resources held by this class here.
			}

			// Dispose unmanaged resources held by this class here.

			// Note that this is not thread-safe!
			// But this probably does not matter for this purpose.
			IsDisposed = true;
		}

		[Localizable(false)]
		private static void CreateAdminDataNode(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			// A null root ends the method before anything is logged or added.
			if (p_oBeamDoseDocument == null)
			{
				return;
			}

			msro_oLogger.Debug("Creating administrative data ...");
			ConverterUtilities.UiInvoke();
			// The same DateTime element that set the measurement's constructor date is read again
			// here and written through ConverterUtilities.GetDateTimeAsISO8601.
			XElement oDate = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("DateTime");
			XElement oComment = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("Comment");

			if (oDate != null)
			{
				p_oNewMeasurement.Date = ConverterUtilities.GetDateTimeAsISO8601(oDate.Value);
			}
			// The comment is added whenever the element exists, even if its text is empty, because
			// only null is checked here.
			if (oComment != null)
			{
				p_oNewMeasurement.Comments.Add(new Comment(oComment.Value));
			}

			// Parameters are created as part of the administrative data, so they are added before
			// any analyze or measurement value.
			CreateParameters(p_oBeamDoseDocument, p_oNewMeasurement);
			msro_oLogger.Debug("Creating administrative data successfully completed.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Returns the trimmed electrometer name and serial number, with string.Empty for a missing
		/// or blank element and never null, so callers can use Item1 and Item2 without null checks.
		/// </summary>
		private static Tuple<string, string> ExtractElectrometerNameAndSn(XObject p_oBeamDoseDocument)
		{
			XElement oElectrometerName = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("Electrometer");
			XElement oElectrometerSerialNumber = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("ElectrometerSerial");
			string strElectrometerName = string.Empty;
			string strElectrometerSn = string.Empty;
			// The null-conditional operator skips the whole Value.Trim() chain when the element is
			// missing, so a missing element gives null and is treated like a blank one.
			if (!string.IsNullOrWhiteSpace(oElectrometerName?.Value.Trim()))
			{
				strElectrometerName = oElectrometerName.Value.Trim();
			}
			if (!string.IsNullOrWhiteSpace(oElectrometerSerialNumber?.Value.Trim()))
			{
				strElectrometerSn = oElectrometerSerialNumber.Value.Trim();
			}
			return new Tuple<string, string>(strElectrometerName, strElectrometerSn);
		}

		[Localizable(false)]
		private void CreateMeasurementNode(XObject p_oBeamDoseDocument)
		{
			Tuple<string, string> oElectrometer = ExtractElectrometerNameAndSn(p_oBeamDoseDocument);
			// The date is required; without it no measurement is added at all, and the error is
			// logged.
			string strDateTime = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("DateTime")?.Value;
			if (string.IsNullOrWhiteSpace(strDateTime))
			{
				msro_oLogger.Error(string.Format(Resource.LOGERROR_MissingMeasurementDate));
				return;
			}
			
			// The Guid is derived from the date text, electrometer name and serial number, so
			// converting the same export twice gives the same Guid. For example, date text t0,
			// name E and an empty serial give the input string "t0-E__".
			string strMeasurementGuid = CalculateMd5StringHash(string.Format("{0}-{1}_{2}_", strDateTime, oElectrometer.Item1, oElectrometer.Item2));

			msro_oLogger.Debug($"Creating measurement '{strMeasurementGuid}' ...");
			// Convert.ToDateTime parses using the current culture and throws on text it cannot
			// read; the catch in ConvertFromXElement handles that case.
			Measurement oNewMeasurement = new Measurement(Convert.ToDateTime(strDateTime))
			{
				Guid = strMeasurementGuid
			};

			// Takes the first entry of the model's treatment units; with no units registered the
			// measurement has no treatment unit.
			if (TrackitDataModel.TreatmentUnits.Count > 0)
			{
				oNewMeasurement.TreatmentUnit = new TreatmentUnit(TrackitDataModel.TreatmentUnits[0].Name);
			}

			// The measuring equipment and software are set only when their names are non-blank,
			// mirroring the checks used when they were registered on the model.
			if (!string.IsNullOrWhiteSpace(oElectrometer.Item1))
			{
				oNewMeasurement.MeasuringEquipment = new MeasuringEquipment(oElectrometer.Item1);
			}

			if (!string.IsNullOrWhiteSpace(SoftwareInformationFromRequest.Item2))
			{
				oNewMeasurement.MeasuringSoftware = new MeasuringSoftware(SoftwareInformationFromRequest.Item2);
			}

			// The measurement is added to the model before its reference IDs and contents are set.
			// The calls that follow fill this same object in place.
			TrackitDataModel.Measurements.Add(oNewMeasurement);

			AddTreatmentUnitRefIdToMeasurement(oNewMeasurement);
			AddMeasuringSoftwareRefIdToMeasurement(oNewMeasurement);
			AddMeasuringDeviceRefIdToMeasurement(oNewMeasurement);

			// The root element is passed, but every helper navigates again from its Document
			// property, so the fixed paths resolve the same way.
			CreateAdminDataNode(p_oBeamDoseDocument.Document.Root, oNewMeasurement);
			CreateDataTypesAndAnalyzeValues(p_oBeamDoseDocument.Document.Root, oNewMeasurement);
			CreateMeasValues(p_oBeamDoseDocument.Document.Root, oNewMeasurement);
			msro_oLogger.Debug($"Creating measurement '{strMeasurementGuid}' successfully completed.");
		}

		/// <summary>
		/// Returns the trimmed unit text of channel one, falling back to channel two, or null when
		/// both are blank. Both switches on this value use exact, case-sensitive matches, so an
		/// unlisted unit adds nothing there.
		/// </summary>
		private static string GetMeasurementMode(XObject p_oBeamDoseDocument)
		{
			XElement oMode1 = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("MeasurementValues")?.Element("UnitChannelOne");
			XElement oMode2 = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("MeasurementValues")?.Element("UnitChannelTwo");

			if (!string.IsNullOrWhiteSpace(oMode1?.Value))
			{
				return oMode1.Value.Trim();
			}
			if (!string.IsNullOrWhiteSpace(oMode2?.Value))
			{
				return oMode2.Value.Trim();
			}

			return null;
		}

		// Returns  Tuple(hasCorrectionFactor1, hasCorrectionFactor2)
		private static Tuple<bool, bool> IsCorrected(XObject p_oBeamDoseDocument)
		{
			bool bIsCorrected1 = false;
			bool bIsCorrected2 = false;

			XElement oCorrectionChannel1 = 
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("Corrections")?.Element("KUserChannelOne");
			XElement oCorrectionChannel1Density = 
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("Corrections")?.Element("KAirDensityOne");
			XElement oCorrectionChannel2 = 
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("Corrections")?.Element("KUserChannelTwo");
			XElement oCorrectionChannel2Density = 
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("Corrections")?.Element("KAirDensityTwo");
			
			// The parsed value is a float, so the 1e-09 threshold is effectively compared against
			// float rounding of the difference from 1.
			if (!string.IsNullOrWhiteSpace(oCorrectionChannel1?.Value) && Math.Abs(BaseTypes.ToFloat(oCorrectionChannel1.Value.Trim()) - 1f) >= 1e-09)
			{
				bIsCorrected1 = true;
			}
			if (!string.IsNullOrWhiteSpace(oCorrectionChannel1Density?.Value) && Math.Abs(BaseTypes.ToFloat(oCorrectionChannel1Density.Value.Trim()) - 1f) >= 1e-09)
			{
				bIsCorrected1 = true;
			}
			if (!string.IsNullOrWhiteSpace(oCorrectionChannel2?.Value) && Math.Abs(BaseTypes.ToFloat(oCorrectionChannel2.Value.Trim()) - 1f) >= 1e-09)
			{
				bIsCorrected2 = true;
			}
			
			if (!string.IsNullOrWhiteSpace(oCorrectionChannel2Density?.Value) && Math.Abs(BaseTypes.ToFloat(oCorrectionChannel2Density.Value.Trim()) - 1f) >= 1e-09)
			{
				bIsCorrected2 = true;
			}

			return new Tuple<bool, bool>(bIsCorrected1, bIsCorrected2);
		}

		[Localizable(false)]
		private DataType CreateDataTypeGeneric(XObject p_oBeamDoseDocument, string p_strBeamDoseNode, string p_strDataTypeName, AnalyzeValueType p_eDataType, string p_strUnit, int? p_iPrecision = null)
		{
			// Returns null for a null document or for a blank value node, and the caller then
			// skips the matching analyze value.
			if (p_oBeamDoseDocument == null)
			{
				return null;
			}

			XElement oAnalyzeValue = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("MeasurementValues")?.Element(p_strBeamDoseNode);
			// This checks only that the node has text. A node holding --- still gets a data type
			// here, and CreateAnalyzeValueGeneric then skips that value.
			if (!string.IsNullOrWhiteSpace(oAnalyzeValue?.Value))
			{
				// The reference identifier is built from the display name, so the same name always
				// yields the same reference.
				string strIdentifier = ConverterUtilities.CreateDataTypeRef(p_strDataTypeName);
				return CreateDataType(p_strDataTypeName, strIdentifier, null, p_eDataType, p_strUnit, p_iPrecision);
			}
			msro_oLogger.Debug($"Missing analyze value: '{p_strDataTypeName}'.");
			return null;
		}

		[Localizable(false)]
		private void CreateDataTypesAndAnalyzeValues(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			msro_oLogger.Debug("Creating data types and analysis values ...");
			ConverterUtilities.UiInvoke();

			// The mode selects which kind of quantity the channel values hold. Correction state
			// only changes the labels in the dose and dose rate cases.
			string strMode = GetMeasurementMode(p_oBeamDoseDocument);
			Tuple<bool, bool> bIsCorrection = IsCorrected(p_oBeamDoseDocument);

			// A null or unlisted mode matches no case label and there is no default, so no data
			// types or analyze values are created.
			switch (strMode)
			{
				case "C":
					// Each case creates three data types: channel one, channel two, and the ratio,
					// which is in percent. Each is paired with an analyze value only when its node
					// had text.
					DataType oChargeDataType1 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelOne", "Charge", AnalyzeValueType.Double, "C", 11);
					DataType oChargeDataType2 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelTwo", "Charge channel 2", AnalyzeValueType.Double, "C", 11);
					DataType oChargeRatioDataType = CreateDataTypeGeneric(p_oBeamDoseDocument, "Ratio", "Charge ratio", AnalyzeValueType.Double, "%");

					if (oChargeDataType1 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oChargeDataType1, "ValueChannelOne");
					}
					if (oChargeDataType2 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oChargeDataType2, "ValueChannelTwo");
					}
					if (oChargeRatioDataType != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oChargeRatioDataType, "Ratio");
					}
					break;
				case "Gy":
					// The labels depend on each channel's own correction state. For example,
					// channel one corrected and channel two not gives Dose and Dose uncorrected
					// channel 2.
					string strDoseLabel = (bIsCorrection.Item1) ? "Dose" : "Dose uncorrected";
					string strDose2Label = (bIsCorrection.Item2) ? "Dose channel 2" : "Dose uncorrected channel 2";
					DataType oDoseDataType1 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelOne", strDoseLabel, AnalyzeValueType.Double, "Gy");
					DataType oDoseDataType2 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelTwo", strDose2Label, AnalyzeValueType.Double, "Gy");
					DataType oDoseRatioDataType = CreateDataTypeGeneric(p_oBeamDoseDocument, "Ratio", "Dose ratio", AnalyzeValueType.Double, "%");

					if (oDoseDataType1 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oDoseDataType1, "ValueChannelOne");
					}
					if (oDoseDataType2 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oDoseDataType2, "ValueChannelTwo");
					}
					if (oDoseRatioDataType != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oDoseRatioDataType, "Ratio");
					}
					break;
				case "Gy/min":
					string strDoseRateLabel = (bIsCorrection.Item1) ? "Dose rate" : "Dose rate uncorrected";
					string strDoseRate2Label = (bIsCorrection.Item2) ? "Dose rate channel 2" : "Dose rate uncorrected channel 2";
					DataType oDoseRateDataType1 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelOne", strDoseRateLabel, AnalyzeValueType.Double, "Gy/min");
					DataType oDoseRateDataType2 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelTwo", strDoseRate2Label, AnalyzeValueType.Double, "Gy/min");
					DataType oDoseRateRatioDataType = CreateDataTypeGeneric(p_oBeamDoseDocument, "Ratio", "Dose rate ratio", AnalyzeValueType.Double, "%");

					if (oDoseRateDataType1 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oDoseRateDataType1, "ValueChannelOne");
					}
					if (oDoseRateDataType2 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oDoseRateDataType2, "ValueChannelTwo");
					}
					if (oDoseRateRatioDataType != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oDoseRateRatioDataType, "Ratio");
					}
					break;
				case "A":
					// The current and charge cases pass their own precision values; the dose, dose
					// rate and ratio types pass none.
					DataType oCurrentDataType1 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelOne", "Current", AnalyzeValueType.Double, "A", 13);
					DataType oCurrentDataType2 = CreateDataTypeGeneric(p_oBeamDoseDocument, "ValueChannelTwo", "Current channel 2", AnalyzeValueType.Double, "A", 13);
					DataType oCurrentRatioDataType = CreateDataTypeGeneric(p_oBeamDoseDocument, "Ratio", "Current ratio", AnalyzeValueType.Double, "%");

					if (oCurrentDataType1 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oCurrentDataType1, "ValueChannelOne");
					}
					if (oCurrentDataType2 != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oCurrentDataType2, "ValueChannelTwo");
					}
					if (oCurrentRatioDataType != null)
					{
						CreateAnalyzeValueGeneric(p_oBeamDoseDocument, p_oNewMeasurement, oCurrentRatioDataType, "Ratio");
					}
					break;
			}

			msro_oLogger.Debug("Creating data types and analysis values successfully completed.");
			ConverterUtilities.UiInvoke();
		}

		[Localizable(false)]
		private static void CreateParameterFFF(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			// The parameter is skipped when the text is none in any letter case, and this case is
			// not logged, unlike a missing element.
			XElement oParameter = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FFF");
			if (!string.IsNullOrWhiteSpace(oParameter?.Value))
			{
				if (oParameter.Value.ToLower() == "none")
				{
					return;
				}
				// The raw text is passed through FirstCharToUpper before being stored as a
				// Boolean-typed parameter.
				CreateParameter(p_oNewMeasurement, "FFF", ParameterValueType.Boolean, null, ConverterUtilities.FirstCharToUpper(oParameter.Value));
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{"FFF"}'.");
			}
		}

		[Localizable(false)]
		private static void CreateParameterFieldshape(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			XElement oParameterFieldSizeInplane =
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FieldSizeInplane");
			XElement oParameterFieldSizeCrossplane =
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FieldSizeCrossplane");
			XElement oParameterFieldType = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FieldType");
			if (!string.IsNullOrWhiteSpace(oParameterFieldType?.Value))
			{
				// The checks run in a set order: none stops silently, then the two named shapes,
				// and only then does the shape get worked out from the two sizes.
				if (oParameterFieldType.Value.ToLower() == "none")
				{
					return;
				}

				// The value is lower-cased and compared with the enum descriptions, and on a match
				// the lower-cased text itself is stored.
				if (oParameterFieldType.Value.ToLower() == EnumsFieldShape.Electron.GetDescription() ||
					oParameterFieldType.Value.ToLower() == EnumsFieldShape.Long.GetDescription())
				{
					CreateParameter(p_oNewMeasurement, "Field shape", ParameterValueType.Enum, null, oParameterFieldType.Value.ToLower());
				}
				else if (oParameterFieldSizeInplane != null && oParameterFieldSizeCrossplane != null)
				{
					float fFieldSizeWidth = BaseTypes.ToFloat(oParameterFieldSizeCrossplane.Value) * 10; // cm => mm 
					float fFieldSizeLength = BaseTypes.ToFloat(oParameterFieldSizeInplane.Value) * 10; // cm => mm 
					// Square when both sides are equal within 0.0001 mm. For example, 10 by 10 cm
					// gives 100 and 100 mm and is stored as Square, while 10 by 20 cm gives 100
					// and 200 and is stored as Rectangle.
					if (CompareTools.IsEqual(fFieldSizeWidth, fFieldSizeLength, 0.0001))
					{
						CreateParameter(p_oNewMeasurement, "Field shape", ParameterValueType.Enum, null, EnumsFieldShape.Square.GetDescription());
					}
					else
					{
						CreateParameter(p_oNewMeasurement, "Field shape", ParameterValueType.Enum, null, EnumsFieldShape.Rectangle.GetDescription());
					}
				}
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{"Field shape"}'.");
			}
		}

		[Localizable(false)]
		private static void CreateParameterFieldsize(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			XElement oParameterFieldSizeInplane =
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FieldSizeInplane");
			XElement oParameterFieldSizeCrossplane =
				p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FieldSizeCrossplane");
			// Both sizes must have text. Width comes from the crossplane value and length from the
			// inplane value, and each is multiplied by 10 before formatting.
			if (!string.IsNullOrWhiteSpace(oParameterFieldSizeInplane?.Value) && !string.IsNullOrWhiteSpace(oParameterFieldSizeCrossplane?.Value))
			{
				float fFieldSizeWidth = BaseTypes.ToFloat(oParameterFieldSizeCrossplane.Value) * 10; // cm => mm 
				float fFieldSizeLength = BaseTypes.ToFloat(oParameterFieldSizeInplane.Value) * 10; // cm => mm 
				string value = ConverterUtilities.FieldSizeWidthAndLengthToStringValue(fFieldSizeWidth, fFieldSizeLength);
				CreateParameter(p_oNewMeasurement, "Field size", ParameterValueType.Area, "cm x cm", value);
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{"Field size"}'.");
			}
			ConverterUtilities.UiInvoke();
		}

		[Localizable(false)]
		private static void CreateParameterFieldsizedefinition(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			XElement oParameter = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("FieldSizeDefinition");
			if (!string.IsNullOrWhiteSpace(oParameter?.Value))
			{
				// The value none in any letter case is skipped without a log, and other text is
				// stored exactly as read, without changing its case.
				if (oParameter.Value.ToLower() == "none")
				{
					return;
				}
				CreateParameter(p_oNewMeasurement, "Field size definition", ParameterValueType.Enum, null, oParameter.Value);
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{"Field size definition"}'.");
			}
		}

		// Tries to create a simple parameter flat. 
		// If the source xml node is missing, then the parameter attribute is ignored.
		[Localizable(false)]
		private static void CreateParameterGeneric(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement, string p_strBeamDoseFolder, string p_strBeamDoseNode, string p_strParameterName, ParameterValueType p_eValueType, string p_strUnit, int? p_iPrecision)
		{
			XElement oParameter = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element(p_strBeamDoseFolder)?.Element(p_strBeamDoseNode);
			if (!string.IsNullOrWhiteSpace(oParameter?.Value))
			{
				// Chooses the CreateParameter overload by whether a precision was given. The
				// untrimmed element text is passed in both branches.
				if (p_iPrecision != null)
				{
					CreateParameter(p_oNewMeasurement, p_strParameterName, p_eValueType, p_strUnit, oParameter.Value, (int)p_iPrecision);
				}
				else
				{
					CreateParameter(p_oNewMeasurement, p_strParameterName, p_eValueType, p_strUnit, oParameter.Value);
				}
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{p_strParameterName}'.");
			}
		}

		[Localizable(false)]
		private static void CreateParameterModality(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			XElement oParameter = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("Modality");
			// Unlike FFF and the field size definition, a value of none is logged here as a
			// missing parameter.
			if (!string.IsNullOrWhiteSpace(oParameter?.Value) && oParameter.Value.ToLower() != "none")
			{
				CreateParameter(p_oNewMeasurement, "Modality", ParameterValueType.Modality, null, oParameter.Value);
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{"Modality"}'.");
			}
		}

		[Localizable(false)]
		private static void CreateParameters(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			// Each call below is independent, so a missing node skips only its own parameter.
			// Values with special rules have their own helpers, and plain values go through
			// CreateParameterGeneric.
			msro_oLogger.Debug("Creating parameters ...");
			ConverterUtilities.UiInvoke();
			
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "Applicator", "Applicator", ParameterValueType.Enum, null, null);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "CollimatorAngle", "Collimator angle", ParameterValueType.Double, "°", 0);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "Depth", "Depth", ParameterValueType.Double, "mm", null);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "Energy", "Energy", ParameterValueType.Double, "MV/MeV", 1);
			CreateParameterFFF(p_oBeamDoseDocument, p_oNewMeasurement);
			CreateParameterFieldsize(p_oBeamDoseDocument, p_oNewMeasurement);
			CreateParameterFieldshape(p_oBeamDoseDocument, p_oNewMeasurement);
			CreateParameterFieldsizedefinition(p_oBeamDoseDocument, p_oNewMeasurement);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "FieldSizeDefinitionDepth", "Field size definition depth", ParameterValueType.Double, "mm", 0);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "GantryAngle", "Gantry angle", ParameterValueType.Double, "°", 0);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "MeasurementOffaxis", "Measurement offaxis", ParameterValueType.Double, "mm", null);
			CreateParameterModality(p_oBeamDoseDocument, p_oNewMeasurement);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "MonitorPreset", "Monitor preset", ParameterValueType.Long, "MU", null);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "MonitorRate", "Monitor rate", ParameterValueType.Long, "MU/min", null);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "SDD", "SDD", ParameterValueType.Double,  "mm", 0);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "SSD", "SSD", ParameterValueType.Double, "mm", 0);
			CreateParameterGeneric(p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "WedgeAngle", "Wedge angle", ParameterValueType.Double, "°", 0);
			CreateParameterWedgeType(p_oBeamDoseDocument, p_oNewMeasurement);
			msro_oLogger.Debug("Creating parameters successfully completed.");
			ConverterUtilities.UiInvoke();
		}

		[Localizable(false)]
		private static void CreateParameterWedgeType(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			XElement oParameter = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("AdditionalExportParameters")?.Element("WedgeType");
			if (!string.IsNullOrWhiteSpace(oParameter?.Value))
			{
				// Only these two exact, case-sensitive tokens are mapped to wedge type
				// descriptions. Any other non-blank value is dropped without a log.
				switch (oParameter.Value)
				{
					case "DynamicWedge":
						CreateParameter(p_oNewMeasurement, "Wedge type", ParameterValueType.Enum, null, EnumsWedgeType.Dynamic.GetDescription());
						break;
					case "HardWedge":
						CreateParameter(p_oNewMeasurement, "Wedge type", ParameterValueType.Enum, null, EnumsWedgeType.Hard.GetDescription());
						break;
				}
			}
			else
			{
				msro_oLogger.Debug($"Missing parameter: '{"Wedge type"}'.");
			}
		}


		[Localizable(false)]
		private static void CreateAnalyzeValueGeneric(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement, DataType p_oDataType, string p_strBeamDoseNodeName)
		{
			XElement oValueToConvert = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("MeasurementValues")?.Element(p_strBeamDoseNodeName);
			if (!string.IsNullOrWhiteSpace(oValueToConvert?.Value) && oValueToConvert.Value.Trim() != "---")
			{
				CreateAnalyzeValue(p_oNewMeasurement, p_oDataType, BaseTypes.ToDouble(oValueToConvert.Value.Trim()));
			}
			else
			{
				msro_oLogger.Debug($"Missing analyze value: '{p_oDataType.Name}'.");
			}
		}

		[Localizable(false)]
		private static void CreateMeasValueDetector(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			XElement oMeasValue = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("DetectorNameChannelOne");
			XElement oMeasValueSN = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("DetectorSerialNumberChannelOne");
			// Each channel is handled the same way. The detector name is required, and a serial
			// number, when present, is appended. For example, name D1 and serial 123 give D1 (SN:
			// 123), while a serial without a name adds nothing.
			if (!string.IsNullOrWhiteSpace(oMeasValue?.Value))
			{
				string value = oMeasValue.Value.Trim();
				if (!string.IsNullOrWhiteSpace(oMeasValueSN?.Value))
				{
					value = string.Format("{0} (SN: {1})", value, oMeasValueSN.Value.Trim());
				}
				CreateMeasValue(p_oNewMeasurement, value, "Detector channel 1", MeasValueType.String);
			}
			else
			{
				msro_oLogger.Debug($"Missing measurement value: '{"Detector channel 1"}'.");
			}

			XElement oMeasValueTwo = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("DetectorNameChannelTwo");
			XElement oMeasValueTwoSN = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("DetectorSerialNumberChannelTwo");
			if (!string.IsNullOrWhiteSpace(oMeasValueTwo?.Value))
			{
				string value = oMeasValueTwo.Value.Trim();
				if (!string.IsNullOrWhiteSpace(oMeasValueTwoSN?.Value))
				{
					value = string.Format("{0} (SN: {1})", value, oMeasValueTwoSN.Value.Trim());
				}
				CreateMeasValue(p_oNewMeasurement, value, "Detector channel 2", MeasValueType.String);
			}
			else
			{
				msro_oLogger.Debug($"Missing measurement value: '{"Detector channel 2"}'.");
			}
		}

		[Localizable(false)]
		private static void CreateMeasValueDevices(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			try
			{
				// The counter moves on only after an electrometer value is written. A water tank
				// alone therefore becomes Device ID 1, and with both present it becomes Device ID
				// 2.
				int iDeviceIdentifier = 1;

				Tuple<string, string> oElectrometer = ExtractElectrometerNameAndSn(p_oBeamDoseDocument);

				Tuple<string, string> oWatertank = ExtractDeviceNameAndSn(p_oBeamDoseDocument);

				// Both extract helpers never return null names, so Trim is called on strings in
				// every case. With a blank serial only the name is used, and with a blank name and
				// a serial the text still has content and is stored.
				string value1 = (string.IsNullOrWhiteSpace(oElectrometer.Item2))
					? oElectrometer.Item1.Trim()
					: $"{oElectrometer.Item1.Trim()} (SN: {oElectrometer.Item2.Trim()})";

				string value2 = (string.IsNullOrWhiteSpace(oWatertank.Item2))
					? oWatertank.Item1.Trim()
					: $"{oWatertank.Item1.Trim()} (SN: {oWatertank.Item2.Trim()})";

				if (!string.IsNullOrWhiteSpace(value1))
				{
					CreateMeasValue(p_oNewMeasurement, value1, string.Format("Device ID {0}", iDeviceIdentifier.ToString(CultureInfo.InvariantCulture)), MeasValueType.String);
					iDeviceIdentifier++;
				}
				else
				{
					msro_oLogger.Debug($"Missing measurement value: '{"Device ID {0}"}'.");
				}

				if (!string.IsNullOrWhiteSpace(value2))
				{
					CreateMeasValue(p_oNewMeasurement, value2, string.Format("Device ID {0}", iDeviceIdentifier.ToString(CultureInfo.InvariantCulture)), MeasValueType.String);
				}
				else
				{
					msro_oLogger.Debug($"Missing measurement value: '{"Device ID {0}"}'.");
				}
			}
			catch(Exception oEx)
			{
				msro_oLogger.Debug($"Missing measurement value: '{"Device ID {0}"}'.",oEx);
			}			
		}
		
		[Localizable(false)]
		private static void CreateMeasValueGeneric(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement, string p_strBeamDoseFolder, string p_strBeamDoseNode, string p_strParameterName, MeasValueType p_eDataType,  string p_strUnit)
		{
			XElement oMeasValue = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element(p_strBeamDoseFolder)?.Element(p_strBeamDoseNode);
			if (!string.IsNullOrWhiteSpace(oMeasValue?.Value) && oMeasValue.Value.Trim() != "---")
			{
				// The text is trimmed and lower-cased for every value type, so string values such
				// as the mounting direction are stored in lower case.
				string value = oMeasValue.Value.Trim().ToLower();
				if (p_eDataType == MeasValueType.Boolean)
				{
					// Only false maps to 0, and every other text maps to 1. For example, True
					// becomes true and then 1.
					value = value == "false" ? "0" : "1";
				}

				CreateMeasValue(p_oNewMeasurement, value, p_strParameterName, p_eDataType, p_strUnit);
			}
			else
			{
				msro_oLogger.Debug($"Missing measurement value: '{p_strParameterName}'.");
			}
		}

		[Localizable(false)]
		private static void CreateMeasValuePositionOnChamberAxis(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement, string p_strBeamDoseFolder, string p_strBeamDoseNode, string p_strParameterName, MeasValueType p_eMeasValueType, string p_strUnit)
		{
			XElement oIsPosititoningOnChamberAxis = p_oBeamDoseDocument?.Document?.Element("MIMENIX")?.Element("Content")?.Element("Positioning")?.Element("IsPositioningOnChamberAxis");

			// These values are written only when IsPositioningOnChamberAxis is present and true. A
			// blank or false flag is logged as a missing value.
			if (string.IsNullOrWhiteSpace(oIsPosititoningOnChamberAxis?.Value))
			{
				msro_oLogger.Debug($"Missing measurement value: '{p_strParameterName}'.");
				return;
			}

			// Convert.ToBoolean accepts true or false in any letter case and throws on other text,
			// which ends the rest of the measurement through the catch in ConvertFromXElement.
			if (!Convert.ToBoolean(oIsPosititoningOnChamberAxis.Value.Trim()))
			{
				msro_oLogger.Debug($"Missing measurement value: '{p_strParameterName}'.");
				return;
			}

			XElement oMeasValue = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element(p_strBeamDoseFolder)?.Element(p_strBeamDoseNode);
			if (!string.IsNullOrWhiteSpace(oMeasValue?.Value))
			{
				// Unlike the blank case, --- is skipped here without any log line.
				if (oMeasValue.Value.Trim() != "---")
				{
					CreateMeasValue(p_oNewMeasurement, oMeasValue.Value.Trim(), p_strParameterName, p_eMeasValueType, p_strUnit);
				}
			}
			else
			{
				msro_oLogger.Debug($"Missing measurement value: '{p_strParameterName}'.");
			}
		}

		[Localizable(false)]
		private static void CreateMeasValueRange(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement, string p_strBeamDoseNode, string p_strParameterName, MeasValueType p_strDataType,  string p_strUnit)
		{
			// Range nodes are always read from EquipmentParameters, so the caller passes only the
			// node name.
			XElement oRange = p_oBeamDoseDocument?.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element(p_strBeamDoseNode);
			
			if (!string.IsNullOrWhiteSpace(oRange?.Value))
			{
				// Firmaware/Beamdose Version <= 1.4
				string value1 = ExtractRangeV11(oRange);

				// Firmaware/Beamdose Version >= 1.4
				string value2 = ExtractRangeV13(oRange);

				// The prefixed token form is tried first and the plain form second. If neither
				// mapping recognizes the text, the null from ExtractRangeV13 is what gets passed
				// on.
				CreateMeasValue(p_oNewMeasurement, string.IsNullOrEmpty(value1) ? value2 : value1, p_strParameterName, p_strDataType, p_strUnit);
			}
			else
			{
				msro_oLogger.Debug($"Missing measurement value: '{p_strParameterName}'.");
			}
			
		}

		// Firmaware/Beamdose Version <= 1.4
		private static string ExtractRangeV11(XElement p_oSingleOrDefault)
		{
			if (p_oSingleOrDefault.Value == "MIMENIX_RANGE_AUTO")
			{
				return EnumsRange.Auto.GetDescription();
			}
			if (p_oSingleOrDefault.Value == "MIMENIX_RANGE_LOW")
			{
				return EnumsRange.Low.GetDescription();
			}
			if (p_oSingleOrDefault.Value == "MIMENIX_RANGE_MEDIUM")
			{
				return EnumsRange.Medium.GetDescription();
			}
			return p_oSingleOrDefault.Value == "MIMENIX_RANGE_HIGH" ? EnumsRange.High.GetDescription() : null;
		}

		// Firmware/Beamdose Version >= 1.4
		private static string ExtractRangeV13(XElement p_oSingleOrDefault)
		{
			if (p_oSingleOrDefault.Value == "Auto")
			{
				return EnumsRange.Auto.GetDescription();
			}
			if (p_oSingleOrDefault.Value == "Low")
			{
				return EnumsRange.Low.GetDescription();
			}
			if (p_oSingleOrDefault.Value == "Medium")
			{
				return EnumsRange.Medium.GetDescription();
			}
			if (p_oSingleOrDefault.Value == "High")
			{
				return EnumsRange.High.GetDescription();
			}
			return p_oSingleOrDefault.Value == "VeryLow" ? EnumsRange.VeryLow.GetDescription() : null;
		}

		/// <summary>
		/// Returns the trimmed water tank name and serial number, with string.Empty for a missing
		/// or blank element and never null, as CreateMeasValueDevices expects.
		/// </summary>
		private static Tuple<string, string> ExtractDeviceNameAndSn(XObject p_oBeamDoseDocument)
		{
			XElement oDeviceName = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("Watertank");
			XElement oDeviceSerialNumber = p_oBeamDoseDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("EquipmentParameters")?.Element("WatertankSerial");
			string strDeviceName = string.Empty;
			string strDeviceSn = string.Empty;
			if (!string.IsNullOrWhiteSpace(oDeviceName?.Value))
			{
				strDeviceName = oDeviceName.Value.Trim();
			}
			if (!string.IsNullOrWhiteSpace(oDeviceSerialNumber?.Value))
			{
				strDeviceSn = oDeviceSerialNumber.Value.Trim();
			}
			return new Tuple<string, string>(strDeviceName, strDeviceSn);
		}


		[Localizable(false)]
		private void CreateMeasValues(XObject p_oBeamDoseDocument, Measurement p_oNewMeasurement)
		{
			msro_oLogger.Debug("Creating measurement values ...");
			ConverterUtilities.UiInvoke();
			
			// Each value is optional and independent. The order of calls is the order in which
			// measurement values are created.
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "KAirDensityOne", "Air density correction factor channel 1", MeasValueType.Double, null);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "KAirDensityTwo", "Air density correction factor channel 2", MeasValueType.Double, null);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "EquipmentParameters", "DetectorCalibrationFactorChannelOne", "Calibration factor detector channel 1", MeasValueType.Double, "Gy/C");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "EquipmentParameters", "DetectorCalibrationFactorChannelTwo", "Calibration factor detector channel 2", MeasValueType.Double, "Gy/C");

			string strMode = GetMeasurementMode(p_oBeamDoseDocument);
			// In dose mode the electric values are stored as charges in C, and in dose rate mode
			// as currents in A. The C and A modes add no electric values here, because their main
			// values are already analyze values.
			switch (strMode)
			{
				case "Gy":
					CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "MeasurementValues", "ElectricValueChannelOne", "Charge channel 1", MeasValueType.Double, "C");
					CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "MeasurementValues", "ElectricValueChannelTwo", "Charge channel 2", MeasValueType.Double, "C");
					break;
				case "Gy/min":
					CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "MeasurementValues", "ElectricValueChannelOne", "Current channel 1", MeasValueType.Double, "A");
					CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "MeasurementValues", "ElectricValueChannelTwo", "Current channel 2", MeasValueType.Double, "A");
					break;
			}

			CreateMeasValueDetector(p_oBeamDoseDocument, p_oNewMeasurement);
			CreateMeasValueDevices(p_oBeamDoseDocument, p_oNewMeasurement);

			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "EquipmentParameters", "HighVoltageChannelOne", "High voltage channel 1", MeasValueType.Double, "V");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "EquipmentParameters", "HighVoltageChannelTwo", "High voltage channel 2", MeasValueType.Double, "V");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "MeasurementValues", "MeasurementTime", "Integration time", MeasValueType.Double, "s");
			// Measurement depth and position correction go through the chamber axis gate. The flag
			// itself is still stored below as a Boolean value of 0 or 1.
			CreateMeasValuePositionOnChamberAxis( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "MeasurementDepth", "Measurement depth", MeasValueType.Double, "mm");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "MountingDirection", "Mounting direction detector channel 1", MeasValueType.String, null);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "PositionA", "Position A", MeasValueType.Double, "mm");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "PositionB", "Position B", MeasValueType.Double, "mm");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "PositionC", "Position C", MeasValueType.Double, "mm");
			CreateMeasValuePositionOnChamberAxis( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "PositionCorrection", "Position correction", MeasValueType.Double, "mm");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Positioning", "IsPositioningOnChamberAxis", "Positioning on chamber axis", MeasValueType.Boolean, null);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "Pressure", "Pressure channel 1", MeasValueType.Double, "hPa");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "PressureTwo", "Pressure channel 2", MeasValueType.Double, "hPa");
			CreateMeasValueRange( p_oBeamDoseDocument, p_oNewMeasurement, "SelectedRangeChannelOne", "Range channel 1", MeasValueType.String, null);
			CreateMeasValueRange( p_oBeamDoseDocument, p_oNewMeasurement, "SelectedRangeChannelTwo", "Range channel 2", MeasValueType.String, null);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "ReferenceTemperatureChannelOne", "Reference temperature channel 1", MeasValueType.Double, "°C");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "ReferenceTemperatureChannelTwo", "Reference temperature channel 2", MeasValueType.Double, "°C");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "AdditionalExportParameters", "SAD", "SAD", MeasValueType.Double, "mm");
			// Uses the software tuple from the request rather than the export file, so it depends
			// on SoftwareInformationFromRequest being set in ConvertFromXElement.
			CreateMeasValueSoftwareId(p_oNewMeasurement);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "Temperature", "Temperature channel 1", MeasValueType.Double, "°C");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "TemperatureTwo", "Temperature channel 2", MeasValueType.Double, "°C");
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "KUserChannelOne", "User correction factor channel 1", MeasValueType.Double, null);
			CreateMeasValueGeneric( p_oBeamDoseDocument, p_oNewMeasurement, "Corrections", "KUserChannelTwo", "User correction factor channel 2", MeasValueType.Double, null);

			msro_oLogger.Debug("Creating measurement values successfully completed.");
			ConverterUtilities.UiInvoke();
		}

		[Localizable(false)]
		private void CreateMeasValueSoftwareId(Measurement p_oNewMeasurement)
		{
			// Joins the name and the third tuple item with a space. For example, X and Y give X Y,
			// and a blank Item3 leaves just the name.
			string strValue = SoftwareInformationFromRequest?.Item2;
			if (!string.IsNullOrWhiteSpace(SoftwareInformationFromRequest?.Item3))
			{
				strValue += $" {SoftwareInformationFromRequest?.Item3}";
			}
			// The value is always created, even when the name is null or blank, and it is stored
			// under a fixed Software ID 1 label.
			CreateMeasValue(p_oNewMeasurement, strValue, string.Format("Software ID {0}", "1"), MeasValueType.String);
		}
	}
}
