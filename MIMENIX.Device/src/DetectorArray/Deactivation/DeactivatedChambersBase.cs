/*
 * Base class for tracking deactivated detector chambers. It reads a calibration file to find the
 * detector key and its DC:/UC: lines, parses a chamber list into Chambers, and replaces each
 * listed chamber's value in a measurement array with an interpolated one. It then classifies how
 * severe the deactivation is. A typical flow is ReadCalibFile, then Init with the returned DC or
 * UC line, which ends by calling the derived InitNeighbors, then InterpolateChambers and
 * GetDeactivationInfo. Derived classes supply InitNeighbors and the double InterpolateChamber, and
 * set MaxChambers and m_nCenterChamber, which the shared logic here reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MIMENIX.Device.DetectorArray.Deactivation;

namespace MIMENIX.Device.DetectorArray.Deactivation
{
    #region DeactivatedChambersBase

    /// <summary>
    /// Holds the deactivated chamber numbers (1-based) in Chambers and, after interpolation, maps
    /// each of them to the chambers its replacement value was taken from in ChambersUsed.
    /// </summary>
    abstract class DeactivatedChambersBase : IDeactivatedChambers
    {
        #region Constants and Fields

        /// <summary>
        /// Chamber counts per device family; 725 is the count accepted for legacy StarCheckMaxi
        /// calibration files in ValidateLine and ValidateLineAndGetKeyStarcheck.
        /// </summary>
        public const int MAXCHAMBER_729 = 729;
        public const int MAXCHAMBER_1000 = 977;
        public const int MAXCHAMBER_1500 = 1405;
        public const int MAXCHAMBER_3000 = 2809;
        public const int MAXCHAMBER_STARMAXI_CALIBRATIONFILE_LEGACY = 725;
        public const int MAXCHAMBER_STAR = 597;
        public const int MAXCHAMBER_LA48 = 47;
        /// <summary>
        /// Lookup table read by GetIndexOfChamberOctavius729: the entry at position chamberNumber -
        /// 1 is the array index of that chamber; it has 729 entries, so only chamber numbers 1 to
        /// 729 are valid.
        /// </summary>
        static readonly short[] ms_arrChamberChannelIndex729 = new short[]
        {
            702, 675, 648, 621, 594, 567, 540, 513, 486, 459, 432, 405, 378, 351, 324, 297, 270, 243, 216, 189, 162, 135, 108, 81, 54, 27, 0,
            703, 676, 649, 622, 595, 568, 541, 514, 487, 460, 433, 406, 379, 352, 325, 298, 271, 244, 217, 190, 163, 136, 109, 82, 55, 28, 1,
            704, 677, 650, 623, 596, 569, 542, 515, 488, 461, 434, 407, 380, 353, 326, 299, 272, 245, 218, 191, 164, 137, 110, 83, 56, 29, 2,
            705, 678, 651, 624, 597, 570, 543, 516, 489, 462, 435, 408, 381, 354, 327, 300, 273, 246, 219, 192, 165, 138, 111, 84, 57, 30, 3,
            706, 679, 652, 625, 598, 571, 544, 517, 490, 463, 436, 409, 382, 355, 328, 301, 274, 247, 220, 193, 166, 139, 112, 85, 58, 31, 4,
            707, 680, 653, 626, 599, 572, 545, 518, 491, 464, 437, 410, 383, 356, 329, 302, 275, 248, 221, 194, 167, 140, 113, 86, 59, 32, 5,
            708, 681, 654, 627, 600, 573, 546, 519, 492, 465, 438, 411, 384, 357, 330, 303, 276, 249, 222, 195, 168, 141, 114, 87, 60, 33, 6,
            709, 682, 655, 628, 601, 574, 547, 520, 493, 466, 439, 412, 385, 358, 331, 304, 277, 250, 223, 196, 169, 142, 115, 88, 61, 34, 7,
            710, 683, 656, 629, 602, 575, 548, 521, 494, 467, 440, 413, 386, 359, 332, 305, 278, 251, 224, 197, 170, 143, 116, 89, 62, 35, 8,
            711, 684, 657, 630, 603, 576, 549, 522, 495, 468, 441, 414, 387, 360, 333, 306, 279, 252, 225, 198, 171, 144, 117, 90, 63, 36, 9,
            712, 685, 658, 631, 604, 577, 550, 523, 496, 469, 442, 415, 388, 361, 334, 307, 280, 253, 226, 199, 172, 145, 118, 91, 64, 37, 10,
            713, 686, 659, 632, 605, 578, 551, 524, 497, 470, 443, 416, 389, 362, 335, 308, 281, 254, 227, 200, 173, 146, 119, 92, 65, 38, 11,
            714, 687, 660, 633, 606, 579, 552, 525, 498, 471, 444, 417, 390, 363, 336, 309, 282, 255, 228, 201, 174, 147, 120, 93, 66, 39, 12,
            715, 688, 661, 634, 607, 580, 553, 526, 499, 472, 445, 418, 391, 364, 337, 310, 283, 256, 229, 202, 175, 148, 121, 94, 67, 40, 13,
            716, 689, 662, 635, 608, 581, 554, 527, 500, 473, 446, 419, 392, 365, 338, 311, 284, 257, 230, 203, 176, 149, 122, 95, 68, 41, 14,
            717, 690, 663, 636, 609, 582, 555, 528, 501, 474, 447, 420, 393, 366, 339, 312, 285, 258, 231, 204, 177, 150, 123, 96, 69, 42, 15,
            718, 691, 664, 637, 610, 583, 556, 529, 502, 475, 448, 421, 394, 367, 340, 313, 286, 259, 232, 205, 178, 151, 124, 97, 70, 43, 16,
            719, 692, 665, 638, 611, 584, 557, 530, 503, 476, 449, 422, 395, 368, 341, 314, 287, 260, 233, 206, 179, 152, 125, 98, 71, 44, 17,
            720, 693, 666, 639, 612, 585, 558, 531, 504, 477, 450, 423, 396, 369, 342, 315, 288, 261, 234, 207, 180, 153, 126, 99, 72, 45, 18,
            721, 694, 667, 640, 613, 586, 559, 532, 505, 478, 451, 424, 397, 370, 343, 316, 289, 262, 235, 208, 181, 154, 127, 100, 73, 46, 19,
            722, 695, 668, 641, 614, 587, 560, 533, 506, 479, 452, 425, 398, 371, 344, 317, 290, 263, 236, 209, 182, 155, 128, 101, 74, 47, 20,
            723, 696, 669, 642, 615, 588, 561, 534, 507, 480, 453, 426, 399, 372, 345, 318, 291, 264, 237, 210, 183, 156, 129, 102, 75, 48, 21,
            724, 697, 670, 643, 616, 589, 562, 535, 508, 481, 454, 427, 400, 373, 346, 319, 292, 265, 238, 211, 184, 157, 130, 103, 76, 49, 22,
            725, 698, 671, 644, 617, 590, 563, 536, 509, 482, 455, 428, 401, 374, 347, 320, 293, 266, 239, 212, 185, 158, 131, 104, 77, 50, 23,
            726, 699, 672, 645, 618, 591, 564, 537, 510, 483, 456, 429, 402, 375, 348, 321, 294, 267, 240, 213, 186, 159, 132, 105, 78, 51, 24,
            727, 700, 673, 646, 619, 592, 565, 538, 511, 484, 457, 430, 403, 376, 349, 322, 295, 268, 241, 214, 187, 160, 133, 106, 79, 52, 25,
            728, 701, 674, 647, 620, 593, 566, 539, 512, 485, 458, 431, 404, 377, 350, 323, 296, 269, 242, 215, 188, 161, 134, 107, 80, 53, 26
        };
        public const float NoiseDoseRateGyMin = 0.0150f;

        /// <summary>
        /// Calibration-file key names returned by GetDetectorCalfileKeyNameFromDetectorKey for keys
        /// whose enum names don't lowercase to these strings.
        /// </summary>
        protected const string TwoDArray729 = "2darray729";
        protected const string TwoDArray729xdr = "2darrayxdr";
        protected const string Octavius729 = "octaviusdetector729";
        protected const string Octavius729XDR = "octaviusdetector729xdr";
        /// <summary>
        /// Marker text that identifies the line carrying the detector key name in ReadCalibFile.
        /// </summary>
        protected const string SerialNumber = "Serial-No";
        protected const string Space = " ";

        /// <summary>
        /// Chamber number compared against a single deactivated chamber in GetDeactivationInfo; it
        /// stays 0 unless a derived class sets it.
        /// </summary>
        protected int m_nCenterChamber;

        #endregion // Constants and Fields

        #region Construction and Initialization

        /// <summary>
        /// MaxChambers is not set here and remains 0 until a derived class assigns it, which
        /// matters for the percentage thresholds in GetDeactivationInfo.
        /// </summary>
        protected DeactivatedChambersBase(mimenixDetectorKey p_eDetectorKey)
        {
            DetectorKey = p_eDetectorKey;

            Chambers = new List<int>(); ;
            ChambersUsed = new Dictionary<int, IList<int>>();
        }

        /// <summary>
        /// Called at the end of every Init, after Chambers has been updated, so derived classes can
        /// build neighbor data from the current chamber list.
        /// </summary>
        protected abstract void InitNeighbors();

        // evaluate teh cal file and at the same time read out the content of the DC: and UC: lines:
        public static mimenixDetectorKey ReadCalibFile(string p_strCalibFileName, out string p_strDC, out string p_strUC)
        {
            // None means no Serial-No line has matched a key yet; once a key is found, later
            // Serial-No lines are ignored.
            mimenixDetectorKey eResults = mimenixDetectorKey.None;
            string strDC = string.Empty;
            string strUC = string.Empty;

            string strLastLine = string.Empty;
            string strLine = string.Empty;

            // The whole file is read before any validation, because the chamber-count check needs
            // the last non-empty line.
            using (StreamReader reading = new StreamReader(p_strCalibFileName))
            {
                while (!reading.EndOfStream)
                {
                    // Empty lines are skipped before strLastLine is updated, so trailing blank
                    // lines don't hide the count line.
                    strLine = reading.ReadLine();

                    // skip empty lines
                    if (string.IsNullOrEmpty(strLine))
                        continue;

                    if (eResults == mimenixDetectorKey.None)
                        if (strLine.Contains(SerialNumber))
                            eResults = GetDetectorKeyFromDetectorCalfileKeyName(strLine);

                    // Spaces are removed only for the prefix test, so "DC :1;2" also matches,
                    // while the stored DC/UC value keeps the original line; a later DC: or UC:
                    // line replaces an earlier one.
                    string strLineNoSpace = strLine.Replace(Space, string.Empty);

                    if (strLineNoSpace.StartsWith("DC:"))
                        strDC = strLine;

                    else if (strLineNoSpace.StartsWith("UC:"))
                        strUC = strLine;

                    // After the loop this holds the last non-empty line, which is expected to
                    // begin with "CLF" plus the chamber count.
                    strLastLine = strLine;
                }
            }

            // Keys that can't be told apart by the Serial-No line alone are resolved from the
            // count line; StarCheck may turn into StarCheckMaxi; all other keys must match their
            // physical chamber count or ValidateLine throws.
            switch (eResults)
            {
                // following line for legacy calibration files
                case mimenixDetectorKey.None:
                case mimenixDetectorKey.StarCheckMaxi:
                case mimenixDetectorKey.TwoDArrayDemo:
                    // For example, a last line starting "CLF1405" yields Octavius_1500, even when
                    // the Serial-No line named StarCheckMaxi.
                    eResults = GetKeyLegacyStyle(strLastLine);
                    break;
                case mimenixDetectorKey.StarCheck:
                    eResults = ValidateLineAndGetKeyStarcheck(eResults, strLastLine);
                    break;
                default:
                    ValidateLine(eResults, strLastLine);
                    break;
            }

            // The out parameters are assigned only after this check, so a thrown exception leaves
            // the caller's variables unassigned.
            if (eResults == mimenixDetectorKey.None)
                throw new Exception(string.Format("Invalid calibration file. {0}", p_strCalibFileName));

            p_strDC = strDC;
            p_strUC = strUC;

            return eResults;
        }

        /// <summary>
        /// Maps the leading "CLF" plus four-digit count of the last calibration line to a key by
        /// plain prefix tests; an unknown count gives None, which ReadCalibFile turns into an
        /// exception.
        /// </summary>
        public static mimenixDetectorKey GetKeyLegacyStyle(string p_strLastLine)
        {
            if (p_strLastLine.StartsWith("CLF0729"))
                return mimenixDetectorKey.Octavius_729;

            if (p_strLastLine.StartsWith("CLF0977"))
                return mimenixDetectorKey.Octavius_1000;

            if (p_strLastLine.StartsWith("CLF1405"))
                return mimenixDetectorKey.Octavius_1500;

            if (p_strLastLine.StartsWith("CLF2809"))
                return mimenixDetectorKey.Octavius_3000;

            if (p_strLastLine.StartsWith("CLF0725"))
                return mimenixDetectorKey.StarCheckMaxi;

            if (p_strLastLine.StartsWith("CLF0597"))
                return mimenixDetectorKey.StarCheck;

            return mimenixDetectorKey.None;
        }

        /// <summary>
        /// Accepts only StarCheck; the line is checked first against "CLF0" followed by the
        /// physical chamber count, then against the legacy count 725, which selects StarCheckMaxi
        /// instead.
        /// </summary>
        internal static mimenixDetectorKey ValidateLineAndGetKeyStarcheck(mimenixDetectorKey p_oKey, string p_strLastLine)
        {
            string strByIndexSize;
            bool bByIndexSize, bByCalFileLegacy = false;
            switch (p_oKey)
            {
                case mimenixDetectorKey.StarCheck:
                    // "CLF0" plus the count produces a four-digit field only when the count has
                    // three digits.
                    strByIndexSize = string.Format("CLF0{0}", DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.StarCheck).GetPhysicalChambersCount());
                    break;
                default:
                    throw new ArgumentOutOfRangeException(string.Format("Member ValidateLineAndGetKey exists for legacy reasons and should not be used for detector {0}", p_oKey));
            }

            bByIndexSize = p_strLastLine.StartsWith(strByIndexSize);
            if (!bByIndexSize)
            {
                // With MAXCHAMBER_STARMAXI_CALIBRATIONFILE_LEGACY = 725 this tests for "CLF0725".
                strByIndexSize = string.Format("CLF0{0}", MAXCHAMBER_STARMAXI_CALIBRATIONFILE_LEGACY);
                bByCalFileLegacy = p_strLastLine.StartsWith(strByIndexSize);
            }

            if (bByIndexSize)
                return mimenixDetectorKey.StarCheck;
            if (bByCalFileLegacy)
                return mimenixDetectorKey.StarCheckMaxi;

            // Reached when neither prefix matched; the message lists both accepted counts.
            throw new Exception(string.Format("Wrong number of calib values for device {0}, expected: {1} or {2}", GetDetectorCalfileKeyNameFromDetectorKey(mimenixDetectorKey.StarCheck), DetectorArrayInfoFactory.GetDetectorArrayInfo(mimenixDetectorKey.StarCheck).GetPhysicalChambersCount(), MAXCHAMBER_STARMAXI_CALIBRATIONFILE_LEGACY));
        }

        /// <summary>
        /// Throws unless the last calibration line starts with "CLF" and the expected count
        /// zero-padded to four digits, for example 977 becomes "CLF0977".
        /// </summary>
        internal static void ValidateLine(mimenixDetectorKey p_oKey, string p_strLastLine)
        {
            int maxChambers;
            switch (p_oKey)
            {
                case mimenixDetectorKey.StarCheckMaxi:
                case mimenixDetectorKey.StarCheckMaxiMR:
                    // For both StarCheckMaxi keys the legacy count 725 is accepted first, and the
                    // physical chamber count is tried only if that fails.
                    maxChambers = MAXCHAMBER_STARMAXI_CALIBRATIONFILE_LEGACY;
                    if (p_strLastLine.StartsWith(string.Format("CLF{0:D4}", maxChambers)))
                        return;
                    maxChambers = DetectorArrayInfoFactory.GetDetectorArrayInfo(p_oKey).GetPhysicalChambersCount();
                    if (!p_strLastLine.StartsWith(string.Format("CLF{0:D4}", maxChambers)))
                        throw new Exception(string.Format("Wrong number of calib values for device {0}, expected: {1} or {2}.", GetDetectorCalfileKeyNameFromDetectorKey(p_oKey), maxChambers, MAXCHAMBER_STARMAXI_CALIBRATIONFILE_LEGACY));
                    break;

                // Every other key must match exactly its physical chamber count as reported by
                // DetectorArrayInfoFactory.
                default:
                    maxChambers = DetectorArrayInfoFactory.GetDetectorArrayInfo(p_oKey).GetPhysicalChambersCount();
                    if (!p_strLastLine.StartsWith(string.Format("CLF{0:D4}", maxChambers)))
                        throw new Exception(string.Format("Wrong number of calib values for device {0}, expected: {1}", GetDetectorCalfileKeyNameFromDetectorKey(p_oKey), maxChambers));
                    break;
            }
        }

        /// <summary>
        /// Builds the name a Serial-No line is expected to start with; TwoDArray and TwoDArrayDemo
        /// share "2darray729", so the reverse lookup must skip one of them.
        /// </summary>
        internal static string GetDetectorCalfileKeyNameFromDetectorKey(mimenixDetectorKey p_eKey)
        {
            switch (p_eKey)
            {
                case mimenixDetectorKey.TwoDArray:
                case mimenixDetectorKey.TwoDArrayDemo:
                    return TwoDArray729;
                case mimenixDetectorKey.TwoDArrayXDR:
                    return TwoDArray729xdr;
                case mimenixDetectorKey.Octavius_729:
                    return Octavius729;
                case mimenixDetectorKey.Octavius_729XDR:
                    return Octavius729XDR;
                case mimenixDetectorKey.StarCheckMaxiMR:
                case mimenixDetectorKey.LA48:
                    // Trailing 'I' characters are trimmed from the enum name, then underscores are
                    // removed and the result is lowercased.
                    return p_eKey.ToString().TrimEnd('I').Replace("_", string.Empty).ToLower();
                default:
                    // For example, Octavius_1000 becomes "octavius1000".
                    return p_eKey.ToString().Replace("_", string.Empty).ToLower();
            }
        }

        /// <summary>
        /// Normalizes the line by lowercasing it and removing spaces, then returns the first key
        /// whose calfile name the line starts with, or None if none does.
        /// </summary>
        internal static mimenixDetectorKey GetDetectorKeyFromDetectorCalfileKeyName(string p_strName)
        {
            string strName = p_strName.ToLower();
            strName = strName.Replace(Space, string.Empty);

            // get keys sorted by length of string decreasing
            var lstAllKeys = Enum.GetValues(typeof(mimenixDetectorKey)).OfType<mimenixDetectorKey>().OrderByDescending(s => s.ToString().Length);
            foreach (var eAllKeys in lstAllKeys)
            {
                // skip the second key that shares the key name '2darray729'
                if (eAllKeys == mimenixDetectorKey.TwoDArrayDemo)
                    continue;

                // Longer enum names are tried first so that, for example, Octavius_729XDR
                // ("octaviusdetector729xdr") is matched before Octavius_729
                // ("octaviusdetector729"), which is a prefix of it.
                if (strName.StartsWith(GetDetectorCalfileKeyNameFromDetectorKey(eAllKeys)))
                    return eAllKeys;
            }

            return mimenixDetectorKey.None;
        }

        #endregion // Construction and Initialization

        #region Properties and Indexers

        /// <summary>
        /// Key of the detector this instance was built for; compared in IsValidDetectorKey and used
        /// to choose index mapping and thresholds.
        /// </summary>
        public mimenixDetectorKey DetectorKey { get; protected set; }

        /// <summary>
        /// Total chamber count used as the base for the percentage checks in GetDeactivationInfo.
        /// </summary>
        public int MaxChambers { get; protected set; }

        /// <summary>
        /// Deactivated chamber numbers (1-based) in the order Init first met them, without
        /// duplicates.
        /// </summary>
        public IList<int> Chambers { get; protected set; }

        /// <summary>
        /// Filled by InterpolateChambers: key is a deactivated chamber, value the chambers its
        /// interpolated value was built from.
        /// </summary>
        public Dictionary<int, IList<int>> ChambersUsed { get; private set; }

        /// <summary>
        /// Joins each list of used chambers with ',' and the lists with ';', leaving out the keys;
        /// {5:[4,6], 9:[8,10]} gives "4,6;8,10".
        /// </summary>
        public string ChambersUsedAsString
        {
            get
            {
                if (ChambersUsed.Count == 0)
                    return string.Empty;

                StringBuilder strBuilder = new StringBuilder();
                int nLine = 0;
                // Groups appear in the dictionary's enumeration order.
                foreach (int key in ChambersUsed.Keys)
                {
                    int nRow = 0;
                    StringBuilder strBuilderRow = new StringBuilder();
                    IList<int> lstChambers = ChambersUsed[key];
                    foreach (int value in lstChambers)
                    {
                        if (nRow == 0)
                            strBuilderRow.AppendFormat("{0}", value);
                        else
                            strBuilderRow.AppendFormat(",{0}", value);
                        nRow++;
                    }

                    // Only the first group is written without a leading ';'; nLine is just a
                    // first-group flag.
                    if (nLine == 0)
                    {
                        strBuilder.AppendFormat("{0}", strBuilderRow);
                        nLine++;
                    }
                    else
                        strBuilder.AppendFormat(";{0}", strBuilderRow);
                }

                return strBuilder.ToString();
            }
        }

        #endregion // Properties and Indexers

        #region Methods

        /// <summary>
        /// Lists the deactivated chambers separated by ';', for example "3;17;42", or an empty
        /// string when none are set.
        /// </summary>
        public override string ToString()
        {
            if (Chambers.Count == 0)
                return string.Empty;

            StringBuilder strBuilder = new StringBuilder();
            for (int i = 0; i < Chambers.Count; i++)
            {
                if (i == 0)
                    strBuilder.AppendFormat("{0}", Chambers[i]);
                else
                    strBuilder.AppendFormat(";{0}", Chambers[i]);
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Linear search over Chambers by chamber number, not by array index.
        /// </summary>
        public bool IsDeactivated(int p_nChamberNumber)
        {
            return Chambers.Contains(p_nChamberNumber);
        }

        public bool SortedByChamber { get; set; }

        /// <summary>
        /// Besides an exact match, an instance with key None accepts TwoDArrayDemo and
        /// StarCheckMaxi, and a TwoDArray instance also accepts TwoDArrayXDR.
        /// </summary>
        public bool IsValidDetectorKey(mimenixDetectorKey p_eDetectorKey)
        {
            if (DetectorKey == p_eDetectorKey)
                return true;

            if (DetectorKey == mimenixDetectorKey.None)
                if ((p_eDetectorKey == mimenixDetectorKey.TwoDArrayDemo) || p_eDetectorKey == mimenixDetectorKey.StarCheckMaxi)
                    return true;

            switch (DetectorKey)
            {
                case mimenixDetectorKey.TwoDArray:
                    if (p_eDetectorKey == mimenixDetectorKey.TwoDArrayXDR)
                        return true;
                    break;
            }

            return false;
        }

        /// <summary>
        /// Virtual so derived classes can reset their own neighbor data along with both
        /// collections.
        /// </summary>
        public virtual void Clear()
        {
            Chambers.Clear();
            ChambersUsed.Clear();
        }

        /// <summary>
        /// Adds chamber numbers from a DC or UC line to Chambers without clearing it first; a line
        /// that contains neither "DC" nor "UC" leaves everything unchanged and skips InitNeighbors.
        /// </summary>
        public void Init(string p_strDeactivatedCambers)
        {
            char[] arrSeparation = { ':', ';', ',' }; // ':' ';' are used in DC:(chamberList) and UC:(chamberlist)
            string strDeactivatedChambers = p_strDeactivatedCambers;
            // The index is only used as a presence test; numbers are taken from the whole string,
            // not from this position on.
            int nIndex = strDeactivatedChambers.IndexOf("DC");

            if (nIndex < 0)
            {
                nIndex = strDeactivatedChambers.IndexOf("UC");
                if (nIndex < 0)
                    return;
            }

            // For example "DC: 12; 40,41" becomes "DC:12;40,41" and splits into "DC", "12", "40",
            // "41", giving chambers 12, 40 and 41.
            strDeactivatedChambers = strDeactivatedChambers.Replace(Space, string.Empty);
            string[] p = strDeactivatedChambers.Split(arrSeparation);
            if (p.Length == 0)
                return;
            foreach (string s in p)
            {
                // Empty tokens from doubled or trailing separators and the DC/UC labels are
                // skipped.
                if (string.IsNullOrEmpty(s) || s.StartsWith("DC") || s.StartsWith("UC"))
                    continue;
                // Any other non-numeric token makes Convert.ToInt32 throw a FormatException,
                // leaving Chambers partly filled.
                int n = Convert.ToInt32(s);
                if (!Chambers.Contains(n))
                    Chambers.Add(n);
            }

            // Runs even when no chamber number was found, so derived neighbor data always reflects
            // the current Chambers.
            InitNeighbors(); // local function implemented by the derived class
        }

        /// <summary>
        /// Replaces the value of each deactivated chamber in place, in Chambers order; because
        /// results are written as they are computed, a later chamber's interpolation sees values
        /// already replaced for earlier ones.
        /// </summary>
        public virtual void InterpolateChambers(float[] p_arrValues, float p_fIntervalTime)
        {
            ChambersUsed.Clear();
            if (Chambers.Count == 0)
                return;
            for (int i = 0; i < Chambers.Count; i++)
            {
                IList<int> arrUsedChambers = new List<int>();
                int nChamber = Chambers[i];
                // The derived interpolation fills arrUsedChambers with the chambers it read.
                float fValue = InterpolateChamber(p_arrValues, nChamber, arrUsedChambers, p_fIntervalTime);
                // make sure, that the right array element is changed
                p_arrValues[_GetChamberIndex(nChamber)] = fValue;
                // ChambersUsed was cleared at the start, so it only describes this call.
                ChambersUsed.Add(Chambers[i], arrUsedChambers);
            }
        }

        /// <summary>
        /// Same procedure as the float overload, working directly on a double array.
        /// </summary>
        public virtual void InterpolateChambers(double[] p_arrValues, float p_fIntervalTime)
        {
            ChambersUsed.Clear();
            if (Chambers.Count == 0)
                return;
            for (int i = 0; i < Chambers.Count; i++)
            {
                IList<int> arrUsedChambers = new List<int>();
                int nChamber = Chambers[i];
                double fValue = InterpolateChamber(p_arrValues, nChamber, arrUsedChambers, p_fIntervalTime);
                // make sure, that the right array element is changed
                p_arrValues[_GetChamberIndex(nChamber)] = fValue;
                ChambersUsed.Add(Chambers[i], arrUsedChambers);
            }
        }

        /// <summary>
        /// Converts the whole array to double on every call and narrows the result back to float;
        /// used chambers are reported through the shared list.
        /// </summary>
        public virtual float InterpolateChamber(float[] p_arrValues, int p_nChamber, IList<int> p_arrUsedChambers, float p_fIntervalTime)
        {
            double[] p_arrValuesDouble = Array.ConvertAll<float, double>(p_arrValues, Convert.ToDouble);
            return (float)InterpolateChamber(p_arrValuesDouble, p_nChamber, p_arrUsedChambers, p_fIntervalTime);
        }

        /// <summary>
        /// Base version always throws; derived classes must override it to provide the interpolated
        /// value for p_nChamber.
        /// </summary>
        public virtual double InterpolateChamber(double[] p_arrValues, int p_nChamber, IList<int> p_arrUsedChambers, float p_fIntervalTime)
        {
            throw new NotImplementedException("InterpolateChamber must be implemented");
        }

        /// <summary>
        /// Passing any type other than Invalid returns that type with its message; Invalid asks for
        /// the type to be derived from the current Chambers and MaxChambers.
        /// </summary>
        public virtual DeactivationInfo GetDeactivationInfo(DeactivationType p_oType)
        {
            DeactivationInfo oInfo = default(DeactivationInfo);
            oInfo.Message = string.Empty;
            oInfo.Type = DeactivationType.Invalid;
            oInfo.ChamberNumber = 0;

            if (p_oType != DeactivationType.Invalid) // invalid indicates auto evaluation, otherwise use explicit value to output messages from type
            {
                oInfo.Type = p_oType;
                oInfo.Message = GetDeactivationMessage(p_oType);
                return oInfo;
            }

            // With no deactivated chambers the type is None, and the message stays empty.
            if (Chambers.Count == 0)
            {
                oInfo.Type = DeactivationType.None;
                return oInfo;
            }

            // One chamber is reported as CenterChamber when it equals m_nCenterChamber, otherwise
            // as SingleChambers, along with its number.
            if (Chambers.Count == 1)
            {
                oInfo.Type = DeactivationType.SingleChambers;
                if (Chambers[0] == m_nCenterChamber)
                    oInfo.Type = DeactivationType.CenterChamber;

                oInfo.Message = GetDeactivationMessage(oInfo.Type);
                oInfo.ChamberNumber = Chambers[0];
                return oInfo;
            }

            // StarCheckMaxi uses a 10 % threshold and all other keys 1 %; with MaxChambers = 729
            // the 1 % limit is 7.29, so 8 chambers give MoreThanOnePercent.
            if (DetectorKey == mimenixDetectorKey.StarCheckMaxi)
            {
                if (Chambers.Count > MaxChambers * 0.1)
                {
                    oInfo.Type = DeactivationType.MoreThanTenPercent;
                    oInfo.Message = GetDeactivationMessage(oInfo.Type);
                    return oInfo;
                }
            }
            else if (Chambers.Count > MaxChambers * 0.01)
            {
                oInfo.Type = DeactivationType.MoreThanOnePercent;
                oInfo.Message = GetDeactivationMessage(oInfo.Type);
                return oInfo;
            }

            // Two or more chambers that stay under the threshold fall through here with type
            // Invalid and an empty message.
            return oInfo;
        }

        /// <summary>
        /// Returns the user-facing text for a type; Invalid and any unlisted type give an empty
        /// string.
        /// </summary>
        protected string GetDeactivationMessage(DeactivationType p_oType)
        {
            switch (p_oType)
            {
                case DeactivationType.None:
                    return "No deactivated detectors.";

                case DeactivationType.SingleChambers:
                    return "Single detectors deactivated, interpolation activated.";
                case DeactivationType.CenterChamber:
                    return "Center detector deactivated, interpolation activated.";
                case DeactivationType.ThreeOrLess:
                    return "Adjacent detectors deactivated, interpolation activated.";
                case DeactivationType.MoreThanThree:
                case DeactivationType.MoreThanOnePercent:
                case DeactivationType.MoreThanTenPercent:
                    return "Group of detectors deactivated, interpolation activated.\nThe use of this device is no longer recommended.";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Takes a 1-based chamber number; values outside 1 to 729 index outside the table and
        /// throw IndexOutOfRangeException.
        /// </summary>
        public static int GetIndexOfChamberOctavius729(int p_nChamberNumber)
        {
            return ms_arrChamberChannelIndex729[p_nChamberNumber - 1];
        }

        /// <summary>
        /// Converts a 1-based chamber number into the index of its value in a measurement array.
        /// </summary>
        protected int _GetChamberIndex(int p_nChamber)
        {
            // The lookup table applies only to the Octavius-729 family when the data is not
            // already in chamber order.
            if (IsOctavius729(DetectorKey) && (SortedByChamber == false))
                return GetIndexOfChamberOctavius729(p_nChamber);

            // Otherwise values are assumed to be stored in chamber order, so chamber 5 maps to
            // index 4.
            return p_nChamber - 1;
        }


        /// <summary>
        /// Lists the keys that share the 729-chamber index table in _GetChamberIndex.
        /// </summary>
        public static bool IsOctavius729(mimenixDetectorKey p_oDetectorKey)
        {
            switch (p_oDetectorKey)
            {
                case mimenixDetectorKey.TwoDArrayDemo:
                case mimenixDetectorKey.Octavius_729:
                case mimenixDetectorKey.Octavius_729XDR:
                case mimenixDetectorKey.TwoDArrayXDR:
                case mimenixDetectorKey.TwoDArray:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Scales a fixed per-second noise dose by the interval length; for a 10 s interval this
        /// gives 0.8 × 0.00025 × 10 = 0.002 Gy.
        /// </summary>
        public static float GetNoiseDosePerIntervalValueGy(float p_fIntervalTimeS)
        {
            // 80% of the noise dose per second, scaled by the interval time
            return (float)(0.8 * (0.00024999998f * p_fIntervalTimeS));
        }
        #endregion // Methods

        #region NeighborChambers

        /// <summary>
        /// A list of int pairs for derived classes' neighbor data; it always starts with four
        /// zeroed pairs.
        /// </summary>
        protected class NeighborChambers : List<int[]>
        {
            public NeighborChambers()
            {
                ClearNeighbors();
            }

            /// <summary>
            /// Resets the list to exactly four new two-element arrays, all zero, so earlier entries
            /// are dropped and not reused.
            /// </summary>
            public void ClearNeighbors()
            {
                Clear();
                for (int i = 0; i < 4; i++)
                {
                    int[] arrNeighbor = new int[2];
                    Add(arrNeighbor);
                }
            }
        }

        #endregion // NeighborChambers
    }
    #endregion

}
