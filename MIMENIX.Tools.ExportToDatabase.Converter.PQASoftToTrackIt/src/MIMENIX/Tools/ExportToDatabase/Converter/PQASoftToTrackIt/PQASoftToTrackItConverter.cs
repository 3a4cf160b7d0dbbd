/*
 * Converts a PQA soft result set into the TrackIt data model. ConvertFromXElement reads one file
 * path from the request and loads it as a RadiationUnit. It registers that unit's name as the
 * treatment unit and the request's software as measuring software. It then deserializes every
 * measurement XML file of every task list and turns each task into its own Measurement.
 * CreateMeasurementNode fills each measurement with references, a hash id, the comment,
 * parameters, analyze values with deduplicated limits, and measurement values. Request,
 * TrackitDataModel and SoftwareInformationFromRequest are set at the start of the conversion and
 * read by all the helpers, so the helpers only work once those are set.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.PQASoftToTrackIt
{
	using MIMENIX.Framework.Conversion;
	using MIMENIX.PQAResultParser.XmlSerialization;

	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using System.Xml.Linq;
	using System.Xml.Serialization;

	using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
	using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
	using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

	/// <summary>
	/// This class implements a converter that converts the output form PQA soft and parses it use that data move into standardized trackit data model.
	/// </summary>
	public class PQASoftToTrackItConverter : ConverterBase
	{
		#region properties

		public string Modality { get; private set; }

		public string TaskListName { get; private set; }

		/// <summary>
		/// Fixed identifier reported through ConverterBase for this converter.
		/// </summary>
		public override string ApplicationIdentifier => "PQASOFT";

		#endregion

		#region methods

		/// <summary>
		/// Creates a measurement value for the measurement software ID.
		/// </summary>
		/// <param name="p_oNewMeasurement">A Measurement object.</param>
		public void CreateMeasValueSoftwareID(Measurement p_oNewMeasurement)
		{
			// The value joins Item2 and Item3 of the request's software tuple with a space, e.g.
			// "X" and "2.0" give "X 2.0". The key is always "Software ID 1", which matches the
			// software index 1 passed to AddMeasurementSoftwareToTarget. This reads
			// SoftwareInformationFromRequest, so it needs ConvertFromXElement to have set it.
			CreateMeasValue(p_oNewMeasurement, string.Format("{0} {1}", this.SoftwareInformationFromRequest.Item2, this.SoftwareInformationFromRequest.Item3), string.Format("Software ID {0}", "1"), MeasValueType.String, string.Empty);
			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Dispose this converter.
		/// </summary>
		/// <param name="p_bDisposing">A boolean value indicating whether or not to dispose managed resources.</param>
		protected override void Dispose(bool p_bDisposing)
		{
			// The converter holds nothing to release here, so disposal only sets the flag; a
			// second call just sets it again.
			if (!this.IsDisposed)
			{
			}

			this.IsDisposed = true;
		}

		/// <summary>
		/// The conversion method that converts an input request into a TrackItDataModel.
		/// </summary>
		/// <param name="p_oRequestContent">The Xelement with the content.</param>
		/// <param name="p_oTrackitModel">The empty trackit data model.</param>
		protected override void ConvertFromXElement(XElement p_oRequestContent, TrackitDataModel p_oTrackitModel)
		{
			// Both are kept in fields because every helper below reads the request and writes into
			// this model rather than taking them as arguments.
			this.Request = p_oRequestContent;
			this.TrackitDataModel = p_oTrackitModel;

			this.TrackitDataModel.TrackItApplicationIdentifier = TrackItApplication.PQASoft;

			msro_oLogger.Debug("Started creating intermediate output ...");

			// get the old pqa soft xml-file
			IEnumerable<XElement> oPQAResultFileInfo = ConverterBase.ReadFileListFromRequest(this.Request);
			// An existing list is reused, otherwise the sequence is materialized once; a null
			// sequence stays null and is caught by the check below.
			IList<XElement> oPQAResultFileInfoAsList = oPQAResultFileInfo as IList<XElement> ?? oPQAResultFileInfo?.ToList();

			// Exactly one file entry is required; with zero or several entries the error is logged
			// and the model keeps only its application identifier.
			if (oPQAResultFileInfoAsList == null || oPQAResultFileInfoAsList.Count != 1)
			{
				msro_oLogger.Error(Resource.LOGERROR_FileNotExist);
				return; // no more converting if no file found
			}

			ConverterUtilities.UiInvoke();

			msro_oLogger.Debug(String.Format("Reading source file: '{0}'.", oPQAResultFileInfoAsList[0].Value));
			// The element's text is the file path; the RadiationUnit built from it supplies the
			// unit Name and the task lists iterated below.
			RadiationUnit oPQASoftDocument = new RadiationUnit(oPQAResultFileInfoAsList[0].Value);  // list of task lists

			// Only the one unit name goes in, so the helpers that take TreatmentUnits[0] get this
			// unit.
			HashSet<string> oTreatmentUnitsInThisFile = new HashSet<string> { oPQASoftDocument.Name };

			ConverterBase.AddTreatmentUnitsToTarget(this.TrackitDataModel, oTreatmentUnitsInThisFile);

			// get the input information from the request
			this.SoftwareInformationFromRequest = ConverterBase.GetSoftwareInformationFromRequest(this.Request);
			// This must run before the loop, because every Limit constructor below indexes
			// MeasuringSoftware[0] and CreateMeasurementNode reads SoftwareInformationFromRequest.
			ConverterBase.AddMeasurementSoftwareToTarget(this.TrackitDataModel, this.SoftwareInformationFromRequest.Item2, this.SoftwareInformationFromRequest.Item3, 1, false);

			ConverterUtilities.UiInvoke();

			// iterate over all measurement infos
			foreach (TaskList taskList in oPQASoftDocument.ListOfTaskLists)
			{
				foreach (FileInfo fileInfoItem in taskList.MeasurementFiles)
				{
					PQAMeasurement measurementDoc;
					// Each measurement file is opened read-only and deserialized with
					// XmlSerializer; a missing or malformed file throws and ends the whole
					// conversion.
					using (FileStream fs = new FileStream(fileInfoItem.FullName, FileMode.Open, FileAccess.Read))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(PQAMeasurement));
						measurementDoc = (PQAMeasurement)serializer.Deserialize(fs);

						msro_oLogger.Debug(String.Format("Reading source file '{0}' successfully completed.", oPQAResultFileInfoAsList[0].Value));
					}

					// Every task in a measurement file becomes a separate Measurement that shares
					// the file's timestamp and comment.
					foreach (PQATask task in measurementDoc.ListOfTasks)
					{
						this.CreateMeasurementNode(measurementDoc, task, taskList);
					}

					ConverterUtilities.UiInvoke();
				}
			}

			FileVersionInfo theFileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			p_oTrackitModel.ApplicationVersion = new Version(1, 2, 0, 0);
			p_oTrackitModel.ConverterName = Assembly.GetExecutingAssembly().GetName().Name;
			p_oTrackitModel.ConverterAssemblyFileVersion = theFileVersionInfo.FileVersion;

			msro_oLogger.Debug("Finished creating intermediate  output.");

			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Adds the same parameter set to either a Measurement or a Limit, so a limit built from a
		/// task carries the same parameters as that task's measurement. The two flatness rates
		/// appear only for PQATaskFlatness with a non-null rate. Modality, task list name and task
		/// name appear only when not blank, and particle energy is always added.
		/// </summary>
		private static void CreateParameters<T>(PQATask p_oTask, T p_oTarget, TaskList p_oTaskList)
		{
			// create rate field region parameter

			if (p_oTask is PQATaskFlatness && ((PQATaskFlatness)p_oTask).RateFieldRegion != null)
			{
				// The rate is stored as a fraction and shown in percent: a RateFieldRegion of 0.8
				// gives 80 before ToStoreString; the null check above keeps the lifted product
				// non-null.
				CreateParameter(p_oTarget, "Analysis field", ParameterValueType.Double, "%", (100 * ((PQATaskFlatness)p_oTask).RateFieldRegion)?.ToStoreString(), 0);
			}

			// create rate dose region parameter

			if (p_oTask is PQATaskFlatness && ((PQATaskFlatness)p_oTask).RateDoseRegion != null)
			{
				CreateParameter(p_oTarget, "Dose level selection", ParameterValueType.Double, "%", (100 * ((PQATaskFlatness)p_oTask).RateDoseRegion)?.ToStoreString(), 0);
			}

			if (!String.IsNullOrWhiteSpace(p_oTaskList.Modality))
			{
				CreateParameter(p_oTarget, "Modality", ParameterValueType.Enum, null, p_oTaskList.Modality, -1);
			}

			// create energy parameter
			CreateParameter(p_oTarget, "Particle energy", ParameterValueType.Double, "MeV/u", p_oTask.Energy.ToStoreString(), 1);

			if (!String.IsNullOrWhiteSpace(p_oTaskList.TaskListName))
			{
				CreateParameter(p_oTarget, "Task list name", ParameterValueType.String, null, p_oTaskList.TaskListName, -1);
			}

			if (!String.IsNullOrWhiteSpace(p_oTask.Name))
			{
				CreateParameter(p_oTarget, "Task name", ParameterValueType.String, null, p_oTask.Name, -1);
			}
		}

		/// <summary>
		/// Creates a measurement element consisting of analyze values, data types, comments and measurement data. The measurement data consists of measurement values, preview icons and the analyzed image file name.
		/// </summary>
		/// <param name="p_oPQASoftDocument">The PQA measurement document.</param>
		/// <param name="p_oTask">A PQATask object.</param>
		/// <param name="p_oTaskList">The task list of the task.</param>
		private void CreateMeasurementNode(PQAMeasurement p_oPQASoftDocument, PQATask p_oTask, TaskList p_oTaskList)
		{
			// create measurement object
			Measurement newMeasurement = new Measurement(p_oPQASoftDocument.MeasurementTimeStamp, null);

			// The measurement is added to the model first and then filled in place by the steps
			// below.
			this.TrackitDataModel.Measurements.Add(newMeasurement);

			// treatment unit
			if (this.TrackitDataModel.TreatmentUnits.Count > 0)
			{
				// A new TreatmentUnit is created from the name of the first registered unit.
				newMeasurement.TreatmentUnit = new TreatmentUnit(this.TrackitDataModel.TreatmentUnits[0].Name);
			}

			// measurement software
			if (!string.IsNullOrWhiteSpace(this.SoftwareInformationFromRequest.Item2))
			{
				// The software name is taken from Item2 only; when it is blank the measurement
				// gets no software.
				newMeasurement.MeasuringSoftware = new MeasuringSoftware(this.SoftwareInformationFromRequest.Item2);
			}

			// These run after TreatmentUnit and MeasuringSoftware are assigned above.
			AddTreatmentUnitRefIdToMeasurement(newMeasurement);
			AddMeasuringSoftwareRefIdToMeasurement(newMeasurement);
			AddMeasuringDeviceRefIdToMeasurement(newMeasurement);

			// The Guid is the MD5 string of the ISO 8601 timestamp plus "_" plus the task name.
			// Two tasks with the same name in one file therefore get the same Guid.
			newMeasurement.Guid = ConverterBase.CalculateMd5StringHash(ConverterUtilities.GetDateTimeAsISO8601String(p_oPQASoftDocument.MeasurementTimeStamp) + "_" + p_oTask.Name);

			// comment
			if (!string.IsNullOrWhiteSpace(p_oPQASoftDocument.Comment))
			{
				newMeasurement.Comments.Add(new Comment(p_oPQASoftDocument.Comment));
			}

			// Parameters, analyze values with their limits, and measurement values are added in
			// this order to the one measurement.
			CreateParameters(p_oTask, newMeasurement, p_oTaskList);
			this.CreateDataTypesAndDataPoints(p_oTask, newMeasurement, p_oTaskList);
			this.CreateMeasurementData(p_oTask, newMeasurement);

			msro_oLogger.Debug(string.Format("Creating measurement '{0}' successully completed.", newMeasurement.Guid));
		}

		/// <summary>
		/// Creates the data types and their data points with its limits.
		/// </summary>
		/// <param name="p_oTask">A PQATask object.</param>
		/// <param name="p_oNewMeasurement">A Measurement object.</param>
		/// <param name="p_oTaskList">The task list of the task.</param>
		private void CreateDataTypesAndDataPoints(PQATask p_oTask, Measurement p_oNewMeasurement, TaskList p_oTaskList)
		{
			// Each task type is tested separately with is; a task that matches none of them gets
			// no data types or analyze values.
			msro_oLogger.Debug("Creating data types and data points...");
			ConverterUtilities.UiInvoke();

			// energy check
			if (p_oTask is PQATaskEnergyCheck)
			{
				// The task's Value is the energy check result, in millimetres with two decimals.
				DataType oMeasDataTypeEnergyCheck = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, p_oTask.Value, "Energy check", AnalyzeValueType.Double, "mm", 2);

				this.CreateLimitTypeEnergyCheck(p_oTask, oMeasDataTypeEnergyCheck, p_oTaskList);
			}

			// flatness
			if (p_oTask is PQATaskFlatness)
			{
				// Flatness passes no precision, so the optional precision argument stays null.
				DataType oMeasDataTypeFlatness2D = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, p_oTask.Value, "Flatness 2D", AnalyzeValueType.Double, "%");

				this.CreateLimitTypeFlatness(p_oTask, oMeasDataTypeFlatness2D, p_oTaskList);
			}

			// spot position
			if (p_oTask is PQATaskSpotPosition)
			{
				// Spot position gives two data types, one per axis, each taking its own distance
				// instead of the task's Value.
				double? value1 = ((PQATaskSpotPosition)p_oTask).XDistance;
				double? value2 = ((PQATaskSpotPosition)p_oTask).YDistance;

				DataType oMeasDataTypeSpotPositionX = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, value1, "Spot position X", AnalyzeValueType.Double, "mm", 2);
				DataType oMeasDataTypeSpotPositionY = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, value2, "Spot position Y", AnalyzeValueType.Double, "mm", 2);

				this.CreateLimitTypeSpotPosition(p_oTask, oMeasDataTypeSpotPositionX, oMeasDataTypeSpotPositionY, p_oTaskList);
			}

			// spot size and shape
			if (p_oTask is PQATaskSpotSizeAndShape)
			{
				double? value1 = ((PQATaskSpotSizeAndShape)p_oTask).SigmaA;
				double? value2 = ((PQATaskSpotSizeAndShape)p_oTask).SigmaB;

				// Gauss2D names the sizes X and Y, and Gauss1D names them A and B; both send the
				// same three data types to one limit method. Any other formula throws
				// ArgumentOutOfRangeException and ends the conversion.
				switch (((PQATaskSpotSizeAndShape)p_oTask).Formula)
				{
					case FormulaSpotSizeAndShapeType.FormulaSpotSizeAndShapeGauss2D:
						{
							DataType oMeasDataTypeSpotSizeX = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, value1, "Spot size X", AnalyzeValueType.Double, "mm", 2);
							DataType oMeasDataTypeSpotSizeY = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, value2, "Spot size Y", AnalyzeValueType.Double, "mm", 2);

							// The shape ratio comes from the task's Value and has no unit.
							DataType oMeasDataTypeSpotShape = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, p_oTask.Value, "Spot shape X/Y", AnalyzeValueType.Double, null);

							this.CreateLimitTypeSpotSizeAndShape(p_oTask, oMeasDataTypeSpotSizeX, oMeasDataTypeSpotSizeY, oMeasDataTypeSpotShape, p_oTaskList);
						}

						break;

					case FormulaSpotSizeAndShapeType.FormulaSpotSizeAndShapeGauss1D:
						{
							DataType oMeasDataTypeSpotSizeA = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, value1, "Spot size A", AnalyzeValueType.Double, "mm", 2);
							DataType oMeasDataTypeSpotSizeB = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, value2, "Spot size B", AnalyzeValueType.Double, "mm", 2);

							DataType oMeasDataTypeSpotShape = this.CreateDataTypeAndDataPoint(p_oNewMeasurement, p_oTask.Value, "Spot shape A/B", AnalyzeValueType.Double, null);

							this.CreateLimitTypeSpotSizeAndShape(p_oTask, oMeasDataTypeSpotSizeA, oMeasDataTypeSpotSizeB, oMeasDataTypeSpotShape, p_oTaskList);
						}

						break;

					default:
						{
							throw new ArgumentOutOfRangeException();
						}
				}
			}

			msro_oLogger.Debug("Creating data types and data points completed.");
		}

		/// <summary>
		/// The ref key serves as both the data type name and the basis of its reference, with an
		/// empty description. An analyze value holding the given nullable number is added to the
		/// measurement, and the data type is returned so the caller can attach limits.
		/// </summary>
		private DataType CreateDataTypeAndDataPoint(Measurement p_oNewMeasurement, double? p_fDataPoint, string p_strRefKey, AnalyzeValueType p_oValueType, string p_strUnit, int? p_iPrecision = null)
		{
			DataType oMeasDataType = this.CreateDataType(p_strRefKey, ConverterUtilities.CreateDataTypeRef(p_strRefKey, null), string.Empty, p_oValueType, p_strUnit, p_iPrecision);

			CreateAnalyzeValue(p_oNewMeasurement, oMeasDataType, p_fDataPoint);

			return oMeasDataType;
		}

		/// <summary>
		/// Creates the limit type.
		/// </summary>
		/// <param name="p_oTask">The energy check task.</param>
		/// <param name="p_oDataType">The energy check as data type.</param>
		/// <param name="p_oTaskList">The task list of the task.</param>
		private void CreateLimitTypeEnergyCheck(PQATask p_oTask, DataType p_oDataType, TaskList p_oTaskList)
		{
			// A null Limits means the task has no thresholds and no limit is made; a Limits object
			// of another type makes this cast throw InvalidCastException.
			if (((PQALimitEnergy)p_oTask.Limits) == null)
			{
				return; // no min or max limit
			}

			// The limit is bound to the first treatment unit, or to none when the model has no
			// units.
			var oTreatmentUnit = this.TrackitDataModel.TreatmentUnits.Count > 0 ? this.TrackitDataModel.TreatmentUnits[0] : null;

			// The energy limit has both an upper and a lower bound and no baseline.
			var newLimit = new Limit(p_oDataType, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
			{
				UpperLimit = ((PQALimitEnergy)p_oTask.Limits).ErrorValueHigh,
				LowerLimit = ((PQALimitEnergy)p_oTask.Limits).ErrorValueLow,
				BaseLine = null
			};

			CreateParameters(p_oTask, newLimit, p_oTaskList);

			// Limits are compared with Limit.Equals before adding, so a task that repeats across
			// measurement files contributes its limit only once.
			if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimit)) == null)
			{
				this.TrackitDataModel.Limits.Add(newLimit);
			}

			ConverterUtilities.UiInvoke();
		}

		private void CreateLimitTypeFlatness(PQATask p_oTask, DataType p_oDataType, TaskList p_oTaskList)
		{
			if (((PQALimitFlatness)p_oTask.Limits) == null)
			{
				return; // no min or max limit
			}

			var oTreatmentUnit = this.TrackitDataModel.TreatmentUnits.Count > 0 ? this.TrackitDataModel.TreatmentUnits[0] : null;

			// Flatness has only an upper bound; LowerLimit is left null.
			var newLimit = new Limit(p_oDataType, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
			{
				UpperLimit = ((PQALimitFlatness)p_oTask.Limits).ErrorValue,
				LowerLimit = null,
				BaseLine = null
			};

			CreateParameters(p_oTask, newLimit, p_oTaskList);

			if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimit)) == null)
			{
				this.TrackitDataModel.Limits.Add(newLimit);
			}

			ConverterUtilities.UiInvoke();
		}

		private void CreateLimitTypeSpotPosition(PQATask p_oTask, DataType p_oDataTypeX, DataType p_oDataTypeY, TaskList p_oTaskList)
		{
			if (((PQALimitSpotPosition)p_oTask.Limits) == null)
			{
				return; // no min or max limit
			}

			var oTreatmentUnit = this.TrackitDataModel.TreatmentUnits.Count > 0 ? this.TrackitDataModel.TreatmentUnits[0] : null;

			// X and Y each get their own Limit from the matching high/low pair of the spot
			// position limits.
			var newLimitX = new Limit(p_oDataTypeX, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
			{
				UpperLimit = ((PQALimitSpotPosition)p_oTask.Limits).ErrorValueHighX,
				LowerLimit = ((PQALimitSpotPosition)p_oTask.Limits).ErrorValueLowX,
				BaseLine = null
			};

			var newLimitY = new Limit(p_oDataTypeY, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
			{
				UpperLimit = ((PQALimitSpotPosition)p_oTask.Limits).ErrorValueHighY,
				LowerLimit = ((PQALimitSpotPosition)p_oTask.Limits).ErrorValueLowY,
				BaseLine = null
			};

			// Both limits receive the task's full parameter set, so they differ only in data type
			// and bounds.
			CreateParameters(p_oTask, newLimitX, p_oTaskList);
			CreateParameters(p_oTask, newLimitY, p_oTaskList);

			if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimitX)) == null)
			{
				this.TrackitDataModel.Limits.Add(newLimitX);
			}

			if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimitY)) == null)
			{
				this.TrackitDataModel.Limits.Add(newLimitY);
			}

			ConverterUtilities.UiInvoke();
		}

		private void CreateLimitTypeSpotSizeAndShape(PQATask p_oTask, DataType p_oDataTypeX, DataType p_oDataTypeY, DataType p_oShape, TaskList p_oTaskList)
		{
			if (((PQALimitSpotSizeAndShape)p_oTask.Limits) == null)
			{
				return; // no min or max limit
			}

			var oTreatmentUnit = this.TrackitDataModel.TreatmentUnits.Count > 0 ? this.TrackitDataModel.TreatmentUnits[0] : null;

			// Only a PQATaskSpotSizeAndShape produces limits here; for any other task type the
			// method just returns after the UI call.
			if (p_oTask is PQATaskSpotSizeAndShape)
			{
				var newLimitA = new Limit(p_oDataTypeX, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
				{
					UpperLimit = ((PQALimitSpotSizeAndShape)p_oTask.Limits).ErrorSigmaAHigh,
					LowerLimit = ((PQALimitSpotSizeAndShape)p_oTask.Limits).ErrorSigmaALow,
					BaseLine = null
				};

				var newLimitB = new Limit(p_oDataTypeY, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
				{
					UpperLimit = ((PQALimitSpotSizeAndShape)p_oTask.Limits).ErrorSigmaBHigh,
					LowerLimit = ((PQALimitSpotSizeAndShape)p_oTask.Limits).ErrorSigmaBLow,
					BaseLine = null
				};

				// The shape ratio limit has only an upper bound, taken from ErrorShape.
				var newLimitS = new Limit(p_oShape, oTreatmentUnit, null, this.TrackitDataModel.MeasuringSoftware[0])
				{
					UpperLimit = ((PQALimitSpotSizeAndShape)p_oTask.Limits).ErrorShape,
					LowerLimit = null,
					BaseLine = null
				};

				CreateParameters(p_oTask, newLimitA, p_oTaskList);
				CreateParameters(p_oTask, newLimitB, p_oTaskList);
				CreateParameters(p_oTask, newLimitS, p_oTaskList);

				// Each of the three limits is checked and added on its own, so a duplicate of one
				// does not block the others.
				if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimitA)) == null)
				{
					this.TrackitDataModel.Limits.Add(newLimitA);

					msro_oLogger.Debug(String.Format("Added limit for data type: '{0}'.", newLimitA.Name));
				}

				if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimitB)) == null)
				{
					this.TrackitDataModel.Limits.Add(newLimitB);

					msro_oLogger.Debug(String.Format("Added limit for data type: '{0}'.", newLimitB.Name));
				}

				if (this.TrackitDataModel.Limits.FirstOrDefault(x => x.Equals(newLimitS)) == null)
				{
					this.TrackitDataModel.Limits.Add(newLimitS);

					msro_oLogger.Debug(String.Format("Added limit for data type: '{0}'.", newLimitS.Name));
				}
			}

			ConverterUtilities.UiInvoke();
		}

		/// <summary>
		/// Creates the measurement values of the given task.
		/// </summary>
		/// <param name="p_oTask">A PQATask object.</param>
		/// <param name="p_oNewMeasurement">A Measurement object.</param>
		private void CreateMeasurementData(PQATask p_oTask, Measurement p_oNewMeasurement)
		{
			msro_oLogger.Debug("Creating measurement values ...");
			ConverterUtilities.UiInvoke();

			// The analyzed file name is always added, whereas the next three values are added only
			// when the task provides them.
			CreateMeasValue(p_oNewMeasurement, p_oTask.PreviewImageFileName, "Analyzed file name", MeasValueType.String, string.Empty);

			if (p_oTask.RotationAngle.HasValue)
			{
				// The angle is stored in degrees as the text of the nullable value's ToString.
				CreateMeasValue(p_oNewMeasurement, p_oTask.RotationAngle.ToString(), "Image rotation", MeasValueType.Double, "°");
			}

			if (p_oTask.UsedMedianFilter.HasValue)
			{
				// The median filter flag is stored as text with no unit.
				CreateMeasValue(p_oNewMeasurement, p_oTask.UsedMedianFilter.ToString(), "Median filter", MeasValueType.String, string.Empty);
			}

			if (p_oTask.NoiseFactor.HasValue)
			{
				// The noise factor is narrowed to float before ToStoreString and stored as a
				// percent value.
				CreateMeasValue(p_oNewMeasurement, ((float)p_oTask.NoiseFactor.Value).ToStoreString(), "Noise truncation", MeasValueType.Double, "%");
			}

			// Each measurement ends with the software id value built from the request's software
			// tuple.
			this.CreateMeasValueSoftwareID(p_oNewMeasurement);

			msro_oLogger.Debug("Creating measurement values successfully completed.");
			ConverterUtilities.UiInvoke();
		}

		#endregion
	}
}
