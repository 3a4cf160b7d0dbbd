/*
 * Adds two factors, cross calibration and energy, to the air-density corrections. Each factor
 * lives in one field that the plain and the K-named members both read and write. Default
 * construction sets both to 1 and any other mode leaves them unset. Clear resets the base data
 * first and then both factors, and CopyFrom copies the base data before the two factors.
 */
using MIMENIX.Interfaces;
using mimenixCorrections=MIMENIXDefinesTlb51.mimenixCorrections;

namespace MIMENIX.Framework.Corrections
{
    /// <summary>
    /// Air-density corrections plus the cross calibration and energy factors. The K members of
    /// ICorrections4 name the same two factors. -10000 marks a factor as unset.
    /// </summary>
    public class Corrections2 : AirDensityCorrections2, ICorrections4
    {
        /// <summary>
        /// -10000 equals MathExtended.INVALID_VALUE, so IsValid returns false for it, just as it
        /// does for NaN or an infinity.
        /// </summary>
        protected float m_fCrossCalibration;
        protected float m_fEnergy;

        public Corrections2()
            : this(ConstructMode.ContructToDefaults)
        {
        }

        public Corrections2(ConstructMode p_eConstructionMode)
            : base(p_eConstructionMode)
        {
            // For example, a mode other than ContructToDefaults gives -10000 here, so
            // IsCrossCalibrationValid and IsEnergyValid are both false until the setters run.
            m_fCrossCalibration = p_eConstructionMode == ConstructMode.ContructToDefaults ? 1f : -10000f;
            m_fEnergy = m_fCrossCalibration;
        }

        public float CrossCalibration { get { return m_fCrossCalibration; } }
        public float Energy { get { return m_fEnergy; } }
        public float KCrossCalibration { get { return m_fCrossCalibration; } }
        public float KEnergy { get { return m_fEnergy; } }
        public bool IsCrossCalibrationValid { get { return CrossCalibration.IsValid(); } }
        public bool IsEnergyValid { get { return Energy.IsValid(); } }
        public bool IsKCrossCalibrationValid { get { return IsCrossCalibrationValid; } }
        public bool IsKEnergyValid { get { return IsEnergyValid; } }

        public void SetCrossCalibration(float p_oCrossCalibration)
        {
            m_fCrossCalibration = p_oCrossCalibration;
        }

        public void SetEnergy(float p_oEnergy)
        {
            m_fEnergy = p_oEnergy;
        }

        public void SetKCrossCalibration(float p_oCrossCalibration)
        {
            SetCrossCalibration(p_oCrossCalibration);
        }

        public void SetKEnergy(float p_oEnergy)
        {
            SetEnergy(p_oEnergy);
        }

        public void SetAngleCorrectedFlag()
        {
            // Checking first keeps the flag in the base flag collection at most once, however
            // often this is called.
            if (!m_oFlags.Contains(mimenixCorrections.mimenixCorrections_AngleCorrected))
                m_oFlags.Add(mimenixCorrections.mimenixCorrections_AngleCorrected);
        }

        /// <summary>
        /// Declared with new rather than override, so a call made through an AirDensityCorrections2
        /// reference runs only the base Clear and leaves both factors untouched.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            m_fCrossCalibration = -10000f;
            m_fEnergy = -10000f;
        }

        public void CopyFrom(ICorrectionsImmutable p_oSorce)
        {
            base.CopyFrom(p_oSorce);
            m_fCrossCalibration = p_oSorce.CrossCalibration;
            m_fEnergy = p_oSorce.Energy;
        }

        /// <summary>
        /// Without the cast, overload resolution would pick this same overload and call itself
        /// again.
        /// </summary>
        public void CopyFrom(ICorrectionsImmutable3 p_oSorce)
        {
            CopyFrom((ICorrectionsImmutable)p_oSorce);
        }
    }
}
