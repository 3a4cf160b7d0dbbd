/*
 * Holds the five inputs of a measurement correction (temperature, reference temperature, pressure,
 * reference pressure and a user factor kUser) and derives the air density factor and the total
 * factor from them. Values change through Set methods that check ranges and record in a flag list
 * which groups have been set. That list decides what Serialize writes to the configuration and
 * what ToString reports. The value -10000 marks an unset value, both in memory after Clear and as
 * the fallback Initialize passes when reading keys. Configuration must be assigned before
 * Initialize or Serialize, and XMLNode sets the key prefix, which is "CorrectionParameters/" by
 * default.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MIMENIX.ApplicationData;
using MIMENIX.Framework.Conversion;
using MIMENIX.Interfaces;
using mimenixCorrections=MIMENIXDefinesTlb51.mimenixCorrections;

namespace MIMENIX.Framework.Corrections
{
    public class AirDensityCorrections2 : IAirDensityCorrections3
    {
        /// <summary>
        /// Defaults are 20 °C and 1013.25 hPa for both the measured and the reference values, so a
        /// default object has kAir = 1 and, with kUser 1, kTotal = 1.
        /// </summary>
        public const float KUSER_DEFAULT = 1.0f;
        public const double REFERENCE_TEMPERATURE_DEFAULT_CELSIUS = 20.0;
        public const double TEMPERATURE_DEFAULT_CELSIUS = 20.0;
        public const int TEMPERATURE_DECIMAL_PLACES = 1;
        public const double PRESSURE_DEFAULT_HPA = 1013.25;
        public const double REFERENCE_PRESSURE_DEFAULT_HPA = 1013.25;
        public const int PRESSURE_DECIMAL_PLACES = 2;
        /// <summary>
        /// The Set methods reject temperatures outside 5–45 °C and pressures outside 540–1100 hPa.
        /// </summary>
        public const float TEMPERATURE_MAX_ENVIRONMENT_CELSIUS = 45.0f;
        public const float TEMPERATURE_MIN_ENVIRONMENT_CELSIUS = 5.0f;
        public const float TEMPERATURE_RATED_RANGE_OF_USE_MAX_ENVIRONMENT_CELSIUS = 40.0f;
        public const float TEMPERATURE_RATED_RANGE_OF_USE_MIN_ENVIRONMENT_CELSIUS = 10.0f;
        public const float PRESSURE_MAX_ENVIRONMENT_HPASCAL = 1100.0f;
        public const float PRESSURE_MIN_ENVIRONMENT_HPASCAL = 540.0f;
        public const float PRESSURE_RATED_RANGE_OF_USE_MAX_ENVIRONMENT_HPA = 1060.0f;
        public const float PRESSURE_RATED_RANGE_OF_USE_MIN_ENVIRONMENT_HPA = 700.0f;
        /// <summary>
        /// SetKUser accepts 0.1 to 10, both ends included.
        /// </summary>
        public const float KUSER_MAX = 10.0f;
        public const float KUSER_MIN = 0.1f;
        public const int K_USER_DECIMAL_PLACES = 3;
        public const int K_AIR_DENSITY_DECIMAL_PLACES = 3;
        public const int K_TOTAL_DECIMAL_PLACES = 3;

        /// <summary>
        /// Configuration store for Initialize and Serialize; it stays null until the Configuration
        /// setter runs, and both methods throw while it is null.
        /// </summary>
        private ELLETRAConfiguration m_cConfig = null;
        protected float m_fKUser;
        protected float m_fPressure;
        protected float m_fReferencePressure;
        protected float m_fReferenceTemperature;
        protected float m_fTemperature;
        /// <summary>
        /// Records which value groups have been set. Each Set method adds its flag at most once,
        /// and the list controls Serialize, ToString and IsEqual.
        /// </summary>
        protected List<mimenixCorrections> m_oFlags;
        /// <summary>
        /// Key prefix for configuration entries; it ends in "/" after construction and after the
        /// XMLNode setter.
        /// </summary>
        private string m_strXMLNode;

        #region constructors

        /// <summary>
        /// ContructToDefaults starts with the default values and no flags. Every other mode starts with
        /// all values at -10000 and no flags, so nothing reads as valid until it is set or copied.
        /// </summary>
        public AirDensityCorrections2(ConstructMode p_eConstructionMode) :
            this(p_eConstructionMode == ConstructMode.ContructToDefaults ? (float)TEMPERATURE_DEFAULT_CELSIUS : -10000f,
                p_eConstructionMode == ConstructMode.ContructToDefaults ? (float)REFERENCE_TEMPERATURE_DEFAULT_CELSIUS : -10000f,
                p_eConstructionMode == ConstructMode.ContructToDefaults ? (float)PRESSURE_DEFAULT_HPA : -10000f,
                p_eConstructionMode == ConstructMode.ContructToDefaults ? (float)REFERENCE_PRESSURE_DEFAULT_HPA : -10000f,
                p_eConstructionMode == ConstructMode.ContructToDefaults ? KUSER_DEFAULT : -10000f)
        {
            // The delegated constructor has already stored the same values. The switch then either
            // restates the defaults or clears everything, and in both cases leaves an empty flag
            // list.
            m_strXMLNode = "CorrectionParameters/";
            switch (p_eConstructionMode)
            {
                case ConstructMode.ContructToDefaults:
                    {
                        m_oFlags = new List<mimenixCorrections>();
                        m_fTemperature = (float)TEMPERATURE_DEFAULT_CELSIUS;
                        m_fReferenceTemperature = (float)REFERENCE_TEMPERATURE_DEFAULT_CELSIUS;
                        m_fPressure = (float)PRESSURE_DEFAULT_HPA;
                        m_fReferencePressure = (float)REFERENCE_PRESSURE_DEFAULT_HPA;
                        m_fKUser = KUSER_DEFAULT;
                    }
                    break;
                default:
                    {
                        m_oFlags = new List<mimenixCorrections>();
                        // Clear sets all five values to -10000, the unset state described above,
                        // until values are set or copied.
                        Clear();
                    }
                    break;
            }
        }

        public AirDensityCorrections2()
            : this(ConstructMode.ContructToDefaults)
        {
        }

        /// <summary>
        /// The private constructor stores the raw values first, then each Set call range-checks and
        /// flags them. Example: (25, 1000, 1.0f) passes every check and adds only the
        /// temperature-and-pressure flag, because a kUser within 0.0001 of 1 adds no flag. A
        /// temperature of 50 makes the constructor throw.
        /// </summary>
        public AirDensityCorrections2(float p_fTemperature, float p_fPressure, float p_fUser)
            : this(p_fTemperature, (float)REFERENCE_TEMPERATURE_DEFAULT_CELSIUS, p_fPressure, (float)REFERENCE_PRESSURE_DEFAULT_HPA, p_fUser)
        {
            SetTemperature(p_fTemperature);
            SetPressure(p_fPressure);
            SetKUser(p_fUser);
        }

        /// <summary>
        /// Stores values without checks or flags; the callers that need validation follow it with
        /// the Set methods.
        /// </summary>
        private AirDensityCorrections2(float p_fTemperature, float p_fReferenceTemperature, float p_fPressure, float p_fReferencePressure, float p_fUser)
        {
            m_oFlags = new List<mimenixCorrections>();
            m_fTemperature = p_fTemperature;
            m_fPressure = p_fPressure;
            m_fKUser = p_fUser;
            m_fReferenceTemperature = p_fReferenceTemperature;
            m_fReferencePressure = p_fReferencePressure;
            m_strXMLNode = "CorrectionParameters/";
        }
        #endregion

        #region public constructors
        /// <summary>
        /// Starts from the cleared state and rejects a null source with ArgumentException, then
        /// takes over the source's values and flags.
        /// </summary>
        public AirDensityCorrections2(IAirDensityCorrectionsImmutable2 p_oAirDensityCorrections)
            : this(ConstructMode.ConstructToInvalid)
        {
            if (p_oAirDensityCorrections == null)
                throw new ArgumentException("Can not intialize air- density correction from source object.");
            CopyFrom(p_oAirDensityCorrections);
        }

        /// <summary>
        /// Routed through the IAirDensityCorrectionsImmutable2 constructor, which performs the null
        /// check and the copy.
        /// </summary>
        public AirDensityCorrections2(IAirDensityCorrectionsImmutable3 p_oAirDensityCorrections)
            : this((IAirDensityCorrectionsImmutable2)p_oAirDensityCorrections)
        {
         }

        /// <summary>
        /// Environment values start at their defaults but without the temperature-and-pressure
        /// flag. Serialize therefore writes only the User key, and only when kUser differs from 1
        /// by more than 0.0001.
        /// </summary>
        public AirDensityCorrections2(float p_fUser)
            : this((float)TEMPERATURE_DEFAULT_CELSIUS, (float)REFERENCE_TEMPERATURE_DEFAULT_CELSIUS, (float)PRESSURE_DEFAULT_HPA, (float)REFERENCE_PRESSURE_DEFAULT_HPA, p_fUser)
        {
            SetKUser(p_fUser);
        }
        #endregion

        /// <summary>
        /// Write-only. A missing trailing slash is added, so "Corrections" becomes "Corrections/"
        /// and Initialize then reads "Corrections/Temperature".
        /// </summary>
        public string XMLNode
        {
            set
            {
                m_strXMLNode = value;
                if (!m_strXMLNode.EndsWith("/"))
                    m_strXMLNode += '/';
            }
        }

        public ELLETRAConfiguration Configuration
        {
            set
            {
                m_cConfig = value;
            }
        }

        #region IAirDensityCorrectionsImmutable3
        /// <summary>
        /// Casts to the base interface so that the field-by-field copy overload is chosen.
        /// </summary>
        public void CopyFrom(IAirDensityCorrectionsImmutable3 p_oSorce)
        {
            CopyFrom((IAirDensityCorrectionsImmutable)p_oSorce);
        }
        #endregion

        #region IAirDensityCorrections3 members
        public float Temperature
        {
            get
            {
                return m_fTemperature;
            }
        }
        /// <summary>
        /// Returns without change only when both the stored temperature and the new value fail the
        /// validity check, so an unset object stays unset when given an invalid value. In every
        /// other case the new value is range-checked and, once stored, the shared
        /// temperature-and-pressure flag is added if missing.
        /// </summary>
        public void SetTemperature(float p_oTemperature)
        {
            if (!IsTemperatureValid && ! MathExtended.IsValid(p_oTemperature))return;

            if ((p_oTemperature < TEMPERATURE_MIN_ENVIRONMENT_CELSIUS) || (p_oTemperature > TEMPERATURE_MAX_ENVIRONMENT_CELSIUS))
                throw new Exception(String.Format(ErrorStringsFramework.TemperatureRange, ErrorStringsFramework.Temperature));
            m_fTemperature = p_oTemperature;
            if (!m_oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef))
                m_oFlags.Add(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef);
        }

        public float ReferenceTemperature
        {
            get
            {
                return m_fReferenceTemperature;
            }
        }

        /// <summary>
        /// Same pattern as SetTemperature, with the same 5–45 °C limits and the same shared flag;
        /// only the error text names the reference temperature.
        /// </summary>
        public void SetReferenceTemperature(float p_oReferenceTemperature)
        {
            if (!IsReferenceTemperatureValid && !MathExtended.IsValid(p_oReferenceTemperature))return;

            if ((p_oReferenceTemperature < TEMPERATURE_MIN_ENVIRONMENT_CELSIUS) || (p_oReferenceTemperature > TEMPERATURE_MAX_ENVIRONMENT_CELSIUS))
                throw new Exception(String.Format(ErrorStringsFramework.TemperatureRange, ErrorStringsFramework.ReferenceTemperature));
            m_fReferenceTemperature = p_oReferenceTemperature;
            if (!m_oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef))
                m_oFlags.Add(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef);
        }

        public float Pressure
        {
            get
            {
                return m_fPressure;
            }
        }

        /// <summary>
        /// Pressure must lie within 540–1100 hPa. All four environment setters share one flag, so
        /// setting any of them makes Serialize write all four values.
        /// </summary>
        public void SetPressure(float p_oPressure)
        {
            if (!IsPressureValid && !MathExtended.IsValid(p_oPressure)) return;

            if (( p_oPressure < PRESSURE_MIN_ENVIRONMENT_HPASCAL) || (p_oPressure > PRESSURE_MAX_ENVIRONMENT_HPASCAL))
                throw new Exception(String.Format(ErrorStringsFramework.PressureRange, ErrorStringsFramework.Pressure));
            m_fPressure = p_oPressure;
            if (!m_oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef))
                m_oFlags.Add(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef);
        }

        public float ReferencePressure
        {
            get
            {
                return m_fReferencePressure;
            }
        }

        /// <summary>
        /// Same checks and shared flag as SetPressure, applied to the reference pressure.
        /// </summary>
        public void SetReferencePressure(float p_oReferencePressure)
        {
            if (!IsReferencePressureValid && !MathExtended.IsValid(p_oReferencePressure))return;

            if (( p_oReferencePressure < PRESSURE_MIN_ENVIRONMENT_HPASCAL) || (p_oReferencePressure > PRESSURE_MAX_ENVIRONMENT_HPASCAL))
                throw new Exception(String.Format(ErrorStringsFramework.PressureRange, ErrorStringsFramework.ReferencePressure));
            m_fReferencePressure = p_oReferencePressure;
            if (!m_oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef))
                m_oFlags.Add(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef);
        }

        public float KUser
        {
            get
            {
                return m_fKUser;
            }
        }

        /// <summary>
        /// True only when all four environment values pass their validity checks; kUser is not
        /// needed for kAir.
        /// </summary>
        public bool IsKAirDensityAvailable
        {
            get
            {
                return
                    IsTemperatureValid &&
                    IsReferenceTemperatureValid &&
                    IsPressureValid &&
                    IsReferencePressureValid;
            }
        }

        public bool IsKTotalAvailable
        {
            get
            {
                return IsKAirDensityAvailable && IsKUserValid;
            }
        }

        /// <summary>
        /// Checks each input in turn and throws naming the first invalid one, then passes the
        /// stored values to the helper. With 20 °C and 1013.25 hPa on both sides the result is 1.0.
        /// </summary>
        public double GetKAirDensity()
        {
            if (!IsTemperatureValid)
                throw new Exception("Can not get air- density correction factor. Temperature is not valid.");
            if (!IsReferenceTemperatureValid)
                throw new Exception("Can not get air- density correction factor. Reference temperature is not valid.");
            if (!IsPressureValid)
                throw new Exception("Can not get air- density correction factor. Pressure is not valid.");
            if (!IsReferencePressureValid)
                throw new Exception("Can not get air- density correction factor. Referencer pressure is not valid.");

            return AirDensityCorrectionsHelper.GetKAirDensity(m_fTemperature,
                                                m_fReferenceTemperature,
                                                m_fPressure,
                                                m_fReferencePressure);
        }

        /// <summary>
        /// kUser is checked before the environment values. Example: T = 25 °C and P = 1013.25 hPa
        /// with default references give kAir = 298.2 / 293.2 ≈ 1.01705; with kUser 0.98 the total
        /// is about 0.99671.
        /// </summary>
        public double GetKTotal()
        {
            if (!IsKUserValid)
                throw new Exception("Can not get total correction factor. kUser is not valid.");
            if (!IsKAirDensityAvailable)
                throw new Exception(String.Format("Can not get total correction factor " +
                                                   "One of (T, TRef, P, PRef)=({0},{1},{2},{3}) is not valid.",
                                                    Temperature,
                                                    ReferenceTemperature,
                                                    Pressure,
                                                    ReferencePressure));
            return GetKAirDensity() * KUser;
        }

        /// <summary>
        /// Values outside 0.1–10 throw. A value within 0.0001 of 1 is stored but adds no KUser
        /// flag, and an existing flag is not removed: after 1.2 and then 1.0 the flag stays, and
        /// Serialize writes 1.0.
        /// </summary>
        public void SetKUser(float p_oKUser)
        {
            if (!IsKUserValid && !MathExtended.IsValid(p_oKUser))return;

            if ((p_oKUser < KUSER_MIN) || (p_oKUser > KUSER_MAX))
                throw new Exception(ErrorStringsFramework.KUser);
            m_fKUser = p_oKUser;
            if (CompareTools.IsEqual(m_fKUser, 1.0, 0.0001))
                return;
            if (!m_oFlags.Contains(mimenixCorrections.mimenixCorrections_KUser))
                m_oFlags.Add(mimenixCorrections.mimenixCorrections_KUser);
        }

        /// <summary>
        /// Returns the live list, not a copy; changes made by callers alter what Serialize,
        /// ToString and IsEqual see.
        /// </summary>
        public List<mimenixCorrections> Flags { get { return m_oFlags; } }


        /// <summary>
        /// Each validity property applies the float extension IsValid to the stored value.
        /// </summary>
        public bool IsTemperatureValid
        {
            get { return Temperature.IsValid(); }
        }

        public bool IsReferenceTemperatureValid
        {
            get { return ReferenceTemperature.IsValid(); }
        }

        public bool IsPressureValid
        {
            get { return Pressure.IsValid(); }
        }

        public bool IsReferencePressureValid
        {
            get { return ReferencePressure.IsValid(); }
        }

        public bool IsKUserValid
        {
            get { return KUser.IsValid(); }
        }

        /// <summary>
        /// Removes one occurrence if present and ignores absent flags. Values are untouched, so the
        /// factors can still be computed.
        /// </summary>
        public void RemoveFlag(mimenixCorrections p_eCorrections)
        {
            if (m_oFlags.Contains(p_eCorrections))
                m_oFlags.Remove(p_eCorrections);
        }

        /// <summary>
        /// Only the flags are cleared. Values and their validity remain, but Serialize then writes
        /// nothing and ToString returns an empty string.
        /// </summary>
        public void RemoveAllFlags()
        {
            m_oFlags.Clear();
        }
        #endregion

        #region IMutable<IAirDensityCorrectionsImmutable3> members
        /// <summary>
        /// Reads the five keys under the prefix with -10000 as the fallback. A result within 1e-9
        /// of that fallback is skipped and leaves the current value; any other value goes through
        /// its Set method, so it is range-checked and flagged. Keys are read in a fixed order, so a
        /// failure on a later key leaves earlier ones applied. Any exception is rethrown as a new
        /// one that carries the class, the method and only the original message.
        /// </summary>
        public void Initialize()
        {
            if (m_cConfig == null)
                throw new Exception(FormatStrings.ReferenceOnELLETRAConfigurationNotSet_Initialize);
            try
            {
                var fValue = m_cConfig.GetSingle(m_strXMLNode + "Temperature", -10000f);
                if (!CompareTools.IsEqual((double)fValue, -10000d, 1e-09))
                    SetTemperature(fValue);

                fValue = m_cConfig.GetSingle(m_strXMLNode + "ReferenceTemperature", -10000f);
                if (!CompareTools.IsEqual((double)fValue, -10000d, 1e-09))
                    SetReferenceTemperature(fValue);

                fValue = m_cConfig.GetSingle(m_strXMLNode + "Pressure", -10000f);
                if (!CompareTools.IsEqual((double)fValue, -10000d, 1e-09))
                    SetPressure(fValue);

                fValue = m_cConfig.GetSingle(m_strXMLNode + "ReferencePressure", -10000f);
                if (!CompareTools.IsEqual((double)fValue, -10000d, 1e-09))
                    SetReferencePressure(fValue);

                fValue = m_cConfig.GetSingle(m_strXMLNode + "User", -10000f);
                if (!CompareTools.IsEqual((double)fValue, -10000d, 1e-09))
                    SetKUser(fValue);
            }
            catch (Exception e)
            {
                throw new Exception(
                    string.Format(
                        ErrorStringsFramework.ClassUnexpectedError,
                        MethodBase.GetCurrentMethod().DeclaringType,
                        MethodBase.GetCurrentMethod().Name,
                        e.Message));
            }
        }
        #endregion
        
        #region ELLETRASerialize member
        /// <summary>
        /// Writes the four environment values only when their shared flag is present, and kUser
        /// only when its own flag is present, so a kUser that stayed near 1 is not written.
        /// Failures are rewrapped as in Initialize.
        /// </summary>
        public void Serialize()
        {
            if (m_cConfig == null)
                throw new Exception(FormatStrings.ReferenceOnELLETRAConfigurationNotSet_Serialize);
            try
            {
                if (m_oFlags.Contains(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef))
                {
                    m_cConfig.SetSingle(m_strXMLNode + "Temperature", m_fTemperature);
                    m_cConfig.SetSingle(m_strXMLNode + "ReferenceTemperature", m_fReferenceTemperature);
                    m_cConfig.SetSingle(m_strXMLNode + "Pressure", m_fPressure);
                    m_cConfig.SetSingle(m_strXMLNode + "ReferencePressure", m_fReferencePressure);
                }
                if (m_oFlags.Contains(mimenixCorrections.mimenixCorrections_KUser))
                    m_cConfig.SetSingle(m_strXMLNode + "User", m_fKUser);
            }
            catch (Exception e)
            {
                throw new Exception(
                    string.Format(
                        ErrorStringsFramework.ClassUnexpectedError,
                        MethodBase.GetCurrentMethod().DeclaringType,
                        MethodBase.GetCurrentMethod().Name,
                        e.Message));
            }
        }
        #endregion

        /// <summary>
        /// Lists only the flagged groups, separated by commas: the four environment values first,
        /// then "K- User". With no flags the result is an empty string.
        /// </summary>
        public string ToString()
        {
            String strTmp = String.Empty;

            if (Flags.Contains(mimenixCorrections.mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef))
            {
                strTmp += "Temperature " + Temperature.ToStoreString()  + ", ";
                strTmp += "ReferenceTemperature " + ReferenceTemperature.ToStoreString() + ", ";
                strTmp += "Pressure " + Pressure.ToStoreString() + ", ";
                strTmp += "ReferencePressure " + ReferencePressure.ToStoreString();
            }
            if (Flags.Contains(mimenixCorrections.mimenixCorrections_KUser))
            {
                if (strTmp.Length>0) strTmp += ", ";
                strTmp += "K- User " + KUser.ToStoreString();
            }
            return strTmp;
        }

        #region IAirDensityCorrectionsImmutable
        /// <summary>
        /// Copies fields directly, bypassing the Set methods: source values are taken without range
        /// checks, and flags come from the source rather than being recomputed. The flags go into a
        /// new list, so later changes to either object stay separate.
        /// </summary>
        public void CopyFrom(IAirDensityCorrectionsImmutable p_oCorrections)
        {
            if (p_oCorrections == null)
                throw new ArgumentException("Can not copy air density corrections from source object. Reference to source object is null.");
            m_fTemperature = p_oCorrections.Temperature;
            m_fReferenceTemperature = p_oCorrections.ReferenceTemperature;
            m_fPressure = p_oCorrections.Pressure;
            m_fReferencePressure = p_oCorrections.ReferencePressure;
            m_fKUser = p_oCorrections.KUser;
            m_oFlags = new List<mimenixCorrections>(p_oCorrections.Flags);
        }

        /// <summary>
        /// Returns a bit mask of differences, and 0 when all parts match: 1 temperature, 2
        /// reference temperature, 4 pressure, 8 reference pressure, 0x10 kUser, 0x20 flags.
        /// Example: a differing pressure and kUser give 4 | 0x10 = 0x14. Floats are widened to
        /// double and compared with a tolerance of 1e-9.
        /// </summary>
        public long IsEqual(IAirDensityCorrectionsImmutable p_oCorrections)
        {
           long lReturn = 0;
           if(!CompareTools.IsEqual(m_fTemperature, (double)p_oCorrections.Temperature, 1e-09)) lReturn |= 1;
           if(!CompareTools.IsEqual(m_fReferenceTemperature, (double)p_oCorrections.ReferenceTemperature, 1e-09)) lReturn |= 2;
           if(!CompareTools.IsEqual(m_fPressure, (double)p_oCorrections.Pressure, 1e-09)) lReturn |= 4;
           if(!CompareTools.IsEqual(m_fReferencePressure, (double)p_oCorrections.ReferencePressure, 1e-09)) lReturn |= 8;
           if(!CompareTools.IsEqual(m_fKUser, (double)p_oCorrections.KUser, 1e-09)) lReturn |= 0x10;
           if(!AreListsEqual(p_oCorrections.Flags)) lReturn |= 0x20;
           return lReturn;
        }

        public long IsEqual(IAirDensityCorrectionsImmutable3 p_oCorrections)
        {
            return IsEqual((IAirDensityCorrectionsImmutable)p_oCorrections);
        }

        /// <summary>
        /// Equal only to an IAirDensityCorrectionsImmutable whose IsEqual mask is 0; null and other
        /// types give false.
        /// </summary>
        public override bool Equals(object p_oSource)
        {
            var oSource = p_oSource as IAirDensityCorrectionsImmutable;
            if (oSource == null) return false;

            return IsEqual(oSource) == 0;
        }

        /// <summary>
        /// Values are compared within a tolerance and flags in any order, so only the flag count
        /// is hashed.
        /// </summary>
        public override int GetHashCode()
        {
            return m_oFlags.Count;
        }

        /// <summary>
        /// Order is ignored: the counts must match, and each own entry must occur somewhere in the
        /// other list.
        /// </summary>
        private bool AreListsEqual(IList<mimenixCorrections> p_oList)
        {
            if (m_oFlags.Count != p_oList.Count) return false;

            foreach (mimenixCorrections eCorrection in m_oFlags)
            {
                if (!p_oList.Contains(eCorrection)) return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Empties the current flag list in place, so a list handed in through SetFlags is emptied
        /// too, then sets every value to -10000.
        /// </summary>
        public void Clear()
        {
            m_oFlags.Clear();
            m_fTemperature = -10000f;
            m_fReferenceTemperature = -10000f;
            m_fPressure = -10000f;
            m_fReferencePressure = -10000f;
            m_fKUser = -10000f;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes on either side are shared.
        /// </summary>
        public void SetFlags(List<mimenixCorrections> p_oFlags)
        {
            m_oFlags = p_oFlags;
        }

    }
}
