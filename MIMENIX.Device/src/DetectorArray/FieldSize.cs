/*
 * Stores a field size as separate inplane and crossplane values that are set once. The
 * single-value constructor chains to the two-value one, so both axes get the same size.
 */
namespace MIMENIX.Device.DetectorArray
{
    internal class FieldSize : IFieldSize
    {
        public FieldSize(float p_fSizeMm)
            : this(p_fSizeMm, p_fSizeMm)
        {
        }

        public FieldSize(float p_fSizeInplaneMm, float p_fSizeCrossplaneMm)
        {
            Inplane = p_fSizeInplaneMm;
            Crossplane = p_fSizeCrossplaneMm;
        }

        public float Inplane { get; private set; }
        public float Crossplane { get; private set; }
    }
}
