/*
 * Adds optional X, Y and Z positions to a value-unit pair, with a text form and a hash that
 * include them alongside the base values.
 */
using System;
using System.Text;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    internal class MaxMin : ValueUnitPair
    {
        public MaxMin()
        {
            PositionX = default(float?);
            PositionY = default(float?);
            PositionZ = default(float?);
        }

        public float? PositionX { get; set; }

        public float? PositionY { get; set; }

        public float? PositionZ { get; set; }

        /// <summary>
        /// Builds "MaxMin: " followed by each set position as "PositionX = value; ", skipping null
        /// ones, and then appends the base class's text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.Append("MaxMin: ");
            if (this.PositionX != null)
            {
                // The cast is reached only after the null check, so it cannot throw.
                result.Append(String.Format("PositionX = {0}; ", MIMENIX.Framework.Conversion.BaseTypes.ToStoreString((float)this.PositionX)));
            }

            if (this.PositionY != null)
            {
                result.Append(String.Format("PositionY = {0}; ", MIMENIX.Framework.Conversion.BaseTypes.ToStoreString((float)this.PositionY)));
            }

            if (this.PositionZ != null)
            {
                result.Append(String.Format("PositionZ = {0}; ", MIMENIX.Framework.Conversion.BaseTypes.ToStoreString((float)this.PositionZ)));
            }

            result.Append(base.ToString());

            return result.ToString();
        }

        /// <summary>
        /// XORs the base hash with the hash of each non-null position; null positions leave the
        /// value unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            int result = base.GetHashCode();
            if (this.PositionX != null)
            {
                result = result ^ this.PositionX.GetHashCode();
            }

            if (this.PositionY != null)
            {
                result = result ^ this.PositionY.GetHashCode();
            }

            if (this.PositionZ != null)
            {
                result = result ^ this.PositionZ.GetHashCode();
            }

            return result;
        }
    }
}
