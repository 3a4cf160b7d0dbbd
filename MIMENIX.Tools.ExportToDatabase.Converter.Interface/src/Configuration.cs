/*
 * Holds the settings of the database export tool and moves them between memory and a configuration
 * store under the common application data folder. Load opens a store through
 * InitializeConfiguration and fills a new instance from keys such as "Language",
 * "MeasParaLibGUI/IsShowProperties" and "MeasParaLibExport/Visibility/<application>". The instance
 * keeps that store for its per-application publish, measuring equipment, measuring software and
 * radiation unit entries. Save opens a second store, writes every setting back and commits once.
 * Copy() makes a detached instance without a store for editing, and Copy(target) writes those
 * edits back into an existing instance; Equals and GetHashCode compare the settings themselves,
 * not the store behind them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using MIMENIX.ApplicationData;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using WPFLocalizeExtension.Engine;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// A settings object meant for binding. The limit flags and IsShowProperties notify through
    /// PropertyChanged, while the other settings are plain auto-properties. A limit flag can be
    /// reached two ways: through its IsXLimitsInExport property, or through Get/SetIsLimitsInExport
    /// keyed by TrackItApplication. Both routes read and write the same struct field, so a change
    /// made one way is visible the other way, but only the property route notifies.
    /// </summary>
    public class Configuration : INotifyPropertyChanged
    {
        #region Constructors and Destructors

        /// <summary>
        /// Private, so instances come only from Load, with a store, or from Copy(), without one.
        /// Load's initializer and the Copy methods overwrite every value set here.
        /// </summary>
        private Configuration(ELLETRAConfiguration p_oMIMENIXConfiguration = null)
        {
            // Stored as given. A call with no argument, as from Copy(), leaves the instance
            // without a store for its whole life, because the field is readonly and nothing else
            // assigns it.
            m_oMIMENIXConfiguration = p_oMIMENIXConfiguration;

            // Assigning a new struct first zeroes all ten limit flags, so a flag not listed in the
            // explicit assignments below would still start false.
            m_oLimitsInExport = new LimitsInExport();
            // Defaults for a bare instance are English and a 1024 by 700 window at 0,0 in the
            // normal state. Load overwrites Language and all the window values; when no position
            // is stored, left and top become int.MinValue rather than 0.
            this.Language = "en";
            this.WindowWidth = 1024;
            this.WindowHeight = 700;
            this.WindowLeft = 0;
            this.WindowTop = 0;
            // WindowState is kept as an int so it can be stored with SetInt32. Here it holds the
            // integer value of the WPF WindowState.Normal member.
            this.WindowState = (int)System.Windows.WindowState.Normal;
            this.IsDeleteTemporaryFiles = true;
            this.IsTrackItActivated = true;
            this.TrackitUrl = string.Empty;

            // Only NOMEX and BeamDose start out visible. Load uses the same two true defaults, so
            // a store with no visibility keys gives the same visibility as a bare instance.
            this.IsBeamAdjustVisibleInExport = false;
            this.IsBeamScanVisibleInExport = false;
            this.IsEpidSoftVisibleInExport = false;
            this.IsIsoCheckEpidVisibleInExport = false;
            this.IsMultiCheckVisibleInExport = false;
            this.IsQuickCheckVisibleInExport = false;
            this.IsVeriSoftVisibleInExport = false;
            this.IsPQASoftVisibleInExport = false;

            this.IsNOMEXVisibleInExport = true;
            this.IsBeamDoseVisibleInExport = true;

            // These explicit false values match the zeroed struct assigned above. Load and both
            // Copy methods later replace them through SetIsLimitsInExport.
            m_oLimitsInExport.BeamDose = false;
            m_oLimitsInExport.BeamScan = false;
            m_oLimitsInExport.EpidSoft = false;
            m_oLimitsInExport.IsoCheckEpid = false;
            m_oLimitsInExport.MultiCheck = false;
            m_oLimitsInExport.QuickCheck = false;
            m_oLimitsInExport.VeriSoft = false;
            m_oLimitsInExport.Nomex = false;
            m_oLimitsInExport.PQASoft = false;
            m_oLimitsInExport.Nomex = false;
            m_oLimitsInExport.BeamAdjust = false;

            // This goes through the notifying setter. The field starts false, so the change does
            // raise PropertyChanged, but the event has no subscribers yet; only an override of
            // OnPropertyChanged in a subclass could observe it.
            this.IsShowProperties = true;
        }

        #endregion

        #region structs

        /// <summary>
        /// One flag per application that can carry limits in the export. Its default value has
        /// every flag false, and two values with the same flags are equal by value, which
        /// GetHashCode relies on when it hashes the whole struct.
        /// </summary>
        private struct LimitsInExport
        {
            public bool BeamAdjust;
            public bool BeamDose;
            public bool BeamScan;
            public bool EpidSoft;
            public bool IsoCheckEpid;
            public bool MultiCheck;
            public bool QuickCheck;
            public bool VeriSoft;
            public bool Nomex;
            public bool PQASoft;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Setters for the limit flags raise PropertyChanged only when the value actually changes.
        /// This avoids redundant refreshes of bound controls.
        /// </summary>
        public bool IsBeamDoseLimitsInExport
        {
            // Reads the same struct member that GetIsLimitsInExport(TrackItApplication.BeamDose)
            // returns and that SetIsLimitsInExport(TrackItApplication.BeamDose, ...) writes
            // without notification.
            get => m_oLimitsInExport.BeamDose;
            set
            {
                // bool.Equals compares by value. For example, setting true on a flag that is
                // already true returns here and raises nothing.
                if (value.Equals(m_oLimitsInExport.BeamDose))
                {
                    return;
                }

                m_oLimitsInExport.BeamDose = value;
                // No argument is passed here. CallerMemberName makes the name
                // "IsBeamDoseLimitsInExport", which is the name a binding to this property listens
                // for.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Visibility flags are auto-properties and raise no PropertyChanged. Bindings to them do
        /// not refresh when they are set in code.
        /// </summary>
        public bool IsBeamDoseVisibleInExport { get; set; }

        /// <summary>
        /// Backed by the struct member BeamScan. Save writes it under
        /// "MeasParaLibExport/Limits/BeamScan", and Load reads it back through SetIsLimitsInExport,
        /// so loading does not fire this property's notification.
        /// </summary>
        public bool IsBeamScanLimitsInExport
        {
            get => m_oLimitsInExport.BeamScan;
            set
            {
                if (value.Equals(m_oLimitsInExport.BeamScan))
                {
                    return;
                }

                m_oLimitsInExport.BeamScan = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// AllowEditing returns this flag for TrackItApplication.BeamScan. Load defaults it to
        /// false when the key is missing.
        /// </summary>
        public bool IsBeamScanVisibleInExport { get; set; }
        public bool IsBeamAdjustVisibleInExport { get; set; }

        /// <summary>
        /// Backed by m_oLimitsInExport.BeamAdjust and persisted as
        /// "MeasParaLibExport/Limits/BeamAdjust". Its visibility counterpart,
        /// IsBeamAdjustVisibleInExport, is a separate setting that this flag does not affect.
        /// </summary>
        public bool IsBeamAdjustLimitsInExport
        {
            get => m_oLimitsInExport.BeamAdjust;
            set
            {
                if (value.Equals(m_oLimitsInExport.BeamAdjust))
                {
                    return;
                }

                m_oLimitsInExport.BeamAdjust = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// This class only stores and copies the flag. Load reads it from "IsDeleteTemporaryFiles"
        /// with a default of true, the same as the constructor.
        /// </summary>
        public bool IsDeleteTemporaryFiles { get; set; }

        /// <summary>
        /// Backed by m_oLimitsInExport.EpidSoft and persisted as
        /// "MeasParaLibExport/Limits/EpidSoft".
        /// </summary>
        public bool IsEpidSoftLimitsInExport
        {
            get => m_oLimitsInExport.EpidSoft;
            set
            {
                if (value.Equals(m_oLimitsInExport.EpidSoft))
                {
                    return;
                }

                m_oLimitsInExport.EpidSoft = value;
                OnPropertyChanged();
            }
        }

        public bool IsEpidSoftVisibleInExport { get; set; }

        /// <summary>
        /// Mind the casing. The property and the struct member say IsoCheckEpid, while the enum
        /// member is IsoCheckepid, so the store keys for this application end in "/IsoCheckepid".
        /// </summary>
        public bool IsIsoCheckEpidLimitsInExport
        {
            get => m_oLimitsInExport.IsoCheckEpid;
            set
            {
                if (value.Equals(m_oLimitsInExport.IsoCheckEpid))
                {
                    return;
                }

                m_oLimitsInExport.IsoCheckEpid = value;
                OnPropertyChanged();
            }
        }

        public bool IsIsoCheckEpidVisibleInExport { get; set; }

        /// <summary>
        /// Backed by m_oLimitsInExport.MultiCheck and persisted as
        /// "MeasParaLibExport/Limits/MultiCheck".
        /// </summary>
        public bool IsMultiCheckLimitsInExport
        {
            get => m_oLimitsInExport.MultiCheck;
            set
            {
                if (value.Equals(m_oLimitsInExport.MultiCheck))
                {
                    return;
                }

                m_oLimitsInExport.MultiCheck = value;
                OnPropertyChanged();
            }
        }

        public bool IsMultiCheckVisibleInExport { get; set; }

        /// <summary>
        /// The property spells NOMEX, while the struct member and the enum member are Nomex, so
        /// Save writes this flag under "MeasParaLibExport/Limits/Nomex".
        /// </summary>
        public bool IsNOMEXLimitsInExport
        {
            get => m_oLimitsInExport.Nomex;
            set
            {
                if (value.Equals(m_oLimitsInExport.Nomex))
                {
                    return;
                }

                m_oLimitsInExport.Nomex = value;
                OnPropertyChanged();
            }
        }

        public bool IsNOMEXVisibleInExport { get; set; }

        /// <summary>
        /// Backed by m_oLimitsInExport.PQASoft and persisted as "MeasParaLibExport/Limits/PQASoft".
        /// </summary>
        public bool IsPQASoftLimitsInExport
        {
            get => m_oLimitsInExport.PQASoft;
            set
            {
                if (value.Equals(m_oLimitsInExport.PQASoft))
                {
                    return;
                }

                m_oLimitsInExport.PQASoft = value;
                OnPropertyChanged();
            }
        }

        public bool IsPQASoftVisibleInExport { get; set; }

        /// <summary>
        /// Backed by m_oLimitsInExport.QuickCheck and persisted as
        /// "MeasParaLibExport/Limits/QuickCheck".
        /// </summary>
        public bool IsQuickCheckLimitsInExport
        {
            get => m_oLimitsInExport.QuickCheck;
            set
            {
                if (value.Equals(m_oLimitsInExport.QuickCheck))
                {
                    return;
                }

                m_oLimitsInExport.QuickCheck = value;
                OnPropertyChanged();
            }
        }

        public bool IsQuickCheckVisibleInExport { get; set; }

        /// <summary>
        /// Uses the same change check as the limit properties, but is backed by its own field
        /// instead of the struct. It is the only setting stored under the GUI prefix, as
        /// "MeasParaLibGUI/IsShowProperties".
        /// </summary>
        public bool IsShowProperties
        {
            get => m_bShowProperties;
            set
            {
                if (value.Equals(m_bShowProperties))
                {
                    return;
                }

                m_bShowProperties = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Persisted as "IsTrackItActivated" with a default of true. The URL next to it,
        /// TrackitUrl, is stored under the differently named key "DatabaseUrlTrackIt".
        /// </summary>
        public bool IsTrackItActivated { get; set; }

        /// <summary>
        /// Backed by m_oLimitsInExport.VeriSoft and persisted as
        /// "MeasParaLibExport/Limits/VeriSoft".
        /// </summary>
        public bool IsVeriSoftLimitsInExport
        {
            get => m_oLimitsInExport.VeriSoft;
            set
            {
                if (value.Equals(m_oLimitsInExport.VeriSoft))
                {
                    return;
                }

                m_oLimitsInExport.VeriSoft = value;
                OnPropertyChanged();
            }
        }

        public bool IsVeriSoftVisibleInExport { get; set; }

        /// <summary>
        /// Holds whatever the store returns for "Language". When the key is missing, it holds the
        /// code chosen by GetDefaultLanguage, such as "de".
        /// </summary>
        public string Language { get; set; }

        public string TrackitUrl { get; set; }

        public int WindowHeight { get; set; }

        public int WindowLeft { get; set; }

        /// <summary>
        /// An int form of the WPF WindowState. Nothing in this class checks that a loaded value is
        /// a defined member.
        /// </summary>
        public int WindowState { get; set; }

        public int WindowTop { get; set; }

        public int WindowWidth { get; set; }

        /// <summary>
        /// The constructor runs first with its defaults, then the object initializer overwrites
        /// properties from the store, and then the limit flags are set. Every read passes a
        /// default, and those defaults equal the constructor's values with three exceptions:
        /// Language, which comes from GetDefaultLanguage, and WindowLeft and WindowTop, which
        /// default to int.MinValue.
        /// </summary>
        public static Configuration Load()
        {
            // The returned instance keeps this store for its publish and measuring members. Save
            // does not reuse it and opens its own.
            ELLETRAConfiguration l_o_mimenix_configuration = InitializeConfiguration();

            // The initializer assigns every setting except the limit flags, so none of the
            // constructor's values for those settings survive. IsShowProperties passes through its
            // notifying setter here, while nothing has subscribed yet.
            Configuration l_o_configuration = new Configuration(l_o_mimenix_configuration)
            {
                Language = l_o_mimenix_configuration.GetString("Language", GetDefaultLanguage()),
                IsShowProperties =
                    l_o_mimenix_configuration.GetBool($"{C_GUI_IDENTIFIER}/{nameof(IsShowProperties)}",
                        true),
                WindowWidth = l_o_mimenix_configuration.GetInt32("WindowWidth", 1024),
                WindowHeight = l_o_mimenix_configuration.GetInt32("WindowHeight", 700),
                WindowLeft = l_o_mimenix_configuration.GetInt32("WindowLeft", int.MinValue),
                WindowTop = l_o_mimenix_configuration.GetInt32("WindowTop", int.MinValue),
                WindowState = l_o_mimenix_configuration.GetInt32("WindowState", (int)System.Windows.WindowState.Normal),
                IsDeleteTemporaryFiles = l_o_mimenix_configuration.GetBool("IsDeleteTemporaryFiles", true),
                IsTrackItActivated = l_o_mimenix_configuration.GetBool("IsTrackItActivated", true),
                TrackitUrl = l_o_mimenix_configuration.GetString("DatabaseUrlTrackIt", string.Empty),
                IsVeriSoftVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.VeriSoft}",
                    false),
                IsEpidSoftVisibleInExport =
                    l_o_mimenix_configuration.GetBool(
                        $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.EpidSoft}",
                        false),
                IsMultiCheckVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.MultiCheck}", false),
                IsIsoCheckEpidVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.IsoCheckepid}",
                    false),
                IsBeamScanVisibleInExport =
                    l_o_mimenix_configuration.GetBool(
                        $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamScan}",
                        false),
                IsBeamDoseVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamDose}",
                    true),
                IsQuickCheckVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.QuickCheck}",
                    false),
                IsNOMEXVisibleInExport =
                    l_o_mimenix_configuration.GetBool(
                        $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.Nomex}",
                        true),
                IsBeamAdjustVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamAdjust}",
                    false),
                IsPQASoftVisibleInExport = l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.PQASoft}",
                    false)
            };

            // Limits go through SetIsLimitsInExport rather than the initializer, because the flags
            // live in the private struct and not in settable auto-properties. Keys take the form
            // "MeasParaLibExport/Limits/<application>".
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.VeriSoft,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.VeriSoft}",
                    false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.EpidSoft,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.EpidSoft}",
                    false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.MultiCheck,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.MultiCheck}", false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.IsoCheckepid,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.IsoCheckepid}", false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.BeamScan,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamScan}", false));
            // BeamDose limits default to false even though BeamDose visibility defaults to true,
            // because visibility and limits are independent keys with independent defaults.
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.BeamDose,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamDose}",
                    false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.QuickCheck,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.QuickCheck}",
                    false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.Nomex,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.Nomex}", false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.BeamAdjust,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamAdjust}",
                    false));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.PQASoft,
                l_o_mimenix_configuration.GetBool(
                    $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.PQASoft}",
                    false));

            // All limits were written through SetIsLimitsInExport, so no PropertyChanged reached
            // anyone during loading. A caller that subscribes after this return starts from
            // settled values.
            return l_o_configuration;
        }

        /// <summary>
        /// Opens a fresh store rather than reusing the instance's own, so the argument may also be
        /// a store-less copy. It must not be null.
        /// </summary>
        public static void Save(Configuration p_oConfiguration)
        {
            // A second store is opened on the same folder and sections, separate from any
            // instance's own store. This method writes only the keys set below, followed by one
            // commit.
            ELLETRAConfiguration l_o_mimenix_configuration = InitializeConfiguration();

            // Each key here mirrors the matching Load read. A key spelled differently here than in
            // Load would save a value that Load does not read back.
            l_o_mimenix_configuration.SetString("Language", p_oConfiguration.Language);
            l_o_mimenix_configuration.SetBool($"{C_GUI_IDENTIFIER}/{nameof(IsShowProperties)}",
                p_oConfiguration.IsShowProperties);
            l_o_mimenix_configuration.SetInt32("WindowWidth", p_oConfiguration.WindowWidth);
            l_o_mimenix_configuration.SetInt32("WindowHeight", p_oConfiguration.WindowHeight);
            // WindowLeft and WindowTop are saved as they are, including int.MinValue when Load
            // found no stored position and nothing changed them since.
            l_o_mimenix_configuration.SetInt32("WindowLeft", p_oConfiguration.WindowLeft);
            l_o_mimenix_configuration.SetInt32("WindowTop", p_oConfiguration.WindowTop);
            l_o_mimenix_configuration.SetInt32("WindowState", p_oConfiguration.WindowState);
            l_o_mimenix_configuration.SetBool("IsDeleteTemporaryFiles", p_oConfiguration.IsDeleteTemporaryFiles);
            l_o_mimenix_configuration.SetBool("IsTrackItActivated", p_oConfiguration.IsTrackItActivated);
            // The URL goes to "DatabaseUrlTrackIt" rather than to a key named after the property,
            // matching the key Load reads.
            l_o_mimenix_configuration.SetString("DatabaseUrlTrackIt", p_oConfiguration.TrackitUrl);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.VeriSoft}",
                p_oConfiguration.IsVeriSoftVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.EpidSoft}",
                p_oConfiguration.IsEpidSoftVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.MultiCheck}",
                p_oConfiguration.IsMultiCheckVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.IsoCheckepid}",
                p_oConfiguration.IsIsoCheckEpidVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamScan}",
                p_oConfiguration.IsBeamScanVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamDose}",
                p_oConfiguration.IsBeamDoseVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.QuickCheck}",
                p_oConfiguration.IsQuickCheckVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.Nomex}",
                p_oConfiguration.IsNOMEXVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamAdjust}",
                p_oConfiguration.IsBeamAdjustVisibleInExport);
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_VISIBILITY_SETTINGS_IDENTIFIER}/{TrackItApplication.PQASoft}",
                p_oConfiguration.IsPQASoftVisibleInExport);

            // Limit flags are read through GetIsLimitsInExport, so a value set through a property
            // or through SetIsLimitsInExport is saved alike. For example, IsBeamDoseLimitsInExport
            // = true writes true to "MeasParaLibExport/Limits/BeamDose".
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.VeriSoft}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.VeriSoft));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.EpidSoft}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.EpidSoft));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.MultiCheck}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.MultiCheck));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.IsoCheckepid}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.IsoCheckepid));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamScan}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.BeamScan));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamDose}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.BeamDose));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.QuickCheck}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.QuickCheck));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.Nomex}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.Nomex));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.BeamAdjust}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.BeamAdjust));
            l_o_mimenix_configuration.SetBool(
                $"{C_APPLICATION_IDENTIFIER}/{C_LIMITS_SETTINGS_IDENTIFIER}/{TrackItApplication.PQASoft}",
                p_oConfiguration.GetIsLimitsInExport(TrackItApplication.PQASoft));

            // Called once, after every key has been set.
            l_o_mimenix_configuration.Commit();
        }

        /// <summary>
        /// Editing is allowed exactly when the application is visible in the export. The pairing is
        /// the same as for the limits, and None or unknown values give false.
        /// </summary>
        public bool AllowEditing(TrackItApplication p_oTrackitApplication)
        {
            // The limit flag plays no part here. An application whose limits flag is true but
            // whose visibility is false still returns false.
            switch (p_oTrackitApplication)
            {
                case TrackItApplication.None:
                    return false;
                case TrackItApplication.BeamAdjust:
                    return IsBeamAdjustVisibleInExport;
                case TrackItApplication.BeamDose:
                    return IsBeamDoseVisibleInExport;
                case TrackItApplication.EpidSoft:
                    return IsEpidSoftVisibleInExport;
                case TrackItApplication.IsoCheckepid:
                    return IsIsoCheckEpidVisibleInExport;
                case TrackItApplication.MultiCheck:
                    return IsMultiCheckVisibleInExport;
                case TrackItApplication.Nomex:
                    return IsNOMEXVisibleInExport;
                case TrackItApplication.BeamScan:
                    return IsBeamScanVisibleInExport;
                case TrackItApplication.QuickCheck:
                    return IsQuickCheckVisibleInExport;
                case TrackItApplication.VeriSoft:
                    return IsVeriSoftVisibleInExport;
                case TrackItApplication.PQASoft:
                    return IsPQASoftVisibleInExport;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The new instance has no store, so its publish and measuring members fall back or fail as
        /// described at the store field. Limit flags are copied without change notifications.
        /// </summary>
        public Configuration Copy()
        {
            // The parameterless call passes null, so this copy has no store. The initializer
            // overwrites every constructor default except the limit flags, which are handled
            // below.
            Configuration l_o_configuration = new Configuration()
            {
                Language = Language,
                IsShowProperties = IsShowProperties,
                WindowWidth = WindowWidth,
                WindowHeight = WindowHeight,
                WindowLeft = WindowLeft,
                WindowTop = WindowTop,
                WindowState = WindowState,
                IsDeleteTemporaryFiles = IsDeleteTemporaryFiles,
                IsTrackItActivated = IsTrackItActivated,
                TrackitUrl = TrackitUrl,
                IsVeriSoftVisibleInExport = IsVeriSoftVisibleInExport,
                IsEpidSoftVisibleInExport = IsEpidSoftVisibleInExport,
                IsMultiCheckVisibleInExport = IsMultiCheckVisibleInExport,
                IsIsoCheckEpidVisibleInExport = IsIsoCheckEpidVisibleInExport,
                IsBeamScanVisibleInExport = IsBeamScanVisibleInExport,
                IsBeamDoseVisibleInExport = IsBeamDoseVisibleInExport,
                IsQuickCheckVisibleInExport = IsQuickCheckVisibleInExport,
                IsNOMEXVisibleInExport = IsNOMEXVisibleInExport,
                IsPQASoftVisibleInExport = IsPQASoftVisibleInExport,
                IsBeamAdjustVisibleInExport = IsBeamAdjustVisibleInExport
            };

            // The calls below carry over all ten limit flags without raising PropertyChanged on
            // the new instance.
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.VeriSoft,
                GetIsLimitsInExport(TrackItApplication.VeriSoft));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.EpidSoft,
                GetIsLimitsInExport(TrackItApplication.EpidSoft));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.QuickCheck,
                GetIsLimitsInExport(TrackItApplication.QuickCheck));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.IsoCheckepid,
                GetIsLimitsInExport(TrackItApplication.IsoCheckepid));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.BeamDose,
                GetIsLimitsInExport(TrackItApplication.BeamDose));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.MultiCheck,
                GetIsLimitsInExport(TrackItApplication.MultiCheck));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.BeamScan,
                GetIsLimitsInExport(TrackItApplication.BeamScan));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.VeriSoft,
                GetIsLimitsInExport(TrackItApplication.VeriSoft));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.Nomex,
                GetIsLimitsInExport(TrackItApplication.Nomex));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.PQASoft,
                GetIsLimitsInExport(TrackItApplication.PQASoft));
            l_o_configuration.SetIsLimitsInExport(
                TrackItApplication.BeamAdjust,
                GetIsLimitsInExport(TrackItApplication.BeamAdjust));

            // Save(copy) still works, because Save opens its own store. On the copy itself,
            // GetPublishValue returns an empty string and GetPublishState returns false.
            return l_o_configuration;
        }

        /// <summary>
        /// Writes into an existing instance and keeps that instance's own store. Only
        /// IsShowProperties can raise PropertyChanged on the target, and only if its value differs.
        /// Visibility flags are plain auto-properties, and limits go through SetIsLimitsInExport,
        /// so neither notifies.
        /// </summary>
        public void Copy(Configuration p_oConfiguration)
        {
            // Overwrites the target's settings but not its store or its event subscribers. A
            // loaded instance therefore stays usable for the publish and measuring members after
            // receiving edits from a copy.
            p_oConfiguration.Language = Language;
            p_oConfiguration.IsShowProperties = IsShowProperties;
            p_oConfiguration.WindowWidth = WindowWidth;
            p_oConfiguration.WindowHeight = WindowHeight;
            p_oConfiguration.WindowLeft = WindowLeft;
            p_oConfiguration.WindowTop = WindowTop;
            p_oConfiguration.WindowState = WindowState;
            p_oConfiguration.IsDeleteTemporaryFiles = IsDeleteTemporaryFiles;
            p_oConfiguration.IsTrackItActivated = IsTrackItActivated;
            p_oConfiguration.TrackitUrl = TrackitUrl;
            p_oConfiguration.IsBeamAdjustVisibleInExport = IsBeamAdjustVisibleInExport;
            p_oConfiguration.IsBeamDoseVisibleInExport = IsBeamDoseVisibleInExport;
            p_oConfiguration.IsBeamScanVisibleInExport = IsBeamScanVisibleInExport;
            p_oConfiguration.IsEpidSoftVisibleInExport = IsEpidSoftVisibleInExport;
            p_oConfiguration.IsIsoCheckEpidVisibleInExport = IsIsoCheckEpidVisibleInExport;
            p_oConfiguration.IsMultiCheckVisibleInExport = IsMultiCheckVisibleInExport;
            p_oConfiguration.IsNOMEXVisibleInExport = IsNOMEXVisibleInExport;
            p_oConfiguration.IsPQASoftVisibleInExport = IsPQASoftVisibleInExport;
            p_oConfiguration.IsQuickCheckVisibleInExport = IsQuickCheckVisibleInExport;
            p_oConfiguration.IsVeriSoftVisibleInExport = IsVeriSoftVisibleInExport;

            // These calls bypass the property setters. A view bound to IsBeamAdjustLimitsInExport
            // or another limit property is not told about the new values.
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.BeamAdjust,
                GetIsLimitsInExport(TrackItApplication.BeamAdjust));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.BeamDose,
                GetIsLimitsInExport(TrackItApplication.BeamDose));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.BeamScan,
                GetIsLimitsInExport(TrackItApplication.BeamScan));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.EpidSoft,
                GetIsLimitsInExport(TrackItApplication.EpidSoft));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.IsoCheckepid,
                GetIsLimitsInExport(TrackItApplication.IsoCheckepid));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.MultiCheck,
                GetIsLimitsInExport(TrackItApplication.MultiCheck));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.QuickCheck,
                GetIsLimitsInExport(TrackItApplication.QuickCheck));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.Nomex,
                GetIsLimitsInExport(TrackItApplication.Nomex));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.PQASoft,
                GetIsLimitsInExport(TrackItApplication.PQASoft));
            p_oConfiguration.SetIsLimitsInExport(
                TrackItApplication.VeriSoft,
                GetIsLimitsInExport(TrackItApplication.VeriSoft));
        }

        /// <summary>
        /// Only the Value entry is deleted. A State entry for the same parameter stays. Without a
        /// store this does nothing.
        /// </summary>
        public void DeletePublishValue(
            string p_strApplicationIdentifier,
            string p_strParameterName)
        {
            // The key is the one GetPublishValue and SetPublishValue use: for application "A" and
            // parameter "P" it is "A/P/Value".
            m_oMIMENIXConfiguration?.Delete(p_strApplicationIdentifier + "/" + p_strParameterName + "/Value");
        }

        /// <summary>
        /// GetHashCode hashes the same thirty properties. The PropertyChanged event and the store
        /// are not properties, so neither one affects equality.
        /// </summary>
        public override bool Equals(object p_oObj)
        {
            // Null and every other type fail the is test, so p_oObj is not null from here on.
            if (!(p_oObj is Configuration))
            {
                return false;
            }

            // The same reference skips the reflection work below.
            if (ReferenceEquals(p_oObj, this))
            {
                return true;
            }

            // Equals compares every runtime property, not fields. The store in
            // m_oMIMENIXConfiguration is therefore ignored, and a copy without a store can equal
            // the loaded instance it came from. Both lists are sorted by name so the same index
            // names the same property on both sides.
            List<PropertyInfo> l_o_instance_1_properties =
                (p_oObj as Configuration).GetType().GetRuntimeProperties().OrderBy(l_o_info => l_o_info.Name)
                .ToList();

            List<PropertyInfo> l_o_instance_2_properties =
                GetType().GetRuntimeProperties().OrderBy(l_o_info => l_o_info.Name).ToList();

            // Walks this instance's sorted list and indexes the other list at the same position.
            // When p_oObj is exactly a Configuration, both lists come from the same type, so their
            // lengths and names line up.
            for (int l_un_count = 0; l_un_count < l_o_instance_2_properties.Count; l_un_count++)
            {
                // Null on this side equals only null on the other side. For example, a null
                // Language here against "en" there returns false.
                if (l_o_instance_2_properties.ElementAt(l_un_count).GetValue(this) == null)
                {
                    if (l_o_instance_1_properties.ElementAt(l_un_count).GetValue(p_oObj) != null)
                    {
                        return false;
                    }
                }
                else
                {
                    if (l_o_instance_1_properties.ElementAt(l_un_count).GetValue(p_oObj) == null)
                    {
                        return false;
                    }

                    // Property values come back boxed, so bools and ints compare by value here and
                    // strings by content. The null checks above only matter for the string
                    // properties.
                    if (!l_o_instance_2_properties.ElementAt(l_un_count).GetValue(this)
                        .Equals(l_o_instance_1_properties.ElementAt(l_un_count).GetValue(p_oObj)))
                    {
                        return false;
                    }
                }
            }

            // Reached only when every property pair matched, as for an unedited Copy() of a loaded
            // instance.
            return true;
        }

        /// <summary>
        /// Any property added to the class is picked up by Equals through reflection, but it has to
        /// be added here by hand to keep equal instances hashing alike. The hash changes whenever a
        /// setting changes, so an instance should not be mutated while it is a key in a dictionary
        /// or a set.
        /// </summary>
        public override int GetHashCode()
        {
            // Repeated multiplication by 397 overflows int after a few rounds. Unchecked lets it
            // wrap instead of throwing. For example, a seed of 1 from a true IsShowProperties
            // becomes 397 before the next hash is XORed in.
            unchecked
            {
                // Hashes the field, not the property. Both give the same value, because the
                // IsShowProperties getter returns the field unchanged.
                int l_n_Hash = m_bShowProperties.GetHashCode();
                // The struct's value-type hash covers all ten limit flags at once, so equal flags
                // give an equal contribution.
                l_n_Hash = (l_n_Hash * 397) ^ m_oLimitsInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsBeamDoseVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsBeamScanVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsEpidSoftVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsIsoCheckEpidVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsMultiCheckVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsPQASoftVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsNOMEXVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsQuickCheckVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsVeriSoftVisibleInExport.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsBeamAdjustVisibleInExport.GetHashCode();
                // A null Language hashes to 0, which is consistent with Equals treating two nulls
                // as equal.
                l_n_Hash = (l_n_Hash * 397) ^ (Language != null ? Language.GetHashCode() : 0);
                l_n_Hash = (l_n_Hash * 397) ^ WindowWidth.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ WindowHeight.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ WindowLeft.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ WindowTop.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ WindowState.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsDeleteTemporaryFiles.GetHashCode();
                l_n_Hash = (l_n_Hash * 397) ^ IsTrackItActivated.GetHashCode();
                // Unlike Language, this value has no null guard, so TrackitUrl has to be non-null
                // when the hash is taken. The constructor sets it to an empty string.
                l_n_Hash = (l_n_Hash * 397) ^ TrackitUrl.GetHashCode();
                return l_n_Hash;
            }
        }

        /// <summary>
        /// Pairs each application with its limit flag. None and unknown values read as false.
        /// </summary>
        public bool GetIsLimitsInExport(TrackItApplication p_eTrackItApplication)
        {
            // The read side of SetIsLimitsInExport, case for case. A TrackItApplication member
            // without a case here falls to default and reads false, while the setter throws for
            // the same member.
            switch (p_eTrackItApplication)
            {
                case TrackItApplication.None:
                    return false;
                case TrackItApplication.BeamAdjust:
                    return m_oLimitsInExport.BeamAdjust;
                case TrackItApplication.BeamDose:
                    return m_oLimitsInExport.BeamDose;
                case TrackItApplication.EpidSoft:
                    return m_oLimitsInExport.EpidSoft;
                case TrackItApplication.IsoCheckepid:
                    return m_oLimitsInExport.IsoCheckEpid;
                case TrackItApplication.MultiCheck:
                    return m_oLimitsInExport.MultiCheck;
                case TrackItApplication.Nomex:
                    return m_oLimitsInExport.Nomex;
                case TrackItApplication.BeamScan:
                    return m_oLimitsInExport.BeamScan;
                case TrackItApplication.QuickCheck:
                    return m_oLimitsInExport.QuickCheck;
                case TrackItApplication.VeriSoft:
                    return m_oLimitsInExport.VeriSoft;
                case TrackItApplication.PQASoft:
                    return m_oLimitsInExport.PQASoft;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads the same key as GetPublishValue(app, "MeasuringEquipment"). For application "A"
        /// that key is "A/MeasuringEquipment/Value", and the default is an empty string.
        /// </summary>
        public string GetMeasuringEquipment(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetString($"{p_strApplicationIdentifier}/MeasuringEquipment/Value",
                string.Empty);
        }

        /// <summary>
        /// Reads the same key as GetPublishValue(app, "MeasuringSoftware"), which is
        /// "A/MeasuringSoftware/Value" for application "A".
        /// </summary>
        public string GetMeasuringSoftware(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetString($"{p_strApplicationIdentifier}/MeasuringSoftware/Value",
                string.Empty);
        }

        /// <summary>
        /// Reads "&lt;application&gt;/MeasuringEquipment/State" with true passed as the default.
        /// GetPublishState(app, "MeasuringEquipment") looks at the same key but first checks that
        /// the entry exists, and returns null if it does not.
        /// </summary>
        public bool GetPublishMeasuringEquipmentState(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetBool($"{p_strApplicationIdentifier}/MeasuringEquipment/State", true);
        }

        /// <summary>
        /// Same as the equipment state, for "&lt;application&gt;/MeasuringSoftware/State", with
        /// true passed as the default.
        /// </summary>
        public bool GetPublishMeasuringSoftwareState(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetBool($"{p_strApplicationIdentifier}/MeasuringSoftware/State", true);
        }

        /// <summary>
        /// Three results are possible. False means there is no store. Null means the State entry
        /// was never written. Otherwise the stored flag is returned; its default of true is never
        /// used, because the entry is known to exist.
        /// </summary>
        public bool? GetPublishState(
            string p_strApplicationIdentifier,
            string p_strParameterName)
        {
            // Copies have no store, so they report false instead of throwing.
            if (m_oMIMENIXConfiguration == null)
            {
                return false;
            }

            // The concatenated key here and the interpolated key below are built the same way; for
            // application "A" and parameter "P" both are "A/P/State". The check and the read must
            // agree on the key, or they would look at different entries.
            bool l_b_existing = m_oMIMENIXConfiguration.IsBoolEntryExisting(p_strApplicationIdentifier + "/" +
                                                                        p_strParameterName + "/State");

            return l_b_existing
                ? m_oMIMENIXConfiguration.GetBool($"{p_strApplicationIdentifier}/{p_strParameterName}/State",
                    true)
                : null;
        }

        public string GetPublishValue(
            string p_strApplicationIdentifier,
            string p_strParameterName)
        {
            // Copies have no store, so they report an empty string.
            if (m_oMIMENIXConfiguration == null)
            {
                return string.Empty;
            }

            // A missing entry gives the empty default, which is the same result as a stored empty
            // value, so callers cannot tell the two apart. GetPublishState can.
            return m_oMIMENIXConfiguration.GetString($"{p_strApplicationIdentifier}/{p_strParameterName}/Value",
                string.Empty);
        }

        /// <summary>
        /// Reads the same key as GetPublishValue(app, "RadiationUnit"), which is
        /// "A/RadiationUnit/Value" for application "A".
        /// </summary>
        public string GetRadiationUnit(string p_strApplicationIdentifier)
        {
            return m_oMIMENIXConfiguration.GetString($"{p_strApplicationIdentifier}/RadiationUnit/Value",
                string.Empty);
        }

        /// <summary>
        /// Same pairing as GetIsLimitsInExport. This method writes the struct directly and raises
        /// no PropertyChanged, so Load and both Copy methods fill the limits silently. Unlike the
        /// getter, an unknown value throws here, while None is ignored.
        /// </summary>
        public void SetIsLimitsInExport(TrackItApplication p_eTrackItApplication, bool p_bValue)
        {
            switch (p_eTrackItApplication)
            {
                case TrackItApplication.None:
                    break;
                case TrackItApplication.BeamAdjust:
                    m_oLimitsInExport.BeamAdjust = p_bValue;
                    break;
                case TrackItApplication.BeamDose:
                    m_oLimitsInExport.BeamDose = p_bValue;
                    break;
                case TrackItApplication.EpidSoft:
                    m_oLimitsInExport.EpidSoft = p_bValue;
                    break;
                case TrackItApplication.IsoCheckepid:
                    m_oLimitsInExport.IsoCheckEpid = p_bValue;
                    break;
                case TrackItApplication.MultiCheck:
                    m_oLimitsInExport.MultiCheck = p_bValue;
                    break;
                case TrackItApplication.Nomex:
                    m_oLimitsInExport.Nomex = p_bValue;
                    break;
                case TrackItApplication.BeamScan:
                    m_oLimitsInExport.BeamScan = p_bValue;
                    break;
                case TrackItApplication.QuickCheck:
                    m_oLimitsInExport.QuickCheck = p_bValue;
                    break;
                case TrackItApplication.VeriSoft:
                    m_oLimitsInExport.VeriSoft = p_bValue;
                    break;
                case TrackItApplication.PQASoft:
                    m_oLimitsInExport.PQASoft = p_bValue;
                    break;
                // Unknown values throw instead of being dropped silently as on the read side.
                default:
                    // The exception carries the parameter name and the value it got, for example a
                    // TrackItApplication cast from an integer that no case above covers.
                    throw new ArgumentOutOfRangeException(nameof(p_eTrackItApplication), p_eTrackItApplication, null);
            }
        }

        /// <summary>
        /// Writes "&lt;application&gt;/MeasuringEquipment/Value" into this instance's store. Save
        /// neither reads nor writes this key.
        /// </summary>
        public void SetMeasuringEquipment(
            string p_strApplicationIdentifier,
            string p_strValue)
        {
            m_oMIMENIXConfiguration.SetString($"{p_strApplicationIdentifier}/MeasuringEquipment/Value",
                p_strValue);
        }

        /// <summary>
        /// Writes "&lt;application&gt;/MeasuringSoftware/Value" into this instance's store. Save
        /// does not touch this key either.
        /// </summary>
        public void SetMeasuringSoftware(
            string p_strApplicationIdentifier,
            string p_strValue)
        {
            m_oMIMENIXConfiguration.SetString($"{p_strApplicationIdentifier}/MeasuringSoftware/Value",
                p_strValue);
        }

        /// <summary>
        /// On a Copy() instance the state is dropped. On a loaded instance it writes the key that
        /// GetPublishState checks, "A/P/State" for application "A" and parameter "P".
        /// </summary>
        public void SetPublishState(
            string p_strApplicationIdentifier,
            string p_strParameterName,
            bool p_bState)
        {
            m_oMIMENIXConfiguration?.SetBool(
                $"{p_strApplicationIdentifier}/{p_strParameterName}/State",
                p_bState);
        }

        /// <summary>
        /// Writes the key that GetPublishValue reads and DeletePublishValue removes. Without a
        /// store the call does nothing.
        /// </summary>
        public void SetPublishValue(
            string p_strApplicationIdentifier,
            string p_strParameterName,
            string p_strValue)
        {
            m_oMIMENIXConfiguration?.SetString(
                $"{p_strApplicationIdentifier}/{p_strParameterName}/Value",
                p_strValue);
        }

        /// <summary>
        /// Writes the entry that GetRadiationUnit reads, which is "A/RadiationUnit/Value" for
        /// application "A".
        /// </summary>
        public void SetRadiationUnit(
            string p_strApplicationIdentifier,
            string p_strValue)
        {
            m_oMIMENIXConfiguration.SetString($"{p_strApplicationIdentifier}/RadiationUnit/Value",
                p_strValue);
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Raised only through OnPropertyChanged, that is, by the limit properties and
        /// IsShowProperties. Copy() does not carry subscribers over to the new instance.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region private Methods

        /// <summary>
        /// Matches on the two-letter code only, so the region is ignored. For example, a current UI
        /// culture of de-AT and an available "de" culture give "de". With no match the result is
        /// "en".
        /// </summary>
        private static string GetDefaultLanguage()
        {
            // Taken fresh on each call. Load calls this method every time, even when a "Language"
            // key is stored, because C# evaluates the default argument before GetString runs.
            ObservableCollection<CultureInfo> l_o_observable =
                LocalizeDictionary.Instance.MergedAvailableCultures;
            // InvariantCulture is taken out so it can never count as a match.
            l_o_observable.Remove(CultureInfo.InvariantCulture);

            string l_str_culture_name = "en";

            // The match compares language codes only, so any available culture with the same code,
            // such as "de" or "de-DE", is enough to choose the UI language.
            if (l_o_observable.FirstOrDefault(x =>
                    x.TwoLetterISOLanguageName == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) !=
                null)
            {
                // Returns the current UI culture's code, not the matched culture's name, so a
                // match on "de-DE" still yields "de".
                l_str_culture_name = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            }

            return l_str_culture_name;
        }

        /// <summary>
        /// Each call builds a new store on the machine-wide common application data folder, shared
        /// by all users. Load and Save therefore each work on their own instance.
        /// </summary>
        private static ELLETRAConfiguration InitializeConfiguration()
        {
            // Declared as the base ELLETRAConfiguration but built as MIMENIXApplicationData, so
            // callers see only the base type's members.
            ELLETRAConfiguration l_o_app_data = new MIMENIXApplicationData();

            // The path is the same on every call: the common application data folder plus the
            // relative path MIMENIX\Tools\ExportToDatabase. That is why Load and Save address the
            // same settings even though each opens its own store.
            string l_str_configurationPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"MIMENIX\Tools\ExportToDatabase");

            // The two section values are OR-ed into one argument, so this one store covers both
            // the application section and the MIMENIX section.
            l_o_app_data.Initialize(l_str_configurationPath,
                eConfigurationSection.SECTION_APPLICATION | eConfigurationSection.SECTION_MIMENIX);

            return l_o_app_data;
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters pass no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string p_oPropertyName = null)
        {
            // With no subscribers the event is null and nothing happens. Otherwise each handler
            // receives this instance and the property name.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
        }

        #endregion

        #region Fields

        /// <summary>
        /// The prefix of every export key. Combined with C_VISIBILITY_SETTINGS_IDENTIFIER and an
        /// application it forms keys such as "MeasParaLibExport/Visibility/BeamDose".
        /// </summary>
        private const string C_APPLICATION_IDENTIFIER = "MeasParaLibExport";
        /// <summary>
        /// The prefix for the single GUI setting, which gives the key
        /// "MeasParaLibGUI/IsShowProperties".
        /// </summary>
        private const string C_GUI_IDENTIFIER = "MeasParaLibGUI";
        /// <summary>
        /// The middle key part for the visibility flags, as in
        /// "MeasParaLibExport/Visibility/Nomex".
        /// </summary>
        private const string C_VISIBILITY_SETTINGS_IDENTIFIER = "Visibility";
        /// <summary>
        /// The middle key part for the limit flags, as in "MeasParaLibExport/Limits/Nomex".
        /// </summary>
        private const string C_LIMITS_SETTINGS_IDENTIFIER = "Limits";

        /// <summary>
        /// Null only on instances built by Copy(). Load always passes a store. The Publish members
        /// check for null, but the measuring equipment, measuring software and radiation unit
        /// members dereference this field directly, so they need an instance that came from Load.
        /// </summary>
        private readonly ELLETRAConfiguration m_oMIMENIXConfiguration;
        /// <summary>
        /// The backing field for IsShowProperties. It starts false until the constructor sets it to
        /// true through the property.
        /// </summary>
        private bool m_bShowProperties;
        /// <summary>
        /// Mutable struct held in a field, so the setters change its members in place. If it became
        /// a property, each access would return a copy and the assignments would no longer compile.
        /// </summary>
        private LimitsInExport m_oLimitsInExport;

        #endregion
    }
}
