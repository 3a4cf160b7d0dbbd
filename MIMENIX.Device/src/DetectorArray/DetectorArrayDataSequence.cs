namespace MIMENIX.Device.DetectorArray
{
   using System;
   using System.Collections.Generic;
   using MIMENIX.Interfaces;

   /// <summary>Sequence of detector array measurements, sorted by measurement interval, together with the device configuration.</summary>
   public class DetectorArrayDataSequence : SortedDictionary<int, IDetectorArrayData>
   {
      #region member variables
      /// <summary>Full diode accelerator configuration</summary>
      protected IAccelerator m_oAccelerator;
      /// <summary>Full diode system configuration</summary>
      protected IMeasuringDevice m_oMeasuringDevice;
      /// <summary>Full diode inclinometer calibration</summary>
      protected ICorrections4 m_oCorrections;
      /// <summary>FullDiode inclinometer configuration</summary>
      protected IInclinometerConfig2 m_oInclinometerConfig;
      /// <summary>Full diode interpolated intervals</summary>
      protected string m_strInterpolatedIntervals;
      /// <summary>Full diode calibration file name</summary>
      protected string m_strCalibrationFileName;
      /// <summary>repeat rate in seconds</summary>
      protected float m_fIntervalTime;
      /// <summary>detector measurement preset</summary>
      protected mimenixDetectorMeasPreset m_eMeasPreset;
      #endregion

      #region constructors
      /// <summary>Constructor</summary>
      /// <param name="p_oAccelerator">Accelerator configuration</param>
      /// <param name="p_oMeasuringDevice">Measurement device configuration</param>
      /// <param name="p_oCorrections">Corrections</param>
      /// <param name="p_oInlinometerConfig">Inclinometer configuration</param>
      public DetectorArrayDataSequence(IAccelerator p_oAccelerator, IMeasuringDevice p_oMeasuringDevice, ICorrections4 p_oCorrections, IInclinometerConfig2 p_oInlinometerConfig)
      {
         // The configuration objects are stored as given, without null checks.
         this.m_oAccelerator = p_oAccelerator;
         this.m_oMeasuringDevice = p_oMeasuringDevice;
         this.m_oCorrections = p_oCorrections;
         this.m_oInclinometerConfig = p_oInlinometerConfig;

         m_eMeasPreset = mimenixDetectorMeasPreset.None;
         // NaN marks the interval time as not yet set. Any comparison with it is false, so test
         // with float.IsNaN.
         m_fIntervalTime = float.NaN;
         m_strCalibrationFileName = String.Empty;
         m_strInterpolatedIntervals = String.Empty;
      }

      /// <summary>Constructor</summary>
      public DetectorArrayDataSequence()
      {
         // This constructor creates fresh default configuration objects, so the properties are
         // never null after it.
         m_oAccelerator = new MIMENIX.Framework.Accelerator();
         m_oMeasuringDevice = new MIMENIX.Framework.MeasuringDevice();
         m_oCorrections = new MIMENIX.Framework.Corrections.Corrections2();
         m_oInclinometerConfig = new MIMENIX.Inclinometer.InclinometerConfig();

         m_eMeasPreset = mimenixDetectorMeasPreset.None;
         m_fIntervalTime = float.NaN;
         m_strCalibrationFileName = String.Empty;
         m_strInterpolatedIntervals = String.Empty;
      }

      /// <summary>Constructor with specific measurement data</summary> 
      /// <param name="p_oMeasurements">Sorted dictionary with measurement intervals and data</param>
      /// <param name="p_oAccelerator">Accelerator configuration</param>
      /// <param name="p_oMeasuringDevice">Measurement device configuration</param>
      /// <param name="p_oCorrections">Corrections</param>
      /// <param name="p_oInclinometerConfig">Inclinometer configuration</param>
      public DetectorArrayDataSequence(SortedDictionary<int, IDetectorArrayData> p_oMeasurements, 
             IAccelerator p_oAccelerator, IMeasuringDevice p_oMeasuringDevice, ICorrections4 p_oCorrections, IInclinometerConfig2 p_oInclinometerConfig)
      {
         m_oAccelerator = p_oAccelerator;
         m_oMeasuringDevice= p_oMeasuringDevice;
         m_oCorrections = p_oCorrections;
         m_oInclinometerConfig = p_oInclinometerConfig;

         foreach (KeyValuePair<int, IDetectorArrayData> lmeasurement in p_oMeasurements)
         {
            // The source dictionary already has unique keys, so these Adds cannot collide. The
            // entries stay ordered by interval key.
            Add(lmeasurement.Key, lmeasurement.Value);
         }
         m_strInterpolatedIntervals = String.Empty;
         m_strCalibrationFileName = String.Empty;
         m_fIntervalTime = float.NaN;
         m_eMeasPreset = mimenixDetectorMeasPreset.None;
      }

      /// <summary>Constructor with a collection of measurements</summary> 
      /// <param name="p_oMeasurements">Sorted dictionary with measurement intervals and data</param>
      /// <param name="p_oAccelerator">Accelerator configuration</param>
      /// <param name="p_oMeasuringDevice">Measurement device configuration</param>
      /// <param name="p_oCorrections">Corrections</param>
      /// <param name="p_oInclinometerConfig">Inclinometer configuration</param>
      public DetectorArrayDataSequence(IEnumerable<IDetectorArrayData> p_oMeasurements,
         IAccelerator p_oAccelerator, IMeasuringDevice p_oMeasuringDevice, ICorrections4 p_oCorrections, IInclinometerConfig2 p_oInclinometerConfig)
      {
         this.m_oAccelerator = p_oAccelerator;
         this.m_oMeasuringDevice = p_oMeasuringDevice;
         this.m_oCorrections = p_oCorrections;
         this.m_oInclinometerConfig = p_oInclinometerConfig;

         // The key is the measurement duration in milliseconds, rounded to even at .5; 1.5 s gives
         // 1500. Collecting into a local dictionary first means a duplicate duration throws before
         // any entry reaches this sequence.
         SortedDictionary<int, IDetectorArrayData> k = new SortedDictionary<int, IDetectorArrayData>();
         foreach (IDetectorArrayData lmeasurement in p_oMeasurements)
         {
            // Two measurements whose durations round to the same millisecond throw
            // ArgumentException here. A duration above about 2147483 s overflows Convert.ToInt32
            // and throws OverflowException.
            k.Add(Convert.ToInt32(lmeasurement.MeasDuration * 1000), lmeasurement);
         }

         foreach (KeyValuePair<int, IDetectorArrayData> lmeasurement in k)
         {
            Add(lmeasurement.Key, lmeasurement.Value);
         }
         
         m_strInterpolatedIntervals = String.Empty;
         m_strCalibrationFileName = String.Empty;
         m_fIntervalTime = float.NaN;
         m_eMeasPreset = mimenixDetectorMeasPreset.None;
      }
      #endregion
      
      #region members

      /// <summary>Measurement interval indexed to detector array measurement</summary>
      public new IDetectorArrayData this[int p_oMeasurementKey]
      {
         get
         {
            // A missing key throws ArgumentException naming the interval, not the usual
            // KeyNotFoundException.
            if (!ContainsKey(p_oMeasurementKey))
            {
               throw new ArgumentException(String.Format("Can not get data for measurement interval {0}.",p_oMeasurementKey));
            }
            return base[p_oMeasurementKey];
         }
         set
         {
            // The setter always throws, so entries cannot be replaced through this indexer. Add
            // still inserts, and base-class access still works.
            throw new Exception("Setting sequence element is not allowed");
         }
      }

      /// <summary>Full diode accelerator configuration</summary>
      public IAccelerator Accelerator
      {
         get { return m_oAccelerator; }
         set { m_oAccelerator = value; }
      }

      /// <summary>Full diode system configuration</summary>
      public IMeasuringDevice MeasuringDevice
      {
         get { return m_oMeasuringDevice; }
         set { m_oMeasuringDevice = value; }
      }

      /// <summary>Full diode inclinometer calibration</summary>
      public ICorrections4 Corrections
      {
         get { return m_oCorrections; }
         set { m_oCorrections = value; }
      }

      /// <summary>Full diode inclinometer configuration</summary>
      public IInclinometerConfig2 InclinometerConfig
      {
         get { return m_oInclinometerConfig; }
         set { m_oInclinometerConfig = value; }
      }

      /// <summary>Full diode interpolated intervals</summary>
      public string InterpolatedIntervals
      {
         get { return m_strInterpolatedIntervals; }
         set { m_strInterpolatedIntervals = value; }
      }

      /// <summary>Full diode calibration file name</summary>
      public string CalibrationFileName
      {
         get { return m_strCalibrationFileName; }
         set { m_strCalibrationFileName = value; }
      }

      /// <summary>repeat rate in seconds </summary>
      public float IntervalTime
      {
         get { return m_fIntervalTime; }
         set { m_fIntervalTime = value; }
      }

      /// <summary>detector measurement preset</summary>
      public mimenixDetectorMeasPreset MeasPreset
      {
         get { return m_eMeasPreset; }
         set { m_eMeasPreset = value; }
      }
      #endregion
      
      #region methods
      
      /// <summary>Enumerating the measurements directly is not supported.</summary>
      public new IEnumerator<IDetectorArrayData> GetEnumerator()
      {
         // This hides the base enumerator only when the static type is DetectorArrayDataSequence;
         // foreach on such a variable throws. Access through the base class or IDictionary
         // interfaces still enumerates the key-value pairs.
         throw new Exception("Getting enumerator is not allowed");
      }

      /// <summary>Determines whether a measurement exists for the given interval.</summary>
      /// <param name="p_oKey">The measurement interval.</param>
      /// <returns><c>true</c> if a measurement exists, otherwise <c>false</c>.</returns>
      public new bool ContainsKey(int p_oKey)
      {
         // This is a plain pass-through to the base lookup. The indexer getter relies on it to
         // check for the key before reading.
         return base.ContainsKey(p_oKey);
      }

      /// <summary>Gets the measurement for the given interval if present.</summary>
      /// <param name="p_oKey">The measurement interval.</param>
      /// <param name="p_oValue">The measurement, if found.</param>
      /// <returns><c>true</c> if a measurement exists, otherwise <c>false</c>.</returns>
      public new bool TryGetValue(int p_oKey, out IDetectorArrayData p_oValue)
      {
         return base.TryGetValue(p_oKey, out p_oValue);
      }
      #endregion
   }
}
