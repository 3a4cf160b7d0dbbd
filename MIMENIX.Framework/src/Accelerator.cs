/*
 * Models a treatment machine setup as two groups of values: identity data (Linac, Modality) and
 * beam settings (energy, field sizes, angles, offsets, SSD, wedge, filter), plus a free-text
 * Comment. The parameterless constructor marks unset numbers with NaN. The copy constructor fills
 * every group through CopyFrom, which goes through the property setters. IsEqual compares one
 * group at a time and returns 0 or -1, while Equals compares every field, Comment included.
 * Loading and saving through the configuration interfaces throw NotSupportedException.
 */
using System;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using mimenixFilter=MIMENIXDefinesTlb51.mimenixFilter;
using mimenixModality=MIMENIXDefinesTlb51.mimenixModality;
namespace MIMENIX.Framework
{
    public class Accelerator : IAccelerator
    {
        /// <summary>
        /// Backing fields for the public properties; apart from Energy, every setter stores its
        /// value as given, without range checks.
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
        protected string m_oWedge;
        protected float m_oFieldCrossplane;
        protected float m_oFieldInplane;
        protected mimenixFilter m_oFilter;

        /// <summary>
        /// NaN marks each float setting as not given, while Linac and Wedge start empty; Comment
        /// and XMLNode are left null here.
        /// </summary>
        public Accelerator()
        {
            Linac = string.Empty;
            Wedge = string.Empty;
            Modality = mimenixModality.mimenixModality_notspecified;
            // NaN gets through the Energy setter, which only rejects numbers below zero.
            Energy = Single.NaN;
            FieldInplane = Single.NaN;
            FieldCrossplane = Single.NaN;
            CollimatorAngle = Single.NaN;
            CollimatorOffsetCrossplane = Single.NaN;
            CollimatorOffsetInplane = Single.NaN;
            GantryAngle = Single.NaN;
            SSD = Single.NaN;
            Filter = mimenixFilter.mimenixFilter_none;
        }

        /// <summary>
        /// Takes every field from the source through CopyFrom; a negative source Energy makes this
        /// constructor throw from the Energy setter.
        /// </summary>
        public Accelerator(IAcceleratorImmutable p_oAcceleratorImmutable)
        {
            CopyFrom(p_oAcceleratorImmutable);
        }

        #region IAccelerator members
        #region IAcceleratorData members
        /// <summary>
        /// Returns 0 when Linac matches by ordinal, case-sensitive string equality and Modality is
        /// the same enum value, and -1 otherwise; settings and Comment play no part.
        /// </summary>
        public long IsEqual(IAcceleratorDataImmutable p_oDerivedInterface)
        {
            if (!p_oDerivedInterface.Linac.Equals(Linac)) return -1;
            if (p_oDerivedInterface.Modality != Modality) return -1;

            return 0;
        }
        #endregion

        #region IAcceleratorSettings members
        /// <summary>
        /// Returns -1 at the first mismatch and 0 when all settings match. Each float goes through
        /// CompareTools.IsEqual with Single.Epsilon as the tolerance, Wedge uses string equality
        /// and Filter uses its enum value. Linac, Modality and Comment are not compared here.
        /// </summary>
        public long IsEqual(IAcceleratorSettingsImmutable p_oDerivedInterface)
        {
            if (!CompareTools.IsEqual(p_oDerivedInterface.CollimatorAngle, CollimatorAngle, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.CollimatorOffsetCrossplane, CollimatorOffsetCrossplane, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.CollimatorOffsetInplane, CollimatorOffsetInplane, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.Energy, Energy, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.FieldCrossplane, FieldCrossplane, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.FieldInplane, FieldInplane, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.GantryAngle, GantryAngle, Single.Epsilon)) return -1;
            if (!CompareTools.IsEqual(p_oDerivedInterface.SSD, SSD, Single.Epsilon)) return -1;
            if (!p_oDerivedInterface.Wedge.Equals(Wedge)) return -1;
            if(p_oDerivedInterface.Filter != Filter) return -1;
            return 0;
        }
        #endregion
        #endregion

        #region IAcceleratorImmutable members
        /// <summary>
        /// Stricter than the two IsEqual overloads: every field is compared exactly, with no
        /// tolerance. float.Equals treats NaN as equal to NaN, so two accelerators that both still
        /// carry the NaN defaults compare equal here.
        /// </summary>
        public bool Equals(IAcceleratorImmutable p_oAcceleratorImmutable)
        {
            var v = CollimatorAngle;
            if (!v.Equals(p_oAcceleratorImmutable.CollimatorAngle)) return false;

            v = CollimatorOffsetCrossplane;
            if (!v.Equals(p_oAcceleratorImmutable.CollimatorOffsetCrossplane)) return false;

            v = CollimatorOffsetInplane;
            if (!v.Equals(p_oAcceleratorImmutable.CollimatorOffsetInplane)) return false;

            // A null Comment, as left by the parameterless constructor, is compared without
            // throwing.
            if (!string.Equals(Comment, p_oAcceleratorImmutable.Comment)) return false;

            v = Energy;
            if (!v.Equals(p_oAcceleratorImmutable.Energy)) return false;

            v = FieldCrossplane;
            if (!v.Equals(p_oAcceleratorImmutable.FieldCrossplane)) return false;

            v = FieldInplane;
            if (!v.Equals(p_oAcceleratorImmutable.FieldInplane)) return false;

            v = GantryAngle;
            if (!v.Equals(p_oAcceleratorImmutable.GantryAngle)) return false;

            if (!SSD.Equals(p_oAcceleratorImmutable.SSD)) return false;

            if (!Wedge.Equals(p_oAcceleratorImmutable.Wedge)) return false;

            if (!Linac.Equals(p_oAcceleratorImmutable.Linac)) return false;

            if (!Modality.Equals(p_oAcceleratorImmutable.Modality)) return false;

            if (!Filter.Equals(p_oAcceleratorImmutable.Filter)) return false;

            return true;
        }

        #region IImmutable<IAcceleratorDataImmutable> members
        /// <summary>
        /// Persisting through the data view is not supported; callers reaching this object as
        /// IImmutable&lt;IAcceleratorDataImmutable&gt; get NotSupportedException.
        /// </summary>
        void IImmutable<IAcceleratorDataImmutable>.SaveToConfiguration()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IImmutable<IAcceleratorSettingsImmutable> members
        /// <summary>
        /// The settings view refuses to save in the same way.
        /// </summary>
        void IImmutable<IAcceleratorSettingsImmutable>.SaveToConfiguration()
        {
            throw new NotSupportedException();
        }
        #endregion
        #endregion

        #region IAcceleratorSettings
        #region IAcceleratorSettingsImmutable properties
        public float Energy
        {
            get { return m_oEnergy; }
            set
            {
                // NaN is stored without the sign check. Any other value below zero throws, so 0
                // itself is accepted.
                if (Single.IsNaN(value))
                    m_oEnergy = value;
                else
                {
                    if (value < 0)
                        throw new Exception("Can not set energy. Value must be larger zero.");
                    m_oEnergy = value;
                }
            }
        }

        public float FieldInplane
        {
            get { return m_oFieldInplane; }
            set
            {
                m_oFieldInplane = value;
            }
        }

        public float FieldCrossplane
        {
            get { return m_oFieldCrossplane; }
            set
            {
                m_oFieldCrossplane = value;
            }
        }

        public string Wedge
        {
            get { return m_oWedge; }
            set
            {
                m_oWedge = value;
            }
        }

        public float SSD
        {
            get { return m_oSSD; }
            set
            {
                m_oSSD = value;
            }
        }

        public float GantryAngle
        {
            get { return m_oGantryAngle; }
            set
            {
                m_oGantryAngle = value;
            }
        }

        public float CollimatorAngle
        {
            get { return m_oCollimatorAngle; }
            set
            {
                m_oCollimatorAngle = value;
            }
        }

        public float CollimatorOffsetInplane
        {
            get { return m_oCollimatorOffsetInplane; }
            set
            {
                m_oCollimatorOffsetInplane = value;
            }
        }

        public float CollimatorOffsetCrossplane
        {
            get { return m_oCollimatorOffsetCrossplane; }
            set
            {
                m_oCollimatorOffsetCrossplane = value;
            }
        }
        #endregion

        #region IAcceleratorData
        #region IAcceleratorDataImmutable properties
        public string Linac
        {
            get { return m_oLinac; }
            set
            {
                m_oLinac = value;
            }
        }

        public mimenixModality Modality
        {
            get { return m_oModality; }
            set
            {
                m_oModality = value;
            }
        }
        #endregion
        #endregion

        #region IAdditionalInformation
        #region IAdditionalInformationImmutable properties
        public string Comment
        {
            get { return m_oComment; }
            set
            {
                m_oComment = value;
            }
        }
        #endregion
        #endregion
        #endregion

        /// <summary>
        /// Copies in three steps: settings, then data, then Comment. An exception from the Energy
        /// setter in the first step leaves Linac, Modality and Comment as they were.
        /// </summary>
        public void CopyFrom(IAcceleratorImmutable p_oAcceleratorImmutable)
        {
            CopyFrom((IAcceleratorSettingsImmutable)p_oAcceleratorImmutable);
            CopyFrom((IAcceleratorDataImmutable)p_oAcceleratorImmutable);
            CopyFrom((IAdditionalInformationImmutable)p_oAcceleratorImmutable);
        }

        #region IAcceleratorSettingsImmutable members
        public void CopyFrom(IAcceleratorSettingsImmutable p_oAcceleratorSettings)
        {
            Wedge = p_oAcceleratorSettings.Wedge;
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
        #endregion

        #region IAcceleratorDataImmutable members
        public void CopyFrom(IAcceleratorDataImmutable p_oAcceleratorData)
        {
            Linac = p_oAcceleratorData.Linac;
            Modality = p_oAcceleratorData.Modality;
        }
        #endregion

        #region IAdditionalInformationImmutable members
        public void CopyFrom(IAdditionalInformationImmutable p_oAdditionalInformation)
        {
            // Comment is assigned through this object's IAdditionalInformation view rather than by
            // writing the field directly.
            var oIAI = (IAdditionalInformation)this;
            oIAI.Comment = p_oAdditionalInformation.Comment;
        }
        #endregion

        #region IMutable<IAcceleratorDataImmutable> members
        /// <summary>
        /// The public loader throws. XMLNode below is a plain auto-property that stores whatever is
        /// set.
        /// </summary>
        public void LoadFromConfiguration()
        {
            throw new NotSupportedException();
        }
        public string XMLNode { get; set; }

        /// <summary>
        /// The explicit loaders for the data and settings views throw as well.
        /// </summary>
        void IMutable<IAcceleratorDataImmutable>.LoadFromConfiguration()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Setting XMLNode through IMutable&lt;IAcceleratorDataImmutable&gt; throws, while setting
        /// it on the class itself stores the value.
        /// </summary>
        string IMutable<IAcceleratorDataImmutable>.XMLNode
        {
            set { throw new NotSupportedException(); }
        }
        #endregion

        #region IMutable<IAcceleratorSettingsImmutable> members

        void IMutable<IAcceleratorSettingsImmutable>.LoadFromConfiguration()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IAcceleratorSettings
        #region IAcceleratorSettingsImmutable members
        /// <summary>
        /// The default constructor sets this to mimenixFilter_none. Equals and IsEqual compare it
        /// by enum value.
        /// </summary>
        public mimenixFilter Filter
        {
            get { return m_oFilter; }
            set
            {
                m_oFilter=value;
            }
        }
        #endregion
        #endregion
    }
}
