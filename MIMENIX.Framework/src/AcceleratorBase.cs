/*
 * Stores the energy, field sizes, SSD, gantry and collimator angles and offsets, linac, modality,
 * filter and comment that Accelerator2 builds on. The constructor gives every float NaN and each
 * enum its none value; only the Energy setter checks its input. IsEqual and the two CopyFrom
 * overloads each cover a small subset, either linac and modality or the comment alone, and the
 * derived class handles the remaining values.
 */
using System;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIX.Framework.Conversion;

namespace MIMENIX.Framework
{
	
	/// <summary>
	/// Base class for accelerator data and settings.
	/// </summary>
	public class AcceleratorBase
	{
		/// <summary>
		/// The fields are protected, so derived classes can write them directly and bypass the
		/// Energy check in the setter.
		/// </summary>
		protected float m_oEnergy;
		protected string m_oComment;
		protected mimenixModality m_oModality;
		protected string m_oLinac;
		protected float m_oCollimatorOffsetCrossplane;
		protected float m_oCollimatorOffsetInplane;
		protected float m_oCollimatorAngle;
		protected float m_oGantryAngle;
		protected float m_oSSD;
		protected float m_oFieldCrossplane;
		protected float m_oFieldInplane;
		protected mimenixFilter m_oFilter;

		/// <summary>
		/// Comment is not set here and stays null. The NaN default passes the Energy setter because
		/// NaN is handled before the sign check.
		/// </summary>
		public AcceleratorBase()
		{
			Linac = string.Empty;
			Modality = mimenixModality.mimenixModality_None;
            Energy = float.NaN;
			FieldInplane = float.NaN;
			FieldCrossplane = float.NaN;
			CollimatorAngle = float.NaN;
			CollimatorOffsetCrossplane = float.NaN;
			CollimatorOffsetInplane = float.NaN;
			GantryAngle = float.NaN;
			SSD = float.NaN;
			Filter = mimenixFilter.mimenixFilter_none;
		}

        #region IMutable members

        /// <summary>
        /// Checks only Linac and Modality. Returns 0L when both match and -1L otherwise, the same
        /// convention as the settings IsEqual in Accelerator2.
        /// </summary>
        public long IsEqual(IAcceleratorDataImmutable p_oDerivedInterface)
        {
            if (p_oDerivedInterface.Linac != Linac)
            {
                return -1L;
            }
            if (p_oDerivedInterface.Modality != Modality)
            {
                return -1L;
            }

            return 0L;
        }

        #region IImmutable

        public float Energy
        {
            get
            {
                return m_oEnergy;
            }

            set
            {
                // NaN is stored unchanged; otherwise only values below zero throw. For example, 0f
                // and 12.5f are stored, while -0.5f raises an Exception and leaves the previous
                // energy in place.
                if (float.IsNaN(value))
                {
                    m_oEnergy = value;
                }
                else
                {
                    if (value < 0)
                    {
                        throw new Exception("Can not set energy. Value must be larger zero.");
                    }

                    m_oEnergy = value;
                }
            }
        }

        public float FieldInplane
        {
            get
            {
                return m_oFieldInplane;
            }
            set
            {
                m_oFieldInplane = value;
            }
        }

        public float FieldCrossplane
        {
            get
            {
                return m_oFieldCrossplane;
            }

            set
            {
                m_oFieldCrossplane = value;
            }
        }

        public float SSD
        {
            get
            {
                return m_oSSD;
            }

            set
            {
                m_oSSD = value;
            }
        }

        public float GantryAngle
        {
            get
            {
                return m_oGantryAngle;
            }

            set
            {
                m_oGantryAngle = value;
            }
        }

        public float CollimatorAngle
        {
            get
            {
                return m_oCollimatorAngle;
            }

            set
            {
                m_oCollimatorAngle = value;
            }
        }

        public float CollimatorOffsetInplane
        {
            get
            {
                return m_oCollimatorOffsetInplane;
            }

            set
            {
                m_oCollimatorOffsetInplane = value;
            }
        }

        public float CollimatorOffsetCrossplane
        {
            get
            {
                return m_oCollimatorOffsetCrossplane;
            }

            set
            {
                m_oCollimatorOffsetCrossplane = value;
            }
        }

        public string Linac
        {
            get
            {
                return m_oLinac;
            }
            set
            {
                m_oLinac = value;
            }
        }

        public mimenixModality Modality
        {
            get
            {
                return m_oModality;
            }
            set
            {
                m_oModality = value;
            }
        }

        /// <summary>
        /// Copies only Linac and Modality. The float values are copied by the settings CopyFrom in
        /// Accelerator2.
        /// </summary>
        public void CopyFrom(IAcceleratorDataImmutable p_oAcceleratorData)
        {
            Linac = p_oAcceleratorData.Linac;
            Modality = p_oAcceleratorData.Modality;
        }

        public void CopyFrom(IAdditionalInformationImmutable p_oAdditionalInformation)
        {
            Comment = p_oAdditionalInformation.Comment;
        }
        #endregion
        #region IMutable Members

        /// <summary>
        /// Auto-property with no backing field of its own. Neither the constructors nor either
        /// CopyFrom overload touches it.
        /// </summary>
        public string XMLNode
        {
            get;
            set;
        }

        #endregion
        #endregion

        public mimenixFilter Filter
        {
            get
            {
                return m_oFilter;
            }

            set
            {
                m_oFilter = value;
            }
        }

        public string Comment
        {
            get
            {
                return m_oComment;
            }

            set
            {
                m_oComment = value;
            }
        }
    }
}
