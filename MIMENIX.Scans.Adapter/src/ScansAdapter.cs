using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Mutable.Profile;
using MIMENIX.Framework;
using MIMENIX.Framework.Conversion;
using MIMENIX.Framework.MeasData;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIXDetectorArrayDataLib51;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Scans object adapter to MIMENIX detector array data interface.
    /// </summary>
    public class ScansAdapter : IDetectorArrayData
    {
        /// <summary>
        /// Scans of one detector with one frame.
        /// </summary>
        private readonly ELLETRAScans m_oSingleFrameScans;

        /// <summary>
        /// All scans as list object.
        /// </summary>
        private readonly IList<ELLETRAScan> m_oSingleScanList;

        /// <summary>
        /// Instance of more specific adapter object. 
        /// </summary>
        private readonly IDetectorArrayData m_oDetectorArrayData;
        
        /// <summary>
        /// Not necessarily the same value returned by <see cref="ELLETRAScan.MeasType"/> for scans/profile
        /// item from constructor. When called via <see cref="ScansAdapter(MIMENIXScansLib59.ELLETRAScans, float, MIMENIX.Device.DetectorArray.mimenixDetectorDataTypes)"/>
        /// the dose type can be forced to unique type, even if original scans contain both dose types.
        /// </summary>
        private readonly mimenixDetectorDataTypes m_eDoseType;

        /// <summary>
        /// Interval time in the context of movie data. 
        /// </summary>
        private readonly float m_fIntervalTime;

        /// <overloads>
        /// Constructor
        /// </overloads>
        /// <summary>
        /// Intializes a new instance of the ScansAdapter class.
        /// </summary>
        /// <param name="p_oSingleFrameScans">Scans obtained from one detector without frame data.</param>
        public ScansAdapter(ELLETRAScans p_oSingleFrameScans)
            : this(p_oSingleFrameScans, float.NaN, ScansHelper.GetDetectorDoseType(p_oSingleFrameScans), true)
        { }

        /// <summary>
        /// Intializes a new instance of the ScansAdapter class with optionally forced dose type.
        /// </summary>
        /// <param name="p_oSingleFrameScans">Scans obtained from one detector without frame data.</param>
        /// <param name="p_eDoseType">Force this dose type (dose or dose rate).</param>
        public ScansAdapter(ELLETRAScans p_oSingleFrameScans, float p_fIntervalTime, mimenixDetectorDataTypes p_eDoseType)
            : this(p_oSingleFrameScans, p_fIntervalTime, p_eDoseType, false)
        { }

        /// <summary>
        /// Intializes a new instance of the ScansAdapter class with optionally forced dose type.
        /// </summary>
        /// <param name="p_oSingleFrameScans">Scans obtained from one detector without frame data.</param>
        /// <param name="p_bDoCheckPrerequisites">Check if in-parameter "<paramref name="p_oSingleFrameScans"/>" meets special adapter class prerequisites.</param>
        /// <param name="p_eDoseType">Force this dose type (dose or dose rate).</param>
        private ScansAdapter(ELLETRAScans p_oSingleFrameScans, float p_fIntervalTime, mimenixDetectorDataTypes p_eDoseType, bool p_bDoCheckPrerequisites)
        {
			// A null scans object is rejected with ArgumentException rather than
			// ArgumentNullException, so callers catching by type must catch ArgumentException.
			if (p_oSingleFrameScans == null)
				throw new ArgumentException("Can not instanciate scans adapter object from scans. Scans object can not be null.");

            // Only an empty scans object is rejected here; a single scan passes. Every later
            // access through index 0 relies on this check.
            if (p_oSingleFrameScans.Count < 1)
				throw new ArgumentException("Can not instanciate scans adapter object from scans. Scans object must contain at least two scans.");

			// Check if object really passes requirements of special scans adapter class
			if (p_bDoCheckPrerequisites)
			{
                // Prerequisite checks run only for the public one-argument constructor; the
                // constructor taking an interval time and forced dose type skips them entirely.
                if (ScansHelper.GetIsMovie(p_oSingleFrameScans))
					throw new UnsupportedMeasDataException("Can not construct ScansAdapter- object. Scans- object argument must not contain multiple frames of a movie.");

                // The unit and detector of the first scan stand for the whole set; later scans are
                // not inspected.
                mimenixDetectorUnit eUnitUsed = DefinesToDetectorArray.GetDetectorUnit(p_oSingleFrameScans[0].MeasUnit);
                // Voltage and dose units pass without further checks; only other units go on to
                // the dose type test below.
                if (eUnitUsed != mimenixDetectorUnit.Volt && eUnitUsed != mimenixDetectorUnit.Gray)
                {
                    // The dose type is taken from the first scan alone, not from the whole scans
                    // object as in the public constructor.
                    bool bIsDoseTypeUnknown = (ScansHelper.GetDetectorDoseType(p_oSingleFrameScans[0]) == mimenixDetectorDataTypes.None);
                    // Rejected only when the dose type is unknown and the first scan names the
                    // LA48 detector; other detectors with an unknown dose type are accepted.
                    if (bIsDoseTypeUnknown && DefinesToDetectorArray.GetDetectorKey(p_oSingleFrameScans[0].Detector) == mimenixDetectorKey.LA48)
                        throw new UnsupportedMeasDataException("Can not construct ScansAdapter object. Data must not be a relative La48- meaurement.");
                }
			}

            // The scans reference is kept, not copied; later changes to the caller's object show
            // through every property of this adapter.
            m_oSingleFrameScans = p_oSingleFrameScans;
            // Built after the field is set, so the list snapshot holds the scans present at
            // construction time.
            m_oSingleScanList = new ScansExt(m_oSingleFrameScans);

            string sProgramNameOnly;
            Version oProductVersion;
            // The program name of the first scan is split into a bare name and a version; both
            // properties are set once here and never change.
            MeasDataHelper.GetProductNameAndVersion(m_oSingleFrameScans[0].ProgramName, out sProgramNameOnly, out oProductVersion);
            ProgramName = sProgramNameOnly;
		    ProductVersion = oProductVersion;

		    // Several properties used below (GantryAngle, MeasUnit, MeasMode, DataType) read these
		    // objects or fields, so these assignments must come before the factory calls.
		    AcceleratorSettingsAndDataImmutable = new ScansAcceleratorAdapter(m_oSingleFrameScans);
            CorrectionsExtImmutable = new Corrections2Ext(m_oSingleFrameScans[0]);
            
            // Passed where a chamber number list is expected; null stands for no chamber list in
            // the single-profile and detector-specific branches.
            List<int> chamberNoListNull = null;

            // Interval time is used to populate m_fIntervalTime. Use also "p_fIntervalTime" if its valid.
            m_fIntervalTime = !float.IsNaN(p_fIntervalTime) ?
                                p_fIntervalTime :
                                ScansHelper.GetIntervalTime(p_oSingleFrameScans, m_oSingleFrameScans[0]);
            
            // To be able to distinguish between dose and dose rate mode to use in scans- if's.
		    m_eDoseType = p_eDoseType;

            // Create more specific scans adapter object to be able to make profile and matrix calculation.
		    var eUsedFactoryMember = DetectorArrayDataFactory.GetFactoryMemberToUse(MeasMode, m_oSingleFrameScans.Count,
                                                    (m_oSingleFrameScans[0].Detector == mimenixDetector.MIMENIX_MIX_DETECTOR));

		    // If the factory returns a member not handled here, m_oDetectorArrayData stays null
		    // and the data getters below fall back or throw.
		    switch (eUsedFactoryMember)
		    {
                // Single scan or 4- scan system- profile
                case mimenixFactoryMemberToUse.CreateFromProfile:
		            {
                        // This profile uses the dose type given to the constructor, which may be
                        // forced, unlike the multiple-profiles branch that reads it from the
                        // scans.
                        IProfileData oSingleProfileData = new ScanAdapter(m_oSingleFrameScans[0], ScansHelper.GetIsMovie(m_oSingleFrameScans),
                                              ScansHelper.GetIsFastMode(m_oSingleFrameScans), p_eDoseType);

		                // At most one of these two is set; the other stays null so the factory can
		                // tell raw from dose data.
		                IProfileData oSingleRawDataProfile = null;
		                IProfileData oSingleDoseProfile = null;

                        // Units not listed here leave both profiles null before they reach the
                        // factory.
                        switch (MeasUnit)
                        {
                            // Reference-corrected data is treated as dose.
                            case mimenixDetectorUnit.Gray:
                            case mimenixDetectorUnit.ArbitraryUnit:
                                oSingleDoseProfile = oSingleProfileData;
                                break;
                            case mimenixDetectorUnit.Volt:
                                oSingleRawDataProfile = oSingleProfileData;
                                break;
                            // For dose-rate units the kind of data depends on the dose type stored
                            // in m_eDoseType, so this switch must run after that field is
                            // assigned.
                            case mimenixDetectorUnit.GrayMin:
                                // A dose type other than those listed leaves both profiles null.
                                switch (DataType)
                                {
                                    case mimenixDetectorDataTypes.Dose:
                                    case mimenixDetectorDataTypes.Doserate:
                                        oSingleDoseProfile = oSingleProfileData;
                                        break;
                                    case mimenixDetectorDataTypes.Voltage:
                                    case mimenixDetectorDataTypes.Charge:
                                        oSingleRawDataProfile = oSingleProfileData;
                                        break;
                                }
                                break;
                        }

                        // The offset argument is 0 and the gantry angle comes straight from the
                        // first scan, not from the accelerator adapter used in the
                        // detector-specific branch. The factory takes a dose and a dose rate
                        // profile: the calibrated profile goes to the slot of its dose type.
                        m_oDetectorArrayData = DetectorArrayDataFactory.CreateFromProfile(DetectorKey, DataType == mimenixDetectorDataTypes.Doserate ? null : oSingleDoseProfile,
                                                                                    DataType == mimenixDetectorDataTypes.Doserate ? oSingleDoseProfile : null,
                                                                                    chamberNoListNull, MeasDuration, MeasDateTime, 0, IntervalTime,
                                                                                    m_oSingleFrameScans[0].Gantry, oSingleProfileData.Direction, MeasMode, MeasPreset, Electrometer);
                        // The profile direction comes from the scan adapter just built, so it
                        // matches the first scan.
                        break;
		            }

                // A number of profiles from consecutive measurements due to not supported 4- scan measurement such as area dependent correction.
                case mimenixFactoryMemberToUse.CreateFromMovieProfiles:
		            {
		                // AvailableDataTypes is derived from the meas unit, not from the possibly
		                // forced m_eDoseType.
		                ProfilesData oProfilesData = new ProfilesData { DetectorKey = DetectorKey, DataType = this.AvailableDataTypes, MeasMode = this.MeasMode, Unit=this.MeasUnit};
		                // One profile is added per scan, in the order the scans object returns
		                // them.
		                for (int i = 0; i < m_oSingleFrameScans.Count; ++i)
		                {
		                    // Each profile reads its dose type from the whole scans object,
		                    // ignoring any forced dose type.
		                    oProfilesData.AddProfile(new ScanAdapter(m_oSingleFrameScans[i], ScansHelper.GetIsMovie(m_oSingleFrameScans),
                                      ScansHelper.GetIsFastMode(m_oSingleFrameScans), ScansHelper.GetDetectorDoseType(m_oSingleFrameScans)));
		                }

                        // Can not take chamber element states from SingleFrameScans as it is not mapped to detector
                        // elements excessing MIMENIX Profiler 63R due to output limitation.
                        //
                        // Further m_oSingleFrameScans must contain at least one element,  otherwise construct of ScansAdapter
                        // throws an exception.
		                m_oDetectorArrayData = DetectorArrayDataFactory.CreateFromMovieProfiles(oProfilesData, new List<int>(), MeasDuration,
		                                                            MeasDateTime,0, IntervalTime, -10000f, Inclinometer, Electrometer);
                        // An empty chamber list is passed and -10000 is given in place of a gantry
                        // angle.
                        break;
		            }

                // Should be OctaVB3, Seven29 or RFA10. 
                case mimenixFactoryMemberToUse.Create:          
					{
						// Prechecks for merged scans object
                        if (CorrectionsExtImmutable.Flags.Contains(mimenixCorrections.PTWCORR_AREADEPENDENCY))
							throw new MergedDataException("Can not contstruct scans adapter object from scans. Data is merged data.");

                        // Prechecks for scans object containing interpolated data
                        if (CorrectionsExtImmutable.Flags.Contains(mimenixCorrections.PTWCORR_NORMALIZE))
							throw new InterpolatedDataException("Can not contstruct scans adapter object from scans. Data was interpolated.");

                        // Filled by the COM call below; it arrives as an object and is cast to a
                        // float array.
                        object oChannelData;
                        // Channel values ordered by chamber number; any result other than success
                        // aborts construction with the library's error text.
                        mimenixScansError eError = m_oSingleFrameScans.GetMeasValuesAccordingChamberNo(out oChannelData);
                        if (eError != mimenixScansError.mimenixScansError_None)
							throw new UnsupportedMeasDataException(string.Format("Can not contstruct scans adapter object from scans. " +
												"Call of MIMENIXScans::GetMeasValuesAccordingChamberNo failed. {0}", m_oSingleFrameScans.GetErrorString(eError)));

                        // The cast throws InvalidCastException if the returned data is not a float
                        // array.
                        float[] afChannelData = (float[])oChannelData;
						// Count is at least one after the constructor checks, so this amounts to a
						// null test on the returned data.
						if(m_oSingleFrameScans.Count > 0 && afChannelData == null)
							throw new Exception("Can not contstruct scans adapter object from scans. No stream data available after call of MIMENIXScans::GetMeasValuesAccordingChamberNo.");

		                // As in the single-profile branch, only one of raw or dose is set, chosen
		                // by the meas unit.
		                float[] pfRaw = null;
						float[] dose = null;

		                // Units other than dose, reference correction and voltage leave both
		                // arrays null.
		                switch (MeasUnit)
		                {
		                    case mimenixDetectorUnit.Gray:
                            case mimenixDetectorUnit.ArbitraryUnit:
			                    dose = afChannelData;
			                    break;
                            case mimenixDetectorUnit.Volt:
			                    pfRaw = afChannelData;
			                    break;
		                }

                        // At least one out of three must be set; the values go to the slot of their dose type.
                        m_oDetectorArrayData = DetectorArrayDataFactory.Create(DetectorKey, DataType == mimenixDetectorDataTypes.Doserate ? null : dose,
                                        DataType == mimenixDetectorDataTypes.Doserate ? dose : null, null, chamberNoListNull, MeasDuration, MeasDateTime, 
                                        0,  IntervalTime, GantryAngle, mimenixDetectorProfileDirections.None, mimenixDetectorMeasMode.Standard, 
                                        MeasPreset, Inclinometer, mimenixLA48Orientation.Target, Electrometer);
                        // Detector-specific data is always handed over as static with no profile
                        // direction and LA48 orientation up, whatever the scans store.
                        break;
					}
            }
        }
		
       #region IDetectorArrayData members

        /// <summary>
        /// Gets a value indicating the used detector key.
        /// </summary>
        /// <remarks>
        /// We do not check, if the detector key of the scans is matching the convention of the detector module.
        /// Example for MAMMO system: If a gulmay is connected, the convention says, that the detector key should be 4.
        /// But on the DAFINA system, unfortunately the detector key is supplied with 2. This has to be defined in the scan for example.
        /// We trust in the vendor, that the mimenixDetector field in the scans is correctly filled.
        /// </remarks>
        public mimenixDetectorKey DetectorKey
        {
            // Read again from the first scan on every access; no value is cached.
            get
            {
                return DefinesToDetectorArray.GetDetectorKey(m_oSingleFrameScans[0].Detector);
            }
        }

        /// <summary>
        /// Gets a value indicating the detector serial number.
        /// </summary>
        public string DetectorSerialNumber
        {
            get { return m_oSingleFrameScans[0].DetectorSN; }
        }

        /// <summary>
        /// Gets a value indicating which type of "scan device" is used.
        /// </summary>
        public mimenixScanDevice ScanDevice
        {
            get { return m_oSingleFrameScans[0].ScanDevice; }
        }

        /// <summary>
        /// Gets a value indicating which type of "accessories" are used.
        /// </summary>
        public mimenixAccessories Accessories
        {
            get { return m_oSingleFrameScans[0].Accessories; }
        }

        /// <summary>
        /// Gets a value indicating the position of the gantry rotation unit.
        /// </summary>
        public mimenixGantryUpRightPosition GantryUpRightPosition
        {
            get { return m_oSingleFrameScans[0].GantryUpRightPosition; }
        }

        /// <summary>
        /// Gets a value indicating whether the gantry is rotated
        /// </summary>
        public mimenixGantryRotation GantryRotation
        {
            get { return m_oSingleFrameScans[0].GantryRotation; }
        }

        /// <summary>
        /// Gets a value indicating the used measurement preset.
        /// </summary>
        public mimenixDetectorMeasPreset MeasPreset
        {
            // Older files store no preset; for them a dose-rate unit is read as the FFF preset and
            // anything else as no preset.
            get
            {
                // Backward compatible access of deprecated element
                mimenixMeasPreset eMeasPreset = m_oSingleFrameScans[0].MeasPreset;
                if (eMeasPreset == mimenixMeasPreset.PTWMEAS_NONE)
                {
                    if (m_oSingleFrameScans[0].MeasUnit == mimenixMeasUnit.MIMENIX_DOSE_RATE_UNIT)
                        return mimenixDetectorMeasPreset.FFF;

                    return mimenixDetectorMeasPreset.None;
                }

                return DefinesToDetectorArray.GetDetectorMeasPreset(eMeasPreset);
            }
        }

        /// <summary>
        /// Gets a value indicating the type of electrometer.
        /// </summary>
        mimenixDetectorElectrometer IDetectorArrayData.Electrometer
        {
            get { return Electrometer; }
        }

        /// <summary>
        /// Gets a value indicating the type of inclinometer.
        /// </summary>
        mimenixDetectorInclinometer IDetectorArrayData.Inclinometer
        {
            get { return Inclinometer; }
        }

        /// <summary>
        /// Gets a value indicating the type of electrometer.
        /// </summary>
        public mimenixDetectorElectrometer Electrometer
        {
            get { return DefinesToDetectorArray.GetElectrometer(m_oSingleFrameScans[0].Electrometer); }
        }

		/// <summary>
		/// Gets a value indicating the type of inclinometer.
		/// </summary>
		public mimenixDetectorInclinometer Inclinometer
		{
			// Derived from accessories and scan device rather than a stored inclinometer field.
			get
			{
                // Demo files contains incorrect Unit information
                // The combination of eScanDevice = mimenixScanDevice.DEMO_1D and eAccessories = mimenixAccessories.MIMENIX_Inclinometer indicates matrix data
			    return DefinesToDetectorArray.GetInclinometerTypeNonDemo(Accessories, ScanDevice);
			}
		}

        /// <summary>
        /// Gets a value indicating the available data types in the measurement.
        /// </summary>
        public mimenixDetectorDataTypes AvailableDataTypes
        {
            // Maps the raw unit of the first scan to a data type; units not listed give
            // PTWDT_NONE.
            get
            {
                switch (m_oSingleFrameScans[0].MeasUnit)
                {
                    case (mimenixMeasUnit.MIMENIX_VOLTAGE_UNIT):
                    case (mimenixMeasUnit.MIMENIX_PC_UNIT):
                    case (mimenixMeasUnit.MIMENIX_VOLTAGE_RATE_UNIT):
                    case (mimenixMeasUnit.MIMENIX_CHARGE_RATE_UNIT):
                        return mimenixDetectorDataTypes.Voltage;

                    case (mimenixMeasUnit.MIMENIX_DOSE_UNIT):
                    case (mimenixMeasUnit.MIMENIX_REFERENCE_CORR_UNIT):
                    case (mimenixMeasUnit.MIMENIX_DOSE_RATE_UNIT):
                    case (mimenixMeasUnit.MIMENIX_FILTER_RATIO_UNIT):
                    case (mimenixMeasUnit.MIMENIX_USER_UNIT):
                    case (mimenixMeasUnit.MIMENIX_USER_RAW_UNIT):
                        return mimenixDetectorDataTypes.Dose;
                }

                return mimenixDetectorDataTypes.None;
            }
        }

        /// <summary>
        /// Gets a value indicating the type of orientation for LA48 detector.
        /// </summary>
        public mimenixLA48Orientation LA48Orientation
        {
            // Always throws; callers must not read this property on this adapter.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets a value indicating the electrometer serial number.
        /// </summary>
        public string ElectrometerSerialNumber
        {
            get { return m_oSingleFrameScans[0].ElectrometerSN; }
        }

        /// <summary>
        /// Gets a value indicating the gantry angle.
        /// </summary>
        public float GantryAngle
        {
            get 
            {
				return AcceleratorSettingsAndDataImmutable.GantryAngle;
            }
        }

        /// <summary>
        /// Gets a value indicating the unit the detector measured.
        /// </summary>
        public mimenixDetectorUnit MeasUnit
        {
            get { return DefinesToDetectorArray.GetDetectorUnit(m_oSingleFrameScans[0].MeasUnit); }
        }

        /// <summary>
        /// Gets a value indicating the used data subset(s).
        /// </summary>
        public mimenixDetectorProfileDirections DataSubSet
        {
            // Arc and movie modes are decided first; other modes fall through to the scan count
            // test.
            get 
            {
                switch (this.MeasMode)
                {
                    case mimenixDetectorMeasMode.ArcPlan:
                        return ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[0]);

                    case mimenixDetectorMeasMode.ArcBeamCheck:
                        return ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[0]);
                    
                    case mimenixDetectorMeasMode.Movie:
                    {
						if(ScansHelper.GetIsFastMovie(m_oSingleFrameScans))
							return ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[0]);

						// A movie that is not fast reports all directions combined.
						return mimenixDetectorProfileDirections.TG | mimenixDetectorProfileDirections.LR |
								 mimenixDetectorProfileDirections.TL_GR | mimenixDetectorProfileDirections.TR_GL;
                    }
                }
                // Only one or four scans give a direction; any other count yields
                // PTWDT_PROFILE_NONE.
                if(m_oSingleFrameScans.Count == 1)
                {
                    return ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[0]);
                }
                else if(m_oSingleFrameScans.Count == 4)
                {
                    // For a four-scan set the directions of all four scans are combined bitwise.
                    return  (ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[0]) |
                               ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[1]) |
                               ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[2]) |
                               ScanHelper.GetDetectorProfileType(m_oSingleFrameScans[3]));
                }
                return mimenixDetectorProfileDirections.None;
            }
        }

        /// <summary>
        /// Gets a value indicating the used measurement mode.
        /// </summary>
        public mimenixDetectorMeasMode MeasMode
        {
            get { return ScansHelper.GetDetectorMeasType(m_oSingleFrameScans); }
        }
        
        /// <summary>
        /// Gets a value indicating, there is no windows native measure time stamp in scans objects.
        /// </summary>
        public int MeasTickCount
        {
            // Always -1, as scans files carry no tick-count time stamp.
            get { return -1; }
        }
        
        /// <summary>
        /// Gets a value indicating the interval time for the measurements.
        /// </summary>
        public float IntervalTime
        {
			get { return m_fIntervalTime; }
        }

        /// <summary>
        /// Gets a value indicating the duration of the measurements.
        /// </summary>
        public float MeasDuration
        {
            // Voltage data takes the scan header time; otherwise a time encoded in the group name
            // wins when present.
            get
            {
                // Measurement duration for RU is always stored in ScanHeader
                if(ScansHelper.GetDetectorDoseType(m_oSingleFrameScans) == mimenixDetectorDataTypes.Voltage)
                    return m_oSingleFrameScans[0].MeasTime;

                // If movie was measure in raw data mode measurement duration is stored in Groupname
                float fMeasTimeByGroupname = ScanHelper.GetTimeFromGroupname(m_oSingleFrameScans[0].Groupname);
                // NaN from the group name parse means no time was stored there, so the header time
                // is used.
                if(float.IsNaN(fMeasTimeByGroupname))
                    return m_oSingleFrameScans[0].MeasTime;
                
                return fMeasTimeByGroupname; 
            }
        }

        /// <summary>
        /// Gets a value indicating the date and time the measurements are taken.
        /// </summary>
        public  DateTime MeasDateTime
        {
            get { return BaseTypes.ToDateTime(m_oSingleFrameScans[0].MeasDateTime); }
        }

        /// <summary>
        /// Gets a value indicating whether a rotation unit was used.
        /// </summary>
        public bool IsRotationUnitUsed
        {
            get { return ScanHelper.GetIsRotationUnitUsed(m_oSingleFrameScans[0]); }
        }

        /// <summary>
        /// Gets a value indicating whether an inclinometer was used.
        /// </summary>
        public DataWasMeasWithInclinometer IsInclinometerUsed
        {
            get { return ScanHelper.GetIsInclinometerUsed(m_oSingleFrameScans[0]); }
        }
		
		/// <summary>
		/// Gets a value indicating whether there is a matrix of data inside.
		/// </summary>
	    public bool IsMatrixDataAvailable
	    {
	        get 
            {
                // Constructor branches always set the inner adapter unless the factory member is
                // unhandled; only then does this throw.
                if(m_oDetectorArrayData != null)
                    return m_oDetectorArrayData.IsMatrixDataAvailable; 
                throw new NotImplementedException(string.Format("Matrix data is not provided by {0} object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.", GetType().Name));
            }
	    }

        /// <summary>
        /// Gets an enum with the original measurement modes of the MeasModule.
        /// </summary>
        public eMeasModuleMeasMode MeasModuleMeasMode
        {
            get { return ScanHelper.GetMeasModuleMeasMode(m_oSingleFrameScans[0].Task, m_oSingleFrameScans[0].MeasUnit); }
        }
        
        public bool IsStreamDataAvailable
        {
        	// Always true once constructed, as construction demands at least one scan.
        	get { return m_oSingleFrameScans.Count>0;}
        }

        public IList<int> DeactivatedChambers
        {
        	get { return MeasDataHelper.GetDeactivatedChambers(m_oSingleFrameScans[0].DeactivatedChambers); }
        }

        public IStreamData GetStreamData()
        {
			// Without an inner adapter, raw data is built straight from the scans.
			if(m_oDetectorArrayData != null)
				return m_oDetectorArrayData.GetStreamData();
			return new RawData(m_oSingleFrameScans);
        }

        /// <summary>
        /// The fallback accepts only plain voltage or plain dose units; rate units and other dose
        /// types throw.
        /// </summary>
        public IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType)
        {
			if(m_oDetectorArrayData != null)
				return m_oDetectorArrayData.GetStreamData(p_eDoseType);
            switch (p_eDoseType)
            {
                case mimenixDetectorDataTypes.Voltage:
                    if (m_oSingleFrameScans[0].MeasUnit == mimenixMeasUnit.MIMENIX_VOLTAGE_UNIT)
                        return new RawData(m_oSingleFrameScans);

                    throw new Exception(string.Format("Can not get raw data. Meas unit is expected to be {0} but was {1} detected.",
                                                        mimenixMeasUnit.MIMENIX_VOLTAGE_UNIT, m_oSingleFrameScans[0].MeasUnit));

                case mimenixDetectorDataTypes.Dose:
                    if (m_oSingleFrameScans[0].MeasUnit == mimenixMeasUnit.MIMENIX_DOSE_UNIT)
                        return new RawData(m_oSingleFrameScans);
                        
                    throw new Exception(string.Format("Can not get raw data. Meas unit is expected to be {0} but was {1} detected.",
                                                        mimenixMeasUnit.MIMENIX_DOSE_UNIT, m_oSingleFrameScans[0].MeasUnit));

                default:
                    throw new Exception(string.Format("Can not get raw data. Unexpected dose type {0} detected.", p_eDoseType));
            }
        }

        public IMatrixData GetMatrixData()
        {
            if(m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetMatrixData();
            throw new Exception(string.Format("Matrix data for detector {0} is not provided by {1} object.",
                                                        DetectorKey, GetType().Name));
        }

        /// <summary>
        /// The inner adapter is asked with the requested dose type.
        /// </summary>
        public IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType)
        {
            if (m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetMatrixData(p_eDoseType);
            throw new Exception(string.Format("Matrix data of meas value type {0} for detector {1} is not provided by {2} object.",
                                                        p_eDoseType, DetectorKey, GetType().Name));
        }

        public IProfilesData GetProfilesData()
        {
            if (m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetProfilesData();
            throw new Exception(string.Format("Profiles data for detector {0} is not provided by {1} object.",
                                                        DetectorKey, GetType().Name));
        }

        public IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType)
        {
            if (m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetProfilesData(p_eDoseType);
            throw new Exception(string.Format("Profiles data of meas value type {0} for detector {1} is not provided by {2} object.",
                                                        p_eDoseType, DetectorKey, GetType().Name));
        }

        public IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            if (m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetProfilesData(p_eDoseType, p_eProfilesType);
            throw new NotImplementedException(string.Format("Profiles are not provided by {0} object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.", GetType().Name));
        }

        public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            if (m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetProfileData(p_eProfileType, p_fOffset);
            throw new Exception(string.Format("Profile are not provided by {0} object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.", GetType().Name));
        }

        public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType)
        {
            if (m_oDetectorArrayData != null)
                return m_oDetectorArrayData.GetProfileData(p_eProfileType, p_fOffset, p_eDoseType);
            throw new NotImplementedException(string.Format("Profiles are not provided by {0} object. Use parent CDataGeneral- object get anything else but measurement parameter or raw data.", GetType().Name));
        }

        #endregion

        #region IReadDataCorrections members

        public bool IsRUCorrected
        {
            get { return ScanHelper.GetIsRUCorrected(m_oSingleFrameScans[0]); }
        }

        public bool IsLa48LinearityCorrected
        {
            get { return ScanHelper.GetIsLa48LinearityCorrected(m_oSingleFrameScans[0]); }
        }

        public bool IsMovie
        {
            get { return ScansHelper.GetIsMovie(m_oSingleFrameScans); }
        }

        public bool IsFastMovie
        {
            get { return ScansHelper.GetIsFastMovie(m_oSingleFrameScans); }
        }

		public bool IsFastMode
        {
			get { return ScansHelper.GetIsFastMode(m_oSingleFrameScans); }
        }

        public bool IsTriggerMode
        {
            get { return ScanHelper.GetIsTriggerMode(m_oSingleFrameScans[0]); }
        }
				
		public bool IsSmoothed
        {
            get 
            { 
                // Scans as smoothed when the first scan's correction array contains the value 14;
                // the cast throws if that array is not short values.
                return ((short[])m_oSingleFrameScans[0].Correction).Any(p_oCorrVal => p_oCorrVal == 14); 
            }
		}
		
		public Version ProductVersion { get; private set; }

		public string ProgramName { get; private set; }
		
		public string InterpolatedIntervals
		{
			get
			{
                // Returns the system string of the first scan when non-empty, otherwise an empty
                // string.
                if(m_oSingleFrameScans[0].MIMENIXSystem.Length > 0)
                    return m_oSingleFrameScans[0].MIMENIXSystem;
				return string.Empty;
			}
		}

        #endregion

        #region IMeasDataMembers
        
        /// <summary>
        /// Gets an instance of <see cref="IAcceleratorImmutable"/> containing accelerator settings and data.
        /// </summary>
        public IAcceleratorImmutable AcceleratorSettingsAndDataImmutable { get; private set; }
        
        /// <summary>
        /// Gets an instance of <see cref="ICorrectionsImmutable2"/> containing corrections settings and data.
        /// </summary>
        public ICorrectionsImmutable2 CorrectionsExtImmutable { get; private set; }

        #endregion

        #region IReadSingleScansData members

        public mimenixDetectorDataTypes DataType
        {
            // May differ from the dose type stored in the scans when a forced type was given to
            // the constructor.
            get { return m_eDoseType; }
        }

        public ELLETRAScans SingleFrameScans
        {
            get { return m_oSingleFrameScans; }
        }

        public IList<ELLETRAScan> ScanList
        {
            get { return m_oSingleScanList; }
        }

        /// <summary>
        /// Compares every scan's meas time to the first one; an empty scans object gives true.
        /// </summary>
        private static bool IsMeasTimeEqual(ELLETRAScans p_oScans)
        {
            for (int i = 0; i < p_oScans.Count; ++i)
            {
                if (!CompareTools.IsEqual(p_oScans[0].MeasTime, p_oScans[i].MeasTime))
                    return false;
            }
            return true;
        }

        public double ScanDepthMm
        {
            get { return ScanHelper.GetScanDepthMm(m_oSingleFrameScans[0]); }
        }

        public string CalibrationFileName
        {
            get { return m_oSingleFrameScans[0].CalibrationFile; }
        }

        public mimenixRURotationDirection RURotationDirection
        {
            get { return m_oSingleFrameScans[0].RURotationDirection; }
        }


        public mimenixInclinometerMounting InclinometerMounting
        {
            get { return m_oSingleFrameScans[0].InclinometerMounting; }
        }

        #endregion

    }
}
