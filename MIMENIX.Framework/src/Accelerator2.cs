/*
 * Holds one accelerator setup: the beam and geometry values, linac, modality and filter kept by
 * AcceleratorBase, plus the applicator and wedge settings added here. Equals checks all of these
 * and the comment for exact equality. IsEqual checks only the settings, using the precision
 * constants as tolerances, and reports a match as 0L and a mismatch as -1L. CopyFrom copies the
 * settings first, then linac and modality, then the comment. The copy constructor runs the base
 * defaults and then this copy.
 */
using System;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIX.Framework.Conversion;

namespace MIMENIX.Framework
{
	/// <summary>
	/// Basisklasse für Accelerator
	/// </summary>
	public partial class Accelerator2 : AcceleratorBase, IAccelerator2, IAcceleratorData, IMutable<IAcceleratorDataImmutable>, IAcceleratorSettings2, IMutable<IAcceleratorSettingsImmutable2>, IAdditionalInformation, IMutable<IAdditionalInformationImmutable>, IAcceleratorImmutable2, IAcceleratorDataImmutable, IImmutable<IAcceleratorDataImmutable>, IAcceleratorSettingsImmutable2, IImmutable<IAcceleratorSettingsImmutable2>, IAdditionalInformationImmutable
	{
		#region constructor/destructor

		public Accelerator2() : base()
		{
			// The base constructor sets Linac to an empty string and this resets it to null. A new
			// Accelerator2 therefore starts with null Linac, Applicator and WedgeType, and NaN for
			// every numeric value.
			Linac = null;
			Applicator = null;
			WedgeType = null;
			WedgeAngleDeg = float.NaN;
		}

		public Accelerator2(IAcceleratorImmutable2 p_oAcceleratorImmutable2) : base()
		{
			// The base defaults are set first. CopyFrom then overwrites every value it copies,
			// which does not include XMLNode.
			CopyFrom(p_oAcceleratorImmutable2);
		}

		#endregion

		#region static members constants

		/// <summary>
		/// IsEqual passes these tolerances to CompareTools.IsEqual; Equals does not use them.
		/// </summary>
		public const float LENGHT_MM_PRECISSION = 0.0001f;
		public const float TIME_MS_PRECISSION = 0.0001f;
		public const float ANGLE_DEG_PRECISSION = 0.0001f;
		public const float ENERGY_PRECISSION = 0.0001f;

		#endregion

		private string m_strApplicator;
		private mimenixWedgeType? m_eWedgeType;
		private double m_dWedgeAngleDeg;

		/// <summary>
		/// Compares every value exactly, including Comment, which IsEqual skips. The floats use
		/// float.Equals, which counts two NaN values as equal, so two freshly constructed instances
		/// compare equal. The argument must not be null.
		/// </summary>
		public bool Equals(IAcceleratorImmutable2 p_oAcceleratorImmutable2)
		{
			if (!this.CollimatorAngle.Equals(p_oAcceleratorImmutable2.CollimatorAngle))
			{
				return false;
			}

			if (!this.CollimatorOffsetCrossplane.Equals(p_oAcceleratorImmutable2.CollimatorOffsetCrossplane))
			{
				return false;
			}

			if (!this.CollimatorOffsetInplane.Equals(p_oAcceleratorImmutable2.CollimatorOffsetInplane))
			{
				return false;
			}

			if (!(this.Comment == p_oAcceleratorImmutable2.Comment))
			{
				return false;
			}

			if (!this.Energy.Equals(p_oAcceleratorImmutable2.Energy))
			{
				return false;
			}

			if (!this.FieldCrossplane.Equals(p_oAcceleratorImmutable2.FieldCrossplane))
			{
				return false;
			}

			if (!this.FieldInplane.Equals(p_oAcceleratorImmutable2.FieldInplane))
			{
				return false;
			}

			if (!this.GantryAngle.Equals(p_oAcceleratorImmutable2.GantryAngle))
			{
				return false;
			}

			if (!this.SSD.Equals(p_oAcceleratorImmutable2.SSD))
			{
				return false;
			}

			#region Settings

			if (this.Applicator != p_oAcceleratorImmutable2.Applicator)
			{
				return false;
			}

			// WedgeType is nullable, so Equals runs on the Nullable value. It returns true when
			// both sides are null and does not throw.
			if (!(this.WedgeType.Equals(p_oAcceleratorImmutable2.WedgeType)))
			{
			    return false;
			}

			if (!this.WedgeAngleDeg.Equals(p_oAcceleratorImmutable2.WedgeAngleDeg))
			{
				return false;
			}

			#endregion

			#region IAcceleratorData

			if (this.Linac != p_oAcceleratorImmutable2.Linac)
			{
				return false;
			}

			if (!(this.Modality.Equals(p_oAcceleratorImmutable2.Modality)))
			{
				return false;
			}

			#endregion

			if (!(this.Filter.Equals(p_oAcceleratorImmutable2.Filter)))
			{
				return false;
			}

			return true;
		}

		public void CopyFrom(IAcceleratorImmutable2 p_oAcceleratorImmutable2)
		{
			// The casts choose the overloads. Without the first cast, the call would resolve to
			// this same method and recurse. The two base calls then copy Linac and Modality,
			// followed by Comment.
			CopyFrom((IAcceleratorSettingsImmutable2)p_oAcceleratorImmutable2);
			base.CopyFrom((IAcceleratorDataImmutable)p_oAcceleratorImmutable2);
			base.CopyFrom((IAdditionalInformationImmutable)p_oAcceleratorImmutable2);
		}
		#region IMutable Members

        /// <summary>
        /// Compares only the settings. Each float must lie within its precision constant, as judged
        /// by CompareTools.IsEqual; Applicator, WedgeType and Filter must match exactly. Linac,
        /// Modality and Comment are not checked here. Returns -1L at the first difference and 0L
        /// when everything matches.
        /// </summary>
        public long IsEqual(IAcceleratorSettingsImmutable2 p_oAcceleratorSettingsImmutable2)
		{
			if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.CollimatorAngle, CollimatorAngle, ANGLE_DEG_PRECISSION))
			{
				return -1L;
			}

            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.CollimatorOffsetCrossplane, CollimatorOffsetCrossplane, LENGHT_MM_PRECISSION))
			{
				return -1L;
			}


            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.CollimatorOffsetInplane, CollimatorOffsetInplane, LENGHT_MM_PRECISSION))
			{
				return -1L;
			}


            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.Energy, Energy, ENERGY_PRECISSION))
			{
				return -1L;
			}


            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.FieldCrossplane, FieldCrossplane, LENGHT_MM_PRECISSION))
			{
				return -1L;
			}


            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.FieldInplane, FieldInplane, LENGHT_MM_PRECISSION))
			{
				return -1L;
			}


            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.GantryAngle, GantryAngle, ANGLE_DEG_PRECISSION))
			{
				return -1L;
			}


            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.SSD, SSD, LENGHT_MM_PRECISSION))
			{
				return -1L;
			}

			#region Settings

            if (p_oAcceleratorSettingsImmutable2.Applicator != Applicator)
			{
				return -1L;
			}


            if (!p_oAcceleratorSettingsImmutable2.WedgeType.Equals(WedgeType))
			{
				return -1L;
			}

            if (!CompareTools.IsEqual(p_oAcceleratorSettingsImmutable2.WedgeAngleDeg, WedgeAngleDeg, ANGLE_DEG_PRECISSION))
			{
				return -1L;
			}

			#endregion

            if (p_oAcceleratorSettingsImmutable2.Filter != Filter)
			{
				return -1L;
			}

			return 0L;
		}

        /// <summary>
        /// Copies in the order shown. Energy goes through the AcceleratorBase setter, which throws
        /// for a negative value after Applicator, WedgeType and WedgeAngleDeg have already been
        /// overwritten.
        /// </summary>
        public void CopyFrom(IAcceleratorSettingsImmutable2 p_oAcceleratorSettings)
		{
			Applicator = p_oAcceleratorSettings.Applicator;
			WedgeType = p_oAcceleratorSettings.WedgeType;
			WedgeAngleDeg = p_oAcceleratorSettings.WedgeAngleDeg;
			Energy = p_oAcceleratorSettings.Energy;
			FieldInplane = p_oAcceleratorSettings.FieldInplane;
			FieldCrossplane = p_oAcceleratorSettings.FieldCrossplane;
			CollimatorAngle = p_oAcceleratorSettings.CollimatorAngle;
			CollimatorOffsetCrossplane = p_oAcceleratorSettings.CollimatorOffsetCrossplane;
			CollimatorOffsetInplane = p_oAcceleratorSettings.CollimatorOffsetInplane;
			GantryAngle = p_oAcceleratorSettings.GantryAngle;
			SSD = p_oAcceleratorSettings.SSD;
			Filter = p_oAcceleratorSettings.Filter;
		}
        #region IAcceleratorSettings

        public string Applicator 
        {
            get
            {
                return m_strApplicator;
            }

            set
            {
                m_strApplicator = value;
            }
        }

        public mimenixWedgeType? WedgeType 
        {
            get
            {
                return m_eWedgeType;
            }
            set
            {
                m_eWedgeType = value;
            }
        }

        public double WedgeAngleDeg
        {
            get
            {
                return m_dWedgeAngleDeg;
            }

            set
            {
                m_dWedgeAngleDeg = value;
            }
        }


        #endregion
		#endregion
	}
}
