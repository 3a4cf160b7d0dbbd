/*
 * Holds four read-only values of one value type, one for each profile direction. An indexer maps
 * each of the four direction enum members to its field, so settings can be read by direction.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts {
	/// <summary>
	/// Holds one value per profile direction, so settings can be indexed by
	/// mimenixDetectorProfileDirections.
	/// </summary>
	[ComVisible(false)]
	public struct ProfileProperty<T> where T : struct
	{
		public readonly T LeftToRight;

		public readonly T TargetToGun;

		public readonly T TargetLeftToGunRight;

		public readonly T TargetRightToGunLeft;

		/// <summary>
		/// The parameters follow the field order LR, TG, TL_GR, TR_GL, so swapping arguments
		/// silently assigns values to the wrong direction.
		/// </summary>
		public ProfileProperty(T LeftToRight, T TargetToGun, T TargetLeftToGunRight, T TargetRightToGunLeft) {
			this.LeftToRight = LeftToRight;
			this.TargetToGun = TargetToGun;
			this.TargetLeftToGunRight = TargetLeftToGunRight;
			this.TargetRightToGunLeft = TargetRightToGunLeft;
		}

		/// <summary>
		/// Any value other than the four members, such as an integer cast to the enum, throws
		/// InvalidEnumArgumentException with the parameter name and its numeric value.
		/// </summary>
		public T this[mimenixDetectorProfileDirections p_oDirection] { 
			get {
				switch (p_oDirection) {
					case mimenixDetectorProfileDirections.LR:
						return LeftToRight;
					case mimenixDetectorProfileDirections.TG:
						return TargetToGun;
					case mimenixDetectorProfileDirections.TL_GR:
						return TargetLeftToGunRight;
					case mimenixDetectorProfileDirections.TR_GL:
						return TargetRightToGunLeft;
					default:
						throw new InvalidEnumArgumentException("p_oDirection", (int) p_oDirection, typeof (mimenixDetectorProfileDirections));
				}
			}
		 }
	}
}
