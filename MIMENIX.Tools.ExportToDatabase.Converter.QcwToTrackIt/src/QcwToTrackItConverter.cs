/*
 * Converts an exported QCW file into the target data model. ConvertFromXElement loads the first
 * file named in the request and collects every TrendData element under the Content element of the
 * expected root. It registers the treatment units, one fixed measuring device and the request's
 * software before it builds one Measurement per TrendData. Each new measurement then gets, in this
 * order, its admin parameters, its data types with their limits and analyzed values, and its raw
 * measurement values, all read from the Worklist/AdminData and MeasData branches of the same node.
 * The request, the target model and the software information are kept in instance properties so
 * the instance helpers can read them later, while the static helpers use only their arguments.
 * Limits get the same parameters as measurements through generic helpers, and both measurements
 * (by Guid) and limits (by equality) are added only when no equal entry is already in the model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.QcwToTrackIt
{
    public class QcwToTrackItConverter : ConverterBase
    {
        #region Construction and Destruction

        public QcwToTrackItConverter()
        {
            // Files starts as an empty list, so it is not null right after construction.
            this.Files = new List<String>();
        }

        #endregion

        #region Overrides of Dispose

        /// <summary>
        /// Releases nothing; it only sets IsDisposed, and a repeated call returns at once because
        /// the flag is already set.
        /// </summary>
        protected override void Dispose(bool p_bDisposing)
        {
            if (this.IsDisposed)
            {
                return;
            }

            this.IsDisposed = true;
        }

        #endregion

        #region Implementation of IConverter

        public override string ApplicationIdentifier
        {
            get
            {
                return "QCW";
            }
        }

        public IList<string> Files { get; set; }

        /// <summary>
        /// Adds one analyzed value for p_oDataType to the measurement, with comments built from the
        /// analysis node. An Acknowledged child equal to "1" adds a fixed acknowledgement comment,
        /// and a non-blank Comment child is copied as a comment. When the Value child is missing or
        /// blank, nothing is added and the collected comments are dropped. A null node is logged as
        /// an error and creates nothing.
        /// </summary>
        public static void CreateAnalyzeValue(Measurement p_oMeasurement, DataType p_oDataType, XElement p_oAnalysisNode)
        {
            IList<Comment> l_oCommentList = new List<Comment>();
            if (p_oAnalysisNode == null)
            {
                msro_oLogger.Error(string.Format(Resource.LOGERROR_MissingMeasurementParameter, "BQF (relative)"));
                return;
            }

            //Read Acknowledged node
            if (p_oAnalysisNode.Element("Acknowledged") != null)
            {
                if (p_oAnalysisNode.Element("Acknowledged")?.Value == @"1")
                {
                    l_oCommentList.Add(new Comment("Datapoint acknowledged"));
                }
            }
            
            //Read Comment node
            if (p_oAnalysisNode.Element("Comment") != null)
            {
                if (!String.IsNullOrWhiteSpace(p_oAnalysisNode.Element("Comment")?.Value))
                {
                    l_oCommentList.Add(new Comment(p_oAnalysisNode.Element("Comment")?.Value));
                }
            }

            //Create Tolerance type and Analyze value
            if (!String.IsNullOrWhiteSpace(p_oAnalysisNode.Element("Value")?.Value))
            {
                CreateAnalyzeValue(p_oMeasurement, p_oDataType, p_oAnalysisNode.Element("Value")?.Value.ToDouble(), l_oCommentList);
            }
        }

        /// <summary>
        /// Reads the text of p_oQcwMeasValues/&lt;p_strQcwValueName&gt;/Value and stores it under
        /// p_strConverterValueName with the given type and unit; for example "Temp" reads
        /// MeasValues/Temp/Value as "Temperature" in °C. A missing element at any level, including
        /// a null p_oQcwMeasValues, only logs a debug message that names the target value.
        /// </summary>
        public static void CreateMeasValue(Measurement p_oMeasurement, XElement p_oQcwMeasValues, string p_strQcwValueName, string p_strConverterValueName, MeasValueType p_eDataType, string p_strUnit)
        {
            var l_oQcwValue = p_oQcwMeasValues?.Element(p_strQcwValueName)?.Element("Value");
            if (l_oQcwValue != null)
            {
                CreateMeasValue(p_oMeasurement, l_oQcwValue.Value, p_strConverterValueName, p_eDataType, p_strUnit);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing measurement value: '{0}'.", p_strConverterValueName));
            }

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Stores the request and the model first, because CreateLimitType and CreateMeasDataNode
        /// read them from instance properties. Units, device and software are then registered
        /// before any measurement, because each measurement takes element [0] of MeasuringEquipment
        /// and MeasuringSoftware and looks up its treatment unit by name.
        /// </summary>
        protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
        {

            // save parameters
            Request = p_oRequestContent;
            TrackitDataModel = p_oTrackitModel;
            // Set before any input is read, so the model carries this identifier even when the
            // file list turns out to be missing.
            TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.QuickCheck;
            msro_oLogger.Debug("Started creating intermediate output ...");
            ConverterUtilities.UiInvoke();

            //gets files from request node
            IList<XElement> l_oFileList = ReadFileListFromRequest(Request)?.ToList();

            // A null file list ends the conversion with an error, and the model then holds only
            // the application identifier set above.
            if (l_oFileList == null)
            {
                msro_oLogger.Error(Resource.LOGERROR_FileNotExist);
                return;
            }

            msro_oLogger.Debug($"Reading source file: '{l_oFileList[0].Value}'.");
            ConverterUtilities.UiInvoke();
            // Only the first listed file is converted; this load runs outside the try block below,
            // so a file that cannot be read or parsed raises its exception to the caller.
            XDocument l_oInputSourceFile = XDocument.Load(l_oFileList[0].Value);
            msro_oLogger.Debug($"Reading source file '{l_oFileList[0].Value}' successfully completed.");
            ConverterUtilities.UiInvoke();

            // TrendData is collected at any depth below MIMENIX/Content. If either element is
            // missing, no measurements are created, but units, device and software are still
            // added.
            IList<XElement> l_oTrackitInputDataPoints = l_oInputSourceFile
                                                                          .Element("MIMENIX")?.Element("Content")?.Descendants("TrendData").ToList();

            //creates a new TrackitDataModel with TreatmentUnits from the inputs
            HashSet<string> l_oTreatmentUnits = new HashSet<string>();
            // Treatment unit names go into a set, so repeated names collapse; nodes with units
            // TU1, TU1 and TU2 register two units. Nodes without a TreatmentUnit element add none.
            if (l_oTrackitInputDataPoints != null)
            {
                foreach (var l_oTrendData in l_oTrackitInputDataPoints)
                {
                    var l_oTreatmentUnit = l_oTrendData.Element("Worklist")?.Element("AdminData")?.Element("AdminValues")?.Element("TreatmentUnit");
                    if (l_oTreatmentUnit != null)
                        l_oTreatmentUnits.Add(l_oTreatmentUnit.Value);
                }
            }
            AddTreatmentUnitsToTarget(p_oTrackitModel, l_oTreatmentUnits);

            //creates a new TrackitDataModel with device(s) from the inputs
            HashSet<string> l_oMeasuringDevices = new HashSet<string> {@"QUICKCHECK webline"};
            AddMeasuringDevicesToTarget(p_oTrackitModel, l_oMeasuringDevices, false);

            // Kept in a property because CreateMeasDataNode builds the Software ID value from
            // Item3; Item2 and Item3 also describe the software entry registered here.
            SoftwareInformationFromRequest = GetSoftwareInformationFromRequest(Request);
            AddMeasurementSoftwareToTarget(p_oTrackitModel, SoftwareInformationFromRequest.Item2, SoftwareInformationFromRequest.Item3, 1, false);
            ConverterUtilities.UiInvoke();

            // An exception while building measurements ends the whole loop and is logged with the
            // file name. Measurements added before it stay in the model, and the version details
            // below are still set.
            try
            {
                if (l_oTrackitInputDataPoints != null)
                {
                    foreach (XElement l_oTrendDataNode in l_oTrackitInputDataPoints)
                    {
                        var l_oCurrentProtocolName = l_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues")?.Element("Protocol");

                        var l_oCommentNode = l_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues")?.Element("Comment");

                        var l_oTimeAttribute = l_oTrendDataNode.Attribute("date");

                        msro_oLogger.Debug($"Creating measurement '{l_oTrendDataNode.Attribute("id")?.Value}' ...");
                        ConverterUtilities.UiInvoke();

                        // A missing date attribute passes a null string to Convert.ToDateTime,
                        // which yields DateTime.MinValue; otherwise the text is parsed with the
                        // current culture.
                        Measurement l_oNewMeasurement = new Measurement(Convert.ToDateTime(l_oTimeAttribute?.Value), null)
                        {
                            Guid = l_oTrendDataNode.Attribute("id")?.Value
                        };
                        
                        // A TrendData whose id already belongs to a measurement in the model is
                        // skipped entirely, which also drops a repeated id later in the same file.
                        if (TrackitDataModel.Measurements.FirstOrDefault(x => x.Guid == l_oNewMeasurement.Guid) == null)
                        {
                            var l_oTreatmentUnit = l_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues")?.Element("TreatmentUnit");
                            // Looked up by name among the units registered above; a missing
                            // TreatmentUnit element or an unmatched name leaves the unit null.
                            l_oNewMeasurement.TreatmentUnit = TrackitDataModel.TreatmentUnits.FirstOrDefault(x => x.Name == l_oTreatmentUnit?.Value);
                            l_oNewMeasurement.MeasuringEquipment = TrackitDataModel.MeasuringEquipment[0];
                            l_oNewMeasurement.MeasuringSoftware = TrackitDataModel.MeasuringSoftware[0];
                            // Unlike the analysis comments in CreateAnalyzeValue, this comment is
                            // added even when the element text is empty.
                            if (l_oCommentNode != null)
                                l_oNewMeasurement.Comments.Add(new Comment(l_oCommentNode.Value));

                            // The measurement is in the model before the helpers below fill it, so
                            // an exception in them leaves a partly built measurement behind.
                            TrackitDataModel.Measurements.Add(l_oNewMeasurement);   
                            AddTreatmentUnitRefIdToMeasurement(l_oNewMeasurement);
                            AddMeasuringDeviceRefIdToMeasurement(l_oNewMeasurement);
                            AddMeasuringSoftwareRefIdToMeasurement(l_oNewMeasurement);
                            // The protocol name, null when the Protocol element is missing, is
                            // passed on to build the protocol-specific data type refs.
                            CreateParameters(l_oTrendDataNode, l_oNewMeasurement);
                            CreateDataTypesLimitsAndDataPoints(l_oNewMeasurement, l_oTrendDataNode, l_oCurrentProtocolName?.Value);
                            CreateMeasDataNode(l_oNewMeasurement, l_oTrendDataNode);

                            msro_oLogger.Debug($"Creating measurement '{l_oTrendDataNode.Attribute("id")?.Value}' successfully completed.");
                            ConverterUtilities.UiInvoke();
                        }
                    }
                }
            }
            catch (Exception oExc)
            {
                msro_oLogger.Error($@"{string.Format(Resource.LOGERROR_ConvertingFile, l_oFileList[0].Value)}", oExc);
                ConverterUtilities.UiInvoke();
            }
            FileVersionInfo l_oVersionFile = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            TrackitDataModel.ApplicationVersion = new Version(1, 1, 0, 0);
            TrackitDataModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
            TrackitDataModel.ConverterAssemblyFileVersion = l_oVersionFile.FileVersion;

            msro_oLogger.Debug("Finished creating intermediate  output.");
            ConverterUtilities.UiInvoke();
        }
        
        /// <summary>
        /// Adds the admin parameters of one TrendData to a measurement in a fixed order. Each
        /// helper logs a debug message when its element is absent. If the whole AdminValues branch
        /// is missing, the only parameter created is FFF with "False", because that helper treats a
        /// missing element as false.
        /// </summary>
        private static void CreateParameters(XContainer p_oTrendDataNode, Measurement p_oMeasurement)
        {
            var l_oAdminValues = p_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues");

            msro_oLogger.Debug("Creating parameters ...");
            ConverterUtilities.UiInvoke();

            CreateParameterEnergy(l_oAdminValues, p_oMeasurement);
            CreateParameterFFF(l_oAdminValues, p_oMeasurement);
            CreateParameterFieldsize(l_oAdminValues, p_oMeasurement);
            CreateParameterGantryAngle(l_oAdminValues, p_oMeasurement);
            CreateParameterModality(l_oAdminValues, p_oMeasurement);
            CreateParameterMonitorpreset(l_oAdminValues, p_oMeasurement);
            CreateParameter_SDD(l_oAdminValues, p_oMeasurement);
            CreateParameterWedgeAngle(l_oAdminValues, p_oMeasurement);

            msro_oLogger.Debug("Creating parameters successfully completed.");
            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Applies the same parameter set, in the same order, to a limit, so the limit carries the
        /// admin parameters of the TrendData it came from.
        /// </summary>
        private static void CreateParameters(XContainer p_oTrendDataNode, Limit p_oLimit)
        {
            var l_oAdminValues = p_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues");

            msro_oLogger.Debug("Creating parameters ...");
            ConverterUtilities.UiInvoke();

            CreateParameterEnergy(l_oAdminValues, p_oLimit);

            CreateParameterFFF(l_oAdminValues, p_oLimit);

            CreateParameterFieldsize(l_oAdminValues, p_oLimit);

            CreateParameterGantryAngle(l_oAdminValues, p_oLimit);

            CreateParameterModality(l_oAdminValues, p_oLimit);

            CreateParameterMonitorpreset(l_oAdminValues, p_oLimit);

            CreateParameter_SDD(l_oAdminValues, p_oLimit);

            CreateParameterWedgeAngle(l_oAdminValues, p_oLimit);

            msro_oLogger.Debug("Creating parameters successfully completed.");
            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// The generic T lets this helper and its siblings fill either a Measurement or a Limit
        /// through the same CreateParameter call; the MU text is passed on unchanged as a double
        /// parameter.
        /// </summary>
        private static void CreateParameterMonitorpreset<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("MU");
            if (l_oQcwValue != null)
            {
                CreateParameter(p_oMeasurement, "Monitor preset", ParameterValueType.Double, "MU", l_oQcwValue.Value, -1);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"Monitor preset"}'.");
            }

            ConverterUtilities.UiInvoke();
        }

        private static void CreateParameter_SDD<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("SDD");
            if (l_oQcwValue != null)
            {

                CreateParameter(p_oMeasurement, "SDD", ParameterValueType.Double, "mm", l_oQcwValue.Value, 0);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"SDD"}'.");
            }

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// The Wedge text is copied as it stands; CreateDataTypesLimitsAndDataPoints parses the
        /// same element separately to decide whether the node is a wedge test.
        /// </summary>
        private static void CreateParameterWedgeAngle<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("Wedge");
            if (l_oQcwValue != null)
            {

                CreateParameter(p_oMeasurement, "Wedge angle", ParameterValueType.Double, "°", l_oQcwValue.Value, 0);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"Wedge angle"}'.");
            }

            ConverterUtilities.UiInvoke();
        }

        private static void CreateParameterGantryAngle<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("Gantry");
            if (l_oQcwValue != null)
            {

                CreateParameter(p_oMeasurement, "Gantry angle", ParameterValueType.Double, "°", l_oQcwValue.Value, 0);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"Gantry angle"}'.");
            }

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Turns the Fieldsize text into an area string and always adds a Rectangle field shape
        /// next to it. Text with one 'x' gives two integers for ConverterUtilities. Text without
        /// 'x' is one integer used for both sides. Any other count of 'x' leaves the area string
        /// empty, yet both parameters are still created. A part that is not an integer, or empty
        /// text, makes int.Parse throw, which ends the measurement loop.
        /// </summary>
        private static void CreateParameterFieldsize<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("Fieldsize");
            if (l_oQcwValue != null)
            {
                string l_strFieldSize = string.Empty;

                string[] l_strArray = l_oQcwValue.Value.Split('x');

                if (l_strArray.Length == 2)
                {
                    l_strFieldSize = ConverterUtilities.FieldSizeWidthAndLengthToStringValue(int.Parse(l_strArray[0]), int.Parse(l_strArray[1]));
                }

                if (l_strArray.Length == 1)
                {
                    // Fixing one decimal digit and a dot separator makes "100" become 10.0 and the
                    // text "10.0x10.0" under any current culture.
                    NumberFormatInfo l_oNumberFormatInfo = new NumberFormatInfo();
                    l_oNumberFormatInfo.NumberDecimalDigits = 1;
                    l_oNumberFormatInfo.NumberDecimalSeparator = ".";

                    var l_fPreCalcValue = (float)int.Parse(l_strArray[0]) / 10;
                    l_strFieldSize = string.Format(l_oNumberFormatInfo, "{0:N}x{1:N}", l_fPreCalcValue, l_fPreCalcValue);
                }

                CreateParameter(p_oMeasurement, "Field size", ParameterValueType.Area, "cm x cm", l_strFieldSize, -1);

                CreateParameter(p_oMeasurement, "Field shape", ParameterValueType.String, null, EnumsFieldShape.Rectangle.GetDescription(), -1);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"Field size"}'.");
            }

            ConverterUtilities.UiInvoke();
        }


        private static void CreateParameterEnergy<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("Energy");
            if (l_oQcwValue != null)
            {
                CreateParameter(p_oMeasurement, "Energy", ParameterValueType.Double, "MV/MeV", l_oQcwValue.Value, 1);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"Energy"}'.");
            }

            ConverterUtilities.UiInvoke();
        }

        private static void CreateParameterModality<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oQcwValue = p_oAdminValues?.Element("Modality");
            if (l_oQcwValue != null)
            {

                CreateParameter(p_oMeasurement, "Modality", ParameterValueType.Modality, null, l_oQcwValue.Value, -1);
            }
            else
            {
                msro_oLogger.Debug($"Missing parameter: '{"Modality"}'.");
            }

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// FFF is recorded only for photon beams. A Modality other than exactly "Photons" returns
        /// before anything is added, while a missing Modality is treated like photons. The FFF text
        /// "yes", in any letter case, becomes "True", any other text becomes "False", and a missing
        /// FFF element also yields "False".
        /// </summary>
        private static void CreateParameterFFF<T>(XContainer p_oAdminValues, T p_oMeasurement)
        {
            var l_oModality = p_oAdminValues?.Element("Modality");
            if (l_oModality != null)
            {
                if (l_oModality.Value != @"Photons")
                    return;
            }

            var l_oQcwValue = p_oAdminValues?.Element("FFF");
            if (l_oQcwValue != null)
            {

                string l_strBoolean = "False";
                if (l_oQcwValue.Value.ToLower() == "yes")
                {
                    l_strBoolean = "True";
                }

                CreateParameter(p_oMeasurement, "FFF", ParameterValueType.Boolean, null, l_strBoolean, -1);
            }
            else
            {
                CreateParameter(p_oMeasurement, "FFF", ParameterValueType.Boolean, null, "False", -1);
            }

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Unlike CreateMeasValue, the value is the element's own text under AdminValues, not a
        /// nested Value child. Success is logged with the QCW name and a miss with the target name.
        /// </summary>
        private static void CreateMeasValueFromAdminValue(Measurement p_oMeasurement, XContainer p_oQcwAdminValues, string p_strQcwValueName, string p_strConverterValue, MeasValueType p_eDataType, string p_strUnit)
        {
            var l_oQcwValue = p_oQcwAdminValues?.Element(p_strQcwValueName);
            if (l_oQcwValue != null)
            {
                CreateMeasValue(p_oMeasurement, l_oQcwValue.Value, p_strConverterValue, p_eDataType, p_strUnit);

                msro_oLogger.Debug(string.Format("Added measurement value: '{0}'.", p_strQcwValueName));
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing measurement value: '{0}'.", p_strConverterValue));
            }

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Maps a target data type name to the element name used under AnalyzeParams, which is also
        /// the element read under AnalyzeValues for that data type. Unknown names give an empty
        /// string; each name CreateLimitType receives in this class has a mapping.
        /// </summary>
        private static string TranslateTrackItToQcw(string p_strTrackItNode)
        {
            switch (p_strTrackItNode)
            {
                case "CAX dose (relative)":
                    return "CAX";
                case "Symmetry crossplane (relative)":
                    return "SymmetryLR";
                case "Symmetry inplane (relative)":
                    return "SymmetryGT";
                case "Flatness 2D (relative)":
                    return "Flatness";
                case "BQF (relative)":
                    return "BQF";
                case "Wedge angle (relative)":
                    return "Wedge";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Creates the data types of one TrendData. For each one it then adds a limit read from
        /// AnalyzeParams and an analyzed value read from MeasData/AnalyzeValues. The wedge-test
        /// check chooses between Flatness and Wedge angle; CAX, both symmetries and BQF are created
        /// in every case.
        /// </summary>
        private void CreateDataTypesLimitsAndDataPoints(Measurement p_oMeasurement, XContainer p_oTrendDataNode, string p_strCurrentProtocolName)
        {
            msro_oLogger.Debug("Creating data types and limit ...");
            ConverterUtilities.UiInvoke();

            XElement l_oAnalyzeParams = p_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AnalyzeParams");
            XElement l_oAnalyzeValues = p_oTrendDataNode.Element("MeasData")?.Element("AnalyzeValues");

            var l_oWedge = p_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues")?.Element("Wedge");
            // A wedge test needs a Wedge element that parses, with a dot as decimal separator, to
            // a value above zero. "15" or "30.5" counts, while "0", "-5" or text that is not a
            // number do not; a failed parse leaves the result at 0, so the check stays false.
            bool l_oIsWedgeTest = false;
            if (l_oWedge != null)
            {
                var l_oIsWedgeValue = new NumberFormatInfo() { NumberDecimalSeparator = "." };
                double l_dCalculatedValueresult;
                l_oIsWedgeTest = double.TryParse(l_oWedge.Value, NumberStyles.Float, l_oIsWedgeValue, out l_dCalculatedValueresult);
                l_oIsWedgeTest &= l_dCalculatedValueresult > 0;
            }
            
            //================================================================
            // Create DataTypes
            //================================================================

            // CAX  
            var l_oCaxDataType = CreateDataType("CAX dose (relative)", ConverterUtilities.CreateDataTypeRef("CAX dose (relative)"), string.Empty, AnalyzeValueType.Double);

            // Flatness
            DataType l_oFlatnessDataType = null;
            // Flatness and the two symmetry data types get refs built with the protocol name and
            // carry it as well, while the CAX, BQF and wedge angle refs are built from the name
            // alone.
            if (!l_oIsWedgeTest)
            {
                l_oFlatnessDataType = CreateDataType("Flatness 2D (relative)", ConverterUtilities.CreateDataTypeRef("Flatness 2D (relative)", p_strCurrentProtocolName), p_strCurrentProtocolName, AnalyzeValueType.Double);
            }

            var l_oSymmetryInPlaneDataType = CreateDataType("Symmetry inplane (relative)", ConverterUtilities.CreateDataTypeRef("Symmetry inplane (relative)", p_strCurrentProtocolName), p_strCurrentProtocolName, AnalyzeValueType.Double);

            var l_oSymmetryCrossplaneDataType = CreateDataType("Symmetry crossplane (relative)", ConverterUtilities.CreateDataTypeRef("Symmetry crossplane (relative)", p_strCurrentProtocolName), p_strCurrentProtocolName, AnalyzeValueType.Double);

            var l_oBeamQualityDataType = CreateDataType("BQF (relative)", ConverterUtilities.CreateDataTypeRef("BQF (relative)"));

            DataType l_oWedgeDataType = null;
            if (l_oIsWedgeTest)
            {
                l_oWedgeDataType = CreateDataType("Wedge angle (relative)", ConverterUtilities.CreateDataTypeRef("Wedge angle (relative)"));
            }

            //================================================================
            // Create limits
            //================================================================
            CreateLimitType(p_oTrendDataNode, l_oAnalyzeParams, "CAX dose (relative)", l_oCaxDataType);
            // Each data type pairs CreateLimitType with CreateAnalyzeValue on the AnalyzeValues
            // child of the matching QCW name. A missing child is logged as an error by
            // CreateAnalyzeValue, and no value is added for it.
            CreateAnalyzeValue(p_oMeasurement, l_oCaxDataType, l_oAnalyzeValues?.Element("CAX"));
            ConverterUtilities.UiInvoke();

            if (!l_oIsWedgeTest)
            {
                CreateLimitType(p_oTrendDataNode, l_oAnalyzeParams, "Flatness 2D (relative)", l_oFlatnessDataType);
                CreateAnalyzeValue(p_oMeasurement, l_oFlatnessDataType, l_oAnalyzeValues?.Element("Flatness"));
            }
            ConverterUtilities.UiInvoke();

            CreateLimitType(p_oTrendDataNode, l_oAnalyzeParams, "Symmetry inplane (relative)", l_oSymmetryInPlaneDataType);
            // Inplane symmetry is read from SymmetryGT and crossplane from SymmetryLR, the same
            // pairing TranslateTrackItToQcw uses for the limits.
            CreateAnalyzeValue(p_oMeasurement, l_oSymmetryInPlaneDataType, l_oAnalyzeValues?.Element("SymmetryGT"));
            ConverterUtilities.UiInvoke();
            
            CreateLimitType(p_oTrendDataNode, l_oAnalyzeParams, "Symmetry crossplane (relative)", l_oSymmetryCrossplaneDataType);
            CreateAnalyzeValue(p_oMeasurement, l_oSymmetryCrossplaneDataType, l_oAnalyzeValues?.Element("SymmetryLR"));
            ConverterUtilities.UiInvoke();
            
            CreateLimitType(p_oTrendDataNode, l_oAnalyzeParams, "BQF (relative)", l_oBeamQualityDataType);
            CreateAnalyzeValue(p_oMeasurement, l_oBeamQualityDataType, l_oAnalyzeValues?.Element("BQF"));
            ConverterUtilities.UiInvoke();

            if (l_oIsWedgeTest)
            {
                CreateLimitType(p_oTrendDataNode, l_oAnalyzeParams, "Wedge angle (relative)", l_oWedgeDataType);
                CreateAnalyzeValue(p_oMeasurement, l_oWedgeDataType, l_oAnalyzeValues?.Element("Wedge"));
            }


            msro_oLogger.Debug("Creating data types and limit  successfully completed.");
            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Fills the raw measurement values of one TrendData. Most come from
        /// MeasData/MeasValues/&lt;name&gt;/Value, and the linear absorption coefficient comes from
        /// the My element of AdminValues. The device, software and worklist entries are built as
        /// strings. SoftwareInformationFromRequest must already be set by ConvertFromXElement.
        /// </summary>
        private void CreateMeasDataNode(Measurement p_oMeasurementNode, XElement p_oTrendDataNode)
        {
            msro_oLogger.Debug("Creating measurement values ...");
            ConverterUtilities.UiInvoke();

            XElement l_oMeasValues = p_oTrendDataNode.Element("MeasData")?.Element("MeasValues");
            XElement l_oAdminValues = p_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues");
            var l_oCurrentWorklistName = p_oTrendDataNode.Element("Worklist")?.Element("Name");
            
            //================================================================
            // Create measurement values
            //================================================================
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "CAX", "CAX dose", MeasValueType.Double, "Gy");

            // With a device attribute of "123", the device ID is the fixed device name followed by
            // " (SN: 123)"; without the attribute, the plain name is used.
            string l_strDeviceName = p_oTrendDataNode.Attribute("device") != null ? $@"QUICKCHECK webline (SN: {p_oTrendDataNode.Attribute("device")?.Value})" : "QUICKCHECK webline";
            CreateMeasValue(p_oMeasurementNode, l_strDeviceName, "Device ID 1", MeasValueType.String, string.Empty);

            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "CAXRate", "Dose rate", MeasValueType.Double, "cGy/min");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "E1", "E1 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "E2", "E2 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "E3", "E3 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "E4", "E4 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "ExpTime", "Exposure time", MeasValueType.Double, "s");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "G10", "G10 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "G20", "G20 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "L10", "L10 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "L20", "L20 dose", MeasValueType.Double, "Gy");

            CreateMeasValueFromAdminValue(p_oMeasurementNode, l_oAdminValues, "My", "Linear absorption coefficient", MeasValueType.Double, "1/cm");

            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "Pressure", "Pressure", MeasValueType.Double, "hPa");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "R10", "R10 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "R20", "R20 dose", MeasValueType.Double, "Gy");

            string l_strSoftware = $@"QUICKCHECK {SoftwareInformationFromRequest.Item3}";
            CreateMeasValue(p_oMeasurementNode, l_strSoftware, "Software ID 1", MeasValueType.String, string.Empty);

            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "T10", "T10 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "T20", "T20 dose", MeasValueType.Double, "Gy");
            CreateMeasValue(p_oMeasurementNode, l_oMeasValues, "Temp", "Temperature", MeasValueType.Double, "°C");

            // The worklist name is passed as it stands, or as null when Worklist/Name is missing.
            CreateMeasValue(p_oMeasurementNode, l_oCurrentWorklistName?.Value, "Worklist", MeasValueType.String, string.Empty);

            msro_oLogger.Debug("Creating measurement values successfully completed.");
            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Builds a limit for one data type from AnalyzeParams/&lt;QCW name&gt;; Max, Min and
        /// Target become the upper limit, lower limit and baseline, each only when non-blank. The
        /// limit is tied to the node's treatment unit, which is null when unmatched, and to the
        /// first registered device and software.
        /// </summary>
        private void CreateLimitType(XContainer p_oTrendDataNode, XContainer p_oAnalyzeParams, string p_strKey, DataType p_oDataType)
        {
            string l_strNodeValue = TranslateTrackItToQcw(p_strKey);

            // A missing AnalyzeParams element, or a data type whose QCW element is missing,
            // is logged as an error, and no limit is created for it.
            XElement l_oValue = p_oAnalyzeParams?.Element(l_strNodeValue);
            if (l_oValue == null)
            {
                msro_oLogger.Error(string.Format(Resource.LOGERROR_MissingMeasurementParameter, p_strKey));
                return;
            }

            var l_oTreatmentUnitNode = p_oTrendDataNode.Element("Worklist")?.Element("AdminData")?.Element("AdminValues")?.Element("TreatmentUnit");

            TreatmentUnit l_oTreatmentUnitResult = TrackitDataModel.TreatmentUnits.FirstOrDefault(x => x.Name == l_oTreatmentUnitNode?.Value);

            Limit l_oNewLimit = new Limit(p_oDataType, l_oTreatmentUnitResult, TrackitDataModel.MeasuringEquipment[0], TrackitDataModel.MeasuringSoftware[0]);
            
            if (!string.IsNullOrWhiteSpace(l_oValue.Element("Max")?.Value))
            {
                l_oNewLimit.UpperLimit = l_oValue.Element("Max")?.Value.ToDouble();
            }

            if (!string.IsNullOrWhiteSpace(l_oValue.Element("Min")?.Value))
            {
                l_oNewLimit.LowerLimit = l_oValue.Element("Min")?.Value.ToDouble();
            }

            if (!string.IsNullOrWhiteSpace(l_oValue.Element("Target")?.Value))
            {
                l_oNewLimit.BaseLine = l_oValue.Element("Target")?.Value.ToDouble();
            }

            // Parameters are attached before the duplicate check, so the limit compared with
            // existing ones is already complete. When an equal limit is found, the new one is
            // discarded with no log entry.
            CreateParameters(p_oTrendDataNode, l_oNewLimit);

            var l_oExistLimit = TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(l_oNewLimit));
            if (l_oExistLimit != null)
                return;

            TrackitDataModel.Limits.Add(l_oNewLimit);
            msro_oLogger.Debug($"Added limit for data type: '{l_oNewLimit.Name}'.");

            ConverterUtilities.UiInvoke();
        }
        #endregion
    }
}
