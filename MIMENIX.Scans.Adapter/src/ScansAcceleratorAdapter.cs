using System;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;
using MIMENIX.Scans.Adapter;
using MIMENIX.Framework;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Implements interfaces to allow reading accelerator data stored in MIMENIXScans class.
    /// </summary>
    public class ScansAcceleratorAdapter : IAcceleratorImmutable,
                                           IAcceleratorDataImmutable, 
                                           IAcceleratorSettingsImmutable,
                                           IAdditionalInformationImmutable
    {
        /// <summary>
        /// Never null and never empty after construction, so every getter can read Item(0) without
        /// a check.
        /// </summary>
        private readonly ELLETRAScans m_oScans;
        //Hide ctor
        private ScansAcceleratorAdapter()
        {
        }
        /// <summary>
        /// Constructor for readonly data.
        /// </summary>
        /// <param name="p_oScans">Must not be null and must contain at least one scan.</param>
        public ScansAcceleratorAdapter(ELLETRAScans p_oScans)
        {
            // Rejects null or empty scans up front, because all properties read the first scan.
            if ((p_oScans == null)||(p_oScans.Count < 1))
            {
                throw new System.ArgumentException("Can not construct ScansAcceleratorAdapter object. " +
                                                   "Scans object to be constructed form must not be null " + 
                                                   "and hold at least on scan.");
            }
            m_oScans = p_oScans;
        }

        #region IAcceleratorSettings implementation
        /// <summary>
        /// Gets beam energy in [MeV].
        /// </summary>
        public float Energy
        {
            // Every setting is taken from the first scan only, even when the file holds more
            // scans.
            get { return m_oScans.Item(0).Energy; }
        }

        /// <summary>
        /// Gets inplane field size of the radiation field [mm], measured along the
        /// central axis of the radiation beam.
        /// </summary>
        public float FieldInplane
        {
            get { return m_oScans.Item(0).FieldLength; }
        }

        /// <summary>
        /// Gets cross plane field size of the radiation field [mm], measured
        /// perpendicular to the inplane.
        /// </summary>
        public float FieldCrossplane
        {
            get { return m_oScans.Item(0).FieldWidth; }
        }

        /// <summary>
        /// Gets the wedge name.
        /// </summary>
        public string Wedge
        {
            get { return m_oScans.Item(0).Wedge; }
        }

        /// <summary>
        /// Gets SSD in [mm]
        /// </summary>
        public float SSD
        {
            get { return m_oScans.Item(0).SSD; }
        }

        /// <summary>
        /// Gets SSD in [cm]
        /// </summary>
        public float SSDCm
        {
            get { return this.SSD / 10f; }
        }

        /// <summary>
        /// The gantry angle in [°].
        /// </summary>
        public float GantryAngle
        {
            get { return m_oScans.Item(0).Gantry; }
        }

        /// <summary>
        /// The collimator angle in [°].
        /// </summary>
        public float CollimatorAngle
        {
            get { return m_oScans.Item(0).Collimator; }
        }

        /// <summary>
        /// Gets the inplane direction collimator offset in [mm].
        /// </summary>
        public float CollimatorOffsetInplane
        {
            // Inplane maps to the Y offset and crossplane to the X offset, the same pairing as
            // FieldLength and FieldWidth above.
            get { return m_oScans.Item(0).YCollimatorOffset; }
        }

        /// <summary>
        /// Gets the crossplane direction collimator offset in [mm].
        /// </summary>
        public float CollimatorOffsetCrossplane
        {
            get { return m_oScans.Item(0).XCollimatorOffset; }
        }

        /// <summary>
        /// Gets the corresponding linear accelerator name.
        /// </summary>
        public string Linac
        {
            get { return m_oScans.Item(0).Linac; }
        }

        /// <summary>
        /// Gets the machine modality.
        /// </summary>
        public mimenixModality Modality
        {
            get { return m_oScans.Item(0).Modality; }
        }

        /// <summary>
        /// Gets the Name.
        /// </summary>
        public string Name
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the value wether UI is read only.
        /// </summary>
        public bool IsReadOnlyUI
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the information if settings is in reset state.
        /// </summary>
        public bool IsReset
        {
            get { return false; }
        }

        /// <summary>
        /// Measurement comment as string. There is no length limit.
        /// </summary>
        public string Comment
        {
            get { return m_oScans.Item(0).Comment; }
        }
        #endregion
        #region IAcceleratorDataImmutable implementation
        /// <summary>
        /// Filter.
        /// </summary>
        public mimenixFilter Filter
        {
            get { return m_oScans.Item(0).Filter; }
        }
        #endregion

        #region Equals, GetHashCode
        public override bool Equals(Object p_oCompareTarget)
        {
            if (p_oCompareTarget == null)
            {
                return false;
            }

            // The target is checked against each interface it implements, and every comparison
            // that applies must match.
            IAcceleratorSettingsImmutable oTarget = p_oCompareTarget as IAcceleratorSettingsImmutable;
            IAcceleratorDataImmutable oTarget2 = p_oCompareTarget as IAcceleratorDataImmutable;
            // IAdditionalInformation is checked here, not its immutable version, so a target with
            // only the immutable interface skips the comment comparison.
            IAdditionalInformation oTarget3 = p_oCompareTarget as IAdditionalInformation;

            if ((oTarget == null) && (oTarget2 == null) && (oTarget3 == null))
            {
                return false;//Can not compare to other types
            }
            // IsEqual returns 0 for equal and -1 for different.
            if ((oTarget != null) && (IsEqual(oTarget) != 0l))
            {
                return false;
            }
            if ((oTarget2 != null) && (IsEqual(oTarget2) != 0l))
            {
                return false;
            }
            if ((oTarget3 != null) && (IsEqual(oTarget3) != 0l))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Only Modality feeds the hash, so objects that are equal by the checks above always
            // share a hash.
            return Modality.GetHashCode();
        }


        #endregion
        #region Override of generic IImmutableExtension

        /// <summary>
        /// Compares gantry angle and settings id to determine the equality.
        /// </summary>
        /// <param name="p_oTarget">Target for comparison.</param>
        /// <returns>False, if any of this expression is true:
        /// The object does not belong to the same type; The ids are not the same;
        /// The gantry angles are not the same. True, if not.</returns>
        public long IsEqual(IAcceleratorSettingsImmutable p_oTarget)
        {
            // Each number is compared with CompareTools.IsEqual, not with ==, and the first
            // mismatch returns -1.
            if (!CompareTools.IsEqual(p_oTarget.CollimatorAngle, this.CollimatorAngle))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.CollimatorOffsetCrossplane, this.CollimatorOffsetCrossplane))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.CollimatorOffsetInplane, this.CollimatorOffsetInplane))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.Energy, this.Energy))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.FieldCrossplane, this.FieldCrossplane))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.FieldInplane, this.FieldInplane))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.GantryAngle, this.GantryAngle))
            {
                return -1;
            }
            if (!CompareTools.IsEqual(p_oTarget.SSD, this.SSD))
            {
                return -1;
            }
            // Throws if the target's Wedge is null.
            if (!p_oTarget.Wedge.Equals(this.Wedge))
            {
                return -1;
            }
            if (!p_oTarget.Filter.Equals(this.Filter))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Compares linac, modality and wedge information to determine the equality.
        /// </summary>
        /// <param name="p_oTarget">Target for comparison.</param>
        /// <returns>False, if any of this expression is true:
        /// The object does not belong to the same type; The modalities are not the same; 
        /// The linacs are not the same or the comparison target does not implement IValueCloneable. 
        /// True, if not.</returns>
        public long IsEqual(IAcceleratorDataImmutable p_oTarget)
        {
            // Throws if the target's Linac is null.
            if (!p_oTarget.Linac.Equals(this.Linac))
            {
                return -1;
            }
            if (p_oTarget.Modality != this.Modality)
            {
                return -1;
            }
            return 0;
        }
        /// <summary>
        /// Compares comment information to determine the equality.
        /// </summary>
        /// <param name="p_oTarget">p_oTarget is the target for comparison.</param>
        /// <returns>False, if any of this expression is true:
        /// p_oTarget does not belong to the same type; The comments are not the same; 
        /// p_oTarget not implement IValueCloneable. True, if not.</returns>
        public long IsEqual(IAdditionalInformation p_oTarget)
        {
            // A null Comment, as left by the parameterless constructor, is compared without
            // throwing.
            if (!string.Equals(p_oTarget.Comment, this.Comment))
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// This adapter is read-only, so saving is refused whichever interface it is called
        /// through.
        /// </summary>
        void IImmutable<IAcceleratorDataImmutable>.SaveToConfiguration()
        {
            throw new NotSupportedException("Accelerator data read from scans are read only.");
        }

        void IImmutable<IAcceleratorSettingsImmutable>.SaveToConfiguration()
        {
            throw new NotSupportedException("Accelerator settings read from scans are read only.");
        }

        #endregion
    }
}
