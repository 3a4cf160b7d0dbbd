/*
 * Turns one radiation-unit export into the TrackIt data model. ConvertFromXElement stores the
 * request and target model in inherited properties, takes the first file path from the request and
 * loads it into a RadiationUnit. It then hands the unit to ConvertToTrackItDataModel, which
 * registers the treatment unit and measuring software before walking every series and measurement.
 * That method builds per-series parameters and limits, then per-measurement analyze values and
 * descriptive meas values. SoftwareInformationFromRequest is set once in ConvertToTrackItDataModel
 * and read by the later measurement steps, so that assignment must stay ahead of the loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;

using log4net;

using MIMENIX.Framework;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt
{
    /// <summary>
    /// Converter for the ISOCHECKEPID application; the work is driven by the inherited entry point
    /// calling ConvertFromXElement.
    /// </summary>
    public class IsoCheckEpidToTrackItConverter : ConverterBase
    {
        #region Properties

        /// <inheritdoc/>
        public override string ApplicationIdentifier
        {
            get { return "ISOCHECKEPID"; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public IsoCheckEpidToTrackItConverter()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Converts the XElement content into data model.
        /// </summary>
        /// <param name="p_oRequestContent">The request.</param>
        /// <param name="p_oTrackitModel">The data model.</param>
        protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel.TrackitDataModel p_oTrackitModel)
        {
            // Request and TrackitDataModel must be assigned first, because
            // ConvertToTrackItDataModel and the base helpers read these properties rather than
            // taking parameters.
            Request = p_oRequestContent;
            TrackitDataModel = p_oTrackitModel;
            TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.IsoCheckepid;

            msro_oLogger.Debug("Started creating intermediate output ...");


            // The null-conditional keeps a null file list as null instead of throwing, so the
            // check below can treat it like an empty list.
            IList<XElement> l_lstFiles = ReadFileListFromRequest(Request)?.ToList();

            // With no file entries the method returns quietly, leaving the model with only its
            // application identifier set and no version stamps.
            if (l_lstFiles == null || l_lstFiles.ToList().Count == 0)
            {
                return;
            }

            // Only the first file entry is converted; any further entries in the request are
            // ignored.
            XElement l_oFile = l_lstFiles.ToList()[0];

            ConverterUtilities.UiInvoke();
            RadiationUnit l_oIsocheckEpidRadUnit = new RadiationUnit();
            // A blank path is logged and ends the conversion before Load, so RadiationUnit never
            // sees an empty path.
            if (string.IsNullOrWhiteSpace(l_oFile.Value))
            {
                msro_oLogger.Error(
                    string.Format(CultureInfo.InvariantCulture, Resource.LOGERROR_LoadDataModel, l_oFile.Value));
                return;
            }

            // Load accepts either a single measurement file or a whole radiation-unit directory;
            // both fill SeriesList, which the conversion then walks.
            l_oIsocheckEpidRadUnit.Load(l_oFile.Value);
            ConvertToTrackItDataModel(l_oIsocheckEpidRadUnit);

            FileVersionInfo assemblyFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            TrackitDataModel.ApplicationVersion = new Version(1, 1, 0, 0);
            TrackitDataModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
            TrackitDataModel.ConverterAssemblyFileVersion = assemblyFileVersionInfo.FileVersion;

            msro_oLogger.Debug("Finished creating intermediate  output.");
        }

        /// <summary>
        /// Dispose model.
        /// </summary>
        /// <param name="p_bDisposing">if set to <c>true</c> [p b disposing].</param>
        protected override void Dispose(bool p_bDisposing)
        {
            // No resources are held, so disposing only sets the flag; repeated calls leave it
            // true.
            if (!IsDisposed)
            {
            }

            IsDisposed = true;
        }

        /// <summary>
        /// Creates the measurement values.
        /// </summary>
        /// <param name="p_oTreatmentUnit">The treatment unit.</param>
        /// <param name="p_oSeries">The series.</param>
        /// <param name="p_oIsoCheckEpidMeasurement">The iso check epid measurement.</param>
        /// <param name="p_oMeasurementSoftware">The measurement software.</param>
        /// <param name="p_oMeasurement">The measurement.</param>
        private static void CreatesMeasurementValues(RadiationUnit p_oTreatmentUnit, Series p_oSeries, IsoCheckEpidMeasurement p_oIsoCheckEpidMeasurement,
            Tuple<string, string, string> p_oMeasurementSoftware, Measurement p_oMeasurement)
        {
            // A null measurement adds nothing, so callers may pass a lookup result without
            // checking it.
            if (p_oMeasurement == null)
            {
                return;
            }

            // Code "0" maps to Table and "1" to Beam; any other code adds no analysis-method
            // entry.
            switch (p_oSeries.IsocenterAnalysisMethod)
            {
                case "0":
                    CreateMeasValue(p_oMeasurement, EnumsIsocenterAnalysisMethod.Table.GetDescription(), "Isocenter analysis method", MeasValueType.String);
                    break;

                case "1":
                    CreateMeasValue(p_oMeasurement, EnumsIsocenterAnalysisMethod.Beam.GetDescription(), "Isocenter analysis method", MeasValueType.String);
                    break;
            }

            // The null-conditional calls pass null values through to CreateMeasValue when the
            // measurement or unit is missing.
            CreateMeasValue(p_oMeasurement, p_oIsoCheckEpidMeasurement?.Name, "Measurement name", MeasValueType.String);
            CreateMeasValue(p_oMeasurement, p_oIsoCheckEpidMeasurement?.Operator, "Measurement operator", MeasValueType.String);
            CreateMeasValue(p_oMeasurement, p_oTreatmentUnit?.Manufacturer, "Radiation unit manufacturer", MeasValueType.String);
            CreateMeasValue(p_oMeasurement, p_oTreatmentUnit?.Model, "Radiation unit type", MeasValueType.String);
            // The software label joins Item2 and Item3 with a space, for example "Tool" and "2.0"
            // give "Tool 2.0"; the interpolated key evaluates to the constant "Software ID 1",
            // matching the index 1 given to AddMeasurementSoftwareToTarget.
            CreateMeasValue(p_oMeasurement, p_oMeasurementSoftware?.Item2 + " " + p_oMeasurementSoftware?.Item3,
                $"Software ID {1}", MeasValueType.String);

            // Parts whose Status is "3" are excluded from the count, so statuses "1", "3", "2"
            // give 2; a null measurement yields null and the value is skipped.
            int? l_iTotalNumberOfAnalyzedImages = p_oIsoCheckEpidMeasurement?.PartsList.Count(x => x.Status != "3");

            if (l_iTotalNumberOfAnalyzedImages != null)
            {
                CreateMeasValue(p_oMeasurement, l_iTotalNumberOfAnalyzedImages.ToString(), "Total number of analyzed images", MeasValueType.Long);
            }
        }

        /// <summary>
        /// Converts to trackIt data model.
        /// </summary>
        /// <param name="p_oRadiationUnit">The radiation unit.</param>
        private void ConvertToTrackItDataModel(RadiationUnit p_oRadiationUnit)
        {
            // The treatment unit is registered under the name read from the .xlin file, and the
            // limits and measurements below look it up by that same name.
            AddTreatmentUnitsToTarget(TrackitDataModel, new HashSet<string>
            {
                p_oRadiationUnit.Name
            });

            // Software information is read once and cached in the property. Measurements are
            // matched to software by Item2, and CreatesMeasurementValues uses Item2 and Item3 for
            // its label.
            SoftwareInformationFromRequest = GetSoftwareInformationFromRequest(Request);
            AddMeasurementSoftwareToTarget(TrackitDataModel, SoftwareInformationFromRequest.Item2,
                SoftwareInformationFromRequest.Item3, 1);

            // All data types are created once, before the series loop, so every series and
            // measurement shares the same instances; the limit de-duplication below compares
            // against these instances.
            DataType l_oDtdistanceIsocenterPositionToOrigin = CreateDataType("Distance isocenter position to origin", "distanceisocenterpositiontoorigin",
                string.Empty, AnalyzeValueType.Double, "mm", 2);
            DataType l_oDtIsocenterBallDiameter = CreateDataType("Isocenter ball diameter", "diameterofisocenterball", string.Empty, AnalyzeValueType.Double,
                "mm", 2);
            DataType l_oDtIsocenterPositionX = CreateDataType("Isocenter position X", "isocenterpositionx", string.Empty, AnalyzeValueType.Double,
                "mm", 2);
            DataType l_oDtIsocenterPositionY = CreateDataType("Isocenter position Y", "isocenterpositiony", string.Empty, AnalyzeValueType.Double,
                "mm", 2);
            DataType l_oDtIsocenterPositionZ = CreateDataType("Isocenter position Z", "isocenterpositionz", string.Empty, AnalyzeValueType.Double,
                "mm", 2);
            DataType l_oDtStandardDeviation = CreateDataType("σ of isocenter position", "sigmaofisocenterposition", string.Empty, AnalyzeValueType.Double,
                "mm", 2);
            DataType l_oDtStandardErrorOfTheMean = CreateDataType("SEM of distance isocenter position to origin", "semofdistanceisocenterpositiontoorigin", string.Empty, AnalyzeValueType.Double,
                "mm", 2);
            DataType l_oDtConditionNumberOfOptimizationAlgorithm = CreateDataType("Condition number of optimization algorithm", "conditionnumber",
                string.Empty, AnalyzeValueType.Double, null, 2);
            DataType l_oDtMeanDistanceOfCaxRaysToIsocenter = CreateDataType("Mean distance of CAX rays to isocenter", "meandistancetocenter",
                string.Empty, AnalyzeValueType.Double, "mm", 2);

            foreach (Series l_oSeries in p_oRadiationUnit.SeriesList)
            {
                Parameter l_oSeriesParameterEnergy = CreateParameter("Energy", ParameterValueType.Long, "MV/MeV", l_oSeries.Energy, 1);

                Parameter l_oSeriesParameterFieldShape = null;
                // Field shape code "0" is Rectangle and "1" is Circular; any other code leaves the
                // parameter null, so it is left out of the list below.
                switch (l_oSeries.FieldShape)
                {
                    case "0":
                        l_oSeriesParameterFieldShape = CreateParameter("Field shape", ParameterValueType.String, null, EnumsFieldShape.Rectangle.GetDescription(), -1);
                        break;

                    case "1":
                        l_oSeriesParameterFieldShape = CreateParameter("Field shape", ParameterValueType.String, null, EnumsFieldShape.Circular.GetDescription(), -1);
                        break;
                }

                Parameter l_oSeriesParameterFieldSize = null;

                // The field is treated as square: FieldSize is divided by 10 to give cm and used
                // for both sides, so 100 becomes 10 on each side of the "x".
                if (l_oSeries.FieldSize != null)
                    l_oSeriesParameterFieldSize = CreateParameter("Field size", ParameterValueType.Area, "cm x cm",
                        /* [0] */ ((double) l_oSeries.FieldSize / 10).ToStoreString() +
                        /* [1] */ "x" +
                        /* [2] */ ((double) l_oSeries.FieldSize / 10).ToStoreString());

                string l_strIsocenterAnalysisMode = string.Empty;

                // Mode codes "0", "1" and "2" map to Multiple, Optimized and Single; any other
                // code leaves the string empty, and no parameter is created for it.
                switch (l_oSeries.IsocenterAnalysisMode)
                {
                    case "0":
                        l_strIsocenterAnalysisMode = EnumsIsocenterAnalysisMode.Multiple.GetDescription();
                        break;
                    case "1":
                        l_strIsocenterAnalysisMode = EnumsIsocenterAnalysisMode.Optimized.GetDescription();
                        break;
                    case "2":
                        l_strIsocenterAnalysisMode = EnumsIsocenterAnalysisMode.Single.GetDescription();
                        break;
                }

                Parameter l_oSeriesParameterIsocenterAnalysisMode = null;
                if (!string.IsNullOrWhiteSpace(l_strIsocenterAnalysisMode))
                {
                    l_oSeriesParameterIsocenterAnalysisMode = CreateParameter("Isocenter analysis mode",
                        ParameterValueType.String, null,
                        l_strIsocenterAnalysisMode);
                }

                Parameter l_oSeriesParameterMarkerDiameter = CreateParameter("Marker diameter", ParameterValueType.Long, "mm", l_oSeries.MarkerDiameter, 2);

                #region Parameters of measurement

                Parameter l_oSeriesParameterMeasurementSeries = CreateParameter("Measurement series", ParameterValueType.String, null, l_oSeries.Name);
                // Modality is always set to KV, whatever the series holds.
                Parameter l_oSerieParameterModailty = CreateParameter("Modality", ParameterValueType.Modality, null, Modality.KV.GetDescription());
                Parameter l_oSeriesParameterSourceImagerDistance = CreateParameter("Source imager distance", ParameterValueType.Long, "mm", l_oSeries.SourceImagerDistance, 0);

                #endregion Parameters of measurement

                // Only non-null parameters are collected. The same list and parameter instances
                // are shared by both limits of this series and by every measurement in it.
                ICollection<Parameter> l_oParameters = new List<Parameter>();

                if (l_oSeriesParameterEnergy != null)
                {
                    l_oParameters.Add(l_oSeriesParameterEnergy);
                }

                if (l_oSeriesParameterFieldShape != null)
                {
                    l_oParameters.Add(l_oSeriesParameterFieldShape);
                }

                if (l_oSeriesParameterFieldSize != null)
                {
                    l_oParameters.Add(l_oSeriesParameterFieldSize);
                }

                if (l_oSeriesParameterIsocenterAnalysisMode != null)
                {
                    l_oParameters.Add(l_oSeriesParameterIsocenterAnalysisMode);
                }

                if (l_oSeriesParameterMarkerDiameter != null)
                {
                    l_oParameters.Add(l_oSeriesParameterMarkerDiameter);
                }

                if (l_oSeriesParameterMeasurementSeries != null)
                {
                    l_oParameters.Add(l_oSeriesParameterMeasurementSeries);
                }

                if (l_oSerieParameterModailty != null)
                {
                    l_oParameters.Add(l_oSerieParameterModailty);
                }

                if (l_oSeriesParameterSourceImagerDistance != null)
                {
                    l_oParameters.Add(l_oSeriesParameterSourceImagerDistance);
                }

                // Warning thresholds become the lower limit and error thresholds the upper limit.
                // The limit is tied to the treatment unit by name and to the first registered
                // measuring software, which must already exist.
                Limit l_oDiameterOfIsocenterBallLimit = new Limit(l_oDtIsocenterBallDiameter,
                    TrackitDataModel.TreatmentUnits.FirstOrDefault(y => y.Name == p_oRadiationUnit.Name), null,
                    TrackitDataModel.MeasuringSoftware[0],
                    l_oParameters)
                {
                    LowerLimit = l_oSeries.DiameterIsocenterBallWarning,
                    UpperLimit = l_oSeries.DiameterIsocenterBallError
                };

                Limit l_oErrorOnIsocenterPositionLimit = new Limit(l_oDtdistanceIsocenterPositionToOrigin,
                    TrackitDataModel.TreatmentUnits.FirstOrDefault(y => y.Name == p_oRadiationUnit.Name), null,
                    TrackitDataModel.MeasuringSoftware[0],
                    l_oParameters)
                {
                    LowerLimit = l_oSeries.ErrorOnIsocenterPositionWarning,
                    UpperLimit = l_oSeries.ErrorOnIsocenterPositionError
                };

                // Only one limit per data type is kept: once a limit for the shared data type is
                // in the model, limits from later series are not added, even if their thresholds
                // differ.
                if (TrackitDataModel.Limits.FirstOrDefault(x => x.DataType.Equals(l_oDtdistanceIsocenterPositionToOrigin)) == null)
                {
                    TrackitDataModel.Limits.Add(l_oErrorOnIsocenterPositionLimit);
                }
                if (TrackitDataModel.Limits.FirstOrDefault(x => x.DataType.Equals(l_oDtIsocenterBallDiameter)) == null)
                {
                    TrackitDataModel.Limits.Add(l_oDiameterOfIsocenterBallLimit);
                }


                foreach (IsoCheckEpidMeasurement l_oIsoCheckEpidMeasurement in l_oSeries.MeasurementList)
                {
                    // The hash of the measurement serves as its Guid. A measurement already in the
                    // model is skipped entirely, so no parameters or values are added twice.
                    string l_strMeasurementGuid = l_oIsoCheckEpidMeasurement.CalculateMeasurementHashCode();
                    if (TrackitDataModel.Measurements.FirstOrDefault(x => x.Guid == l_strMeasurementGuid) != null)
                    {
                        continue;
                    }

                    Measurement l_oMeasurement = new Measurement(Convert.ToDateTime(l_oIsoCheckEpidMeasurement.MeasurementDate), null)
                    {
                        Guid = l_strMeasurementGuid,
                        TreatmentUnit = TrackitDataModel.TreatmentUnits.FirstOrDefault(x => x.Name == p_oRadiationUnit.Name),
                        MeasuringSoftware = TrackitDataModel.MeasuringSoftware.FirstOrDefault(x => x.Name == SoftwareInformationFromRequest.Item2)
                    };

                    // The series comment is added before the measurement comment, and blank
                    // comments are omitted.
                    if (!string.IsNullOrWhiteSpace(l_oSeries.Comment))
                    {
                        l_oMeasurement.Comments.Add(new Comment(l_oSeries.Comment));
                    }
                    if (!string.IsNullOrWhiteSpace(l_oIsoCheckEpidMeasurement.Comment))
                    {
                        l_oMeasurement.Comments.Add(new Comment(l_oIsoCheckEpidMeasurement.Comment));
                    }

                    // The measurement is added to the model before its treatment-unit and software
                    // reference IDs are set.
                    TrackitDataModel.Measurements.Add(l_oMeasurement);
                    AddTreatmentUnitRefIdToMeasurement(l_oMeasurement);
                    AddMeasuringSoftwareRefIdToMeasurement(l_oMeasurement);

                    // Parameter
                    foreach (Parameter l_oParameter in l_oParameters)
                    {
                        l_oMeasurement.Parameters.Add(l_oParameter);
                    }

                    // One analyze value is recorded for each shared data type, taken from the
                    // matching property of the measurement.
                    CreateAnalyzeValue(l_oMeasurement, l_oDtdistanceIsocenterPositionToOrigin, l_oIsoCheckEpidMeasurement.DistanceIsocenterPositionToOrigin);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtIsocenterBallDiameter, l_oIsoCheckEpidMeasurement.DiameterOfIsocenterBall);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtIsocenterPositionX, l_oIsoCheckEpidMeasurement.IsocenterPositionX);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtIsocenterPositionY, l_oIsoCheckEpidMeasurement.IsocenterPositionY);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtIsocenterPositionZ, l_oIsoCheckEpidMeasurement.IsocenterPositionZ);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtStandardDeviation, l_oIsoCheckEpidMeasurement.StandardDeviation);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtStandardErrorOfTheMean, l_oIsoCheckEpidMeasurement.StandardErrorOfTheMean);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtMeanDistanceOfCaxRaysToIsocenter, l_oIsoCheckEpidMeasurement.MeanDistanceOfCaxRaysToIsocenter);
                    CreateAnalyzeValue(l_oMeasurement, l_oDtConditionNumberOfOptimizationAlgorithm, l_oIsoCheckEpidMeasurement.ConditionNumberOfOptimizationAlgorithm);

                    // Descriptive string and count values go on last, after the numeric analyze
                    // values.
                    CreatesMeasurementValues(p_oRadiationUnit, l_oSeries, l_oIsoCheckEpidMeasurement, SoftwareInformationFromRequest, l_oMeasurement);

                    ConverterUtilities.UiInvoke();
                }
                ConverterUtilities.UiInvoke();
            }

            ConverterUtilities.UiInvoke();
        }

        #endregion Methods
    }
}
