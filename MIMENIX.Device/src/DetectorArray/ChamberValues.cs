/*
 * Builds float chamber value arrays and does element-wise arithmetic on them. Ramp keeps a
 * lock-guarded cache of weakly referenced ramps keyed by count, so callers can share one instance
 * while it is still alive. Noise fills a new array with uniform random values. The pairwise, scale
 * and constant operations read their inputs only through Count and the indexer, and each returns a
 * new array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Factory and arithmetic helpers for chamber value arrays of type float.
    /// </summary>
    [ComVisible(false)]
    public static class ChamberValues
    {
        // --- Static cache entries and program logic ---

        private static readonly Dictionary<int,WeakReference> msro_oRampCache = new Dictionary<int, WeakReference>();

        /// <summary>
        /// Creates or recycles a ramp of a certain size, starting at 1
        /// </summary>
        public static ChamberValues<float> Ramp (int p_iCount)
        {
            // Zero and negative counts are rejected before the cache is touched, so no entry is
            // ever stored for them.
            if (p_iCount <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            ChamberValues<float> oRetVal;
            WeakReference oWeakRef;
            // The lock makes the lookup and the insert one atomic step, so concurrent callers
            // cannot both build the same ramp.
            lock (msro_oRampCache)
            {
                // The assignment inside the condition sets oRetVal to the live target on a hit; a
                // missing key or a collected target falls through to a rebuild.
                if (!msro_oRampCache.TryGetValue(p_iCount, out oWeakRef) ||
                    (oRetVal = (oWeakRef.Target as ChamberValues<float>)) == null)
                {

                    // Values run from 1 to the count, so Ramp(3) gives 1, 2, 3.
                    oRetVal = new ChamberValues<float>(Enumerable.Range(1, p_iCount).Select((i) => (float)i));
                    msro_oRampCache[p_iCount] = new WeakReference(oRetVal);
                }
            }

            return oRetVal;
        }

        public static ChamberValues<float> Noise (int p_iCount)
        {
            return Noise(p_iCount, 0f, 1f);
        }

        public static ChamberValues<float> Noise(int p_iCount, float p_fMinVal, float p_fMaxVal)
        {
            if(p_iCount <= 0)
            {
                throw new ArgumentOutOfRangeException("Can not create chamber values object. Count of entries must be larger zero.");
            }
            // Equal minimum and maximum pass this check and give a zero range, so every value
            // equals the minimum.
            if(p_fMaxVal - p_fMinVal < 0)
            {
                throw new ArgumentOutOfRangeException("Can not create chamber values object. Maximum value must be larger than minimum value.");
            }
            float fValueRange = p_fMaxVal - p_fMinVal;

            var arrVals = new float[p_iCount];

            // Seeding a new Random on each call means calls made in quick succession may produce
            // the same sequence.
            var rnd = new Random();
            for (int i = 0; i < p_iCount; ++i)
            {
                // NextDouble lies in [0, 1), so results fall in [min, max); for example, min 2,
                // max 6 and a draw of 0.25 give 3.
                arrVals[i] = p_fMinVal + (float)rnd.NextDouble() * fValueRange;
            }
            return new ChamberValues<float>(arrVals);
        }

        public static ChamberValues<float> AddPairwise(this ChamberValues<float> p_oValues1, ChamberValues<float> p_oValues2)
        {
            // Lengths must match exactly; two empty arrays pass and give an empty result.
            if(p_oValues1.Count != p_oValues2.Count)
            {
                throw new ArgumentException();
            }

            var retVal = new float[p_oValues1.Count];
            for (int i = 0; i < p_oValues1.Count; i++)
            {
                retVal[i] = p_oValues1[i] + p_oValues2[i];
            }
            return new ChamberValues<float>(retVal);
        }

        public static ChamberValues<float> SubstractPairwise (this ChamberValues<float> p_oValues1, ChamberValues<float> p_oValues2)
        {
            if (p_oValues1.Count != p_oValues2.Count)
            {
                throw new ArgumentException();
            }

            var retVal = new float[p_oValues1.Count];
            for (int i = 0; i < p_oValues1.Count; i++)
            {
                retVal[i] = p_oValues1[i] - p_oValues2[i];
            }
            return new ChamberValues<float>(retVal);
        }

        public static ChamberValues<float> Scale(this ChamberValues<float> p_oValues, float p_fScale)
        {
            var retVal = new float[p_oValues.Count];
            for (int i = 0; i < p_oValues.Count; i++)
            {
                // Scaling by 2 turns 1, 2, 3 into 2, 4, 6.
                retVal[i] = p_oValues[i]*p_fScale;
            }
            return new ChamberValues<float>(retVal);
        }

        public static ChamberValues<float> AddConstant(this ChamberValues<float> p_oValues, float p_fAddend)
        {
            var retVal = new float[p_oValues.Count];
            for (int i = 0; i < p_oValues.Count; i++)
            {
                retVal[i] = p_oValues[i] + p_fAddend;
            }
            return new ChamberValues<float>(retVal);
        }
    }
}
