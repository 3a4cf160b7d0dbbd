/*
 * Provides the shared base for converters that turn a device request XML into a TrackIt data
 * model, plus static helpers that derived converters call while building that model or an output
 * XML document. DoConvertFromXElement is the entry point: it reads the request's Content element
 * and document version, rejects requests whose source ID differs from ApplicationIdentifier, makes
 * sure Response/TrackItFiles exists, and then hands the content to the derived
 * ConvertFromXElement. The helpers add equipment, software, treatment units, data types, data
 * points, sequences and parameters, and several of them skip entries already present by name or by
 * equality. Instance helpers such as CreateDataType and the Add...RefIdToMeasurement methods read
 * the TrackitDataModel property, so it must be set before they run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using log4net;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
	/// <summary>
	///  Abstract interface for database converter assemblies.
	/// </summary>
	public abstract class ConverterBase : ELLETRAExportToDatabase, IDisposable
	{
		/// <summary>
		/// The initializer runs in ConverterBase's static constructor, so DeclaringType is
		/// ConverterBase and every derived converter logs under this one logger name.
		/// </summary>
		protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		protected bool IsDisposed { get; set; }
		protected XElement Request { get; set; }
		/// <summary>
		/// Holds (ID, software name, version) in the order GetSoftwareInformationFromRequest builds
		/// them.
		/// </summary>
		protected Tuple<string, string, string> SoftwareInformationFromRequest { get; set; }
		protected TrackitDataModel.TrackitDataModel TrackitDataModel { get; set; }
		/// <summary>
		/// Stays null unless the owning document's root MIMENIX element has a non-blank Version
		/// child.
		/// </summary>
		protected Version VersionOfRequest { get; set; }
		public abstract string ApplicationIdentifier { get; }
		public string ExportPath { get; set; }

		protected ConverterBase()
		{
			IsDisposed = false;
		}

		/// <summary>
		///  Convert from device XML to TrackIt XML.
		/// </summary>
		/// <param name="p_oXElement"></param>
		/// <param name="p_oTrackItDataModel"></param>
		public void DoConvertFromXElement(XElement p_oXElement, TrackitDataModel.TrackitDataModel p_oTrackItDataModel)
		{
			// A null request is logged and rejected with ArgumentException before the try block,
			// so it is not logged a second time by the catch below.
			if (p_oXElement == null)
			{
				msro_oLogger.Error($"{MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource.LOGERROR_RequestObjectNotFound}.");
				ConverterUtilities.UiInvoke();
				throw new ArgumentException($"{MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource.LOGERROR_RequestObjectNotFound}.");
			}
			try
			{
				// A missing Content child gives null here; CheckRequestSource then sees a null
				// identifier, which fails the comparison with any non-null ApplicationIdentifier.
				XElement l_oRequestContent = p_oXElement.Element("Content");
				// The version is read from the owning document's root, not from p_oXElement; if
				// the element is not attached to a document, Document is null and VersionOfRequest
				// keeps its previous value.
				XElement l_oVersionElement = p_oXElement.Document?.Element("MIMENIX")?.Element("Version");
				if (!string.IsNullOrWhiteSpace(l_oVersionElement?.Value))
				{
					// A malformed string such as "1.x" makes the Version constructor throw, which
					// the catch logs and rethrows.
					VersionOfRequest = new Version(l_oVersionElement.Value);
				}
				ConverterUtilities.UiInvoke();
				// The source check runs before AddFirstLevelNodesToRequest, so a request from
				// another application is rejected before the converter changes it.
				CheckRequestSource(l_oRequestContent);
				AddFirstLevelNodesToRequest(l_oRequestContent);
				ConvertFromXElement(l_oRequestContent, p_oTrackItDataModel);
			}
			catch (Exception l_eException)
			{
				msro_oLogger.Error($"{MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource.LOGERROR_DoConvertFromXElement}: {l_eException.Message}");
				ConverterUtilities.UiInvoke();
				// A bare throw keeps the original exception type and stack trace for the caller.
				throw;
			}
		}

		/// <summary>
		///  Convert a device request XML into the TrackIt data model.
		/// </summary>
		/// <param name="p_oRequestContent"> XML document that represents a device request. </param>
		/// <param name="p_oTrackitModel"></param>
		protected abstract void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel);

		/// <summary>
		///  Check if the request is from the supported application.
		/// </summary>
		/// <param name="p_oRequestContent"> </param>
		protected void CheckRequestSource(XElement p_oRequestContent)
		{
			// Each step is null-conditional, so a missing Request, Source or ID element yields
			// null rather than an exception and is treated as a wrong source.
			string l_strIdentifier = p_oRequestContent?.Element("Request")?.Element("Source")?.Element("ID")?.Value;
			if (l_strIdentifier != ApplicationIdentifier)
			{
				msro_oLogger.Error(MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource.LOGERROR_WrongSource);
				ConverterUtilities.UiInvoke();
				throw new MIMENIXExportToDatabaseException(ConverterErrors.MIMENIX_EXPORTTODB_ERR_WRONG_SOURCE, MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource.LOGERROR_WrongSource);
			}
		}

		/// <summary>
		/// Standard dispose pattern: the derived Dispose(bool) releases resources, and suppressing
		/// finalization avoids a second cleanup pass.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Derived converters decide what to release and are responsible for updating IsDisposed.
		/// </summary>
		protected abstract void Dispose(bool p_bDisposing);

		/// <summary>
		/// p_oRequestContent must not be null, because the first Element call is not
		/// null-conditional.
		/// </summary>
		public static void AddFirstLevelNodesToRequest(XElement p_oRequestContent)
		{
			/* Add first level nodes of Response if they are missing. */
			XElement l_oResponse = p_oRequestContent.Element("Response");
			// Creating Response only when absent keeps an existing Response and its children
			// intact.
			if (l_oResponse == null)
			{
				l_oResponse = new XElement("Response");
				p_oRequestContent.Add(l_oResponse);
			}
			// The lookup goes through p_oRequestContent again, which finds the same element held
			// in l_oResponse, whether it already existed or was just added.
			if (p_oRequestContent.Element("Response").Element("TrackItFiles") == null)
			{
				l_oResponse.Add(new XElement("TrackItFiles"));
			}
			msro_oLogger.Debug($"Added first level node to request: '{"TrackItFiles"}'.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Matching is by name only: if software with this name is already in the model, the method
		/// returns without adding or changing anything, so p_iId is not applied to the existing
		/// entry.
		/// </summary>
		public static void AddMeasurementSoftwareToTarget(TrackitDataModel.TrackitDataModel p_oTrackItModel, string p_strSoftwareName, string p_strVersion, int p_iId, bool p_bUseSerialNumber = false)
		{
			MeasuringSoftware l_oMeasureSoftware = new MeasuringSoftware(p_strSoftwareName)
			{
				Id = p_iId
			};
			MeasuringSoftware l_oMeasuringSoftware = p_oTrackItModel.MeasuringSoftware.FirstOrDefault(x => x.Name == p_strSoftwareName);
			if (l_oMeasuringSoftware != null)
			{
				return;
			}
			p_oTrackItModel.MeasuringSoftware.Add(l_oMeasureSoftware);
			msro_oLogger.Debug("Added software information to intermediate file.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Ids count only the devices this call actually adds. For a set {"A", "B", "C"} where "B"
		/// is already in the model, A gets Id 1, B is skipped, and C gets Id 2; existing entries
		/// are not taken into account when numbering.
		/// </summary>
		public static void AddMeasuringDevicesToTarget(TrackitDataModel.TrackitDataModel p_oTrackitDataModel, HashSet<string> p_oMeasuringDevices, bool p_bUseSerialNumber = false)
		{
			int l_iCount = 1;
			foreach (string l_strMeasuringDevice in p_oMeasuringDevices)
			{
				MeasuringEquipment l_oNewMeasuringEquipment = new MeasuringEquipment(l_strMeasuringDevice)
				{
					Id = l_iCount
				};
				// The candidate is built before this lookup, but it is added only when no
				// equipment with the same name exists.
				MeasuringEquipment l_oMeasuringEquipment = p_oTrackitDataModel.MeasuringEquipment.FirstOrDefault(x => x.Name == l_strMeasuringDevice);
				if (l_oMeasuringEquipment == null)
				{
					p_oTrackitDataModel.MeasuringEquipment.Add(l_oNewMeasuringEquipment);
					msro_oLogger.Debug($"Found measuring-device: '{l_oNewMeasuringEquipment}'.");
					ConverterUtilities.UiInvoke();
					l_iCount++;
				}
			}
		}

		/// <summary>
		/// Numbering works as in AddMeasuringDevicesToTarget: l_iCount starts at 1 and advances
		/// only when a new treatment unit is added, so skipped names use no Id.
		/// </summary>
		public static void AddTreatmentUnitsToTarget(TrackitDataModel.TrackitDataModel p_oTrackitDataModel, HashSet<string> p_oTreatmentUnits)
		{
			int l_iCount = 1;
			foreach (string l_strTreatmentUnitsFromScan in p_oTreatmentUnits)
			{
				TreatmentUnit l_oTreatmentUnitFromScan = new TreatmentUnit(l_strTreatmentUnitsFromScan)
				{
					Id = l_iCount
				};
				TreatmentUnit l_oTreatmentUnit = p_oTrackitDataModel.TreatmentUnits.FirstOrDefault(x => x.Name == l_strTreatmentUnitsFromScan);
				if (l_oTreatmentUnit == null)
				{
					p_oTrackitDataModel.TreatmentUnits.Add(l_oTreatmentUnitFromScan);
					msro_oLogger.Debug($"Found radiation-unit: '{l_strTreatmentUnitsFromScan}'.");
					ConverterUtilities.UiInvoke();
					l_iCount++;
				}
			}
		}

		/// <summary>
		/// Returns the MD5 digest as 32 lowercase hex characters, two per byte of the 16-byte hash.
		/// </summary>
		public static string CalculateMd5StringHash(string p_strString)
		{
			using (MD5CryptoServiceProvider l_oMd5 = new MD5CryptoServiceProvider())
			{
				StringBuilder l_oStringBuilder = new StringBuilder();
				// Encoding.ASCII replaces each non-ASCII character with '?', so strings that
				// differ only in such characters hash to the same value.
				byte[] l_oBytes = Encoding.ASCII.GetBytes(p_strString);
				byte[] l_oHash = l_oMd5.ComputeHash(l_oBytes);
				for (int l_iLoop = 0; l_iLoop < l_oHash.Length; l_iLoop++)
				{
					// The "x2" format pads each byte to two lowercase digits, so a byte of 10
					// becomes "0a" and not "a".
					l_oStringBuilder.Append(l_oHash[l_iLoop].ToString("x2"));
				}
				return l_oStringBuilder.ToString();
			}
		}

		/// <summary>
		/// Returns the DataType instance that the model holds, so callers share one object per
		/// equal data type rather than keeping duplicates.
		/// </summary>
		public DataType CreateDataType(string p_strName, string p_strRefKey, string p_strDefinition = null, AnalyzeValueType analyzeValueType = AnalyzeValueType.Double, string p_strUnit = null, int? p_iPrecision = null)
		{
			DataType l_oDataType = new DataType(p_strName, p_strDefinition, analyzeValueType, p_iPrecision)
			{
				Guid = p_strRefKey
			};
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oDataType.Unit = p_strUnit;
			}
			// Duplicate detection relies on DataType.Equals; when a match exists, the newly built
			// object, including its Guid and unit, is discarded.
			DataType l_oIsDuplicate = TrackitDataModel.DataTypes.FirstOrDefault(x => x.Equals(l_oDataType));
			if (l_oIsDuplicate != null)
			{
				msro_oLogger.Debug($"Found duplicate data type with GUID '{p_strName}'.");
				ConverterUtilities.UiInvoke();
				return l_oIsDuplicate;
			}
			TrackitDataModel.DataTypes.Add(l_oDataType);
			msro_oLogger.Debug($"Added data type: '{p_strName}'.");
			ConverterUtilities.UiInvoke();
			return l_oDataType;
		}

		/// <summary>
		/// Forwards with no comments; a null value adds nothing.
		/// </summary>
		public static void CreateAnalyzeValue(Measurement p_oMeasurement, DataType p_oDataType, double? p_fValue)
		{
			CreateAnalyzeValue(p_oMeasurement, p_oDataType, p_fValue, null);
		}

		/// <summary>
		/// long? has no implicit conversion to long, so this call binds to the double? overload: a
		/// null value adds nothing, and any other value is stored as a double.
		/// </summary>
		public static void CreateAnalyzeValue(Measurement p_oMeasurement, DataType p_oDataType, long? p_iValue)
		{
			CreateAnalyzeValue(p_oMeasurement, p_oDataType, p_iValue, null);
		}

		public static void CreateAnalyzeValue(Measurement p_oMeasurement, DataType p_oDataType, double? p_fValue,
			IList<Comment> p_oComment)
		{
			// A null value is skipped silently, with no data point and no log entry.
			if (p_fValue == null)
			{
				return;
			}
			DataPoint l_oAnalyzeValue = new DataPoint(p_oDataType,
				p_fValue.Value);
			if (p_oComment != null)
			{
				foreach (Comment l_oCommentAnalyzeValue in p_oComment)
				{
					l_oAnalyzeValue.Comments.Add(l_oCommentAnalyzeValue);
				}
			}
			p_oMeasurement.DataPoints.Add(l_oAnalyzeValue);
			msro_oLogger.Debug($"Added analyze value: '{l_oAnalyzeValue.DataType.Name}'.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Unlike the double? overload, this one takes a non-nullable value and always adds a data
		/// point.
		/// </summary>
		public static void CreateAnalyzeValue(Measurement p_oMeasurement, DataType p_oDataType, long p_iValue,
			IList<Comment> p_oComment)
		{
			DataPoint l_oAnalyzeValue = new DataPoint(p_oDataType,
				p_iValue);
			if (p_oComment != null)
			{
				foreach (Comment l_oCommentAnalyzeValue in p_oComment)
				{
					l_oAnalyzeValue.Comments.Add(l_oCommentAnalyzeValue);
				}
			}
			p_oMeasurement.DataPoints.Add(l_oAnalyzeValue);
			msro_oLogger.Debug($"Added analyze value: '{l_oAnalyzeValue.DataType.Name}'.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Builds an AnalyzeValue element with a data-type-ref attribute, an optional Value child
		/// and an optional Comments list, and appends it to p_oParentNode.
		/// </summary>
		public static void CreateAnalyzeValue(XElement p_oParentNode, string p_strDataType, string p_strValue, IList<string> p_oComment)
		{
			XElement l_oAnalyzeValue;
			// A blank value or the exact string "-10000" produces an element with only the
			// attribute and no Value child.
			if (string.IsNullOrWhiteSpace(p_strValue) || p_strValue == "-10000")
			{
				l_oAnalyzeValue = new XElement("AnalyzeValue",
					new XAttribute("data-type-ref", p_strDataType));
			}
			else
			{
				l_oAnalyzeValue = new XElement("AnalyzeValue",
					new XAttribute("data-type-ref", p_strDataType),
					new XElement("Value", new XText(p_strValue)));
			}

			// An empty comment list is treated like null, so no empty Comments element is written.
			if (p_oComment != null && p_oComment.Count > 0)
			{
				XElement l_oComments = new XElement("Comments");
				l_oAnalyzeValue.Add(l_oComments);
				foreach (string l_strComment in p_oComment)
				{
					l_oComments.Add(new XElement("Comment",
						new XElement("Text", new XText(l_strComment))));
				}
			}

			p_oParentNode.Add(l_oAnalyzeValue);
			msro_oLogger.Debug($"Added analyze value: '{p_strDataType}'.");
			ConverterUtilities.UiInvoke();
		}

		public static void CreateMeasValue(Measurement p_oNewMeasurement, string p_strValue, string p_strConverterValueName, MeasValueType p_eDataType, string p_strUnit = null)
		{
			// A null unit is stored as an empty string, so every sequence created here has a
			// non-null Unit.
			if (p_strUnit == null)
			{
				p_strUnit = string.Empty;
			}
			// A blank value is logged at debug level and skipped; the type switch is never
			// reached, so even an unsupported type does not throw in this case.
			if (string.IsNullOrWhiteSpace(p_strValue))
			{
				msro_oLogger.Debug($"Missing measurement value: '{p_strConverterValueName}'.");
				return;
			}
			switch (p_eDataType)
			{
				case MeasValueType.Double:
				{
					double l_fValue = BaseTypes.ToDouble(p_strValue);
					List<double> l_oValueList = new List<double> { l_fValue };
					DataSequence l_oNewMeasValue = new DataSequence(l_oValueList, p_eDataType, SequenceSubType.Values)
					{
						Unit = p_strUnit,
						Name = p_strConverterValueName
					};
					p_oNewMeasurement.DataSequences.Add(l_oNewMeasValue);
					msro_oLogger.Debug($"Added measurement value: '{p_strValue}'.");
					ConverterUtilities.UiInvoke();
					return;
				}
				// Booleans (written as 0 or 1) and integers go through the same long-to-bytes conversion.
				case MeasValueType.Boolean:
				case MeasValueType.Long:
				{
					DataSequence l_oNewMeasValue = new DataSequence(ConverterUtilities.ConvertLongValueToByteArray(p_strValue), p_eDataType, SequenceSubType.Values)
					{
						Unit = p_strUnit,
						Name = p_strConverterValueName
					};
					p_oNewMeasurement.DataSequences.Add(l_oNewMeasValue);
					msro_oLogger.Debug($"Added measurement value: '{p_strValue}'.");
					ConverterUtilities.UiInvoke();
					return;
				}
				case MeasValueType.String:
				case MeasValueType.Image:
				{
					// For Image the string itself is stored as UTF-8 bytes; CreateMeasValueImage
					// is the variant that reads a file's bytes instead.
					DataSequence l_oNewMeasValue = new DataSequence(System.Text.Encoding.UTF8.GetBytes(p_strValue), p_eDataType, SequenceSubType.Values)
					{
						Unit = p_strUnit,
						Name = p_strConverterValueName
					};
					p_oNewMeasurement.DataSequences.Add(l_oNewMeasValue);
					msro_oLogger.Debug($"Added measurement value: '{p_strValue}'.");
					ConverterUtilities.UiInvoke();
					return;
				}
				// These types are logged as errors and dropped without an exception; any type not
				// listed here throws.
				case MeasValueType.XYValue:
				case MeasValueType.XYValueSeries:
				case MeasValueType.SpectralValue:
				case MeasValueType.SpectralValueSeries:
					msro_oLogger.Error($"Value {p_strValue} not added.");
					ConverterUtilities.UiInvoke();
					break;
				default:
					throw new ArgumentOutOfRangeException(nameof(p_eDataType), p_eDataType, null);
			}
		}

		/// <summary>
		/// p_strValue is a file path here, and the file's bytes become the image sequence with an
		/// empty unit.
		/// </summary>
		public static void CreateMeasValueImage(Measurement p_oNewMeasurement, string p_strValue, string p_strConverterValueName)
		{
			DataSequence l_oNewMeasValue = new DataSequence(ConverterUtilities.ReadFileIntoByteArray(p_strValue), MeasValueType.Image, SequenceSubType.Values)
			{
				Unit = string.Empty,
				Name = p_strConverterValueName
			};
			p_oNewMeasurement.DataSequences.Add(l_oNewMeasValue);
			msro_oLogger.Debug($"Added measurement value: '{p_strValue}'.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		///  Create an XML document with the following skeleton: <MIMENIX> <Version>x</Version> <LastModified>2010-12-07
		///  10:39:23</LastModified> <Author>Blah</Author> <Content> ....Content is added later</Content>
		///  </MIMENIX>
		/// </summary>
		public static XDocument CreateOutputDocument(Version p_oVersion, string p_strConverterName,
			string p_strAssemblyFileVersion, IList<string> p_oRootNodes)
		{
			// The skeleton is built as text and parsed, so p_strConverterName and
			// p_strAssemblyFileVersion go into the markup unescaped; a character such as '<' or
			// '&' in them makes XDocument.Parse throw an XmlException.
			StringBuilder l_oStringBuilder = new StringBuilder();
			l_oStringBuilder.Append("<?xml version='1.0' encoding='UTF-8' standalone='yes'?>");
			l_oStringBuilder.Append("<MIMENIX><Version>1.0.0.0</Version><LastModified>2010-12-07 10:39:23</LastModified><Author>");
			l_oStringBuilder.Append(p_strConverterName);
			l_oStringBuilder.Append(", Version=");
			l_oStringBuilder.Append(p_strAssemblyFileVersion);
			l_oStringBuilder.Append("</Author><Content></Content></MIMENIX>");

			XDocument l_oDocumentOut = XDocument.Parse(l_oStringBuilder.ToString());

			XElement l_oMimenixNode = l_oDocumentOut.Element("MIMENIX");
			XElement l_oContentNode = l_oMimenixNode?.Element("Content");
			XElement l_oVersionNode = l_oMimenixNode?.Element("Version");
			if (l_oVersionNode != null)
			{
				// The placeholder version text in the template is replaced with p_oVersion.
				l_oVersionNode.Value = p_oVersion.ToString();
			}
			XElement l_oDateTimeNode = l_oMimenixNode?.Element("LastModified");
			if (l_oDateTimeNode != null)
			{
				// The placeholder timestamp is replaced with the current local time, formatted by
				// ConverterUtilities.GetDateTimeAsISO8601String.
				l_oDateTimeNode.Value = ConverterUtilities.GetDateTimeAsISO8601String(DateTime.Now);
			}

			// Adds one empty element per name under Content, in list order; repeated names produce
			// repeated elements.
			foreach (string l_oRootNode in p_oRootNodes)
			{
				l_oContentNode?.Add(new XElement(l_oRootNode));
			}
			msro_oLogger.Debug("Created output document skeleton.");
			ConverterUtilities.UiInvoke();
			return l_oDocumentOut;
		}

		/// <summary>
		/// The parameter is attached only when p_oTarget is a Measurement or a Limit; for any other
		/// type it is built and logged but not stored anywhere.
		/// </summary>
		public static void CreateParameter<T>(T p_oTarget, string p_strName, ParameterValueType? p_eValueType, string p_strUnit, string p_strValue, int p_iPrecision = -1)
		{
			ParameterType l_oType = new ParameterType(p_strName, p_eValueType, p_iPrecision);
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oType.Unit = p_strUnit;
			}
			Parameter l_oParameter = new Parameter(l_oType, p_strValue);
			if (p_oTarget is Measurement l_oTargetMeasurement)
			{
				l_oTargetMeasurement.Parameters.Add(l_oParameter);
			}
			if (p_oTarget is Limit l_oTargetLimit)
			{
				l_oTargetLimit.Parameters.Add(l_oParameter);
			}
			msro_oLogger.Debug($"Added parameter '{p_strName}'.");
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// p_oValue must have a value; calling .Value on a null nullable throws
		/// InvalidOperationException. The same holds for the long? and double? overloads below.
		/// </summary>
		public static Parameter CreateParameter(string p_strName, ParameterValueType? p_eValueType, string p_strUnit, bool? p_oValue, int? p_iPrecision = -1)
		{
			ParameterType l_oType = new ParameterType(p_strName, p_eValueType, p_iPrecision);
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oType.Unit = p_strUnit;
			}
			return new Parameter(l_oType, p_oValue.Value);
		}

		public static Parameter CreateParameter(string p_strName, ParameterValueType? p_eValueType, string p_strUnit, string p_oValue, int? p_iPrecision = -1)
		{
			ParameterType l_oType = new ParameterType(p_strName, p_eValueType, p_iPrecision);
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oType.Unit = p_strUnit;
			}
			return new Parameter(l_oType, p_oValue);
		}

		public static Parameter CreateParameter(string p_strName, ParameterValueType? p_eValueType, string p_strUnit, long? p_oValue, int? p_iPrecision = -1)
		{
			ParameterType l_oType = new ParameterType(p_strName, p_eValueType, p_iPrecision);
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oType.Unit = p_strUnit;
			}
			return new Parameter(l_oType, p_oValue.Value);
		}

		public static Parameter CreateParameter(string p_strName, ParameterValueType? p_eValueType, string p_strUnit, double? p_oValue, int? p_iPrecision = -1)
		{
			ParameterType l_oType = new ParameterType(p_strName, p_eValueType, p_iPrecision);
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oType.Unit = p_strUnit;
			}
			return new Parameter(l_oType, p_oValue.Value);
		}

		/// <summary>
		/// Turns a TrackIt possible-value string into a typed Parameter, or returns null when there
		/// is nothing to store.
		/// </summary>
		public static Parameter CreateParameterFromTrackItPossibleValue(string p_strName, ParameterValueType? p_eValueType, string p_strUnit, string p_strValue, int? p_iPrecision = -1)
		{
			ParameterType l_oType = new ParameterType(p_strName, p_eValueType, p_iPrecision);
			if (!string.IsNullOrWhiteSpace(p_strUnit))
			{
				l_oType.Unit = p_strUnit;
			}
			// "None" yields null even though the parameter type was already built.
			if (p_strValue == "None")
			{
				return null;
			}
			// A null value type also yields null, through the return after the switch.
			if (p_eValueType != null)
			{
				switch (p_eValueType.Value)
				{
					case ParameterValueType.String:
						return new Parameter(l_oType, p_strValue);
					case ParameterValueType.Boolean:
						// Only the exact string "True" gives true; "true", "1" or any other text
						// gives false.
						return new Parameter(l_oType, p_strValue == "True");
					case ParameterValueType.Long:
						// Convert.ToInt64 throws FormatException for non-numeric text and returns
						// 0 for a null string.
						return new Parameter(l_oType, System.Convert.ToInt64(p_strValue));
					case ParameterValueType.Double:
						return new Parameter(l_oType, BaseTypes.ToDouble(p_strValue));
					case ParameterValueType.Area:
						return new Parameter(l_oType, p_strValue);
					case ParameterValueType.Modality:
					case ParameterValueType.Enum:
						return new Parameter(l_oType, p_strValue);
					default:
						throw new ArgumentOutOfRangeException(nameof(p_eValueType), p_eValueType, null);
				}
			}

			return null;
		}

		/// <summary>
		/// Each missing element leaves its tuple slot as an empty string, so callers never receive
		/// null parts; p_oRequestContent itself must not be null.
		/// </summary>
		public static Tuple<string, string, string> GetSoftwareInformationFromRequest(XElement p_oRequestContent)
		{
			string l_strId = string.Empty;
			string l_strSoftwareName = string.Empty;
			string l_strVersion = string.Empty;

			XElement l_oId = p_oRequestContent.Element("Request")?.Element("Source")?.Element("ID");
			XElement l_oSoftwareName = p_oRequestContent.Element("Request")?.Element("Source")?.Element("Software");
			XElement l_oVersion = p_oRequestContent.Element("Request")?.Element("Source")?.Element("Version");
			if (l_oId != null)
			{
				l_strId = l_oId.Value;
			}
			if (l_oSoftwareName != null)
			{
				l_strSoftwareName = l_oSoftwareName.Value;
			}
			if (l_oVersion != null)
			{
				l_strVersion = l_oVersion.Value;
			}
			msro_oLogger.Debug($"Found software information: '{l_strId}', '{l_strSoftwareName}', '{l_strVersion}'.");
			ConverterUtilities.UiInvoke();
			return new Tuple<string, string, string>(l_strId, l_strSoftwareName, l_strVersion);
		}

		/// <summary>
		/// Returns null when there is no AdditionalInformation element, but an empty dictionary
		/// when the element exists and has no children, so callers must check for both.
		/// </summary>
		public static IDictionary<string, string> ReadAdditionalInformationFromRequest(XElement p_oRequestContent)
		{
			XElement l_oAdditionalInformation = p_oRequestContent.Element("Request")?.Element("AdditionalInformation");
			if (l_oAdditionalInformation == null)
			{
				return null;
			}

			IDictionary<string, string> l_oAdditionalInformationDictionary = new Dictionary<string, string>();
			foreach (XElement l_oNode in l_oAdditionalInformation.Elements())
			{
				if (l_oNode.NodeType == XmlNodeType.Element)
				{
					// Keys are local names without namespace; two children with the same local
					// name make Dictionary.Add throw ArgumentException.
					l_oAdditionalInformationDictionary.Add(l_oNode.Name.LocalName, l_oNode.Value);
				}
				msro_oLogger.Debug($"Additional information from request: '{l_oNode.Name.LocalName}', '{l_oNode.Value}'.");
				ConverterUtilities.UiInvoke();
			}
			return l_oAdditionalInformationDictionary;
		}

		public static IEnumerable<XElement> ReadFileListFromRequest(XElement p_oRequestContent)
		{
			// Returns null, not an empty sequence, when Request or Files is missing; Descendants
			// also finds File elements nested at any depth below Files.
			return p_oRequestContent.Element("Request")?.Element("Files")?.Descendants("File");
		}

		/// <summary>
		///  Removes measurements with a duplicate GUID, keeping the first of each.
		/// </summary>
		/// <param name="p_oElement"></param>
		public static void RemoveMeasurementDuplicates(XElement p_oElement)
		{
			if (p_oElement == null)
			{
				return;
			}

			// Only direct Measurement children are considered for duplicates.
			List<XElement> l_oMeasurementsWithDuplicates = p_oElement.Elements("Measurement").ToList();
			// Grouping by the guid attribute keeps the first element of each group in document
			// order. For children M1 (guid a), M2 (b) and M3 (a), M1 and M2 are kept and M3 is
			// reported. Measurements without a guid share the null key, so only the first of them
			// survives.
			IEnumerable<XElement> l_oIEnumerable = from l_oMeasurement in l_oMeasurementsWithDuplicates
				group l_oMeasurement by (string) l_oMeasurement.Attribute("guid")
				into l_oGrouping
				select l_oGrouping.First();
			IList<XElement> l_oMeasurementsWithoutDuplicatesNew = l_oIEnumerable as IList<XElement> ?? l_oIEnumerable.ToList();

			// XElement does not override Equals, so Except compares by reference and yields
			// exactly the measurements that were dropped.
			foreach (XElement l_oDuplicate in l_oMeasurementsWithDuplicates.Except(l_oMeasurementsWithoutDuplicatesNew))
			{
				msro_oLogger.Warn(string.Format(MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties.Resource.LOGWARN_DuplicateMeasurement, l_oDuplicate.Attribute("guid")));
			}

			List<XElement> l_oKeepList = l_oMeasurementsWithoutDuplicatesNew.ToList();

			// RemoveAll clears every child node and every attribute of p_oElement, so
			// non-Measurement children and the element's own attributes are lost, not only the
			// duplicates.
			p_oElement.RemoveAll();

			// The kept elements were detached by RemoveAll, so Add reattaches these same instances
			// in their first-seen order.
			foreach (XElement l_oKeep in l_oKeepList)
			{
				p_oElement.Add(l_oKeep);
			}
		}

		/// <summary>
		///  Saves the TrackIt XML.
		/// </summary>
		/// <param name="p_strTrackItFile"></param>
		/// <param name="p_oTargetContent"></param>
		public static void SaveOutputDocument(string p_strTrackItFile, XDocument p_oTargetContent)
		{
			// Output is indented with tabs; XmlWriter.Create with a path creates the file or
			// overwrites an existing one.
			XmlWriterSettings l_oSettings = new XmlWriterSettings
			{
				Indent = true,
				IndentChars = "\t"
			};

			// Disposing the writer in the using block closes the file even if WriteTo throws.
			using (XmlWriter l_oXmlWriter = XmlWriter.Create(p_strTrackItFile, l_oSettings))
			{
				p_oTargetContent.WriteTo(l_oXmlWriter);
				l_oXmlWriter.Flush();
			}
		}

		/// <summary>
		/// Replaces the measurement's equipment object with the model's instance of the same name
		/// so that measurements share one object; with no match the measurement is left unchanged.
		/// The measurement's equipment must not be null when the model holds any equipment.
		/// </summary>
		protected virtual void AddMeasuringDeviceRefIdToMeasurement(Measurement p_oMeasurement)
		{
			MeasuringEquipment l_oMeasuringEquipment = TrackitDataModel.MeasuringEquipment.FirstOrDefault(x => x.Name == p_oMeasurement.MeasuringEquipment.Name);
			if (l_oMeasuringEquipment == null)
			{
				return;
			}
			p_oMeasurement.MeasuringEquipment = l_oMeasuringEquipment;
		}
		
		/// <summary>
		/// Works like AddMeasuringDeviceRefIdToMeasurement, but matches software by name against
		/// the model's MeasuringSoftware list.
		/// </summary>
		protected virtual void AddMeasuringSoftwareRefIdToMeasurement(Measurement p_oMeasurement)
		{
			MeasuringSoftware l_obMeasuringSoftware = TrackitDataModel.MeasuringSoftware.FirstOrDefault(x => x.Name == p_oMeasurement.MeasuringSoftware.Name);
			if (l_obMeasuringSoftware == null)
			{
				return;
			}
			p_oMeasurement.MeasuringSoftware = l_obMeasuringSoftware;
		}

		/// <summary>
		/// Works like AddMeasuringDeviceRefIdToMeasurement, but matches the treatment unit by name
		/// against the model's TreatmentUnits list.
		/// </summary>
		protected virtual void AddTreatmentUnitRefIdToMeasurement(Measurement p_oMeasurement)
		{
			TreatmentUnit l_oOutputTreatmentUnit = TrackitDataModel.TreatmentUnits.FirstOrDefault(x => x.Name == p_oMeasurement.TreatmentUnit.Name);
			if (l_oOutputTreatmentUnit == null)
			{
				return;
			}
			p_oMeasurement.TreatmentUnit = l_oOutputTreatmentUnit;
		}
	}
}
