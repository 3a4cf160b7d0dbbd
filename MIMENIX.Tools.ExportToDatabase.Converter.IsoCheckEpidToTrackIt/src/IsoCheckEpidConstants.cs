/*
 * Defines fixed lowercase string keys for isocenter result values: ball diameter, isocenter
 * position on three axes, spread and distance figures, a condition number and a mean ray distance.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt
{
    public static class IsoCheckEpidConstants
    {
        public const string DATA_TYPE_DIAMETERISOCENTERBALL = "diameterofisocenterball";
        public const string DATA_TYPE_ISOCENTERPOSITIONX = "isocenterpositionx";
        public const string DATA_TYPE_ISOCENTERPOSITIONY = "isocenterpositiony";
        public const string DATA_TYPE_ISOCENTERPOSITIONZ = "isocenterpositionz";
        public const string DATA_TYPE_SIGMA_OF_ISOCENTER_POSITION = "sigmaofisocenterposition";
        public const string DATA_TYPE_SEM_OF_DISTANCE_ISOCENTER_POSTION_TO_ORIGIN =
            "semofdistanceisocenterpositiontoorigin";

        public const string DATA_TYPE_DISTANCE_ISOCENTER_POSTION_TO_ORIGIN = "distanceisocenterpositiontoorigin";
        /// <summary>
        /// The stored key is the short "conditionnumber", not a spelled-out form of the constant's
        /// name.
        /// </summary>
        public const string DATA_TYPE_CONDITION_NUMBER_OF_OPTIMIZATION_ALGORITHM = "conditionnumber";
        /// <summary>
        /// The value "meandistancetocenter" is shorter than the name suggests, so match on the
        /// value, not the name.
        /// </summary>
        public const string DATA_TYPE_MEAN_DISTANCE_OF_CAX_RAYS_TO_ISOCENTER = "meandistancetocenter";
    }
}
