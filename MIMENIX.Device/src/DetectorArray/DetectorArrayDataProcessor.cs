/*
 * Holds a sequence of detector-array measurements and splits it into groups of intervals whose
 * dose rate exceeds a threshold. The base sequence keeps the measurements by key, and a parallel
 * collection mirrors them for the Measurements property. GetTriggeredMeasurements walks the
 * entries in key order and uses Subtract to turn each cumulative reading into the dose of one
 * interval. GetIsTriggeredMeasurement then scales each interval to a per-minute rate with the
 * interval time, so that time must be set before any grouping is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Framework;
using MIMENIX.Interfaces;
using MIMENIX.Inclinometer;
using MIMENIX.Framework.Corrections;
using System.Collections.ObjectModel;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Extends the keyed measurement sequence and also keeps the same measurements as a flat
    /// collection for callers that only need the values.
    /// </summary>
    public class DetectorArrayDataProcessor : DetectorArrayDataSequence
    {
        #region member
        /// <summary>
        /// Holds the same measurement objects as the base entries; it only stays in step when
        /// entries are added through this class's Add or are copied in by a constructor.
        /// </summary>
        private readonly Collection<IDetectorArrayData> m_oMeasurements;
        #endregion

        #region ctor 
        /// <summary>
        /// A sequence of measurements
        /// </summary>
        public DetectorArrayDataProcessor(SortedDictionary<int, IDetectorArrayData> p_oMeasurements,
                                                    IAccelerator p_oAccelerator, IMeasuringDevice p_oMeasuringDevice,
                                                    ICorrections4 p_oCorrections, IInclinometerConfig2 p_oInclinometerConfig)
            : base(p_oMeasurements, p_oAccelerator, p_oMeasuringDevice, p_oCorrections, p_oInclinometerConfig)
        {
            // Fills the collection from the base in key order, because the base has already taken
            // in the measurements passed to it.
            m_oMeasurements = new Collection<IDetectorArrayData>();
            foreach (var iKey in Keys)
            {
                m_oMeasurements.Add(this[iKey]);
            }
        }

        /// <summary>
        /// A sequence of measurements
        /// </summary>
        public DetectorArrayDataProcessor(
                                                    IAccelerator p_oAccelerator, IMeasuringDevice p_oMeasuringDevice,
                                                    ICorrections4 p_oCorrections, IInclinometerConfig2 p_oInclinometerConfig)
            : base( p_oAccelerator, p_oMeasuringDevice, p_oCorrections, p_oInclinometerConfig)
        {
            m_oMeasurements = new Collection<IDetectorArrayData>();
        }

        /// <summary>
        /// A sequence of measurements
        /// </summary>
        public DetectorArrayDataProcessor(IEnumerable<IDetectorArrayData> p_oMeasurements,
                                                    Accelerator p_oExpectedAccelerator, MeasuringDevice p_oExpectedMeasuringDevice,
                                                    Corrections2 p_oExpectedCorrection, InclinometerConfig p_oExpectedInclinometerConfig)
            : base(p_oMeasurements, p_oExpectedAccelerator, p_oExpectedMeasuringDevice, p_oExpectedCorrection, p_oExpectedInclinometerConfig)
        {
            m_oMeasurements = new Collection<IDetectorArrayData>();
            foreach (var iKey in Keys)
            {
                m_oMeasurements.Add(this[iKey]);
            }
        }

        /// <summary>
        /// A sequence of measurements
        /// </summary>
        public DetectorArrayDataProcessor(DetectorArrayDataProcessor p_oProcessor)
            : base(p_oProcessor.Accelerator, p_oProcessor.MeasuringDevice, p_oProcessor.Corrections, p_oProcessor.InclinometerConfig)
        {
            // Copies the device setup and the preset, interval and calibration settings but no
            // measurements, so the new processor starts empty and can serve as a group container
            // in GetTriggeredMeasurements.
            m_oMeasurements = new Collection<IDetectorArrayData>();
            m_eMeasPreset = p_oProcessor.MeasPreset;
            m_strInterpolatedIntervals = p_oProcessor.InterpolatedIntervals;
            m_fIntervalTime = p_oProcessor.IntervalTime;
            m_strCalibrationFileName = p_oProcessor.CalibrationFileName;
        }

        /// <summary>
        /// A sequence of measurements
        /// </summary>
        public DetectorArrayDataProcessor()
            : base(new SortedDictionary<int, IDetectorArrayData>(), new Accelerator(), new MeasuringDevice(), new Corrections2(), new InclinometerConfig())
        {
            // With default device objects and an empty dictionary, this instance starts with
            // nothing to mirror.
            m_oMeasurements = new Collection<IDetectorArrayData>();
        }
        #endregion

        #region public methods
        /// <summary>
        /// Writes to the base sequence and the mirror collection together; adding only through the
        /// base would leave Measurements out of date.
        /// </summary>
        public void Add(int p_iKey, IDetectorArrayData p_oDetectorArrayData)
        {
            base.Add(p_iKey, p_oDetectorArrayData);
            m_oMeasurements.Add(p_oDetectorArrayData);
        }
        #endregion

        #region public properties
        public Collection<IDetectorArrayData> Measurements
        {
            get
            {
                return m_oMeasurements;
            }
        }
        #endregion

        #region public methods
        public IList<DetectorArrayDataProcessor> GetTriggeredMeasurements(double p_fTriggerThreshold, bool p_bAccumulatedValues = true)
        {
            // The interval time is the divisor in the per-minute rate, so a NaN value would make
            // every trigger test false.
            if (float.IsNaN(m_fIntervalTime))
            {
                throw new ArgumentException(string.Format("Cannot get triggered measurement without valid Interval time"));
            }

            double fTriggerThreshold = p_fTriggerThreshold;

            List<DetectorArrayDataProcessor> oTriggeredMeasurements = new List<DetectorArrayDataProcessor>();
            // Seeds one empty group so that triggered intervals at the start of the sequence have
            // a group to join.
            DetectorArrayDataProcessor oProcessor = new DetectorArrayDataProcessor(this);
            oTriggeredMeasurements.Add(oProcessor);
            for (int i = 0; i < Count; i++)
            {
                // The first entry is used as it stands because nothing comes before it; each later
                // one has the previous cumulative reading subtracted, giving the dose of that
                // interval alone.
                var oCurrentInterval = (i == 0) ? this[Keys.ElementAt(0)] : this.Subtract(
                    this[Keys.ElementAt(i)], this[Keys.ElementAt(i - 1)]);

                // calc dose rate for interval 
                bool bTrigger = GetIsTriggeredMeasurement(fTriggerThreshold, oCurrentInterval);
                if (bTrigger)
                {
                    var oTriggeredProcessor = oTriggeredMeasurements.Last();
                    if (p_bAccumulatedValues)
                    {
                        // The key is the measurement duration times 1000 converted to int, so a
                        // duration of 1.5 becomes key 1500; this branch stores the cumulative
                        // reading.
                        oTriggeredProcessor.Add(Convert.ToInt32(this[Keys.ElementAt(i)].MeasDuration * 1000), this[Keys.ElementAt(i)]);
                    }
                    else
                    {
                        // Stores the per-interval difference under the same duration-based key.
                        oTriggeredProcessor.Add(Convert.ToInt32(this[Keys.ElementAt(i)].MeasDuration * 1000), oCurrentInterval);
                    }
                }
                else
                {
                    // Opens a new group only when the current one has entries, so a run of
                    // non-triggered intervals yields one gap and not several empty groups. For
                    // example, the pattern T,T,N,N,T gives groups of 2 and 1.
                    if (oTriggeredMeasurements.Last().Count >= 1)
                    {
                        DetectorArrayDataProcessor oInactiveProcessor = new DetectorArrayDataProcessor(this);
                        oTriggeredMeasurements.Add(oInactiveProcessor);
                    }
                }
            }

            // Only the last group can be empty: a trailing run of non-triggered intervals leaves
            // one, and so does the seed group when nothing triggers.
            oTriggeredMeasurements.RemoveAll(p => p.Count == 0);
            return oTriggeredMeasurements;
        }

        /// <summary>
        /// Subtracts two measurements element by element on their Dose streams; in
        /// GetTriggeredMeasurements this gives the dose gained between two consecutive cumulative
        /// readings.
        /// </summary>
        public IDetectorArrayData Subtract(IDetectorArrayData p_oMinuend, IDetectorArrayData p_oSubtrahend)
        {
            var oMinuendStream = p_oMinuend.GetStreamData(mimenixDetectorDataTypes.Dose);
            var oSubtrahendStream = p_oSubtrahend.GetStreamData(mimenixDetectorDataTypes.Dose);
           
            List<float> arfResult = new List<float>();
            int iMinuendCount = oMinuendStream.Count();
            int iSubtrahendCount = oSubtrahendStream.Count();
            // Both streams must have the same number of values, since the difference pairs them by
            // index.
            if (iMinuendCount != iSubtrahendCount)
            {
                throw new ArgumentException(string.Format("Subtract DetectorArrayData: The interval with duration {0} and duration {1} differs in count of measurement values",
                     p_oMinuend.MeasDuration, p_oSubtrahend.MeasDuration));
            }
            for (int i = 0; i < oMinuendStream.Count(); i++)
            {
                arfResult.Add(oMinuendStream.ElementAt(i) - oSubtrahendStream.ElementAt(i));
            }
            // The result takes all metadata from the minuend, with its LA48 orientation set to
            // None and no second or third value set.
            var oResult = DetectorArrayDataFactory.Create(p_oMinuend.DetectorKey, arfResult, null, null,
                    p_oMinuend.DeactivatedChambers, p_oMinuend.MeasDuration,  p_oMinuend.MeasDateTime,
                     p_oMinuend.MeasTickCount, p_oMinuend.IntervalTime, p_oMinuend.GantryAngle, p_oMinuend.DataSubSet,
                    p_oMinuend.MeasMode, p_oMinuend.MeasPreset, p_oMinuend.Inclinometer, mimenixLA48Orientation.None,p_oMinuend.Electrometer);
            return oResult;
        }

        /// <summary>
        /// Compares the interval's highest value with the threshold after turning it into a rate
        /// per minute.
        /// </summary>
        public bool GetIsTriggeredMeasurement(double p_oTriggerThreshold, IDetectorArrayData p_oData)
        {
            IStreamData oData = p_oData.GetStreamData();
            // This reads the stream of the default data type, not the Dose stream that Subtract
            // uses; an empty array makes Max throw.
            float[] arfValues = oData.GetValues();
            // Dose value for this interval
            var fMax = arfValues.Max();
            // normed dose rate for this interval
            var fMaxRate = fMax / m_fIntervalTime * 60;

            // For example, a maximum of 0.5 with an interval time of 0.1 gives 0.5 / 0.1 × 60 =
            // 300. An interval time of zero makes any positive maximum infinite, so it counts as
            // triggered.
            return fMaxRate > p_oTriggerThreshold;
        }
        #endregion
    }
}
