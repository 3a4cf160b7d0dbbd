/*
 * Holds fixed string values, grouped by name prefix (NODE_, ATTR_, ITEM_, QUANTITY_, MODALITY_,
 * CALIBRATION_), so other code can refer to them by name instead of repeating literals. The class
 * is static and has only const fields, so it keeps no state and needs no call order.
 */
using System;

namespace MIMENIX.Tools.ExportToDatabase.Converter.NomexToTrackIt
{
    /// <summary>
    /// Every member is const, so its value is copied into each referencing assembly at compile
    /// time; a changed string reaches those assemblies only after they are rebuilt.
    /// </summary>
    public static class NOMEXConstants
    {
        /// <summary>
        /// The value text, with its exact casing, is what exists at run time; the constant name is
        /// only a compile-time label, so renaming a constant changes nothing at run time.
        /// </summary>
        public const string NODE_MIMENIX = "MIMENIX";
        public const string NODE_CONTENT = "Content";
        public const string NODE_NOMEX = "Nomex";
        public const string NODE_MEASUREMENTSERIES = "MeasurementSeries";
        public const string NODE_MEASUREMENT = "Measurement";
        public const string NODE_ITEM = "Item";
        public const string NODE_CALIBRATION = "Calibration";
        public const string NODE_MEASUREMENTSETTINGS = "MeasurementSettings";
        public const string NODE_AIRDENSITY = "AirDensity";
        public const string NODE_TFFILTRATION = "TFFiltration";
        public const string NODE_KVRANGEINFOLIST = "kVRangeInfoList";
        public const string NODE_KVRANGEINFO = "kvRangeInfo";
        public const string NODE_MEASUREMENTDATA = "MeasurementData";
        public const string NODE_MEASVALUE = "MeasValue";

        public const string ATTR_NAME = "name";

        public const string ITEM_MEASUREMENTDATE = "MeasurementDate";
        public const string ITEM_MEASUREMENTTIME = "MeasurementTime";
        public const string ITEM_COMMENT = "Comment";
        public const string ITEM_CALIBRATIONNAME = "CalibrationName";
        public const string ITEM_DETECTORTYPE = "DetectorType";
        public const string ITEM_DETECTORNAME = "DetectorName";
        public const string ITEM_QUANTITYTYPE = "QuantityType";
        public const string ITEM_QUANTITY = "Quantity";
        public const string ITEM_VALUESTRING = "ValueString";
        public const string ITEM_VALUE = "Value";

        /// <summary>
        /// Each QUANTITY_ value differs from all the others in this group, so any one of them can
        /// be told apart from the rest by a plain string comparison.
        /// </summary>
        public const string QUANTITY_DOSEGY = "DoseGy";
        public const string QUANTITY_DOSERATEGY = "DoseRateGy";
        public const string QUANTITY_CHARGE = "Charge";
        public const string QUANTITY_CURRENT = "Current";
        public const string QUANTITY_DOSEPULSEGY = "DosePulseGy";
        public const string QUANTITY_EXPTIME = "ExpTime";
        public const string QUANTITY_HVL = "HVL";
        public const string QUANTITY_VOLTAGEMAX = "VoltageMax";
        public const string QUANTITY_VOLTAGEMEAN = "VoltageMean";
        public const string QUANTITY_VOLTAGEPPV = "VoltagePPV";
        public const string QUANTITY_PULSES = "Pulses";
        public const string QUANTITY_TF = "TF";
        public const string QUANTITY_FREQUENCY = "Frequency";
        public const string QUANTITY_MAS = "mAs";
        public const string QUANTITY_MASPULSE = "mAsPulse";
        public const string QUANTITY_MA = "mA";
        public const string QUANTITY_CHARGEPULSE = "ChargePulse";

        /// <summary>
        /// Modality values include slashes and hyphens, so they are used whole as labels and are
        /// not valid identifiers.
        /// </summary>
        public const string MODALITY_RADFLUDENT = "RAD/FLU/DENT";
        public const string MODALITY_MAM = "MAM";
        public const string MODALITY_CT = "CT";
        public const string MODALITY_DENTPAN = "DENT-PAN";

        public const string CALIBRATION_CHAMBERVOLTAGE = "ChamberVoltage";
    }
}
