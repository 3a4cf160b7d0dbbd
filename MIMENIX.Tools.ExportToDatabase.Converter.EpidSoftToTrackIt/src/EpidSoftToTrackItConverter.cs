/*
 * Converts the EPID evaluation XML files listed in a request into Measurement entries of a
 * TrackitDataModel. ConvertFromXElement prepares the model once per request, with a treatment unit
 * from the request's additional information, a fixed phantom measuring device and the measurement
 * software. It then loads each listed file and passes it to CreateMeasurementNode. That method
 * builds an MD5-based GUID from selected file values and skips files whose GUID is already in the
 * model. Otherwise it adds a Measurement and fills it with administrative data and parameters,
 * analyze values read under the "epid-eval" root, and measurement values for device and software.
 * SoftwareInformationFromRequest is written before the file loop and read inside
 * CreateMeasurementNode, so that order must hold.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

#endregion

namespace MIMENIX.Tools.ExportToDatabase.Converter.EpidSoftToTrackIt
{
    /// <summary>
    /// Converter for EPID evaluation files. The parameter and administrative helpers are static and
    /// work only on their arguments. The analyze helpers and CreateMeasurementNode are instance
    /// methods, and CreateMeasurementNode reads the inherited TrackitDataModel and
    /// SoftwareInformationFromRequest members.
    /// </summary>
    public class EpidSoftToTrackItConverter : ConverterBase
    {
        #region Properties

        /// <summary>
        /// Identifier string returned for this converter. It is separate from the
        /// TrackItApplication.EpidSoft enum value that ConvertFromXElement writes onto the model.
        /// </summary>
        public override string ApplicationIdentifier => "EPIDSOFT";

        #endregion

        #region Methods

        /// <summary>
        /// Do the conversion stuff for intermediate output.
        /// </summary>
        /// <param name="p_oRequestContent">The request's <see cref="XElement"/> content.</param>
        /// <param name="p_oTrackitModel">The <see cref="TrackitDataModel.TrackitDataModel"/>.</param>
        protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
        {
            // The request and model are kept in inherited properties, not only passed along.
            // CreateMeasurementNode reads TrackitDataModel directly to check for duplicate GUIDs
            // and to add measurements, so both must be assigned before the file loop starts.
            Request = p_oRequestContent;
            TrackitDataModel = p_oTrackitModel;
            // The application identifier is stamped on the model before any early return, so even
            // a request without a file list leaves it set.
            TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.EpidSoft;

            msro_oLogger.Debug("Started creating intermediate output ...");

            // Calls to ConverterUtilities.UiInvoke recur between steps and after most debug
            // messages in every method of this class. New steps follow the same pattern.
            ConverterUtilities.UiInvoke();

            // Initializes the hash set (contains all treatment unit names).
            HashSet<string> l_oTreatmentUnitNameHashSet = new HashSet<string>();

            // Initializes the hash set (contains all measuring device names).
            HashSet<string> l_oMeasuringDeviceNameHashSet = new HashSet<string>();

            // Gets the file list from the request.
            IList<XElement> l_oFileList = ReadFileListFromRequest(Request)?.ToList();
            // The null-conditional ToList turns a missing file list into null. An empty list is
            // not null: it passes this check, the loop below does nothing, and the model still
            // receives treatment unit, device, software and version information.
            if (l_oFileList is null)
            {
                // Returning here happens before any treatment unit, device or software is added,
                // and the version fields at the end of the method are not written.
                msro_oLogger.Error(Resource.LOGERROR_FileNotExist);
                return;
            }

            // Gets the additional information from the request.
            IDictionary<string, string> l_oAdditionalInformation = ReadAdditionalInformationFromRequest(Request);

            // Additional information may be null. In that case no treatment unit name is collected
            // and AddTreatmentUnitsToTarget receives an empty set. CreateParameters later replaces
            // the null with an empty dictionary, so every parameter lookup reports a missing
            // value.
            if (l_oAdditionalInformation != null)
            {
                // Only the entry whose key is nameof(TreatmentUnit), the literal "TreatmentUnit",
                // is read. The set therefore holds at most one name, and CreateMeasurementNode
                // assigns the first treatment unit in the model to every measurement.
                if (l_oAdditionalInformation.TryGetValue(nameof(TreatmentUnit), out string l_strTreatmentUnitName))
                {
                    l_oTreatmentUnitNameHashSet.Add(l_strTreatmentUnitName);
                }
            }

            // Adds all treatment units to the TrackitDataModel.
            AddTreatmentUnitsToTarget(TrackitDataModel, l_oTreatmentUnitNameHashSet);

            // The same "EPID QC Phantom" text is used for the MeasuringEquipment in
            // CreateMeasurementNode and for the device measurement value in CreateMeasDataNode.
            // All three places must keep the same spelling.
            l_oMeasuringDeviceNameHashSet.Add("EPID QC Phantom");

            // Adds all measuring devices to the TrackitDataModel.
            AddMeasuringDevicesToTarget(TrackitDataModel, l_oMeasuringDeviceNameHashSet);

            // Gets the software information from the request.
            SoftwareInformationFromRequest = GetSoftwareInformationFromRequest(Request);

            // Adds the measuring software to the TrackitDataModel.
            AddMeasurementSoftwareToTarget(TrackitDataModel, SoftwareInformationFromRequest.Item2, SoftwareInformationFromRequest.Item3, 1);

            // Every step above runs once per request. The code below runs once per listed file.
            ConverterUtilities.UiInvoke();

            // Loop over each entry (source file) in the file list.
            foreach (XElement l_oSingleFile in l_oFileList)
            {
                // Each file is handled inside its own try block. An exception from loading,
                // parsing, date conversion or any helper is logged and the loop moves on to the
                // next file, so one bad file does not stop the request.
                try
                {
                    // The element value is the source file path. It is logged both before and
                    // after loading, so the log shows whether a failure happened while reading or
                    // while converting.
                    msro_oLogger.Debug(string.Format("Reading source file: '{0}'.", l_oSingleFile.Value));

                    ConverterUtilities.UiInvoke();

                    // The element's text is used directly as the path given to XDocument.Load. A
                    // missing or malformed file throws here and is caught below.
                    XDocument l_oEpidSoftDocument = XDocument.Load(l_oSingleFile.Value);

                    msro_oLogger.Debug(string.Format("Reading source file '{0}' successfully completed.", l_oSingleFile.Value));

                    // The loaded document is the only source for the measurement. Request-level
                    // data reaches CreateMeasurementNode through the additional information and
                    // the software tuple.
                    ConverterUtilities.UiInvoke();

                    // Creates the measurement node in the intermediate output.
                    CreateMeasurementNode(l_oEpidSoftDocument, l_oAdditionalInformation, SoftwareInformationFromRequest);
                }
                catch (Exception l_oException)
                {
                    // The format string from Resource gets the file path as its single argument.
                    // If the exception came after CreateMeasurementNode had already added the
                    // measurement, that measurement stays in the model with only the values
                    // created before the failure.
                    msro_oLogger.Error(string.Format(Resource.LOGERROR_ConvertingFile, l_oSingleFile.Value), l_oException);

                    // The loop continues after the log message, so the file is counted neither as
                    // converted nor as fatal for the request.
                    ConverterUtilities.UiInvoke();
                }
            }

            // Conversion of all files is complete at this point. What follows only records
            // converter metadata on the model.
            ConverterUtilities.UiInvoke();

            // The file version comes from the file at the executing assembly's location, so it
            // reflects the converter library itself, not the calling application.
            FileVersionInfo l_oVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            // The application version is a fixed 1.1.0.0. It is not read from the assembly or from
            // the source files, and p_oTrackitModel is the same object assigned to
            // TrackitDataModel above.
            p_oTrackitModel.ApplicationVersion = new Version(1, 1, 0, 0);
            // The converter name is the simple assembly name, without version or culture parts.
            p_oTrackitModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
            // FileVersion is taken as the string stored in the file's version resource. It can
            // differ from the fixed ApplicationVersion set two lines above.
            p_oTrackitModel.ConverterAssemblyFileVersion = l_oVersionInfo.FileVersion;

            msro_oLogger.Debug("Finished creating intermediate  output.");

            // Final UiInvoke call after the completion message, matching the pattern used at the
            // end of each helper.
            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Disposes the EpidSoft to TrackIt converter.
        /// </summary>
        /// <param name="p_bDisposing">true to releases both managed and unmanaged resources; false to releases only unmanaged resources.</param>
        protected override void Dispose(bool p_bDisposing)
        {
            // The resources are already disposed.
            if (IsDisposed)
            {
                // A second or later call returns here. The method holds no resources of its own
                // and only records the disposed state.
                return;
            }

            // Mark this as fully disposed.
            IsDisposed = true;
        }
        #region Private Methods

        /// <summary>
        /// Creates the administrative data node in the intermediate output.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        private static void CreateAdminDataNode(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement, IDictionary<string, string> p_oAddtionalParameters)
        {
            // CreateAdminDataNode receives the file as an XObject and always goes through its
            // Document property. For the XDocument passed by CreateMeasurementNode, Document is
            // the object itself.
            msro_oLogger.Debug("Creating administrative data ...");

            // The date, the comment and then the parameters are created in that order. Each step
            // is independent of the others, and a missing date or comment does not stop the
            // parameters.
            ConverterUtilities.UiInvoke();

            // --------------------------------------------

            // Sets the measurement date.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Attribute("created") is { } l_oCreatedAttribute)
            {
                // The measurement date is replaced by the result of GetDateTimeAsISO8601 on the
                // same "created" attribute that CreateMeasurementNode already converted with
                // Convert.ToDateTime. When the attribute is absent, the constructor's value stays.
                p_oNewMeasurement.Date = ConverterUtilities.GetDateTimeAsISO8601(l_oCreatedAttribute.Value);
            }

            // --------------------------------------------

            // Add comment.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("comment") is { } l_oCommentElement)
            {
                // Element returns only the first "comment" child, so at most one comment per file
                // is added. An empty comment element still produces a Comment with empty text.
                p_oNewMeasurement.Comments.Add(new Comment(l_oCommentElement.Value));
            }

            // --------------------------------------------

            // Creates the parameters.
            CreateParameters(p_oEpidSoftDocument, p_oNewMeasurement, p_oAddtionalParameters);

            // All parameters have been added to the measurement at this point, including the Debug
            // entries for any missing ones.
            msro_oLogger.Debug("Creating administrative data successfully completed.");

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the measurement data node in the intermediate output.
        /// </summary>
        /// <param name="p_oSofwareInfo">Measurement software information.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateMeasDataNode(Tuple<string, string, string> p_oSofwareInfo, Measurement p_oNewMeasurement)
        {
            // CreateMeasDataNode adds exactly two string measurement values with an empty unit
            // argument, one for the phantom device and one for the software.
            msro_oLogger.Debug("Creating measurement values ...");

            // Nothing here depends on the source document. The device text is fixed, and the
            // software text comes from the tuple passed in by CreateMeasurementNode.
            ConverterUtilities.UiInvoke();

            // --------------------------------------------

            CreateMeasValue(p_oNewMeasurement, "EPID QC Phantom", string.Format("Device ID {0}", "1"), MeasValueType.String, string.Empty);

            // Item2 and Item3 of the software tuple are joined with one space. For example, "Name"
            // and "3.1" give "Name 3.1", and "Name" with an empty Item3 gives "Name " before
            // trimming.
            string l_strSoftwareName = $"{p_oSofwareInfo.Item2} {p_oSofwareInfo.Item3}";

            // TrimEnd removes the trailing space left when Item3 is empty or null, so "Name " is
            // stored as "Name". A blank Item2 still produces a value, even though
            // CreateMeasurementNode then assigns no MeasuringSoftware.
            CreateMeasValue(p_oNewMeasurement, l_strSoftwareName.TrimEnd(), string.Format("Software ID {0}", " 1"), MeasValueType.String, string.Empty);

            // Both measurement values are always created, whatever the source file contained.
            msro_oLogger.Debug("Creating measurement values successfully completed.");

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the collimator angle parameter.
        /// </summary>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterCollimatorAngle(IDictionary<string, string> p_oAddtionalParameters, Measurement p_oNewMeasurement)
        {
            // The collimator angle is passed to CreateParameter as the raw request string with the
            // Double type and a degree unit. A missing "CollimatorAngle" key only writes a Debug
            // entry and creates no parameter.
            if (p_oAddtionalParameters.TryGetValue("CollimatorAngle", out string l_strCollimatorAngle))
            {
                CreateParameter<Measurement>(p_oNewMeasurement, "Collimator angle", ParameterValueType.Double, "°", l_strCollimatorAngle, 0);
            }
            else
            {
                // Every parameter helper reports a missing value the same way, with a Debug entry
                // that names the parameter and nothing more, so conversion of the file continues.
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Collimator angle"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the energy parameter.
        /// </summary>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterEnergy(IDictionary<string, string> p_oAddtionalParameters, Measurement p_oNewMeasurement)
        {
            // The "Energy" key is read from the request, not from the file. The unit string
            // "MV/MeV" is passed as written for every modality.
            if (p_oAddtionalParameters.TryGetValue("Energy", out string l_strEnergy))
            {
                // The value string is handed over without parsing, so any conversion of the text
                // happens inside CreateParameter.
                CreateParameter<Measurement>(p_oNewMeasurement, "Energy", ParameterValueType.Double, "MV/MeV", l_strEnergy, 1);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Energy"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the field size and field shape parameters.
        /// </summary>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterFieldsize(IDictionary<string, string> p_oAddtionalParameters, Measurement p_oNewMeasurement)
        {
            // Both "FieldWidth" and "FieldLength" must be present. Because of short-circuit
            // evaluation, FieldLength is not looked up when FieldWidth is missing, and in either
            // case neither the size nor the shape parameter is created.
            if (p_oAddtionalParameters.TryGetValue("FieldWidth", out string l_strFieldWidth) && p_oAddtionalParameters.TryGetValue("FieldLength", out string l_strFieldLength))
            {
                // The area text is built as width, "x", length. For example, width "10" and length
                // "20" give "10x20", stored with the Area type and the "cm x cm" unit.
                CreateParameter<Measurement>(p_oNewMeasurement, "Field size", ParameterValueType.Area, "cm x cm", $"{l_strFieldWidth}x{l_strFieldLength}", -1);

                // The shape compares the raw strings, not numbers. "10" and "10" give the Square
                // description, "10" and "20" give Rectangle, and "10" and "10.0" also give
                // Rectangle.
                CreateParameter<Measurement>(p_oNewMeasurement, "Field shape", ParameterValueType.String, null, l_strFieldWidth == l_strFieldLength ? EnumsFieldShape.Square.GetDescription() : EnumsFieldShape.Rectangle.GetDescription(), -1);
            }
            else
            {
                // One Debug entry labelled "Field size" covers both the size and the shape
                // parameter.
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Field size"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the gantry angle parameter.
        /// </summary>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterGantryAngle(IDictionary<string, string> p_oAddtionalParameters, Measurement p_oNewMeasurement)
        {
            // The "GantryAngle" key is handled like the collimator angle: Double type, degree
            // unit, raw string value.
            if (p_oAddtionalParameters.TryGetValue("GantryAngle", out string l_strGantryAngle))
            {
                CreateParameter<Measurement>(p_oNewMeasurement, "Gantry angle", ParameterValueType.Double, "°", l_strGantryAngle, 0);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Gantry angle"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the imager parameter.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterImager(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The imager is the only parameter read from the file rather than from the request. It
            // is the "device" attribute of the "epid" element, and an empty or whitespace value
            // counts as missing. The same attribute is the first part of the GUID input in
            // CreateMeasurementNode.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("epid")?.Attribute("device")?.Value is { } l_strImagerElement && !string.IsNullOrWhiteSpace(l_strImagerElement))
            {
                CreateParameter<Measurement>(p_oNewMeasurement, "Imager", ParameterValueType.String, null, l_strImagerElement, 0);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Imager"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the modality parameter.
        /// </summary>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterModality(IDictionary<string, string> p_oAddtionalParameters, Measurement p_oNewMeasurement)
        {
            // The modality text from the request is mapped onto Modality enum names before it is
            // stored.
            if (p_oAddtionalParameters.TryGetValue("Modality", out string l_strModality))
            {
                // Matching uses the lowercased text. "Photons" and "PHOTONS" both become
                // Modality.Photons.ToString(), and "cions" becomes Carbon12Ions. Any unlisted
                // text, such as "Ions", falls to the default arm and is kept unchanged in its
                // original case.
                string l_strModalityValue = l_strModality.ToLower() switch
                {
                    "protons" => Modality.Protons.ToString(),
                    "electrons" => Modality.Electrons.ToString(),
                    "cions" => Modality.Carbon12Ions.ToString(),
                    "heavyparticle" => Modality.HeavyParticles.ToString(),
                    "neutrons" => Modality.Neutrons.ToString(),
                    "cobalt" => Modality.Cobalt.ToString(),
                    "photons" => Modality.Photons.ToString(),
                    _ => l_strModality
                };

                // The stored value is either an enum name or the unmatched request text, always
                // with the Modality parameter type.
                CreateParameter<Measurement>(p_oNewMeasurement, "Modality", ParameterValueType.Modality, null, l_strModalityValue, -1);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Modality"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the parameters.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        private static void CreateParameters(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement, IDictionary<string, string> p_oAddtionalParameters)
        {
            // CreateParameters creates the parameters in a fixed order: collimator angle, energy,
            // field size and shape, gantry angle, imager, modality and source imager distance.
            // Each helper checks its own input, so a missing value in one does not prevent the
            // others.
            msro_oLogger.Debug("Creating parameters ...");

            // The null-coalescing assignment further down means every helper except the imager one
            // can rely on a non-null dictionary.
            ConverterUtilities.UiInvoke();

            // --------------------------------------------

            // Create additional parameters.
            p_oAddtionalParameters ??= new Dictionary<string, string>();

            // Collimator angle.
            CreateParameterCollimatorAngle(p_oAddtionalParameters, p_oNewMeasurement);

            // Energy.
            CreateParameterEnergy(p_oAddtionalParameters, p_oNewMeasurement);

            // Field size.
            // Field shape.
            CreateParameterFieldsize(p_oAddtionalParameters, p_oNewMeasurement);

            // Gantry angle.
            CreateParameterGantryAngle(p_oAddtionalParameters, p_oNewMeasurement);

            // Imager.
            CreateParameterImager(p_oEpidSoftDocument, p_oNewMeasurement);

            // Modality.
            CreateParameterModality(p_oAddtionalParameters, p_oNewMeasurement);

            // Source imager distance.
            CreateParameterSourceImagerDistance(p_oAddtionalParameters, p_oNewMeasurement);

            // All seven parameter helpers have run at this point, whether or not their values were
            // present.
            msro_oLogger.Debug("Creating parameters successfully completed.");

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the source imager distance parameter.
        /// </summary>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private static void CreateParameterSourceImagerDistance(IDictionary<string, string> p_oAddtionalParameters, Measurement p_oNewMeasurement)
        {
            // The request key is "SID", and the value is stored with the Double type and the "mm"
            // unit.
            if (p_oAddtionalParameters.TryGetValue("SID", out string l_strSourceImageDistance))
            {
                CreateParameter<Measurement>(p_oNewMeasurement, "Source imager distance", ParameterValueType.Double, "mm", l_strSourceImageDistance, 0);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing parameter: '{0}'.", "Source imager distance"));

                // Same missing-parameter pattern as the other request-based parameters.
                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze distortion value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeDistortion(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The null-conditional chain yields null when any element or attribute along the path
            // is missing, and the property pattern binds only non-null strings. Whitespace, and
            // the text "-10000" after trimming, are treated like a missing value. Every analyze
            // helper below uses this same three-part check.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("distortion")?.Element("value")?.Attribute("statistics-value")?.Value is { } l_strDistortionValue && !string.IsNullOrWhiteSpace(l_strDistortionValue) && l_strDistortionValue.Trim() != "-10000")
            {
                // Distortion is stored as a unitless double under the reference id "distortion".
                // The named argument leaves the other CreateDataType arguments at their defaults.
                DataType l_oDataType = CreateDataType("Distortion", "distortion", analyzeValueType: AnalyzeValueType.Double);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strDistortionValue.ToDouble());
            }
            else
            {
                // The Debug label text matches the data type name passed to CreateDataType above.
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Distortion"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze distortion des ax values.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeDistortionAx(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // CreateAnalyzeDistortionAx looks for five ratio items by their "name" attribute under
            // "distortionfactors". When that element is absent, the method does nothing and logs
            // nothing for any of the five.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("distortionfactors") is { } l_oDistortionFactorNode)
            {
                // FirstOrDefault takes the first item with the exact name "a1/a2", so later
                // duplicates are ignored. If the item exists but its value is blank or "-10000",
                // no value is created and no Debug entry is written.
                if (l_oDistortionFactorNode.Elements("item").FirstOrDefault(x => x?.Attribute("name")?.Value == "a1/a2") is { } l_oA1A2Node)
                {
                    if (l_oA1A2Node.Attribute("value")?.Value is { } l_strA1A2Value && !string.IsNullOrWhiteSpace(l_strA1A2Value) && l_strA1A2Value.Trim() != "-10000")
                    {
                        // Each ratio gets its own data type name and a reference id derived from
                        // the item name, such as "distortionfactor_a1a2" here.
                        DataType l_oDataType = CreateDataType("Distortion a1/a2", "distortionfactor_a1a2", analyzeValueType: AnalyzeValueType.Double);

                        CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strA1A2Value.ToDouble());
                    }
                }
                else
                {
                    // This entry is written only when no item named "a1/a2" exists, not when the
                    // value is invalid.
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Distortion a1/a2"));

                    ConverterUtilities.UiInvoke();
                }

                // The a2/a3 lookup repeats the a1/a2 steps with its own name, label and reference
                // id.
                if (l_oDistortionFactorNode.Elements("item").FirstOrDefault(x => x.Attribute("name")?.Value == "a2/a3") is { } l_oA2A3Node)
                {
                    if (l_oA2A3Node.Attribute("value")?.Value is { } l_strA2A3Value && !string.IsNullOrWhiteSpace(l_strA2A3Value) && l_strA2A3Value.Trim() != "-10000")
                    {
                        DataType l_oDataType = CreateDataType("Distortion a2/a3", "distortionfactor_a2a3", analyzeValueType: AnalyzeValueType.Double);

                        CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strA2A3Value.ToDouble());
                    }
                }
                else
                {
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Distortion a2/a3"));

                    ConverterUtilities.UiInvoke();
                }

                // The a3/a4 ratio follows the same pattern: exact name match, then the value
                // checks.
                if (l_oDistortionFactorNode.Elements("item").FirstOrDefault(x => x.Attribute("name")?.Value == "a3/a4") is { } l_oA3A4Node)
                {
                    if (l_oA3A4Node.Attribute("value")?.Value is { } l_strA3A4Value && !string.IsNullOrWhiteSpace(l_strA3A4Value) && l_strA3A4Value.Trim() != "-10000")
                    {
                        DataType l_oDataType = CreateDataType("Distortion a3/a4", "distortionfactor_a3a4", analyzeValueType: AnalyzeValueType.Double);

                        CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strA3A4Value.ToDouble());
                    }
                }
                else
                {
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Distortion a3/a4"));

                    ConverterUtilities.UiInvoke();
                }

                // The name must match "(Sqrt(2)*a1)/d1" exactly, including case and parentheses.
                // The data type name writes "sqrt" in lower case, while the reference id uses
                // "Sqrt2a1d1".
                if (l_oDistortionFactorNode.Elements("item").FirstOrDefault(x => x.Attribute("name")?.Value == "(Sqrt(2)*a1)/d1") is { } l_oSqrTwoA1D1Node)
                {
                    if (l_oSqrTwoA1D1Node.Attribute("value")?.Value is { } l_strSqrTwoA1D1Value && !string.IsNullOrWhiteSpace(l_strSqrTwoA1D1Value) && l_strSqrTwoA1D1Value.Trim() != "-10000")
                    {
                        DataType l_oDataType = CreateDataType("Distortion (sqrt(2)*a1)/d1", "distortionfactor_Sqrt2a1d1", analyzeValueType: AnalyzeValueType.Double);

                        CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strSqrTwoA1D1Value.ToDouble());
                    }
                }
                else
                {
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Distortion (sqrt(2)*a1)/d1"));

                    ConverterUtilities.UiInvoke();
                }

                // For d1/d2 the logging is the other way round: a blank or "-10000" value writes
                // the Debug entry, and a missing item is passed over without logging.
                if (l_oDistortionFactorNode.Elements("item").FirstOrDefault(x => x.Attribute("name")?.Value == "d1/d2") is { } l_oD1D2Node)
                {
                    if (l_oD1D2Node.Attribute("value")?.Value is { } l_strD1D2Value && !string.IsNullOrWhiteSpace(l_strD1D2Value) && l_strD1D2Value.Trim() != "-10000")
                    {
                        DataType l_oDataType = CreateDataType("Distortion d1/d2", "distortionfactor_d1d2", analyzeValueType: AnalyzeValueType.Double);

                        CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strD1D2Value.ToDouble());
                    }
                    else
                    {
                        // This entry is reached only when the d1/d2 item exists but its value
                        // fails the checks.
                        msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Distortion d1/d2"));

                        ConverterUtilities.UiInvoke();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the analyze image flatness value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeImageFlatness(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // Unlike most helpers, the reference id comes from
            // ConverterUtilities.CreateDataTypeRef instead of a literal. It is computed before the
            // value is checked, so it is also computed when the value is missing.
            string l_strFieldRefId = ConverterUtilities.CreateDataTypeRef("Image flatness", null);

            // The flatness value is read from "homogeneity", while the noise helpers read
            // "imagehomogenity". Each element name must match the spelling used in the source
            // files.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("homogeneity")?.Element("value")?.Attribute("statistics-value")?.Value is { } l_strHomogenityValue && !string.IsNullOrWhiteSpace(l_strHomogenityValue) && l_strHomogenityValue.Trim() != "-10000")
            {
                // The arguments are, in order, the name, the reference id, null, the Double type,
                // the "%" unit and null.
                DataType l_oDataType = CreateDataType("Image flatness", l_strFieldRefId, null, AnalyzeValueType.Double, "%", null);

                // The stored value is the file value times 100, so 0.025 becomes 2.5 with the "%"
                // unit.
                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strHomogenityValue.ToDouble() * 100.0);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Image flatness"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze image noise value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeImageNoise(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The item named "noise" is searched among the "item" children of "imagehomogenity".
            // This chain also guards the document itself with a null-conditional operator.
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("imagehomogenity")?.Elements("item")?.FirstOrDefault(x => x?.Attribute("name")?.Value == "noise") is { } l_oNoiseElement)
            {
                string l_strFieldRefId = ConverterUtilities.CreateDataTypeRef("Image noise", null);

                // The value checks run only after the element was found. Both a missing element
                // and an invalid value fall through to the single Debug entry below.
                if (l_oNoiseElement.Attribute("value")?.Value is { } l_oNoiseValue && !string.IsNullOrWhiteSpace(l_oNoiseValue) && l_oNoiseValue.Trim() != "-10000")
                {
                    DataType l_oDataType = CreateDataType("Image noise", l_strFieldRefId, null, AnalyzeValueType.Double, null, null);

                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_oNoiseValue.ToDouble());

                    // The early return skips the shared missing-value log after a successful
                    // value.
                    return;
                }
            }

            // Reached when the item is absent, or when its value is blank or "-10000".
            msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Image noise"));

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the analyze image noise relative value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeImageNoiseRelative(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The relative noise uses the item named "noiserelative" under the same
            // "imagehomogenity" element as the absolute noise.
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("imagehomogenity")?.Elements("item")?.FirstOrDefault(x => x?.Attribute("name")?.Value == "noiserelative") is { } l_oNoiseRelativeElement)
            {
                string l_strFieldRefId = ConverterUtilities.CreateDataTypeRef("Image noise (relative)", null);

                if (l_oNoiseRelativeElement.Attribute("value")?.Value is { } l_oNoiseRelativeValue && !string.IsNullOrWhiteSpace(l_oNoiseRelativeValue) && l_oNoiseRelativeValue.Trim() != "-10000")
                {
                    // Unlike Image noise, this data type carries the "%" unit and passes 2 as the
                    // last argument.
                    DataType l_oDataType = CreateDataType("Image noise (relative)", l_strFieldRefId, null, AnalyzeValueType.Double, "%", 2);

                    // The file value is scaled by 100, so 0.013 is stored as 1.3.
                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_oNoiseRelativeValue.ToDouble() * 100.0);

                    return;
                }
            }

            // As with Image noise, one Debug entry covers both a missing item and an invalid
            // value.
            msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Image noise (relative)"));

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the analyze image rotation value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeImageRotation(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The rotation is read from the "value" attribute placed directly on "imageRotation",
            // not from a "statistics-value" attribute.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("imageRotation") is { } l_oImageRotation)
            {
                string l_strFieldRefId = ConverterUtilities.CreateDataTypeRef("Image rotation", null);

                if (l_oImageRotation.Attribute("value")?.Value is { } l_oImageRotationValue && !string.IsNullOrWhiteSpace(l_oImageRotationValue) && l_oImageRotationValue.Trim() != "-10000")
                {
                    // The rotation is stored in degrees, with no scaling applied to the file
                    // value.
                    DataType l_oDataType = CreateDataType("Image rotation", l_strFieldRefId, null, AnalyzeValueType.Double, "°", null);

                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_oImageRotationValue.ToDouble());

                    return;
                }
            }

            // Reached when "imageRotation" is missing or its value fails the checks. The early
            // return above keeps successful values from reaching this point.
            msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Image rotation"));

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the analyze local dependency of linearity value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeLocalDependencyOfLinearity(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The local linearity comes from the "statistics-value" attribute of "pointLinearity"
            // and is stored unscaled. The same attribute is part of the GUID input in
            // CreateMeasurementNode.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("pointLinearity")?.Attribute("statistics-value")?.Value is { } l_strPointLinearityValue && !string.IsNullOrWhiteSpace(l_strPointLinearityValue) && l_strPointLinearityValue.Trim() != "-10000")
            {
                // The value is stored as a unitless double under the reference id
                // "localdependencyloflinearity", spelled as written.
                DataType l_oDataType = CreateDataType("Local dependency of linearity", "localdependencyloflinearity", analyzeValueType: AnalyzeValueType.Double);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strPointLinearityValue.ToDouble());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Local dependency of linearity"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze maximum deviation linearity value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeMaximumDeviationLinearity(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The "statistics-value" attribute of "linearity" feeds this value and also the GUID
            // input.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("linearity")?.Attribute("statistics-value")?.Value is { } l_strLinearityValue && !string.IsNullOrWhiteSpace(l_strLinearityValue) && l_strLinearityValue.Trim() != "-10000")
            {
                DataType l_oDataType = CreateDataType("Maximum deviation linearity", "epidmaximaldeviationlinearity", null, AnalyzeValueType.Double, "%", null);

                // The value is scaled by 100 for the "%" unit, so 0.04 is stored as 4.
                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strLinearityValue.ToDouble() * 100.0);
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Maximum deviation linearity"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze min contrast visible bore holes value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeMinContrastVisibleBoreHoles(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // SingleOrDefault expects at most one "contrast" element named "minvalue". A second
            // one makes it throw an InvalidOperationException, which ends this file's conversion
            // through the catch in ConvertFromXElement, with the measurement already in the model.
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("minContrastVisibleBoreHoles")?.Elements("contrast")?.SingleOrDefault(n => n?.Attribute("name")?.Value == "minvalue") is { } l_oMinValueElement && l_oMinValueElement?.Attribute("statistics-value")?.Value is { } l_strMinValueValue && !string.IsNullOrWhiteSpace(l_strMinValueValue) && l_strMinValueValue?.Trim() != "-10000")
            {
                DataType l_oDataType = CreateDataType("Min. contrast of visible bore holes", "mincontrastvisibleboreholes", analyzeValueType: AnalyzeValueType.Double);

                // The minimum contrast is stored as a unitless double, taken from the element's
                // "statistics-value" attribute.
                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strMinValueValue.ToDouble());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Min. contrast of visible bore holes"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze mtf value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeMtf(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The four MTF lookups are independent and match the "level" attribute as the exact
            // text "25" or "50". A missing element is passed over without logging, and a duplicate
            // level makes SingleOrDefault throw.
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("modulationTransferFunction")?.Element("horizontal")?.Elements("highcontrast")?.SingleOrDefault(n => n?.Attribute("level")?.Value == "25") is { } l_oHorizontalMtf25)
            {
                if (l_oHorizontalMtf25.Attribute("value")?.Value is { } l_strMTF25HorValue && !string.IsNullOrWhiteSpace(l_strMTF25HorValue) && l_strMTF25HorValue.Trim() != "-10000")
                {
                    // All four MTF values use the Double type and the "lp/mm" unit. Each has its
                    // own reference id.
                    DataType l_oDataType = CreateDataType("MTF25 horizontal", "epidmtf25horizontal", null, AnalyzeValueType.Double, "lp/mm", null);

                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strMTF25HorValue.ToDouble());
                }
                else
                {
                    // Written only when the level element exists but its value is blank or
                    // "-10000".
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "MTF25 horizontal"));

                    ConverterUtilities.UiInvoke();
                }
            }

            // The horizontal MTF50 value is read from the same "horizontal" element as MTF25, with
            // the level text "50".
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("modulationTransferFunction")?.Element("horizontal")?.Elements("highcontrast")?.SingleOrDefault(n => n.Attribute("level")?.Value == "50") is { } l_oHorizontalMtf50)
            {
                if (l_oHorizontalMtf50.Attribute("value")?.Value is { } l_strMTF50HorValue && !string.IsNullOrWhiteSpace(l_strMTF50HorValue) && l_strMTF50HorValue.Trim() != "-10000")
                {
                    DataType l_oDataType = CreateDataType("MTF50 horizontal", "epidmtf50horizontal", null, AnalyzeValueType.Double, "lp/mm", null);

                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strMTF50HorValue.ToDouble());
                }
                else
                {
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "MTF50 horizontal"));

                    ConverterUtilities.UiInvoke();
                }
            }

            // The vertical values follow the same steps under the "vertical" child of
            // "modulationTransferFunction".
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("modulationTransferFunction")?.Element("vertical")?.Elements("highcontrast")?.SingleOrDefault(n => n.Attribute("level")?.Value == "25") is { } l_oVerticalMtf25)
            {
                if (l_oVerticalMtf25.Attribute("value")?.Value is { } l_strMTF25VertValue && !string.IsNullOrWhiteSpace(l_strMTF25VertValue) && l_strMTF25VertValue.Trim() != "-10000")
                {
                    DataType l_oDataType = CreateDataType("MTF25 vertical", "epidmtf25vertical", null, AnalyzeValueType.Double, "lp/mm", null);

                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strMTF25VertValue.ToDouble());
                }
                else
                {
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "MTF25 vertical"));

                    ConverterUtilities.UiInvoke();
                }
            }

            // The last lookup is the vertical MTF50 value. Its reference id string is passed
            // exactly as written.
            if (p_oEpidSoftDocument?.Document?.Element("epid-eval")?.Element("modulationTransferFunction")?.Element("vertical")?.Elements("highcontrast")?.SingleOrDefault(n => n.Attribute("level")?.Value == "50") is { } l_oVerticalMtf50)
            {
                if (l_oVerticalMtf50.Attribute("value")?.Value is { } l_strMTF50VertValue && !string.IsNullOrWhiteSpace(l_strMTF50VertValue) && l_strMTF50VertValue.Trim() != "-10000")
                {
                    DataType l_oDataType = CreateDataType("MTF50 vertical", "epidmtfF50vertical", null, AnalyzeValueType.Double, "lp/mm", null);

                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strMTF50VertValue.ToDouble());
                }
                else
                {
                    msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "MTF50 vertical"));

                    ConverterUtilities.UiInvoke();
                }
            }
        }

        /// <summary>
        /// Creates the analyze offset position x and y values.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeOffsetPositionXY(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // This is the only analyze helper that checks its arguments for null. It returns
            // silently, without a Debug entry.
            if (p_oEpidSoftDocument == null || p_oNewMeasurement == null)
            {
                return;
            }

            // The x and y values both come from the same "values" element under "offsetPosition".
            // Each is read to null when any step of the path is missing.
            string l_strOffsetPositionXValue = p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("offsetPosition")?.Element("values")?.Attribute("x")?.Value;

            string l_strOffsetPositionYValue = p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("offsetPosition")?.Element("values")?.Attribute("y")?.Value;

            // X and Y are checked and created independently, so a valid X is kept even when Y is
            // missing.
            if (!string.IsNullOrWhiteSpace(l_strOffsetPositionXValue) && l_strOffsetPositionXValue.Trim() != "-10000")
            {
                // Both offsets are stored as doubles in "mm", with separate reference ids for X
                // and Y.
                DataType l_oDataTypeOffsetX = CreateDataType("Offset position X", "offsetpositionx", null, AnalyzeValueType.Double, "mm", null);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataTypeOffsetX, l_strOffsetPositionXValue.ToDouble());
            }
            else
            {
                // The same combined label is logged whether X or Y is the missing one, so two
                // identical entries mean both are missing.
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Offset position X / Offset position Y"));

                ConverterUtilities.UiInvoke();
            }

            // The Y check repeats the X check: a null, whitespace or "-10000" value creates
            // nothing.
            if (!string.IsNullOrWhiteSpace(l_strOffsetPositionYValue) && l_strOffsetPositionYValue.Trim() != "-10000")
            {
                DataType l_oDataTypeOffsetY = CreateDataType("Offset position Y", "offsetpositiony", null, AnalyzeValueType.Double, "mm", null);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataTypeOffsetY, l_strOffsetPositionYValue.ToDouble());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Offset position X / Offset position Y"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze scalingdiscrepancy value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeScalingdiscrepancy(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The overall scaling discrepancy is read from "value" under "scalingdiscrepancy" and
            // stored as a unitless double.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("scalingdiscrepancy")?.Element("value")?.Attribute("statistics-value")?.Value is { } l_strScalingdiscrepancyValue && !string.IsNullOrWhiteSpace(l_strScalingdiscrepancyValue) && l_strScalingdiscrepancyValue.Trim() != "-10000")
            {
                DataType l_oDataType = CreateDataType("Scaling discrepancy", "epidscalingdiscrepancy", analyzeValueType: AnalyzeValueType.Double);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strScalingdiscrepancyValue.ToDouble());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Scaling discrepancy"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze scalingdiscrepancy hori value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeScalingdiscrepancyHori(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The value is read into a variable first. A null from the chain then fails the
            // IsNullOrWhiteSpace check, so no separate pattern match is needed.
            string l_strScalingdiscrepancyHorizValue = p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("scalingdiscrepancyHoriz")?.Element("value")?.Attribute("statistics-value")?.Value;

            if (!string.IsNullOrWhiteSpace(l_strScalingdiscrepancyHorizValue) && l_strScalingdiscrepancyHorizValue.Trim() != "-10000")
            {
                // The analyze value is created only when CreateDataType returns a non-null data
                // type.
                if (CreateDataType("Scaling discrepancy horizontal", "epidscalingdiscrepancyHoriz", analyzeValueType: AnalyzeValueType.Double) is { } l_oDataType)
                {
                    CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strScalingdiscrepancyHorizValue.ToDouble());
                }
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Scaling discrepancy horizontal"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze scalingdiscrepancy vert value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeScalingdiscrepancyVert(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The vertical scaling discrepancy uses the "scalingdiscrepancyVert" element, in the
            // same form as the horizontal one.
            string l_strScalingdiscrepancyVertValue = p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("scalingdiscrepancyVert")?.Element("value")?.Attribute("statistics-value")?.Value;

            if (!string.IsNullOrWhiteSpace(l_strScalingdiscrepancyVertValue) && l_strScalingdiscrepancyVertValue.Trim() != "-10000")
            {
                DataType l_oDataType = CreateDataType("Scaling discrepancy vertical", "epidscalingdiscrepancyVert", analyzeValueType: AnalyzeValueType.Double);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strScalingdiscrepancyVertValue.ToDouble());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Scaling discrepancy vertical"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze signal to noise ratio value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeSignalToNoiseRatio(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The SNR comes from the "statistics-value" attribute placed directly on
            // "signalToNoiseRatio". The same attribute is the last part of the GUID input.
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("signalToNoiseRatio")?.Attribute("statistics-value")?.Value is { } l_strSignalToNoiseRatioValue && !string.IsNullOrWhiteSpace(l_strSignalToNoiseRatioValue) && l_strSignalToNoiseRatioValue.Trim() != "-10000")
            {
                DataType l_oDataType = CreateDataType("SNR", "signaltonoiseratio", analyzeValueType: AnalyzeValueType.Double);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strSignalToNoiseRatioValue.ToDouble());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "SNR"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the analyze visible bore holes value.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateAnalyzeVisibleBoreHoles(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // The number of visible bore holes comes from the "number" child of
            // "numberVisibleBoreHoles".
            if (p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("numberVisibleBoreHoles")?.Element("number")?.Attribute("statistics-value")?.Value is { } l_strNumberVisibleBoreHolesValue && !string.IsNullOrWhiteSpace(l_strNumberVisibleBoreHolesValue) && l_strNumberVisibleBoreHolesValue.Trim() != "-10000")
            {
                DataType l_oDataType = CreateDataType("Visible bore holes", "epidvisibleboreholes", analyzeValueType: AnalyzeValueType.Long);

                CreateAnalyzeValue(p_oNewMeasurement, l_oDataType, l_strNumberVisibleBoreHolesValue.ToLong());
            }
            else
            {
                msro_oLogger.Debug(string.Format("Missing analyze value: '{0}'.", "Visible bore holes"));

                ConverterUtilities.UiInvoke();
            }
        }

        /// <summary>
        /// Creates the data types and analysis values in the intermediate output.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oNewMeasurement">The measurement node.</param>
        private void CreateDataTypesAndAnalyzeValues(XObject p_oEpidSoftDocument, Measurement p_oNewMeasurement)
        {
            // CreateDataTypesAndAnalyzeValues runs every analyze helper in a fixed order. A
            // missing value in one only writes a Debug entry and does not stop the next helper,
            // but an exception in any helper skips the ones after it and CreateMeasDataNode.
            msro_oLogger.Debug("Creating data types and analysis values ...");

            // Every helper receives the same document and measurement, and none of them depends on
            // the result of another.
            ConverterUtilities.UiInvoke();

            // --------------------------------------------

            // Distortion.
            CreateAnalyzeDistortion(p_oEpidSoftDocument, p_oNewMeasurement);

            // Distortion a1a2, a2a3, a3a4, Sqrt2a1d1, d1d2.
            CreateAnalyzeDistortionAx(p_oEpidSoftDocument, p_oNewMeasurement);

            // Image flatness.
            CreateAnalyzeImageFlatness(p_oEpidSoftDocument, p_oNewMeasurement);

            // Image noise.
            CreateAnalyzeImageNoise(p_oEpidSoftDocument, p_oNewMeasurement);

            // Image noise (relative).
            CreateAnalyzeImageNoiseRelative(p_oEpidSoftDocument, p_oNewMeasurement);

            // Image rotation.
            CreateAnalyzeImageRotation(p_oEpidSoftDocument, p_oNewMeasurement);

            // Local dependency of linearity.
            CreateAnalyzeLocalDependencyOfLinearity(p_oEpidSoftDocument, p_oNewMeasurement);

            // Maximum deviation linearity.
            CreateAnalyzeMaximumDeviationLinearity(p_oEpidSoftDocument, p_oNewMeasurement);

            // Min contrast of visible bore holes.
            CreateAnalyzeMinContrastVisibleBoreHoles(p_oEpidSoftDocument, p_oNewMeasurement);

            // MTF25 und MTF50 horizontal, MTF25 und MTF50 vertical.
            CreateAnalyzeMtf(p_oEpidSoftDocument, p_oNewMeasurement);

            // Offset position X, Offset position Y.
            CreateAnalyzeOffsetPositionXY(p_oEpidSoftDocument, p_oNewMeasurement);

            // Scaling discrepancy.
            CreateAnalyzeScalingdiscrepancy(p_oEpidSoftDocument, p_oNewMeasurement);

            // Scaling discrepancy horizontal.
            CreateAnalyzeScalingdiscrepancyHori(p_oEpidSoftDocument, p_oNewMeasurement);

            // Scaling discrepancy vertical.
            CreateAnalyzeScalingdiscrepancyVert(p_oEpidSoftDocument, p_oNewMeasurement);

            // SNR.
            CreateAnalyzeSignalToNoiseRatio(p_oEpidSoftDocument, p_oNewMeasurement);

            // Visible bore holes.
            CreateAnalyzeVisibleBoreHoles(p_oEpidSoftDocument, p_oNewMeasurement);

            // All analyze helpers have run at this point, each having either added its value or
            // logged it as missing.
            msro_oLogger.Debug("Creating data types and analysis values successfully completed.");

            ConverterUtilities.UiInvoke();
        }

        /// <summary>
        /// Creates the measurement node in the intermediate output.
        /// </summary>
        /// <param name="p_oEpidSoftDocument">The EpidSoft <see cref="XDocument"/> document to convert from.</param>
        /// <param name="p_oAddtionalParameters">Additional parameters from the request.</param>
        /// <param name="p_oSofwareInfo">Measurement software information.</param>
        private void CreateMeasurementNode(XObject p_oEpidSoftDocument, IDictionary<string, string> p_oAddtionalParameters, Tuple<string, string, string> p_oSofwareInfo)
        {
            // This variable holds the root's "created" attribute, not a file name. It is later
            // converted into the measurement's date.
            string l_strEpidSoftFileName = p_oEpidSoftDocument.Document?.Element("epid-eval")?.Attribute("created")?.Value;

            // The GUID input joins six file values with "-" and "_". For example, device "D1",
            // image created "T", path "P", linearity "0.01", point linearity "0.02" and SNR "150"
            // give "D1-T-P_0.01_0.02_150". A missing value adds an empty segment, such as
            // "D1--_0.01_0.02_150" without an image element.
            string l_strGuidInput = p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("epid")?.Attribute("device")?.Value + "-" + p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("image")?.Attribute("created")?.Value + "-" + p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("image")?.Attribute("path")?.Value + "_" + p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("linearity")?.Attribute("statistics-value")?.Value + "_" + p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("pointLinearity")?.Attribute("statistics-value")?.Value + "_" + p_oEpidSoftDocument.Document?.Element("epid-eval")?.Element("signalToNoiseRatio")?.Attribute("statistics-value")?.Value;

            // Calculates the MD5 hash of the input values so that they can be used as a GUID.
            string l_strGuid = ConverterBase.CalculateMd5StringHash(l_strGuidInput);

            // Check if the measurement node with this GUID already exists, if yes stop this method and do nothing.
            if (TrackitDataModel.Measurements.FirstOrDefault(x => x.Guid == l_strGuid) is not null)
            {
                // A measurement with the same GUID means the file was already converted within
                // this model, for example when the same file is listed twice. The method returns
                // without a log entry, and only one measurement is kept.
                return;
            }

            msro_oLogger.Debug(string.Format("Creating measurement '{0}' ...", l_strGuid));

            // The constructor below uses Convert.ToDateTime on the "created" text. A missing
            // attribute gives DateTime.MinValue, and text that cannot be parsed throws a
            // FormatException. The per-file catch then logs it before the measurement is added.
            ConverterUtilities.UiInvoke();

            // Initializes the new measurement node.
            Measurement l_oNewMeasurement = new(Convert.ToDateTime(l_strEpidSoftFileName))
            {
                Guid = l_strGuid
            };

            // Assigns the first treatment unit to the measurement node.
            if (TrackitDataModel.TreatmentUnits.Count > 0)
            {
                // The first treatment unit in the model is used. When the request named none, the
                // measurement's TreatmentUnit property is left unassigned.
                l_oNewMeasurement.TreatmentUnit = TrackitDataModel.TreatmentUnits[0];
            }

            // Assigns the measurement device to the measurement node.
            l_oNewMeasurement.MeasuringEquipment = new MeasuringEquipment("EPID QC Phantom");

            // Assigns the measurement software to the measurement node.
            if (!string.IsNullOrWhiteSpace(SoftwareInformationFromRequest.Item2))
            {
                // The software is assigned only when Item2 of the request's software tuple is not
                // blank. It is read from the property, not from the p_oSofwareInfo parameter.
                l_oNewMeasurement.MeasuringSoftware = new MeasuringSoftware(SoftwareInformationFromRequest.Item2);
            }

            // Adds the measurement node to the intermediate output.
            TrackitDataModel.Measurements.Add(l_oNewMeasurement);

            // Adds the references in the measurement device nodes (node class "TestEquipment") to the measurements.
            AddTreatmentUnitRefIdToMeasurement(l_oNewMeasurement);

            // The reference ids are added only after the measurement has been inserted into
            // TrackitDataModel.Measurements.
            AddMeasuringSoftwareRefIdToMeasurement(l_oNewMeasurement);

            // The device reference is added last of the three, after the treatment unit and
            // software references.
            AddMeasuringDeviceRefIdToMeasurement(l_oNewMeasurement);

            // --------------------------------------------

            // Creates the administrative data node in the intermediate output.
            CreateAdminDataNode(p_oEpidSoftDocument, l_oNewMeasurement, p_oAddtionalParameters);

            // Creates the data types and analysis values in the intermediate output.
            CreateDataTypesAndAnalyzeValues(p_oEpidSoftDocument, l_oNewMeasurement);

            // Creates the measurement data node in the intermediate output.
            CreateMeasDataNode(p_oSofwareInfo, l_oNewMeasurement);

            // Success is logged under the same GUID that was used for the duplicate check, so log
            // entries can be matched to the model's measurements.
            msro_oLogger.Debug(string.Format("Creating measurement '{0}' successully completed.", l_strGuid));

            // Final UiInvoke call for this measurement, before control returns to the file loop in
            // ConvertFromXElement.
            ConverterUtilities.UiInvoke();
        }

        #endregion
        #endregion
    }
}
