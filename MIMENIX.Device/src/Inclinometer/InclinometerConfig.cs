/*
 * Holds the inclinometer settings of one measurement as plain properties. The exact inclinometer
 * sits in one field that also backs the type property, so reading the type derives it from that
 * field and writing the type replaces it. The constructor sets the inclinometer, gantry position
 * and gantry rotation to defaults and gives both strings an empty value instead of null, and
 * CopyFrom overwrites every setting from another configuration.
 */
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Inclinometer
{
    /// <summary>
    /// Settings of the inclinometer (or rotation unit) used for a measurement. The exact inclinometer and its
    /// type are kept in step: setting one sets the other.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class InclinometerConfig : IInclinometerConfig2
    {
        /// <summary>
        /// Only storage for both Inclinometer and InclinometerType, which is why the two can never
        /// disagree.
        /// </summary>
        private mimenixInclinometer m_eInclinometer;

        public InclinometerConfig()
        {
            // Port, BaudRate, SampleRate, TareValue and NrOfDecimalPlaces stay at zero, both flags
            // stay false, and RURotationDirection and InclinometerMounting keep their enum's zero
            // value.
            Inclinometer = MIMENIX.Device.Constants.DEFAULT_INCLINOMETER;
            GantryUpRightPosition = mimenixGantryUpRightPosition.mimenixGantryUpRight_Standing;
            GantryRotation = mimenixGantryRotation.mimenixGantryRotation_Normal;
            Connection = string.Empty;
            CorrectionFile = string.Empty;
        }

        public mimenixInclinometer Inclinometer
        {
            get { return m_eInclinometer; }
            set { m_eInclinometer = value; }
        }

        public mimenixInclinometerType InclinometerType
        {
            // Computed on each read from the stored inclinometer, not kept separately.
            get { return m_eInclinometer.GetInclinometerType(); }
            // The stored inclinometer is overwritten with whatever GetInclinometer returns for the
            // type, so an exact model chosen before this setter runs is replaced.
            set { m_eInclinometer = value.GetInclinometer(); }
        }

        public mimenixRURotationDirection RURotationDirection { get; set; }

        public mimenixInclinometerMounting InclinometerMounting { get; set; }

        public long Port { get; set; }

        public long BaudRate { get; set; }

        public mimenixGantryUpRightPosition GantryUpRightPosition { get; set; }

        public mimenixGantryRotation GantryRotation { get; set; }

        public long SampleRate { get; set; }

        public float TareValue { get; set; }

        public string CorrectionFile { get; set; }

        public bool UseAngleCorrection { get; set; }

        public bool DoAskForZeroing { get; set; }

        public int NrOfDecimalPlaces { get; set; }

        public string Connection { get; set; }

        public void CopyFrom(IInclinometerConfigImmutable2 p_cInclinometerConfig)
        {
            // Copying the exact inclinometer also carries its type along. Each other setting is
            // then assigned one by one, and the strings are shared by reference.
            Inclinometer = p_cInclinometerConfig.Inclinometer;
            RURotationDirection = p_cInclinometerConfig.RURotationDirection;
            InclinometerMounting = p_cInclinometerConfig.InclinometerMounting;
            Port = p_cInclinometerConfig.Port;
            BaudRate = p_cInclinometerConfig.BaudRate;
            GantryUpRightPosition = p_cInclinometerConfig.GantryUpRightPosition;
            GantryRotation = p_cInclinometerConfig.GantryRotation;
            SampleRate = p_cInclinometerConfig.SampleRate;
            TareValue = p_cInclinometerConfig.TareValue;
            CorrectionFile = p_cInclinometerConfig.CorrectionFile;
            UseAngleCorrection = p_cInclinometerConfig.UseAngleCorrection;
            DoAskForZeroing = p_cInclinometerConfig.DoAskForZeroing;
            NrOfDecimalPlaces = p_cInclinometerConfig.NrOfDecimalPlaces;
            Connection = p_cInclinometerConfig.Connection;
        }
    }
}
