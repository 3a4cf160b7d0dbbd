/*
 * Turns a VeriSoft compare result named in an XML request into one TrackIt measurement, together
 * with its treatment unit, measuring software, parameters, measurement values, analyze values and
 * limits. ConvertFromXElement stores the request and the target model in instance properties. It
 * then picks the project path or the output-only path from the request version. Each path reads
 * the first listed file through a reader object and registers a treatment unit and the measuring
 * software. It then hands the reader to CreateMeasurement, which calls the static helpers; most of
 * them branch on the reader's CompareMode string. Later steps index TreatmentUnits[0] and
 * MeasuringSoftware[0] in the model, so those registrations must happen before any measurement or
 * limit is built.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Linq;

    using MIMENIX.Device.DetectorArray;
    using MIMENIX.Framework.Conversion;
    using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
    using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

    /// <summary>
    ///     Converts VeriSoft results into the TrackIt data model.
    /// </summary>
    public class VeriSoftToTrackItConverter : ConverterBase
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="VeriSoftToTrackItConverter" /> class.
        /// </summary>
        public VeriSoftToTrackItConverter()
        {
            // Starts as an empty list so callers can add paths without a null check; the
            // conversion paths take their file list from the request instead.
            this.Files = new List<string>();
        }

        #endregion

        #region Public Properties

        /// <inheritdoc />
        public override string ApplicationIdentifier
        {
            get
            {
                // Fixed identifier string returned for every instance; it is set separately from
                // the TrackItApplication enum value that the conversion writes into the model.
                return "VERISOFT";
            }
        }

        /// <summary>
        ///     Is or set all files to convert.
        /// </summary>
        public IList<string> Files { get; set; }

        #endregion

        #region Protected Methods

        /// <inheritdoc />
        protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel p_oTrackitDataModel)
        {
            // Entry point for one request. Both paths read Request and TrackitDataModel from
            // instance properties rather than from parameters, so these assignments must come
            // before the branch below.
            msro_oLogger.Debug("Started creating intermediate output ...");
            this.Request = p_oRequestContent;
            this.TrackitDataModel = p_oTrackitDataModel;
            // Marks the whole model as VeriSoft output. The version check that follows uses
            // System.Version ordering: 1.0 takes the output-only path, while 1.1, 1.1.0 and 2.0
            // all compare greater than or equal to 1.1 and take the project path.
            this.TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.VeriSoft;

            // check specification version
            if (this.VersionOfRequest >= new Version(1, 1))
            {
                // This converter supports request content.
                this.ConvertUsingProject();
            }
            else
            {
                // This converter supports request content.
                this.ConvertUsingOutputOnly();
            }
        }

        /// <summary>
        ///     Disposes allocated resources.
        /// </summary>
        /// <param name="p_bDisposing">Is <c>true</c> if disposing managed resources should be disposed.</param>
        protected override void Dispose(bool p_bDisposing)
        {
            // Nothing beyond the flag is released here. A second call finds IsDisposed already
            // true and returns at once.
            if (this.IsDisposed)
            {
                return;
            }

            // Set before returning so that any later Dispose call becomes a no-op, whatever the
            // disposing argument is.
            this.IsDisposed = true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Output-only path, taken for request versions below 1.1. It loads the first listed file
        /// as an XDocument and parses it with VeriSoftReader, registers the unit and the software,
        /// builds the measurement, and stamps converter metadata on the model. Only element 0 of
        /// the file list is read; any further entries only reach the error message in
        /// CreateMeasurement.
        /// </summary>
        private void ConvertUsingOutputOnly()
        {
            // all files to convert
            IList<XElement> oFiles = ReadFileListFromRequest(this.Request)?.ToList();
            // A null list means the request had no file list. The method logs and returns without
            // adding any unit, software or measurement, and the model keeps whatever it held
            // before.
            if (oFiles == null)
            {
                msro_oLogger.Debug(string.Format(Interface.Properties.Resource.LOGERROR_FileNotExist));
                return;
            }

            // A set is used because AddTreatmentUnitsToTarget takes a collection. Here it only
            // ever receives the single unit of the one file read.
            HashSet<string> oTreatmentUnits = new HashSet<string>();

            // The element's Value is the file path. XDocument.Load below resolves it against the
            // process working directory when it is relative.
            msro_oLogger.Debug($"Reading source file: '{oFiles[0].Value}'.");

            ConverterUtilities.UiInvoke();
            // The tuple comes from the request. Item2 and Item3 feed both the measuring-software
            // entry and the reader, which later exposes them again as SoftwareInformation for the
            // "Software ID 1" measurement value.
            Tuple<string, string, string> oSoftwareInformationFromRequest = GetSoftwareInformationFromRequest(this.Request);
            // XDocument.Load throws on a missing or malformed file. This line is outside
            // CreateMeasurement's try block, so such an error propagates to the caller of
            // ConvertFromXElement.
            VeriSoftReader oVeriSoftReader = new VeriSoftReader(XDocument.Load(oFiles[0].Value), oSoftwareInformationFromRequest);
            // Read fills Parameters, CompareParameters, Results, Images, DataSet and
            // AdministrativeData. Every later step reads these, so Read must run before anything
            // takes the radiation unit.
            oVeriSoftReader.Read();
            msro_oLogger.Debug($"Reading source file '{oFiles[0].Value}' successfully completed.");

            // add unit to compare results
            oTreatmentUnits.Add(oVeriSoftReader.Parameters.RadiationUnit);

            // add treatment units
            AddTreatmentUnitsToTarget(this.TrackitDataModel, oTreatmentUnits);

            // add measuring software
            AddMeasurementSoftwareToTarget(this.TrackitDataModel, oSoftwareInformationFromRequest.Item2, oSoftwareInformationFromRequest.Item3, p_iId: 1, p_bUseSerialNumber: false);

            // generate measurements
            this.CreateMeasurement(oVeriSoftReader, oFiles);

            // The file version is taken from the assembly that called this method, while
            // ConverterName below uses the executing assembly's name.
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetCallingAssembly().Location);
            this.TrackitDataModel.ApplicationVersion = new Version(1, 1, 0, 0);
            this.TrackitDataModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
            this.TrackitDataModel.ConverterAssemblyFileVersion = myFileVersionInfo.FileVersion;

            msro_oLogger.Debug("Finished creating intermediate  output.");
        }

        /// <summary>
        /// Project path, taken for request versions 1.1 and later. It keeps the software tuple in
        /// the SoftwareInformationFromRequest property instead of a local. VeriSoftReaderProject
        /// gets the whole request, the first file's path and an optional print-output path. The
        /// reader's DataSet and Images are then the project subtypes that CreateMeasDataNode casts
        /// to.
        /// </summary>
        private void ConvertUsingProject()
        {
            // all files to convert
            IList<XElement> oFiles = ReadFileListFromRequest(this.Request)?.ToList();
            // Same early exit as the output-only path: no file list means nothing is added to the
            // model.
            if (oFiles == null)
            {
                msro_oLogger.Debug(string.Format(Interface.Properties.Resource.LOGERROR_FileNotExist));
                return;
            }

            // The print-output path is the Value of the first File element under
            // Request/AdditionalInformation whose id attribute is "PrintOutputXmlFile", or which
            // has no attributes at all. A File with some other id is skipped. If no element
            // matches, or any step of the path is missing, strSourceFile stays null and the reader
            // gets null.
            ConverterUtilities.UiInvoke();
            msro_oLogger.Debug($"Reading source file: '{oFiles[0].Value}'.");

            // read software information of VeriSoft
            this.SoftwareInformationFromRequest = GetSoftwareInformationFromRequest(this.Request);

            // read disk path of generated VeriSoft project file
            string strSourceFile = this.Request?.Element("Request")?.Element("AdditionalInformation")?.Elements("File")?.ToList().FirstOrDefault(x => x.Attribute("id")?.Value == "PrintOutputXmlFile" || !x.Attributes().Any())?.Value;

            // read content
            VeriSoftReaderProject oVeriSoftReader = new VeriSoftReaderProject(this.Request, oFiles[0].Value, strSourceFile, this.SoftwareInformationFromRequest);
            // Read runs outside the try block in CreateMeasurement, so a read failure propagates
            // to the caller. Parameters.RadiationUnit is taken right afterwards to seed the
            // treatment-unit set.
            oVeriSoftReader.Read();
            msro_oLogger.Debug($"Reading source file '{oFiles[0].Value}' successfully completed.");

            // add unit to compare results
            HashSet<string> oTreatmentUnits = new HashSet<string> { oVeriSoftReader.Parameters.RadiationUnit };

            // add treatment units
            AddTreatmentUnitsToTarget(this.TrackitDataModel, oTreatmentUnits);

            // add measuring software
            AddMeasurementSoftwareToTarget(this.TrackitDataModel, this.SoftwareInformationFromRequest.Item2, this.SoftwareInformationFromRequest.Item3, p_iId: 1, p_bUseSerialNumber: false);

            // generate measurements
            this.CreateMeasurement(oVeriSoftReader, oFiles);

            // Unlike the output-only path, the file version here comes from the executing
            // assembly, the same one whose name becomes ConverterName.
            FileVersionInfo myFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            this.TrackitDataModel.ApplicationVersion = new Version(1, 1, 0, 0);
            this.TrackitDataModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
            this.TrackitDataModel.ConverterAssemblyFileVersion = myFileVersionInfo.FileVersion;

            msro_oLogger.Debug("Finished creating intermediate  output.");
        }

        /// <summary>
        /// Builds one measurement from a reader that has already run Read. It takes the model's
        /// first treatment unit and first measuring software, and the first measuring equipment
        /// when there is one. It adds the measurement to the model, then attaches tags, parameters,
        /// data types with analyze values and limits, and measurement values, in that order. Any
        /// exception is logged with the first file's path and swallowed, so a conversion error
        /// never reaches the caller from here.
        /// </summary>
        private void CreateMeasurement(VeriSoftReaderBase p_oVeriSoftReader, IList<XElement> p_oXElements)
        {
            try
            {
                // The reader's hash code serves both as the identifier in this log line and as the
                // measurement's Guid, so the log line can be matched to the measurement it built.
                msro_oLogger.Debug($"Creating measurement '{p_oVeriSoftReader.GetHashCode()}' ...");
                // The timestamp is the conversion time from DateTime.Now, not a time read from the
                // VeriSoft file. TreatmentUnits[0] and MeasuringSoftware[0] must exist here, which
                // the Add…ToTarget calls in the conversion paths ensure.
                Measurement oNewMeasurement = new Measurement(DateTime.Now)
                    {
                        Guid = p_oVeriSoftReader.GetHashCode().ToString(),
                        TreatmentUnit = this.TrackitDataModel.TreatmentUnits[0],
                        MeasuringSoftware = this.TrackitDataModel.MeasuringSoftware[0]
                    };

                // Measuring equipment is optional. Neither conversion path adds any, so the
                // property stays unset unless the model already held equipment.
                if (this.TrackitDataModel.MeasuringEquipment.Any())
                {
                    oNewMeasurement.MeasuringEquipment = this.TrackitDataModel.MeasuringEquipment[0];
                }

                // One comment is added from the administrative data, whether or not that text is
                // empty.
                oNewMeasurement.Comments.Add(new Comment(p_oVeriSoftReader.AdministrativeData.Comment));

                // The measurement joins the model before its details are built. If a later step
                // throws, the catch below logs the error and the model keeps a partly filled
                // measurement.
                this.TrackitDataModel.Measurements.Add(oNewMeasurement);

                // create tags
                #region Create tags

                this.AddTreatmentUnitRefIdToMeasurement(oNewMeasurement);
                // The tag helpers run after the measurement is in the model and after its unit,
                // software and equipment references are set.
                this.AddMeasuringSoftwareRefIdToMeasurement(oNewMeasurement);
                this.AddMeasuringDeviceRefIdToMeasurement(oNewMeasurement);

                #endregion

                // create complete measurements
                CreateParameters(p_oVeriSoftReader, oNewMeasurement);

                // Analyze values and limits come before measurement values. Limit creation appends
                // to the shared Limits list, which is checked for an equal limit before each add.
                this.CreateDataTypesLimitsAndAnalyzeValues(p_oVeriSoftReader, oNewMeasurement);

                // ExportPath is the folder that the image and CSV names from the reader are joined
                // to.
                CreateMeasDataNode(p_oVeriSoftReader, oNewMeasurement, this.ExportPath);

                ConverterUtilities.UiInvoke();
            }
            catch (Exception e)
            {
                // Only element 0 of the file list appears in the message, whichever file the
                // failing step concerned.
                msro_oLogger.Error(string.Format(Interface.Properties.Resource.LOGERROR_ConvertingFile, p_oXElements[0].Value), e);
            }
        }

        /// <summary>
        /// Writes the compare settings onto the measurement as parameters. A blank CompareMode
        /// writes none. Any other mode writes class name, matrix compare mode and dose evaluation
        /// threshold. The two gamma modes add seven more. The Limit overload below follows the same
        /// sequence.
        /// </summary>
        private static void CreateParameters(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            msro_oLogger.Debug("Creating parameters ...");

            // Blank or whitespace compare mode means no comparison settings were read, so no
            // parameter is written, not even "Matrix compare mode".
            if (string.IsNullOrWhiteSpace(p_oVeriSoftReader.CompareParameters.CompareMode))
            {
                msro_oLogger.Debug("Creating parameters successfully completed.");
                return;
            }

            // general information
            CreateParameter_ClassName(p_oVeriSoftReader, p_oNewMeasurement);
            CreateParameter_MatrixCompareMode(p_oVeriSoftReader, p_oNewMeasurement);
            CreateParameter_DoseEvaluationThreshold(p_oVeriSoftReader, p_oNewMeasurement);
            // Only the two gamma modes add further parameters. "LocalPercDiffParameters",
            // "DiffNormValueParameters" and unknown modes stop after the three general ones.
            switch (p_oVeriSoftReader.CompareParameters.CompareMode)
            {
                case "GammaParameters2D":
                case "GammaParameters3D":
                    CreateParameter_GammaIndexCalculation(p_oVeriSoftReader, p_oNewMeasurement);
                    CreateParameter_GammaCalculationAlgorithm(p_oVeriSoftReader, p_oNewMeasurement);
                    CreateParameter_DistanceToAgreementCriteria(p_oVeriSoftReader, p_oNewMeasurement);
                    CreateParameter_DoseDifferenceCriteria(p_oVeriSoftReader, p_oNewMeasurement);
                    CreateParameter_DoseDifferenceReferral(p_oVeriSoftReader, p_oNewMeasurement);
                    CreateParameter_DoseDifferenceReferralValue(p_oVeriSoftReader, p_oNewMeasurement);
                    CreateParameter_IncreasedDoseDifferenceCriteria(p_oVeriSoftReader, p_oNewMeasurement);
                    break;
            }

            msro_oLogger.Debug("Creating parameters successfully completed.");
        }
        
        /// <summary>
        /// Limit counterpart of the measurement overload. CreateLimitType fills each limit with
        /// these parameters before its duplicate check.
        /// </summary>
        private static void CreateParameters(VeriSoftReaderBase p_oVeriSoftReader, Limit p_oLimit)
        {
            msro_oLogger.Debug("Creating parameters ...");

            // With a blank mode the limit keeps no compare parameters.
            if (string.IsNullOrWhiteSpace(p_oVeriSoftReader.CompareParameters.CompareMode))
            {
                msro_oLogger.Debug("Creating parameters successfully completed.");
                return;
            }

            // general information
            CreateParameter_ClassName(p_oVeriSoftReader, p_oLimit);
            CreateParameter_MatrixCompareMode(p_oVeriSoftReader, p_oLimit);
            CreateParameter_DoseEvaluationThreshold(p_oVeriSoftReader, p_oLimit);

            // Same rule as for measurements: only gamma modes get the gamma-specific parameters,
            // so a limit's parameter set matches that of its measurement.
            switch (p_oVeriSoftReader.CompareParameters.CompareMode)
            {
                case "GammaParameters2D":
                case "GammaParameters3D":
                    CreateParameter_GammaIndexCalculation(p_oVeriSoftReader, p_oLimit);
                    CreateParameter_GammaCalculationAlgorithm(p_oVeriSoftReader, p_oLimit);
                    CreateParameter_DistanceToAgreementCriteria(p_oVeriSoftReader, p_oLimit);
                    CreateParameter_DoseDifferenceCriteria(p_oVeriSoftReader, p_oLimit);
                    CreateParameter_DoseDifferenceReferral(p_oVeriSoftReader, p_oLimit);
                    CreateParameter_DoseDifferenceReferralValue(p_oVeriSoftReader, p_oLimit);
                    CreateParameter_IncreasedDoseDifferenceCriteria(p_oVeriSoftReader, p_oLimit);
                    break;
            }

            msro_oLogger.Debug("Creating parameters successfully completed.");
        }

        /// <summary>
        /// Generic over the target so one helper serves both Measurement and Limit; T goes
        /// unchanged to the base CreateParameter. The class name is skipped when null, empty or
        /// whitespace.
        /// </summary>
        private static void CreateParameter_ClassName<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.Parameters.Classname))
            {
                // String parameters in this class pass -1 as the digit count, while numeric ones
                // pass 1 or 2.
                CreateParameter(
                    p_oNewMeasurement,
                    parameterName: "Class name",
                    parameterValueType: ParameterValueType.String,
                    unitOfParameterValue: null,
                    valueOfParameter: p_oVeriSoftReader.Parameters.Classname,
                    numberOfDigits: -1);
            }
        }

        /// <summary>
        /// Written only when the reader found a distance-to-agreement value. It is stored as a
        /// Double in mm with one digit.
        /// </summary>
        private static void CreateParameter_DistanceToAgreementCriteria<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.DistanceToAgreement.HasValue)
            {
                // ToStoreString turns the number into the stored text, as it does for every
                // numeric parameter here.
                CreateParameter(
                    p_oNewMeasurement,
                    parameterName: "Distance to agreement criteria",
                    parameterValueType: ParameterValueType.Double,
                    unitOfParameterValue: "mm",
                    valueOfParameter: BaseTypes.ToStoreString(p_oVeriSoftReader.CompareParameters.DistanceToAgreement.Value),
                    numberOfDigits: 1);
            }
        }

        /// <summary>
        /// Dose difference is stored in percent with one digit, and only when the reader supplied a
        /// value.
        /// </summary>
        private static void CreateParameter_DoseDifferenceCriteria<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.DoseDifference.HasValue)
            {
                CreateParameter(
                    p_oNewMeasurement,
                    parameterName: "Dose difference criteria",
                    parameterValueType: ParameterValueType.Double,
                    unitOfParameterValue: "%",
                    valueOfParameter: BaseTypes.ToStoreString(p_oVeriSoftReader.CompareParameters.DoseDifference.Value),
                    numberOfDigits: 1);
            }
        }

        /// <summary>
        /// Maps the numeric DoseMaximumMode to an enum description: 1 gives MaxDose, 2 gives
        /// LocalDose, 3 gives UserDefinedDoseValue.
        /// </summary>
        private static void CreateParameter_DoseDifferenceReferral<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.DoseMaximumMode.HasValue)
            {
                string strValue = string.Empty;
                // Any other mode value, such as 0 or 4, leaves strValue empty. The parameter is
                // still written, with an empty value.
                switch (p_oVeriSoftReader.CompareParameters.DoseMaximumMode.Value)
                {
                    case 1:
                        strValue = EnumsDoseDifferenceReferral.MaxDose.GetDescription();
                        break;
                    case 2:
                        strValue = EnumsDoseDifferenceReferral.LocalDose.GetDescription();
                        break;
                    case 3:
                        strValue = EnumsDoseDifferenceReferral.UserDefinedDoseValue.GetDescription();
                        break;
                }

                // Written whenever a mode value exists, even when the switch found no match.
                CreateParameter(
                    p_oNewMeasurement,
                    parameterName: "Dose difference referral",
                    parameterValueType: ParameterValueType.String,
                    unitOfParameterValue: null,
                    valueOfParameter: strValue,
                    numberOfDigits: -1);
            }
        }

        /// <summary>
        /// The referral dose value only matters for a user-defined referral. It is written only
        /// when both the value and the mode are present and the mode equals 3, the same number that
        /// maps to UserDefinedDoseValue above.
        /// </summary>
        private static void CreateParameter_DoseDifferenceReferralValue<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.DoseMaximumValue.HasValue)
            {
                if (p_oVeriSoftReader.CompareParameters.DoseMaximumMode.HasValue)
                {
                    switch (p_oVeriSoftReader.CompareParameters.DoseMaximumMode.Value)
                    {
                        // Stored in Gy with two digits, one more than the percentage parameters.
                        case 3:
                            CreateParameter(
                                p_oNewMeasurement,
                                parameterName: "Dose difference referral value",
                                parameterValueType: ParameterValueType.Double,
                                unitOfParameterValue: "Gy",
                                valueOfParameter: BaseTypes.ToStoreString(p_oVeriSoftReader.CompareParameters.DoseMaximumValue.Value),
                                numberOfDigits: 2);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Three conditions must hold: the suppress flag was read, it is true, and a threshold
        /// value exists. A false flag writes nothing, even if a threshold value was read.
        /// </summary>
        private static void CreateParameter_DoseEvaluationThreshold<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.UseSuppressDoseBelow.HasValue)
            {
                if (p_oVeriSoftReader.CompareParameters.UseSuppressDoseBelow.Value)
                {
                    if (p_oVeriSoftReader.CompareParameters.SuppressDoseBelowThreshold.HasValue)
                    {
                        CreateParameter(
                            p_oNewMeasurement,
                            parameterName: "Dose evaluation threshold",
                            parameterValueType: ParameterValueType.Double,
                            unitOfParameterValue: "%",
                            valueOfParameter: BaseTypes.ToStoreString(p_oVeriSoftReader.CompareParameters.SuppressDoseBelowThreshold.Value),
                            numberOfDigits: 1);
                    }
                }
            }
        }

        /// <summary>
        /// Compared with null instead of HasValue, which has the same effect on a nullable value. 0
        /// maps to Low and 1 to Ju.
        /// </summary>
        private static void CreateParameter_GammaCalculationAlgorithm<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.GammaCalculationAlgorithm != null)
            {
                string strValue = string.Empty;

                // Any other algorithm number leaves the value empty, and the parameter is still
                // written.
                switch (p_oVeriSoftReader.CompareParameters.GammaCalculationAlgorithm)
                {
                    case 0:
                        strValue = EnumsGammaIndexCalculation.Low.GetDescription();
                        break;
                    case 1:
                        strValue = EnumsGammaIndexCalculation.Ju.GetDescription();
                        break;
                }

                // Written for every present algorithm value, matched or not.
                CreateParameter(
                    p_oNewMeasurement,
                    parameterName: "Gamma calculation algorithm",
                    parameterValueType: ParameterValueType.String,
                    unitOfParameterValue: null,
                    valueOfParameter: strValue,
                    numberOfDigits: -1);
            }
        }

        /// <summary>
        /// The numbering here differs from DoseDifferenceReferral: 0 gives LocalDose and 1 gives
        /// MaxDose, both taken from the same referral enum.
        /// </summary>
        private static void CreateParameter_GammaIndexCalculation<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.GammaIndexCalculation.HasValue)
            {
                string strValue = string.Empty;
                // Values other than 0 and 1 give an empty string, which is still written as the
                // parameter value.
                switch (p_oVeriSoftReader.CompareParameters.GammaIndexCalculation)
                {
                    case 0:
                        strValue = EnumsDoseDifferenceReferral.LocalDose.GetDescription();
                        break;
                    case 1:
                        strValue = EnumsDoseDifferenceReferral.MaxDose.GetDescription();
                        break;
                }

                CreateParameter(
                    p_oNewMeasurement,
                    parameterName: "Gamma index calculation",
                    parameterValueType: ParameterValueType.String,
                    unitOfParameterValue: null,
                    valueOfParameter: strValue,
                    numberOfDigits: -1);
            }
        }

        /// <summary>
        /// Runs only when the increased-dose-difference flag was read and is true. The two
        /// parameters below are then written independently, each only if its own value exists.
        /// </summary>
        private static void CreateParameter_IncreasedDoseDifferenceCriteria<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
            if (p_oVeriSoftReader.CompareParameters.UseIncreasedDoseDifference.HasValue)
            {
                if (p_oVeriSoftReader.CompareParameters.UseIncreasedDoseDifference.Value)
                {
                    // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
                    if (p_oVeriSoftReader.CompareParameters.IncreasedDoseDifference.HasValue)
                    {
                        CreateParameter(
                            p_oNewMeasurement,
                            parameterName: "Increased dose difference criteria",
                            parameterValueType: ParameterValueType.Double,
                            unitOfParameterValue: "%",
                            valueOfParameter: BaseTypes.ToStoreString(p_oVeriSoftReader.CompareParameters.IncreasedDoseDifference.Value),
                            numberOfDigits: 1);
                    }

                    // CREATE PARAMETER IF SUFFICED %%%%%%%%%%%%%%%%%%%%%%%%%%
                    if (p_oVeriSoftReader.CompareParameters.IncreasedThreshold.HasValue)
                    {
                        // The threshold is stored in Gy with one digit, unlike the criterion
                        // above, which is in percent.
                        CreateParameter(
                            p_oNewMeasurement,
                            parameterName: "Increased dose criteria threshold",
                            parameterValueType: ParameterValueType.Double,
                            unitOfParameterValue: "Gy",
                            valueOfParameter: BaseTypes.ToStoreString(p_oVeriSoftReader.CompareParameters.IncreasedThreshold.Value),
                            numberOfDigits: 1);
                    }
                }
            }
        }

        /// <summary>
        /// Always writes a "Matrix compare mode" parameter, even for an unknown mode, in which case
        /// the value is an empty string. CreateParameters calls it only for a non-blank mode.
        /// </summary>
        private static void CreateParameter_MatrixCompareMode<T>(VeriSoftReaderBase p_oVeriSoftReader, T p_oNewMeasurement)
        {
            string strValue = string.Empty;

            switch (p_oVeriSoftReader.CompareParameters.CompareMode)
            {
                case "GammaParameters2D":
                    strValue = EnumsMatrixCompareMode.Gamma2D.GetDescription();
                    break;
                case "GammaParameters3D":
                    // Only an IsVolumeCompare of exactly 1 selects the volume variant. Null, 0 or
                    // any other number gives plain Gamma3D.
                    if (p_oVeriSoftReader.CompareParameters.IsVolumeCompare == 1)
                    {
                        strValue = EnumsMatrixCompareMode.Gamma3Dvolume.GetDescription();
                    }
                    else
                    {
                        strValue = EnumsMatrixCompareMode.Gamma3D.GetDescription();
                    }

                    break;
                case "LocalPercDiffParameters":
                    strValue = EnumsMatrixCompareMode.LocalPercDifference.GetDescription();
                    break;
                case "DiffNormValueParameters":
                    strValue = EnumsMatrixCompareMode.DoNPercdiffRefNormValue.GetDescription();
                    break;
            }

            // Unconditional: the parameter is written whatever the switch above chose.
            CreateParameter(
                p_oNewMeasurement,
                parameterName: "Matrix compare mode",
                parameterValueType: ParameterValueType.String,
                unitOfParameterValue: null,
                valueOfParameter: strValue,
                numberOfDigits: -1);
        }

        /// <summary>
        /// Formats the compare maximum's in-plane position as "LR=&lt;x&gt;/ TG=&lt;y&gt;", each
        /// number through ToStoreString. Null-conditional access means a missing reader, Results,
        /// CompareResults or Maximum yields null instead of throwing.
        /// </summary>
        private static string CreateCompareResultsMaximumPosition(VeriSoftReaderBase p_oVeriSoftReader)
        {
            float? fltPositionX = p_oVeriSoftReader?.Results?.CompareResults?.Maximum?.PositionX;
            float? fltPositionY = p_oVeriSoftReader?.Results?.CompareResults?.Maximum?.PositionY;
            // Both coordinates are needed. If either one is missing the method returns null, and
            // no partial "LR=" text is produced.
            if (fltPositionX == null || fltPositionY == null)
            {
                return null;
            }

            // The separator is "/ " with a trailing space. This matches the LR/TG/BT and X/Y/Z
            // strings built elsewhere in this class.
            return $"LR={BaseTypes.ToStoreString(fltPositionX.Value)}/ TG={BaseTypes.ToStoreString(fltPositionY.Value)}";
        }

        /// <summary>
        /// Mirror of the maximum helper for the compare minimum, with the same null handling and
        /// the same "LR=&lt;x&gt;/ TG=&lt;y&gt;" format.
        /// </summary>
        private static string CreateCompareResultsMinimumPosition(VeriSoftReaderBase p_oVeriSoftReader)
        {
            float? fltPositionX = p_oVeriSoftReader?.Results?.CompareResults?.Minimum?.PositionX;
            float? fltPositionY = p_oVeriSoftReader?.Results?.CompareResults?.Minimum?.PositionY;
            if (fltPositionX == null || fltPositionY == null)
            {
                return null;
            }

            return $"LR={BaseTypes.ToStoreString(fltPositionX.Value)}/ TG={BaseTypes.ToStoreString(fltPositionY.Value)}";
        }

        /// <summary>
        /// Adds the measurement values: accessory devices, images, file lists, geometry,
        /// statistics, administrative data, the software string and the embedded project file.
        /// Entries checked with "is VeriSoftReaderProject" cast DataSet to DataSetProject and
        /// Images to ImagesProject, so output-only readers get just the common subset. Image and
        /// CSV names are joined with p_strExportPath. The mode-specific location values are added
        /// partway through by the compare-mode switch.
        /// </summary>
        private static void CreateMeasDataNode(
            VeriSoftReaderBase p_oVeriSoftReader,
            Measurement p_oNewMeasurement,
            string p_strExportPath)
        {
            msro_oLogger.Debug("Creating measurement values ...");
            ConverterUtilities.UiInvoke();

            // create device for device
            if (p_oVeriSoftReader is VeriSoftReaderProject && ((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_A.HasValue)
            {
                // The type check comes first in each condition, and && short-circuits, so the
                // DataSetProject cast is never reached for output-only readers.
                CreateMeasValue(
                    p_oNewMeasurement,
                    ConverterUtilities.GetScanDeviceForDisplay(((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_A.Value),
                    attributeNameOrDescriptor: "Accessory data set A",
                    valueTypeOfMeasurementValue: MeasValueType.String,
                    unitOfMeasurementValue: null);
            }

            // create device for device
            if (p_oVeriSoftReader is VeriSoftReaderProject && ((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_B.HasValue)
            {
                CreateMeasValue(
                    p_oNewMeasurement,
                    ConverterUtilities.GetScanDeviceForDisplay(((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_B.Value),
                    attributeNameOrDescriptor: "Accessory data set B",
                    valueTypeOfMeasurementValue: MeasValueType.String,
                    unitOfMeasurementValue: null);
            }

            // comparison results
            if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.Images.ImageCompare))
            {
                // Joins the export folder with the reader's image name and stores it under the
                // fixed descriptor "Comparison result.jpg".
                CreateMeasValueImage(p_oNewMeasurement, Path.Combine(p_strExportPath, p_oVeriSoftReader.Images.ImageCompare), "Comparison result.jpg");
            }

            // compose offset of data set (only projects)
            if (p_oVeriSoftReader is VeriSoftReaderProject && ((DataSetProject)p_oVeriSoftReader.DataSet).ComposeOffsetA.HasValue)
            {
                // The offset value is cast to float before formatting, so it passes through the
                // float overload of ToStoreString.
                CreateMeasValue(
                    p_oNewMeasurement,
                    BaseTypes.ToStoreString((float)((DataSetProject)p_oVeriSoftReader.DataSet).ComposeOffsetA.Value),
                    attributeNameOrDescriptor: "Compose offset data set A",
                    valueTypeOfMeasurementValue: MeasValueType.Double,
                    unitOfMeasurementValue: "mm");
            }

            // compose offset of data set (only projects)
            if (p_oVeriSoftReader is VeriSoftReaderProject && ((DataSetProject)p_oVeriSoftReader.DataSet).ComposeOffsetB.HasValue)
            {
                CreateMeasValue(
                    p_oNewMeasurement,
                    BaseTypes.ToStoreString((float)((DataSetProject)p_oVeriSoftReader.DataSet).ComposeOffsetB.Value),
                    attributeNameOrDescriptor: "Compose offset data set B",
                    valueTypeOfMeasurementValue: MeasValueType.Double,
                    unitOfMeasurementValue: "mm");
            }

            // couch angles of data set (only projects)
            if (p_oVeriSoftReader is VeriSoftReaderProject)
            {
                // Each list entry becomes its own value named with a 1-based counter. A list [0,
                // 90] for set A yields "Couch angle data set A 1" = 0 and "Couch angle data set A
                // 2" = 90. Null or empty lists add nothing.
                IList<float> oCouchAngleListA = ((DataSetProject)p_oVeriSoftReader.DataSet).CouchAngleListA;
                IList<float> oCouchAngleListB = ((DataSetProject)p_oVeriSoftReader.DataSet).CouchAngleListB;
                if (oCouchAngleListA != null && oCouchAngleListA.Count > 0)
                {
                    // The counter is local to each list, so numbering for set B starts again at 1.
                    int iCounter = 1;
                    foreach (float fltValue in oCouchAngleListA)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: BaseTypes.ToStoreString(fltValue),
                            attributeNameOrDescriptor: $"Couch angle data set A {iCounter}",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "°");

                        iCounter++;
                    }
                }

                if (oCouchAngleListB != null && oCouchAngleListB.Count > 0)
                {
                    int iCounter = 1;
                    foreach (float fltValue in oCouchAngleListB)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: BaseTypes.ToStoreString(fltValue),
                            attributeNameOrDescriptor: $"Couch angle data set B {iCounter}",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "°");

                        iCounter++;
                    }
                }
            }

            // file data set A
            if (p_oVeriSoftReader.DataSet.FilesA.Count > 0)
            {
                // Plain file names from both reader kinds, numbered from 1 per set: "Data set A
                // file 1", "Data set A file 2" and so on. These lists are read without a null
                // check, unlike the couch angle lists.
                int iCounter = 1;
                foreach (string strFile in p_oVeriSoftReader.DataSet.FilesA)
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        valueOfMeasurementValue: strFile,
                        attributeNameOrDescriptor: $"Data set A file {iCounter}",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: null);

                    iCounter++;
                }
            }

            // file data set B
            if (p_oVeriSoftReader.DataSet.FilesB.Count > 0)
            {
                int iCounter = 1;
                foreach (string strFile in p_oVeriSoftReader.DataSet.FilesB)
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        valueOfMeasurementValue: strFile,
                        attributeNameOrDescriptor: $"Data set B file {iCounter}",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: null);

                    iCounter++;
                }
            }

            // file dose distribution data set A
            if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.Images.DoseDistributionDataSetA))
            {
                // The descriptor comes from a template with "<slice orientation>" replaced. A
                // manipulation direction wins over the data set's lowercased orientation. For
                // example, SliceDirectionA "coronal" gives "Dose distribution coronal slice data
                // set A.jpg".
                string strDoseDistributionAttributeName;
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    if (p_oVeriSoftReader.Manipulations.SliceDirectionA != null)
                    {
                        strDoseDistributionAttributeName = "Dose distribution <slice orientation> slice data set A.jpg".Replace("<slice orientation>", p_oVeriSoftReader.Manipulations.SliceDirectionA);
                    }
                    else
                    {
                        strDoseDistributionAttributeName = "Dose distribution <slice orientation> slice data set A.jpg".Replace("<slice orientation>", ((DataSetProject)p_oVeriSoftReader.DataSet).SliceOrientationA.ToLower());
                    }
                }
                else
                {
                    // For output-only readers the placeholder is removed, leaving two spaces:
                    // "Dose distribution  slice data set A.jpg".
                    strDoseDistributionAttributeName = "Dose distribution <slice orientation> slice data set A.jpg".Replace("<slice orientation>", string.Empty);
                }

                CreateMeasValueImage(p_oNewMeasurement, Path.Combine(p_strExportPath, p_oVeriSoftReader.Images.DoseDistributionDataSetA), strDoseDistributionAttributeName);
            }

            // file dose distribution data set B
            if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.Images.DoseDistributionDataSetB))
            {
                string strDoseDistributionAttributeName;
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    if (p_oVeriSoftReader.Manipulations.SliceDirectionB != null)
                    {
                        strDoseDistributionAttributeName = "Dose distribution <slice orientation> slice data set B.jpg".Replace("<slice orientation>", p_oVeriSoftReader.Manipulations.SliceDirectionB);
                    }
                    else
                    {
                        strDoseDistributionAttributeName = "Dose distribution <slice orientation> slice data set B.jpg".Replace("<slice orientation>", ((DataSetProject)p_oVeriSoftReader.DataSet).SliceOrientationB.ToLower());
                    }
                }
                else
                {
                    strDoseDistributionAttributeName = "Dose distribution <slice orientation> slice data set B.jpg".Replace("<slice orientation>", string.Empty);
                }

                CreateMeasValueImage(p_oNewMeasurement, Path.Combine(p_strExportPath, p_oVeriSoftReader.Images.DoseDistributionDataSetB), strDoseDistributionAttributeName);
            }

            // general information
            {
                // evaluated dose points
                if (p_oVeriSoftReader.Results.Statistics.EvaluatedDosePointsAbs.HasValue)
                {
                    // Nullable ToString gives the plain integer text, stored as a Long with no
                    // unit.
                    CreateMeasValue(
                        p_oNewMeasurement,
                        p_oVeriSoftReader.Results.Statistics.EvaluatedDosePointsAbs.ToString(),
                        attributeNameOrDescriptor: "Evaluated dose points",
                        valueTypeOfMeasurementValue: MeasValueType.Long,
                        unitOfMeasurementValue: null);
                }

                // evaluated dose points
                if (p_oVeriSoftReader.Results.Statistics.EvaluatedDosePointsRel.HasValue)
                {
                    // The relative count goes through ToStoreString and is stored in percent,
                    // unlike the absolute count above.
                    CreateMeasValue(
                        p_oNewMeasurement,
                        BaseTypes.ToStoreString(p_oVeriSoftReader.Results.Statistics.EvaluatedDosePointsRel.Value),
                        attributeNameOrDescriptor: "Evaluated dose points (relative)",
                        valueTypeOfMeasurementValue: MeasValueType.Double,
                        unitOfMeasurementValue: "%");
                }

                // file histogram (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject && !string.IsNullOrWhiteSpace(((ImagesProject)p_oVeriSoftReader.Images).ImageHistogram))
                {
                    // Histogram images exist only on project readers, whose Images object is cast
                    // to ImagesProject to reach ImageHistogram.
                    CreateMeasValueImage(p_oNewMeasurement, Path.Combine(p_strExportPath, ((ImagesProject)p_oVeriSoftReader.Images).ImageHistogram), "Gamma 3D volume histogram.jpg");
                }

                // institution
                if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.AdministrativeData.Institution))
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        p_oVeriSoftReader.AdministrativeData.Institution,
                        attributeNameOrDescriptor: "Institution",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: null);
                }

                // create additional measurement values (for different comparisons)
                switch (p_oVeriSoftReader.CompareParameters.CompareMode)
                {
                    // Every mode except volume 3D stores 2D absolute-difference locations. Each
                    // mode then adds its own passing criterion and locations. A blank or unknown
                    // mode adds none of these.
                    case "GammaParameters2D":
                        CreateMeasValues_AbsoluteDifferences_2D(p_oVeriSoftReader, p_oNewMeasurement);
                        CreateMeasValueNodes_Gamma2D(p_oVeriSoftReader, p_oNewMeasurement);
                        break;
                    case "LocalPercDiffParameters":
                        CreateMeasValues_AbsoluteDifferences_2D(p_oVeriSoftReader, p_oNewMeasurement);
                        CreateMeasValueNodes_Lpd(p_oVeriSoftReader, p_oNewMeasurement);
                        break;
                    case "DiffNormValueParameters":
                        CreateMeasValues_AbsoluteDifferences_2D(p_oVeriSoftReader, p_oNewMeasurement);
                        CreateMeasValueNodes_Don(p_oVeriSoftReader, p_oNewMeasurement);
                        break;
                    case "GammaParameters3D":
                        // Same rule as for the matrix compare mode: IsVolumeCompare must equal
                        // exactly 1 to select the 3D absolute-difference locations with a Slice
                        // coordinate.
                        if (p_oVeriSoftReader.CompareParameters.IsVolumeCompare == 1)
                        {
                            CreateMeasValues_AbsoluteDifferences_3D(p_oVeriSoftReader, p_oNewMeasurement);
                        }
                        else
                        {
                            CreateMeasValues_AbsoluteDifferences_2D(p_oVeriSoftReader, p_oNewMeasurement);
                        }

                        CreateMeasValueNodes_Gamma3D(p_oVeriSoftReader, p_oNewMeasurement);
                        break;
                }

                // off-axis shift (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // The tuple's three components are written as "LR=…/ TG=…/ BT=…" in item order
                    // 1, 2, 3.
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).OffAxisPhantomShiftA != null)
                    {
                        Tuple<float?, float?, float?> oData = ((DataSetProject)p_oVeriSoftReader.DataSet).OffAxisPhantomShiftA;
                        string strValue = $"LR={BaseTypes.ToStoreString(oData.Item1.Value)}/ TG={BaseTypes.ToStoreString(oData.Item2.Value)}/ BT={BaseTypes.ToStoreString(oData.Item3.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: strValue,
                            attributeNameOrDescriptor: "Off-axis shift data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }

                    if (((DataSetProject)p_oVeriSoftReader.DataSet).OffAxisPhantomShiftB != null)
                    {
                        Tuple<float?, float?, float?> oData = ((DataSetProject)p_oVeriSoftReader.DataSet).OffAxisPhantomShiftB;
                        string strValue = $"LR={BaseTypes.ToStoreString(oData.Item1.Value)}/ TG={BaseTypes.ToStoreString(oData.Item2.Value)}/ BT={BaseTypes.ToStoreString(oData.Item3.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: strValue,
                            attributeNameOrDescriptor: "Off-axis shift data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                }

                // create measuring device to measurements (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // The detector number becomes a detector key and then a display name, which is
                    // stored as a string for each set that has a detector.
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).Detector_A.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: Conversion.GetDisplayName(DefinesToDetectorArray.GetDetectorKey(((DataSetProject)p_oVeriSoftReader.DataSet).Detector_A.Value)),
                            attributeNameOrDescriptor: "Measuring device data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                }

                // create measuring device data set B (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).Detector_B.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: Conversion.GetDisplayName(DefinesToDetectorArray.GetDetectorKey(((DataSetProject)p_oVeriSoftReader.DataSet).Detector_B.Value)),
                            attributeNameOrDescriptor: "Measuring device data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                }

                // patient id
                if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.AdministrativeData.PatientId))
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        p_oVeriSoftReader.AdministrativeData.PatientId,
                        attributeNameOrDescriptor: "Patient ID",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: null);
                }

                // patient name
                if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.AdministrativeData.PatientName))
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        p_oVeriSoftReader.AdministrativeData.PatientName,
                        attributeNameOrDescriptor: "Patient name",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: null);
                }

                // pdd files in VOP data
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // PDD file lists are read without null or count checks, and each set's entries
                    // are numbered from 1. The shared counter is reset to 1 before set B.
                    int iCounter = 1;
                    foreach (string strFile in ((DataSetProject)p_oVeriSoftReader.DataSet).PddFilesA)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            strFile,
                            attributeNameOrDescriptor: $"PDD file {iCounter} data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                        iCounter++;
                    }

                    iCounter = 1;
                    foreach (string strFile in ((DataSetProject)p_oVeriSoftReader.DataSet).PddFilesB)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            strFile,
                            attributeNameOrDescriptor: $"PDD file {iCounter} data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                        iCounter++;
                    }
                }

                // phantom length for data set A
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // Stored with nullable ToString instead of ToStoreString, so the value text
                    // follows the default number formatting of the current thread.
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthA.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthA.ToString(),
                            attributeNameOrDescriptor: "Phantom length data set A",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "mm");
                    }

                    // phantom length for data set B
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthB.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthB.ToString(),
                            attributeNameOrDescriptor: "Phantom length data set B",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "mm");
                    }
                }

                // phantom length for data set A
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // The SRS phantom lengths are written under the same descriptors as the plain
                    // phantom lengths above. A data set that has both therefore gets two values
                    // with one name.
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthSRS_A.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthSRS_A.ToString(),
                            attributeNameOrDescriptor: "Phantom length data set A",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "mm");
                    }

                    // phantom length for data set B
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthSRS_B.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).PhantomLengthSRS_B.ToString(),
                            attributeNameOrDescriptor: "Phantom length data set B",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "mm");
                    }
                }

                // physicist
                if (!string.IsNullOrWhiteSpace(p_oVeriSoftReader.AdministrativeData.Operator))
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        p_oVeriSoftReader.AdministrativeData.Operator,
                        attributeNameOrDescriptor: "Physicist",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: null);
                }

                // RED for data set A
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).RelativeElectronDensityA.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: BaseTypes.ToStoreString(((DataSetProject)p_oVeriSoftReader.DataSet).RelativeElectronDensityA.Value),
                            attributeNameOrDescriptor: "Relative electron density (reconst.) data set A",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: null);
                    }

                    // RED for data set B
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).RelativeElectronDensityB.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: BaseTypes.ToStoreString(((DataSetProject)p_oVeriSoftReader.DataSet).RelativeElectronDensityB.Value),
                            attributeNameOrDescriptor: "Relative electron density (reconst.) data set B",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: null);
                    }
                }

                // measuring device (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // The interpolated string only wraps a literal, so the stored descriptor is
                    // "Device ID {0} data set A" with the braces kept as text.
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_A.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_A.GetDisplayName(),
                            attributeNameOrDescriptor: $"{"Device ID {0}"} data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }

                    if (((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_B.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).ScanDevice_B.GetDisplayName(),
                            attributeNameOrDescriptor: $"{"Device ID {0}"} data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                }

                // SDD for data set A
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // The stored value is ten times the read value, with unit mm. A read SDD of 10
                    // is stored as 100.
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).SDD_A.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: BaseTypes.ToStoreString(((DataSetProject)p_oVeriSoftReader.DataSet).SDD_A.Value * 10),
                            attributeNameOrDescriptor: "SDD data set A",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "mm");
                    }

                    // SDD for data set B
                    if (((DataSetProject)p_oVeriSoftReader.DataSet).SDD_B.HasValue)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: BaseTypes.ToStoreString(((DataSetProject)p_oVeriSoftReader.DataSet).SDD_B.Value * 10),
                            attributeNameOrDescriptor: "SDD data set B",
                            valueTypeOfMeasurementValue: MeasValueType.Double,
                            unitOfMeasurementValue: "mm");
                    }
                }

                // slice orientation for data set A
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // A manipulation direction takes precedence. Otherwise the data set
                    // orientation is used, lowercased, and only when it is not blank, so at most
                    // one orientation value is written per set.
                    if (p_oVeriSoftReader.Manipulations.SliceDirectionA != null)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: p_oVeriSoftReader.Manipulations.SliceDirectionA,
                            attributeNameOrDescriptor: "Slice orientation data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                    else if (!string.IsNullOrWhiteSpace(((DataSetProject)p_oVeriSoftReader.DataSet).SliceOrientationA))
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).SliceOrientationA.ToLower(),
                            attributeNameOrDescriptor: "Slice orientation data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }

                    // slice orientation for data set B
                    if (p_oVeriSoftReader.Manipulations.SliceDirectionB != null)
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: p_oVeriSoftReader.Manipulations.SliceDirectionB,
                            attributeNameOrDescriptor: "Slice orientation data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                    else if (!string.IsNullOrWhiteSpace(((DataSetProject)p_oVeriSoftReader.DataSet).SliceOrientationB))
                    {
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: ((DataSetProject)p_oVeriSoftReader.DataSet).SliceOrientationB.ToLower(),
                            attributeNameOrDescriptor: "Slice orientation data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: null);
                    }
                }

                // slice position for data set A
                if (p_oVeriSoftReader.DataSet.FileDepthA.HasValue)
                {
                    // Available to both reader kinds. The depth is cast to float before
                    // formatting, and the unit is mm.
                    CreateMeasValue(
                        p_oNewMeasurement,
                        valueOfMeasurementValue: BaseTypes.ToStoreString((float)p_oVeriSoftReader.DataSet.FileDepthA.Value),
                        attributeNameOrDescriptor: "Slice position data set A",
                        valueTypeOfMeasurementValue: MeasValueType.Double,
                        unitOfMeasurementValue: "mm");
                }

                // slice position for data set B
                if (p_oVeriSoftReader.DataSet.FileDepthB.HasValue)
                {
                    CreateMeasValue(
                        p_oNewMeasurement,
                        valueOfMeasurementValue: BaseTypes.ToStoreString((float)p_oVeriSoftReader.DataSet.FileDepthB.Value),
                        attributeNameOrDescriptor: "Slice position data set B",
                        valueTypeOfMeasurementValue: MeasValueType.Double,
                        unitOfMeasurementValue: "mm");
                }

                // software
                string strSoftware = $"{p_oVeriSoftReader.SoftwareInformation.Item2} {p_oVeriSoftReader.SoftwareInformation.Item3}";
                // Written unconditionally as "<Item2> <Item3>", joined by one space. The unit is
                // string.Empty here, where most other values pass null.
                CreateMeasValue(
                    p_oNewMeasurement,
                    valueOfMeasurementValue: strSoftware,
                    attributeNameOrDescriptor: string.Format("Software ID {0}", "1"),
                    valueTypeOfMeasurementValue: MeasValueType.String,
                    unitOfMeasurementValue: string.Empty);

                // Total dose points
                if (p_oVeriSoftReader.Results.Statistics.NumberOfDosePoints.HasValue)
                {
                    // Total dose points is stored as a Long, like the evaluated count, and only
                    // when present.
                    CreateMeasValue(
                        p_oNewMeasurement,
                        p_oVeriSoftReader.Results.Statistics.NumberOfDosePoints.ToString(),
                        attributeNameOrDescriptor: "Total dose points",
                        valueTypeOfMeasurementValue: MeasValueType.Long,
                        unitOfMeasurementValue: null);
                }

                // file of project (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject && ((VeriSoftReaderProject)p_oVeriSoftReader).ProjectFile != null)
                {
                    // XmlResolver is null, so loading the project file does not fetch DTDs or
                    // other external resources. The whole document's InnerXml text is stored as
                    // one string value named "VeriSoft project.vsp".
                    XmlDocument oXmlAdditonalData = new XmlDocument { XmlResolver = null };
                    oXmlAdditonalData.Load(((VeriSoftReaderProject)p_oVeriSoftReader).ProjectFile);
                    CreateMeasValue(p_oNewMeasurement, oXmlAdditonalData.InnerXml, "VeriSoft project.vsp", MeasValueType.String, null);
                }

                // isodose levels
                if (p_oVeriSoftReader is VeriSoftReaderProject && ((VeriSoftReaderProject)p_oVeriSoftReader).Results.VolumeCompareIsodoseLevels != null)
                {
                    // The isodose levels file name is passed through the image helper with a .csv
                    // descriptor, joined with the export folder like the images.
                    CreateMeasValueImage(p_oNewMeasurement, Path.Combine(p_strExportPath, p_oVeriSoftReader.Results.VolumeCompareIsodoseLevels), "Volume compare isodose levels.csv");
                }

                // voxel side length for data set A (only projects)
                if (p_oVeriSoftReader is VeriSoftReaderProject)
                {
                    // All three voxel side lengths must exist before the "X=…/ Y=…/ Z=…" string is
                    // built. A tuple with any null item writes nothing.
                    DataSetProject oDataSet = (DataSetProject)p_oVeriSoftReader.DataSet;
                    if ((oDataSet.VoxelSideLengthA != null) && (oDataSet.VoxelSideLengthA.Item1 != null) && (oDataSet.VoxelSideLengthA.Item2 != null) && (oDataSet.VoxelSideLengthA.Item3 != null))
                    {
                        string strValue = $"X={BaseTypes.ToStoreString(oDataSet.VoxelSideLengthA.Item1.Value)}/ Y={BaseTypes.ToStoreString(oDataSet.VoxelSideLengthA.Item2.Value)}/ Z={BaseTypes.ToStoreString(oDataSet.VoxelSideLengthA.Item3.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: strValue,
                            attributeNameOrDescriptor: "Voxel side length (reconst.) data set A",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: "mm");
                    }

                    // voxel side length for data set B
                    if ((oDataSet.VoxelSideLengthB != null) && (oDataSet.VoxelSideLengthB.Item1 != null) && (oDataSet.VoxelSideLengthB.Item2 != null) && (oDataSet.VoxelSideLengthB.Item3 != null))
                    {
                        string strValue = $"X={BaseTypes.ToStoreString(oDataSet.VoxelSideLengthB.Item1.Value)}/ Y={BaseTypes.ToStoreString(oDataSet.VoxelSideLengthB.Item2.Value)}/ Z={BaseTypes.ToStoreString(oDataSet.VoxelSideLengthB.Item3.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            valueOfMeasurementValue: strValue,
                            attributeNameOrDescriptor: "Voxel side length (reconst.) data set B",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: "mm");
                    }
                }

                // Reached only when every step above succeeded. An exception skips this log line
                // and goes to CreateMeasurement's handler.
                msro_oLogger.Debug("Creating measurement values successfully completed.");
                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Values for the difference-of-normalized-value mode: the passing criterion without a
        /// unit, and max/min locations in the 2D "LR/ TG" form.
        /// </summary>
        private static void CreateMeasValueNodes_Don(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            if (p_oVeriSoftReader.Results.Settings.PassingCriteria.HasValue)
            {
                CreateMeasValue(
                    p_oNewMeasurement,
                    BaseTypes.ToStoreString(p_oVeriSoftReader.Results.Settings.PassingCriteria.Value),
                    attributeNameOrDescriptor: "Passing criteria: DoN ≤",
                    valueTypeOfMeasurementValue: MeasValueType.Double,
                    unitOfMeasurementValue: null);
            }

            // The outer HasValue checks repeat the helper's null test, so the helper's null return
            // never reaches CreateMeasValue on this path.
            if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionY.HasValue)
                {
                    string strValue = CreateCompareResultsMaximumPosition(p_oVeriSoftReader);
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of max. difference of norm. value",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }

            if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionY.HasValue)
                {
                    string strValue = CreateCompareResultsMinimumPosition(p_oVeriSoftReader);
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of min. difference of norm. value",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }
        }

        /// <summary>
        /// 2D gamma values: the gamma passing criterion, then the in-plane locations of the maximum
        /// and minimum gamma.
        /// </summary>
        private static void CreateMeasValueNodes_Gamma2D(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create passing criteria
            CreatePassingCriteriaGamma(p_oVeriSoftReader, p_oNewMeasurement);

            if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionY.HasValue)
                {
                    string strValue = CreateCompareResultsMaximumPosition(p_oVeriSoftReader);
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of max. gamma value",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }

            if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionY.HasValue)
                {
                    string strValue = CreateCompareResultsMinimumPosition(p_oVeriSoftReader);
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of min. gamma value",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }
        }

        /// <summary>
        /// 3D gamma writes locations only when X, Y and Z all exist; the third coordinate is
        /// labelled Slice. It does not use the 2D helpers, which would drop Z.
        /// </summary>
        private static void CreateMeasValueNodes_Gamma3D(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create passing criteria
            CreatePassingCriteriaGamma(p_oVeriSoftReader, p_oNewMeasurement);

            if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionY.HasValue)
                {
                    if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionZ.HasValue)
                    {
                        // Example: X 1, Y 2, Z 3 give "LR=1/ TG=2/ Slice=3", assuming
                        // ToStoreString prints the numbers plainly.
                        string strValue = $"LR={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.CompareResults.Maximum.PositionX.Value)}/ TG={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.CompareResults.Maximum.PositionY.Value)}/ Slice={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.CompareResults.Maximum.PositionZ.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            strValue,
                            attributeNameOrDescriptor: "Location of max. gamma value",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: "mm");
                    }
                }
            }

            if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionY.HasValue)
                {
                    if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionZ.HasValue)
                    {
                        string strValue = $"LR={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.CompareResults.Minimum.PositionX.Value)}/ TG={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.CompareResults.Minimum.PositionY.Value)}/ Slice={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.CompareResults.Minimum.PositionZ.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            strValue,
                            attributeNameOrDescriptor: "Location of min. gamma value",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: "mm");
                    }
                }
            }
        }

        /// <summary>
        /// Local-percent-difference values: the criterion labelled "Local%Diff ≤", then max/min
        /// local-difference locations.
        /// </summary>
        private static void CreateMeasValueNodes_Lpd(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create passing criteria
            if (p_oVeriSoftReader.Results.Settings.PassingCriteria.HasValue)
            {
                CreateMeasValue(
                    p_oNewMeasurement,
                    BaseTypes.ToStoreString(p_oVeriSoftReader.Results.Settings.PassingCriteria.Value),
                    attributeNameOrDescriptor: "Passing criteria: Local%Diff ≤",
                    valueTypeOfMeasurementValue: MeasValueType.Double,
                    unitOfMeasurementValue: null);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Maximum.PositionY.HasValue)
                {
                    string strValue = CreateCompareResultsMaximumPosition(p_oVeriSoftReader);
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of max. local difference",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }

            if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.CompareResults.Minimum.PositionY.HasValue)
                {
                    string strValue = CreateCompareResultsMinimumPosition(p_oVeriSoftReader);
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of min. local difference",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }
        }

        /// <summary>
        /// Locations of the absolute dose difference extremes, read from AbsoluteDifferenceResults,
        /// not CompareResults, and built inline.
        /// </summary>
        private static void CreateMeasValues_AbsoluteDifferences_2D(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create measurement values
            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionY.HasValue)
                {
                    // Same "LR=x/ TG=y" format as the compare-result helpers, built from the
                    // absolute-difference position.
                    string strValue = $"LR={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionX.Value)}/ TG={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionY.Value)}";
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of max. absolute dose difference",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }

            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionY.HasValue)
                {
                    string strValue = $"LR={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionX.Value)}/ TG={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionY.Value)}";
                    CreateMeasValue(
                        p_oNewMeasurement,
                        strValue,
                        attributeNameOrDescriptor: "Location of min. absolute dose difference",
                        valueTypeOfMeasurementValue: MeasValueType.String,
                        unitOfMeasurementValue: "mm");
                }
            }
        }

        /// <summary>
        /// 3D counterpart, used only for volume gamma compares. A location is written only when all
        /// three coordinates exist.
        /// </summary>
        private static void CreateMeasValues_AbsoluteDifferences_3D(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionY.HasValue)
                {
                    if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionZ.HasValue)
                    {
                        string strValue = $"LR={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionX.Value)}/ TG={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionY.Value)}/ Slice={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.PositionZ.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            strValue,
                            attributeNameOrDescriptor: "Location of max. absolute dose difference",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: "mm");
                    }
                }
            }

            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionX.HasValue)
            {
                if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionY.HasValue)
                {
                    if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionZ.HasValue)
                    {
                        string strValue = $"LR={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionX.Value)}/ TG={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionY.Value)}/ Slice={BaseTypes.ToStoreString(p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.PositionZ.Value)}";
                        CreateMeasValue(
                            p_oNewMeasurement,
                            strValue,
                            attributeNameOrDescriptor: "Location of min. absolute dose difference",
                            valueTypeOfMeasurementValue: MeasValueType.String,
                            unitOfMeasurementValue: "mm");
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the 2D and 3D gamma paths, so both store the same "Passing criteria: Gamma ≤"
        /// descriptor.
        /// </summary>
        private static void CreatePassingCriteriaGamma(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            if (p_oVeriSoftReader.Results.Settings.PassingCriteria.HasValue)
            {
                CreateMeasValue(
                    p_oNewMeasurement,
                    BaseTypes.ToStoreString(p_oVeriSoftReader.Results.Settings.PassingCriteria.Value),
                    attributeNameOrDescriptor: "Passing criteria: Gamma ≤",
                    valueTypeOfMeasurementValue: MeasValueType.Double,
                    unitOfMeasurementValue: null);
            }
        }

        /// <summary>
        /// Used by the local-percent and DoN paths. The gamma path builds its own passing-rate data
        /// type. When PassedRel exists it creates a "Passing rate" data type in percent, records
        /// the rate as an analyze value, and adds a matching limit.
        /// </summary>
        private void CreateAnalyzeLimitPassingRate(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create in all analyses type passing rate
            if (p_oVeriSoftReader.Results.Statistics.PassedRel.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Passing rate", null);
                DataType oDataType = this.CreateDataType(
                    "Passing rate",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.Statistics.PassedRel.Value);

                // The limit is tied to this data type and gets the green threshold as its lower
                // bound.
                this.CreateLimitType(p_oVeriSoftReader, oDataType);
            }
        }

        /// <summary>
        /// DoN statistics: the passing rate with its limit, then mean, min, max and median of the
        /// normalized-value difference, each in percent and each only when present. Only the
        /// passing rate gets a limit.
        /// </summary>
        private void CreateDataTypeAndLimits_DoNCompare(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create in all analyses type passing rate
            this.CreateAnalyzeLimitPassingRate(p_oVeriSoftReader, p_oNewMeasurement);

            // The first Value is the statistic object and the second is its nullable number, hence
            // Value.HasValue and then Value.Value.
            if (p_oVeriSoftReader.Results.CompareResults.Mean.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Mean difference of norm. value", null);
                DataType oDataType = this.CreateDataType(
                    "Mean difference of norm. value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Mean.Value.Value);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Minimum.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Min. difference of norm. value", null);
                DataType oDataType = this.CreateDataType(
                    "Min. difference of norm. value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Minimum.Value.Value);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Maximum.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Max. difference of norm. value", null);
                DataType oDataType = this.CreateDataType(
                    "Max. difference of norm. value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Maximum.Value.Value);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Median.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Median difference of norm. value", null);
                DataType oDataType = this.CreateDataType(
                    "Median difference of norm. value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Median.Value.Value);
            }
        }

        /// <summary>
        /// Gamma statistics: the passing rate with a limit, named for volume compares when
        /// IsVolumeCompare is 1, then mean, min, max and median gamma with no unit. The
        /// fltPassedRel variable is reused to hold each statistic in turn.
        /// </summary>
        private void CreateDataTypeAndLimits_GammaCompare(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            float? fltPassedRel = p_oVeriSoftReader.Results.Statistics.PassedRel;
            if (fltPassedRel.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Gamma passing rate", null);
                string strName = "Gamma passing rate";
                // A null or non-1 IsVolumeCompare keeps the plain "Gamma passing rate" name and
                // reference.
                int? iIsVolumeCompare = p_oVeriSoftReader.CompareParameters.IsVolumeCompare;
                if (iIsVolumeCompare.HasValue)
                {
                    int iValue = iIsVolumeCompare.GetValueOrDefault();
                    if (iValue == 1)
                    {
                        strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Volume gamma passing rate", null);
                        strName = "Volume gamma passing rate";
                    }
                }

                // The reference comes from CreateDataTypeRef. When it is blank, the passing rate
                // gets no data type, analyze value or limit.
                if (!string.IsNullOrWhiteSpace(strDataTypeRef))
                {
                    DataType oDataType = this.CreateDataType(
                       strName,
                       strDataTypeRef,
                       null,
                       AnalyzeValueType.Double,
                       "%",
                       null);
                    CreateAnalyzeValue(
                       l_oNewMeasurement: p_oNewMeasurement,
                       l_oDataType: oDataType,
                       value: p_oVeriSoftReader.Results.Statistics.PassedRel.Value);

                    this.CreateLimitType(p_oVeriSoftReader, oDataType);
                }
            }

            // From here on fltPassedRel holds the mean gamma, not a passing rate.
            fltPassedRel = p_oVeriSoftReader.Results.CompareResults.Mean.Value;
            if (fltPassedRel.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Mean gamma value", null);
                DataType oDataType = this.CreateDataType(
                    "Mean gamma value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    null,
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Mean.Value.Value);
            }

            fltPassedRel = p_oVeriSoftReader.Results.CompareResults.Minimum.Value;
            if (fltPassedRel.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Min. gamma value", null);
                DataType oDataType = this.CreateDataType(
                    "Min. gamma value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    null,
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Minimum.Value.Value);
            }

            fltPassedRel = p_oVeriSoftReader.Results.CompareResults.Maximum.Value;
            if (fltPassedRel.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Max. gamma value", null);
                DataType oDataType = this.CreateDataType(
                    "Max. gamma value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    null,
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Maximum.Value.Value);
            }

            fltPassedRel = p_oVeriSoftReader.Results.CompareResults.Median.Value;
            if (fltPassedRel.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Median gamma value", null);
                DataType oDataType = this.CreateDataType(
                    "Median gamma value",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    null,
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Median.Value.Value);
            }
        }

        /// <summary>
        /// Runs for every compare mode, including a blank one. Mean, min, max and median absolute
        /// dose differences are each stored in Gy when present, with no limits.
        /// </summary>
        private void CreateDataTypeAndLimits_GeneralCompare(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Mean.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Mean absolute dose difference", null);
                DataType oDataType = this.CreateDataType(
                    "Mean absolute dose difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "Gy",
                    null);

                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Mean.Value.Value);
            }

            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Min. absolute dose difference", null);
                DataType oDataType = this.CreateDataType(
                    "Min. absolute dose difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "Gy",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Minimum.Value.Value);
            }

            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Max. absolute dose difference", null);
                DataType oDataType = this.CreateDataType(
                    "Max. absolute dose difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "Gy",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Maximum.Value.Value);
            }

            if (p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Median.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Median absolute dose difference", null);
                DataType oDataType = this.CreateDataType(
                    "Median absolute dose difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "Gy",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.AbsoluteDifferenceResults.Median.Value.Value);
            }
        }

        /// <summary>
        /// Local-percent statistics follow the DoN pattern: the passing rate with its limit, then
        /// four difference statistics in percent.
        /// </summary>
        private void CreateDataTypeAndLimits_LocalPercentageDifferenceCompare(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            // create in all analyses type passing rate
            this.CreateAnalyzeLimitPassingRate(p_oVeriSoftReader, p_oNewMeasurement);

            if (p_oVeriSoftReader.Results.CompareResults.Mean.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Mean local difference", null);
                DataType oDataType = this.CreateDataType(
                    "Mean local difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Mean.Value.Value);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Minimum.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Min. local difference", null);
                DataType oDataType = this.CreateDataType(
                    "Min. local difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Minimum.Value.Value);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Maximum.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Max. local difference", null);
                DataType oDataType = this.CreateDataType(
                    "Max. local difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Maximum.Value.Value);
            }

            if (p_oVeriSoftReader.Results.CompareResults.Median.Value.HasValue)
            {
                string strDataTypeRef = ConverterUtilities.CreateDataTypeRef("Median local difference", null);
                DataType oDataType = this.CreateDataType(
                    "Median local difference",
                    strDataTypeRef,
                    null,
                    AnalyzeValueType.Double,
                    "%",
                    null);
                CreateAnalyzeValue(
                    l_oNewMeasurement: p_oNewMeasurement,
                    l_oDataType: oDataType,
                    value: p_oVeriSoftReader.Results.CompareResults.Median.Value.Value);
            }
        }

        /// <summary>
        /// Absolute-difference statistics come first for every mode. Then the mode decides which
        /// passing rate and compare statistics are added. A blank or unknown mode gets only the
        /// general part and no limit.
        /// </summary>
        private void CreateDataTypesLimitsAndAnalyzeValues(VeriSoftReaderBase p_oVeriSoftReader, Measurement p_oNewMeasurement)
        {
            msro_oLogger.Debug("Creating data types and limit ...");

            // general part
            this.CreateDataTypeAndLimits_GeneralCompare(p_oVeriSoftReader, p_oNewMeasurement);
            // The mode strings match those used in CreateParameters and CreateMeasDataNode. A new
            // mode needs a case in each switch.
            switch (p_oVeriSoftReader.CompareParameters.CompareMode)
            {
                case "GammaParameters2D":
                case "GammaParameters3D":
                    this.CreateDataTypeAndLimits_GammaCompare(p_oVeriSoftReader, p_oNewMeasurement);
                    break;
                case "LocalPercDiffParameters":
                    this.CreateDataTypeAndLimits_LocalPercentageDifferenceCompare(p_oVeriSoftReader, p_oNewMeasurement);
                    break;
                case "DiffNormValueParameters":
                    this.CreateDataTypeAndLimits_DoNCompare(p_oVeriSoftReader, p_oNewMeasurement);
                    break;
            }

            msro_oLogger.Debug("Creating data types and limit  successfully completed.");
        }

        /// <summary>
        /// Builds a limit from 0 up to 100 for a data type. The lower bound is the reader's
        /// ThresholdGreen, for example 95 gives a range of 95 to 100. The limit uses the model's
        /// first treatment unit and software and no equipment. Compare parameters are filled in,
        /// and the limit is appended only when no equal limit is present.
        /// </summary>
        private void CreateLimitType(VeriSoftReaderBase p_oVeriSoftReader, DataType p_oDataType)
        {
            // create limit
            Limit l_oNewLimit = new Limit(
                                    p_oDataType: p_oDataType,
                                    p_oTreatmentUnit: this.TrackitDataModel.TreatmentUnits[0],
                                    p_oMeasuringEquipment: null,
                                    p_oMeasuringSoftware: this.TrackitDataModel.MeasuringSoftware[0],
                                    p_oParameters: null)
                {
                    UpperLimit = 100,
                    LowerLimit = p_oVeriSoftReader.Results.Settings.ThresholdGreen,
                    BaseLine = null
                };

            // fill compare parameters
            CreateParameters(p_oVeriSoftReader, l_oNewLimit);

            // check existing
            if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(l_oNewLimit)) != null)
            {
                // The new limit is filled before this Equals check, so the comparison sees its
                // parameters. A duplicate is dropped without a log entry.
                return;
            }

            // Only new limits are logged; l_oNewLimit.Name gives the data-type name in the
            // message.
            this.TrackitDataModel.Limits.Add(l_oNewLimit);
            msro_oLogger.Debug($"Added limit for data type: '{l_oNewLimit.Name}'.");
            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// The base helpers under the argument names this converter passes them by.
        /// </summary>
        private static void CreateParameter<T>(T p_oTarget, string parameterName, ParameterValueType parameterValueType, string unitOfParameterValue, string valueOfParameter, int numberOfDigits) =>
            ConverterBase.CreateParameter(p_oTarget, parameterName, parameterValueType, unitOfParameterValue, valueOfParameter, numberOfDigits);

        /// <summary>
        /// Forwards to the base helper under the argument names used by the named-argument calls in
        /// this class.
        /// </summary>
        private static void CreateMeasValue(Measurement p_oNewMeasurement, string valueOfMeasurementValue, string attributeNameOrDescriptor, MeasValueType valueTypeOfMeasurementValue, string unitOfMeasurementValue) =>
            ConverterBase.CreateMeasValue(p_oNewMeasurement, valueOfMeasurementValue, attributeNameOrDescriptor, valueTypeOfMeasurementValue, unitOfMeasurementValue);

        /// <summary>
        /// Same forwarding for analyze values. It takes a nullable double, and the float statistics
        /// passed to it widen to double.
        /// </summary>
        private static void CreateAnalyzeValue(Measurement l_oNewMeasurement, DataType l_oDataType, double? value) =>
            ConverterBase.CreateAnalyzeValue(l_oNewMeasurement, l_oDataType, value);

        #endregion
    }
}
