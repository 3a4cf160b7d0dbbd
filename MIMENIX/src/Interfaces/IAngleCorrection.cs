namespace MIMENIX.Interfaces
{
	using MIMENIXDefinesTlb51;
	/// <summary>
	/// Angle correction for measurement arrays, with one overload for double and one for float.
	/// </summary>
	public interface IAngleCorrection
	{
		//
		// Summary:
		//     Applies the angle correction to the float array.
		//
		// Parameters:
		//   p_dAngle:
		//     The angle in degrees at which the measurement arrays should be corrected.
		//
		//   p_arrFloats:
		//     ref float[], the float array to be corrected.
		//
		// Remarks:
		//
		void Correct(double p_dAngle, ref double[] p_arrFloats);
		//
		// Summary:
		//     Applies the angle correction to the float array.
		//
		// Parameters:
		//   p_dAngle:
		//     The angle in degrees at which the measurement arrays should be corrected.
		//
		//   p_arrToCorrect:
		//     float[], the float array to be corrected.
		//
		// Returns:
		//     Returns a float array containing all values after angle correction, or an array
		//     of length 0 if angle correction is not possible.
		//
		// Remarks:
		//
		float[] Correct(float p_dAngle, float[] p_arrToCorrect);
		//
		// Summary:
		//     Adds an array of type float to the result array. The length of the result array
		//     remains unchanged.
		//
		// Parameters:
		//   p_arrResult:
		//     ref float[], the result array containing the sum of all accumulated arrays at
		//     the end. May not be null.
		//
		//   p_arrSummand:
		//     float[], the array to be added to the result array. May not be null and has to
		//     have the same length as the result array.
		//
		// Remarks:
		//
		void ArrayAccumulate(ref float[] p_arrResult, float[] p_arrSummand);

		//
		// Summary:
		//     Gets or sets the file path of an angle correction file.
		//
		// Returns:
		//     A string containing the file path of an angle correction file.
		string CorrectionFile { get;set; }
		//
		// Summary:
		//     Gets or sets the detector.
		//
		// Returns:
		//     One of the mimenixDetector values corresponding to the selected detector.
		mimenixDetector Detector { get;set; }
	}

}
