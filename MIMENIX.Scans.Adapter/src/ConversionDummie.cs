namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Used to determine wether measured data is from inclinometer measurements.
    /// </summary>
    public enum DataWasMeasWithInclinometer
    {
        /// <summary>
        /// Wether data is measured with inclinometer can not be tolled, because data is measured `s.th. in rear up and mounting plate rotated.
        /// It can only be determined by checking measurement direction (rear up and mounting plate rotated means in = crossplane.
        /// </summary>
        MayBe = 0,
        /// <summary>
        /// Data is measured with inclinometer.
        /// </summary>
        Yes = 1,
        /// <summary>
        /// Data is measured without inclinometer.
        /// </summary>
        No = 2
    }

    #region obsolet Mcc XML Config File
     /// <summary>
	/// Indicates the mode in which an MCC data set was acquired.
	/// </summary>
    public enum MeasModeOld /*Obsolet use eMeasModuleMeasMode*/
	{
		///<summary>Setting of scans member meas mode for all dose profile mcc data sets.</summary>
		MODE_NONE,
		///<summary>Setting of scans member meas mode.</summary>
		MODE_CONTINUOUS,
		///<summary>Indicator of mcc data set in XML configuration file.</summary>
        MODE_INTERVAL
	}
    #endregion
}
