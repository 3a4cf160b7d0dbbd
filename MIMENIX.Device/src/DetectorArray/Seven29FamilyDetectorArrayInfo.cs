using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Matrix;
using co = MIMENIX.Device.DetectorArray;


/*$RCSfile: Seven29FamilyDetectorArrayInfo.cs,v $  $Revision: 3.6 $ $Date: 2016/03/09 13:08:44 $*/
namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Implementation of <see cref="IDetectorArrayInfo"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Seven29FamilyDetectorArrayInfo : IDetectorArrayInfo
    {
        #region Public Constants

        /// <summary>
        /// Number of chambers.
        /// </summary>
        public const int COUNTOFCHAMBERS = 729;

        /// <summary>
        /// Number of rows.
        /// </summary>
        public const int COUNTOFROWS = 27;

        /// <summary>
        /// Number of columns.
        /// </summary>
        public const int COUNTOFCOLUMNS = 27;

        /// <summary>
        /// Offset on x-axis of top left-hand corner chamber of detector array.
        /// </summary>
        public const float TOPLEFTHANDCORNERX = -130.0F;

        /// <summary>
        /// Offset on y-axis of top left-hand corner chamber of detector array.
        /// </summary>
        public const float TOPLEFTHANDCORNERY = 130.0F;

        /// <summary>
        /// Width of detector array.
        /// </summary>
        public const float ARRAYWIDTH = 260.0F;

        /// <summary>
        /// Distance between neighboured measurement points.
        /// </summary>
        public const float RESOLUTIONCROSSPLANE = 10.0F;

        /// <summary>
        /// Distance between neighboured measurement points.
        /// </summary>
        public const float RESOLUTIONINPLANE = 10.0F;

        /// <summary>
        /// Dimension of chamber on crossplane. (= Radius of chamber)
        /// </summary>
        public const float TWODARRAYCHAMBERDIMENSIONLRMM = 5.0F;

        /// <summary>
        /// Dimension of chamber on inplane. (= Radius of chamber)
        /// </summary>
        public const float TWODARRAYCHAMBERDIMENSIONTGMM = 5.0F;

        /// <summary>
        /// Maximum size of field.
        /// </summary>
        public const float MAXFIELDSIZE = 260.0F;

        #endregion Public Constants


        #region Private Constants

        /// <summary>
        /// Number of chambers for targeted 729 merge mode.
        /// </summary>
        private const int COUNTOFCHAMBERS_MERGETARGET = 1431;

        /// <summary>
        /// Number of chambers for targeted 729 merge mode and right.
        /// </summary>
        private const int COUNTOFCHAMBERS_MERGERIGHT = 1431;

        /// <summary>
        /// Number of chambers for targeted 729 merge mode and right.
        /// </summary>
        private const int COUNTOFCHAMBERS_MERGETARGETRIGHT = 2809;

        #endregion Private Constants


        #region Public Static Fields

        /// <summary>
        /// Chamber numbers for detector array. The chamber number is filled row-by-row.
        /// </summary>
        /// <remarks>The select matrix row order is from 'a' to 'z'; this is the order we use for array.</remarks>
        public static readonly short[] msro_sChamberNumberArray = new short[] {
			  27,  54,  81, 108, 135, 162, 189, 216, 243, 270, 297, 324, 351, 378, 405, 432, 459, 486, 513, 540, 567, 594, 621, 648, 675, 702, 729,
			  26,  53,  80, 107, 134, 161, 188, 215, 242, 269, 296, 323, 350, 377, 404, 431, 458, 485, 512, 539, 566, 593, 620, 647, 674, 701, 728,
			  25,  52,  79, 106, 133, 160, 187, 214, 241, 268, 295, 322, 349, 376, 403, 430, 457, 484, 511, 538, 565, 592, 619, 646, 673, 700, 727,
			  24,  51,  78, 105, 132, 159, 186, 213, 240, 267, 294, 321, 348, 375, 402, 429, 456, 483, 510, 537, 564, 591, 618, 645, 672, 699, 726,
			  23,  50,  77, 104, 131, 158, 185, 212, 239, 266, 293, 320, 347, 374, 401, 428, 455, 482, 509, 536, 563, 590, 617, 644, 671, 698, 725,
			  22,  49,  76, 103, 130, 157, 184, 211, 238, 265, 292, 319, 346, 373, 400, 427, 454, 481, 508, 535, 562, 589, 616, 643, 670, 697, 724,
			  21,  48,  75, 102, 129, 156, 183, 210, 237, 264, 291, 318, 345, 372, 399, 426, 453, 480, 507, 534, 561, 588, 615, 642, 669, 696, 723,
			  20,  47,  74, 101, 128, 155, 182, 209, 236, 263, 290, 317, 344, 371, 398, 425, 452, 479, 506, 533, 560, 587, 614, 641, 668, 695, 722,
			  19,  46,  73, 100, 127, 154, 181, 208, 235, 262, 289, 316, 343, 370, 397, 424, 451, 478, 505, 532, 559, 586, 613, 640, 667, 694, 721,
			  18,  45,  72,  99, 126, 153, 180, 207, 234, 261, 288, 315, 342, 369, 396, 423, 450, 477, 504, 531, 558, 585, 612, 639, 666, 693, 720,
			  17,  44,  71,  98, 125, 152, 179, 206, 233, 260, 287, 314, 341, 368, 395, 422, 449, 476, 503, 530, 557, 584, 611, 638, 665, 692, 719,
			  16,  43,  70,  97, 124, 151, 178, 205, 232, 259, 286, 313, 340, 367, 394, 421, 448, 475, 502, 529, 556, 583, 610, 637, 664, 691, 718,
			  15,  42,  69,  96, 123, 150, 177, 204, 231, 258, 285, 312, 339, 366, 393, 420, 447, 474, 501, 528, 555, 582, 609, 636, 663, 690, 717,
			  14,  41,  68,  95, 122, 149, 176, 203, 230, 257, 284, 311, 338, 365, 392, 419, 446, 473, 500, 527, 554, 581, 608, 635, 662, 689, 716,
			  13,  40,  67,  94, 121, 148, 175, 202, 229, 256, 283, 310, 337, 364, 391, 418, 445, 472, 499, 526, 553, 580, 607, 634, 661, 688, 715,
			  12,  39,  66,  93, 120, 147, 174, 201, 228, 255, 282, 309, 336, 363, 390, 417, 444, 471, 498, 525, 552, 579, 606, 633, 660, 687, 714,
			  11,  38,  65,  92, 119, 146, 173, 200, 227, 254, 281, 308, 335, 362, 389, 416, 443, 470, 497, 524, 551, 578, 605, 632, 659, 686, 713,
			  10,  37,  64,  91, 118, 145, 172, 199, 226, 253, 280, 307, 334, 361, 388, 415, 442, 469, 496, 523, 550, 577, 604, 631, 658, 685, 712,
			   9,  36,  63,  90, 117, 144, 171, 198, 225, 252, 279, 306, 333, 360, 387, 414, 441, 468, 495, 522, 549, 576, 603, 630, 657, 684, 711,
			   8,  35,  62,  89, 116, 143, 170, 197, 224, 251, 278, 305, 332, 359, 386, 413, 440, 467, 494, 521, 548, 575, 602, 629, 656, 683, 710,
			   7,  34,  61,  88, 115, 142, 169, 196, 223, 250, 277, 304, 331, 358, 385, 412, 439, 466, 493, 520, 547, 574, 601, 628, 655, 682, 709,
			   6,  33,  60,  87, 114, 141, 168, 195, 222, 249, 276, 303, 330, 357, 384, 411, 438, 465, 492, 519, 546, 573, 600, 627, 654, 681, 708,
			   5,  32,  59,  86, 113, 140, 167, 194, 221, 248, 275, 302, 329, 356, 383, 410, 437, 464, 491, 518, 545, 572, 599, 626, 653, 680, 707,
			   4,  31,  58,  85, 112, 139, 166, 193, 220, 247, 274, 301, 328, 355, 382, 409, 436, 463, 490, 517, 544, 571, 598, 625, 652, 679, 706,
			   3,  30,  57,  84, 111, 138, 165, 192, 219, 246, 273, 300, 327, 354, 381, 408, 435, 462, 489, 516, 543, 570, 597, 624, 651, 678, 705,
			   2,  29,  56,  83, 110, 137, 164, 191, 218, 245, 272, 299, 326, 353, 380, 407, 434, 461, 488, 515, 542, 569, 596, 623, 650, 677, 704,
			   1,  28,  55,  82, 109, 136, 163, 190, 217, 244, 271, 298, 325, 352, 379, 406, 433, 460, 487, 514, 541, 568, 595, 622, 649, 676, 703
			  };

        #endregion

        #region Private Fields

        /// <summary>
        /// Detector key of device.
        /// </summary>
        private readonly mimenixDetectorKey m_eDetectorKey;

        /// <summary>
        /// Dictionary with matrix info objects for different data processing types.
        /// </summary>
        private readonly Dictionary<MatrixDataProcessedType, IMatrixInfo> m_oMatrixInfoDictionary;

        /// <summary>
        /// Information that corrections are stored in a read-only.
        /// </summary>
        private readonly bool m_bAreCorrectionsReadOnly = true;
        #endregion Private Fields


        #region Public Constructor

        /// <summary>
        /// Constructor of <see cref="Seven29FamilyDetectorArrayInfo"/>.
        /// </summary>
        /// <param name="p_eDetectorKey">Detector key of device.</param>
        /// <exception cref="System.Exception">Thrown if value of <paramref name="p_eDetectorKey"/> not equal to
        /// <see cref="MIMENIX.Device.DetectorArray.Constants.mimenixDetectorKey.Octavius_729"/>
        /// <see cref="MIMENIX.Device.DetectorArray.Constants.mimenixDetectorKey.TwoDArrayXDR"/>
        /// <see cref="MIMENIX.Device.DetectorArray.Constants.mimenixDetectorKey.TwoDArray"/>
        /// <see cref="MIMENIX.Device.DetectorArray.Constants.mimenixDetectorKey.Octavius_729XDR"/>
        /// <see cref="MIMENIX.Device.DetectorArray.Constants.mimenixDetectorKey.TwoDArrayDemo"/>
        /// </exception>
        public Seven29FamilyDetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
        {
            // The maximum field size is set before anything that can throw, so it is 260 mm square
            // for every supported key, matching the 27 chambers at 10 mm pitch from -130 mm to
            // +130 mm.
            MaxFieldSize = new FieldSize(MAXFIELDSIZE);
            m_eDetectorKey = p_eDetectorKey;
            m_oMatrixInfoDictionary = new Dictionary<MatrixDataProcessedType, IMatrixInfo>();
            // Only the five keys of this family get matrix info entries. Any other key leaves the
            // dictionary empty, and the second switch below then throws, so no half-built object
            // is ever returned.
            switch (m_eDetectorKey)
            {
                case co.mimenixDetectorKey.TwoDArray:
                case co.mimenixDetectorKey.Octavius_729:
                case co.mimenixDetectorKey.TwoDArrayXDR:
                case co.mimenixDetectorKey.Octavius_729XDR:
                case co.mimenixDetectorKey.TwoDArrayDemo:

                    IMatrixInfo oMatrixInfo;
                    // All three processing types share the same 729-entry numbering table. Only
                    // the processed type passed in differs between the three entries.
                    oMatrixInfo = new Seven29FamilyMatrixInfo(m_eDetectorKey, MatrixDataProcessedType.Filled, msro_sChamberNumberArray);
                    // The dictionary is keyed by the DataProcessedType the matrix info reports. A
                    // second object reporting the same type would make Add throw.
                    m_oMatrixInfoDictionary.Add(oMatrixInfo.DataProcessedType, oMatrixInfo);
                    oMatrixInfo = new Seven29FamilyMatrixInfo(m_eDetectorKey, MatrixDataProcessedType.Expanded, msro_sChamberNumberArray);
                    m_oMatrixInfoDictionary.Add(oMatrixInfo.DataProcessedType, oMatrixInfo);
                    oMatrixInfo = new Seven29FamilyMatrixInfo(m_eDetectorKey, MatrixDataProcessedType.Raw, msro_sChamberNumberArray);
                    m_oMatrixInfoDictionary.Add(oMatrixInfo.DataProcessedType, oMatrixInfo);
                    break;
            }

            // This switch has two jobs: it decides whether corrections may be changed, and it is
            // the single place where unsupported keys are rejected. A new key has to be added to
            // both switches, or it either throws here or has no matrix info.
            switch (m_eDetectorKey)
            {
                case co.mimenixDetectorKey.Octavius_729:
                    m_bAreCorrectionsReadOnly = false;
                    break;

                case co.mimenixDetectorKey.TwoDArray:
                    m_bAreCorrectionsReadOnly = false;
                    break;

                case co.mimenixDetectorKey.TwoDArrayXDR:
                    m_bAreCorrectionsReadOnly = false;
                    break;

                case co.mimenixDetectorKey.Octavius_729XDR:
                    m_bAreCorrectionsReadOnly = false;
                    break;

                // I729ISO keeps the field initialiser value, so its corrections stay read-only.
                case co.mimenixDetectorKey.TwoDArrayDemo:
                    // no choice
                    break;

                default:
                    throw new Exception(string.Format("Can not instanciate detector array info object. Device key {0} is unknown.", p_eDetectorKey));
            }
        }
        #endregion Public Constructor

        #region Public Static Methods
        /// <summary>
        /// Gets chamber number by indices of row and column.
        /// </summary>
        /// <param name="p_iRowIndex">Index of row.</param>
        /// <param name="p_iColIndex">Index of column.</param>
        /// <returns>The chamber number.</returns>
        /// <exception cref="System.ArgumentException">Thrown if value of <paramref name="p_iRowIndex"/> is out of row
        /// range or value of <paramref name="p_iColIndex"/> is out of column range.</exception>
        public static int GetChamberNumber(int p_iRowIndex, int p_iColIndex)
        {
            // The fixed STARCHECK key is only passed along as a name. The numbering table is the
            // same for every key in this family, so the result does not depend on which device
            // this instance was built for.
            return DetectorArrayInfoHelper.GetChamberNumber(mimenixDetectorKey.TwoDArray.ToString(), COUNTOFROWS, COUNTOFCOLUMNS, msro_sChamberNumberArray, p_iRowIndex, p_iColIndex);
        }
        #endregion

        #region IDetectorArrayInfo<IField>

        #region Public Properties

        /// <summary>
        /// Gets the resolution of the detector array on a diagonal position. (read-only)
        /// </summary>
        public static double ResoultionDiagonal
        {
            // The distance between diagonal neighbours is sqrt(2) × 10 mm ≈ 14.14 mm. It relies on
            // the cross-plane and in-plane pitch being equal, and both are 10 mm.
            get { return Math.Sqrt(2.0) * RESOLUTIONCROSSPLANE; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets information about matrix.
        /// </summary>
        /// <param name="p_eDataProcessedType">The matrix containing data with specified type of processing.</param>
        /// <returns>Information about matrix.</returns>
        /// <exception cref="System.Exception">If value of <paramref name="p_eDataProcessedType"/> is a invalid.
        /// </exception>
        public IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
            // The comparison below is written against this named constant rather than a bare
            // literal.
            const bool TRUE = true;

            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.Filled:
                case MatrixDataProcessedType.Raw:

                    IMatrixInfo oMatrixInfo;
                    // Every supported key fills these three types in the constructor, so the
                    // lookup is expected to succeed.
                    if (m_oMatrixInfoDictionary.ContainsKey(p_eDataProcessedType) == TRUE)
                    {
                        oMatrixInfo = m_oMatrixInfoDictionary[p_eDataProcessedType];
                    }
                    else
                    {
                        // try instanciate again.
                        Trace.Assert(false, "Matrix info object should be contained in dictionary.");
                        // The fallback object is returned but not stored, so a new one is built on
                        // every call that reaches here.
                        oMatrixInfo = new Seven29FamilyMatrixInfo(m_eDetectorKey, p_eDataProcessedType, msro_sChamberNumberArray);
                    }
                    return oMatrixInfo;

                default:
                    // Merge types are rejected here even though GetPhysicalChambersCount has
                    // counts for them. IsMatrixInfoAvailable reports false for them.
                    throw new Exception(string.Format("Can not get matrix info object. Type of processing {0} is not supported.", p_eDataProcessedType));
            };
        }

        /// <summary>
        /// Returns information about availability of matrix information for specified data processing types.
        /// </summary>
        /// <param name="p_eDataProcessedType">The matrix containing data with specified type of processing.</param>
        /// <seealso cref="IMatrixInfo"/>.
        /// <returns>True if matrix info object is available, false otherwise.</returns>
        public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
        {
            // This must stay in step with GetMatrixInfo: a type that returns true here must not
            // throw there.
            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.Filled:
                case MatrixDataProcessedType.Raw:
                    return true;

                case MatrixDataProcessedType.MergeRight:
                case MatrixDataProcessedType.MergeTarget:
                case MatrixDataProcessedType.MergeTargetRight:
                default:
                    return false;
            };
        }

        /// <summary>
        /// Information that corrections are stored in a read-only.
        /// </summary>
        public bool AreCorrectionsReadOnly
        {
            get { return m_bAreCorrectionsReadOnly; }
        }

        /// <summary>
        /// Returns number of chambers.
        /// </summary>
        /// <returns>Number of chambers of detector array.</returns>
        public int GetPhysicalChambersCount()
        {
            return COUNTOFCHAMBERS;
        }

        /// <summary>
        /// Returns all available physical detector chambers for this device type.
        /// </summary>
        /// <returns>List of available chambers for this device type.</returns>
        public IList<IChamberInfo> GetPhysicalChambers()
        {
            // Chambers are numbered 1..729 in creation order, column by column. Array index i
            // holds chamber i + 1.
            IChamberInfo[] oChambers = new IChamberInfo[COUNTOFCHAMBERS];
            float xPos = TOPLEFTHANDCORNERX;
            float yPos = TOPLEFTHANDCORNERX;
            int chamber = 0;
            // Columns form the outer loop, so x is fixed for 27 chambers while y advances 10 mm
            // each step. For example, chamber 28 is the first entry of the second column, 10 mm
            // further along x.
            for (int iCol = 0; iCol < COUNTOFCOLUMNS; iCol++)
            {
                for (int iRow = 0; iRow < COUNTOFROWS; iRow++)
                {
                    ChamberInfo oChamber = new ChamberInfo(TWODARRAYCHAMBERDIMENSIONLRMM, TWODARRAYCHAMBERDIMENSIONTGMM, xPos, yPos, chamber + 1, false);
                    oChambers[chamber] = oChamber;
                    chamber++;
                    // After 27 steps y has gone past the last row. It is reset after the inner
                    // loop, before the next column starts.
                    yPos += RESOLUTIONCROSSPLANE;
                }
                yPos = TOPLEFTHANDCORNERX;
                xPos += RESOLUTIONINPLANE;
            }
            return oChambers;
        }

        /// <summary>
        /// Returns all available chambers for device type specified by data processing type.
        /// </summary>
        /// <param name="p_eDataProcessedType">The kind of process, the data should take before they added to the matrix.</param>
        /// <returns>List of available chambers for this device type.</returns>
        /// <exception cref="System.Exception">If value of <paramref name="p_eDataProcessedType"/> is a invalid.
        /// </exception>
        public IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType)
        {
            // The array length comes from the count for this type, while the loop below visits at
            // most 27 × 27 = 729 places. The type must be one GetPhysicalChambersCount accepts and
            // one GetMatrixInfo accepts, or one of the two calls throws.
            IChamberInfo[] oChambers = new IChamberInfo[GetPhysicalChambersCount(p_eDataProcessedType)];
            IList<short> sChamberNumberArray = GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray;
            float xPos = TOPLEFTHANDCORNERX;
            float yPos = TOPLEFTHANDCORNERX;
            int chamber = 0;
            for (int iCol = 0; iCol < COUNTOFCOLUMNS; iCol++)
            {
                for (int iRow = 0; iRow < COUNTOFROWS; iRow++)
                {
                    // Only places with a positive number in the table produce a chamber. Zero and
                    // negative entries are skipped, but x and y still advance, so later chambers
                    // keep their true grid positions.
                    if (sChamberNumberArray[iCol + (iRow * COUNTOFCOLUMNS)] > 0)
                    {
                        // The chamber number given here is a running count (1, 2, 3, ...), not the
                        // value from the numbering table.
                        ChamberInfo oChamber = new ChamberInfo(TWODARRAYCHAMBERDIMENSIONLRMM, TWODARRAYCHAMBERDIMENSIONTGMM, xPos, yPos, chamber + 1, false);
                        oChambers[chamber] = oChamber;
                        chamber++;
                    }
                    yPos += RESOLUTIONCROSSPLANE;
                }
                yPos = TOPLEFTHANDCORNERX;
                xPos += RESOLUTIONINPLANE;
            }
            return oChambers;
        }

        /// <summary>
        /// Returns maximum size of field.
        /// </summary>
        /// <returns>Maximum size of field.</returns>
        public IFieldSize MaxFieldSize
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns a chamber by its number.
        /// </summary>
        /// <paramref name="p_iChamberNo">Specifies the no of a chamber.</paramref>
        /// <returns>Chamber with specified chamber number.</returns>
        public IChamberInfo GetPhysicalChamber(int p_iChamberNo)
        {
            // The scan starts at the top-left corner (-130 mm, +130 mm). It moves +10 mm in x
            // along the inner loop and -10 mm in y per outer step.
            float xPos = TOPLEFTHANDCORNERX;
            float yPos = TOPLEFTHANDCORNERY;

            // Despite its name, the outer variable steps through blocks of 27 table entries, not
            // chamber numbers.
            for (int iChamberNo = 0; iChamberNo < COUNTOFCOLUMNS; iChamberNo++)
            {
                for (int iRow = 0; iRow < COUNTOFROWS; iRow++)
                {
                    // This is a linear search of up to 729 comparisons. The table holds each
                    // number from 1 to 729 exactly once, so the first match is the only one.
                    if (msro_sChamberNumberArray[iRow + (iChamberNo * COUNTOFROWS)] == p_iChamberNo)
                    {
                        // The returned chamber carries its number from the table, unlike
                        // GetPhysicalChambers, which numbers chambers by creation order.
                        return new ChamberInfo(TWODARRAYCHAMBERDIMENSIONLRMM, TWODARRAYCHAMBERDIMENSIONTGMM, xPos, yPos, msro_sChamberNumberArray[iRow + (iChamberNo * COUNTOFROWS)], false);
                    }
                    xPos += RESOLUTIONCROSSPLANE;
                }
                yPos -= RESOLUTIONINPLANE;
                xPos = TOPLEFTHANDCORNERX;
            }
            // Numbers outside 1..729, such as 0 or a negative value, never match and give null, so
            // callers must check for it.
            return null; // default value for not found
        }

        /// <summary>
        /// Returns the no of chambers for the specified data processing type.
        /// </summary>
        /// <param name="p_eDataProcessedType">The kind of process, the data should take before they added to the matrix.</param>
        /// <returns>No of chambers for the specified data processing type.</returns>
        /// <exception cref="System.Exception">If value of <paramref name="p_eDataProcessedType"/> is a invalid.
        /// </exception>
        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType)
        {
            // The first switch only filters which types are accepted. Mimenix and Raw throw here,
            // even though they have matrix info.
            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.MergeRight:
                case MatrixDataProcessedType.MergeTarget:
                case MatrixDataProcessedType.MergeTargetRight:
                    break;

                case MatrixDataProcessedType.Filled:
                case MatrixDataProcessedType.Raw:
                default:
                    throw new Exception(string.Format("Can not get number of physical chambers. Type of processing {0} is not supported.", p_eDataProcessedType));
            };

            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.Expanded:
                    // Hardware maps to the 729 physical chambers. The merge types return their
                    // fixed larger counts.
                    return COUNTOFCHAMBERS;

                case MatrixDataProcessedType.MergeTargetRight:
                    return COUNTOFCHAMBERS_MERGETARGETRIGHT;

                case MatrixDataProcessedType.MergeRight:
                    // MergeHardware uses the constant named for merge-right. It has the same
                    // value, 1431, as MergeTarget.
                    return COUNTOFCHAMBERS_MERGERIGHT;

                case MatrixDataProcessedType.MergeTarget:
                    return COUNTOFCHAMBERS_MERGETARGET;

                default:
                    throw new Exception(string.Format("Can not get number of physical chambers. Type of processing {0} is not supported.", p_eDataProcessedType));
            }
        }

        /// <summary>
        /// Returns the outline point data defining the detector.
        /// </summary>
        /// <param name="p_fScalingFactor">The scaling factor which defines which percentage of the data shall be generated. Value is in percent from zero to one.</param>
        /// <param name="p_eDataProcessedType">The kind of process, which the data should take before they added to the matrix.</param>
        /// <returns>The outline data as list of data point defining the outline of the device.</returns>
        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the outline point data defining the field size.
        /// </summary>
        /// <param name="p_fScalingFactor">The scaling factor which defines which percentage of the data shall be generated. Value is in percent from zero to one.
        /// </param>
        /// <returns>The outline data as list of data point defining the field size of the device. </returns>
        public IList<IDetectorOutline> GetFieldSizeOutlineData(float p_fScalingFactor)
        {
            IList<IDetectorOutline> oFieldOutLineList;
            // The outline depends only on the detector key and the scaling factor. It is not
            // affected by the processing type.
            OutlineData.GetFieldSizeOutlineData(DetectorKey, p_fScalingFactor, out oFieldOutLineList);
            return oFieldOutLineList;
        }

        /// <summary>
        /// Returns information if a place of chamber is intepolated or not.
        /// </summary>
        /// <seealso cref="GetChamberNumber(int, int)">Method above describes index of column and row for detector array.</seealso>
        /// <param name="p_eDataProcessedType">The matrix containing data with specified type of processing.</param>
        /// <param name="p_iRowIndex">Row index.</param>
        /// <param name="p_iColumnIndex">Column index.</param>
        /// <returns>True if chamber location is intepolated, false otherwise.</returns>
        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex)
        {
            string sText = string.Format("Class: {0}; Method: {1}",
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                System.Reflection.MethodBase.GetCurrentMethod().Name);
            throw new NotImplementedException(sText);
        }

        /// <summary>
        /// Gets the name of detector for display purposes.
        /// </summary>
        public string DetectorDisplayName
        {
            // The display name comes from the key, so all five keys share this class but keep
            // their own names.
            get { return Conversion.GetDisplayName(m_eDetectorKey); }
        }

        /// <summary>
        /// Detector key of device.
        /// </summary>
        public mimenixDetectorKey DetectorKey
        {
            get { return m_eDetectorKey; }
        }


        /// <summary>
        /// Returns the outline point data defining the area.
        /// </summary>
        /// <param name="p_fScalingFactor">The scaling factor which defines which percentage of the data shall be generated. Value is in percent from zero to one.</param>
        /// <param name="p_eDataProcessedType">The kind of process, which the data should take before they added to the matrix.</param>
        /// <param name="p_oRegion">Defined region.</param>
        /// <returns>The outline data as list of data point defining the describing the area.</returns>
        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Determines which chamber falls into a region and returns the chamber numbers as long array for
        /// the specified data processing type.
        /// </summary>
        /// <param name="p_eMatrixDataProcessedType">The kind of process data should take before they added to the matrix.</param>
        /// <param name="p_oRegion">Defined region.</param>
        /// <returns>Array of chamber numbers. Array length is equal to <see cref="GetPhysicalChambersCount(MatrixDataProcessedType)"/></returns>
        public IList<short> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eMatrixDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {
            // Merge types are refused before any work is done. Every other type falls through to
            // the hardware layout below.
            if (p_eMatrixDataProcessedType == MatrixDataProcessedType.MergeTarget ||
                 p_eMatrixDataProcessedType == MatrixDataProcessedType.MergeRight ||
                 p_eMatrixDataProcessedType == MatrixDataProcessedType.MergeTargetRight)
            {
                throw new NotImplementedException();
            }

            // The hardware layout is used whatever non-merge type was requested, so region
            // selection is based on the 729 physical chambers.
            IList<IChamberInfo> oChamberInfoList = GetPhysicalChambers(MatrixDataProcessedType.Expanded);
            IList<short> sInputOriginalChamberNumberList = new short[oChamberInfoList.Count];
            for (int iIndex = 0; iIndex < oChamberInfoList.Count; iIndex++)
            {
                // Chamber numbers stay within 1..729, so narrowing them to short cannot overflow.
                sInputOriginalChamberNumberList[iIndex] = (short)oChamberInfoList[iIndex].ChamberNumber;
            }
            return DetectorArrayInfoHelper.ChamberNumberArrayForRegion(oChamberInfoList, sInputOriginalChamberNumberList, p_oRegion);
        }

        /// <summary>
        /// Returns the number of chambers for the specified type of processing describing the region.
        /// </summary>
        /// <param name="p_eDataProcessedType">The kind of process, which the data should take before they added to the matrix.</param>
        /// <param name="p_oRegion">Defined region.</param>
        /// <returns>The number of chambers for the specified type of processing describing the region.
        /// Result is equal to <see cref="GetPhysicalChambersCount(MatrixDataProcessedType)"/></returns>.
        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the no of pixels on inplane for the specified matrix data processed type and region.
        /// </summary>
        /// <param name="p_eDataProcessedType">The kind of process, the data should take before they added to the matrix.</param>
        /// <param name="p_oRegion">Defined region.</param>
        /// <returns>No of pixels on inplane for the specified matrix data processed type and region.
        /// Result can be in a range from zero to result of <see cref="GetPhysicalChambersCount(MatrixDataProcessedType, RectangleF)"/>.</returns>
        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // The assert only reports a problem and does not stop execution. The design type is
            // fetched again for the helper call.
            Trace.Assert(Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.TwoDArray);
            // The same type restrictions as GetPhysicalChambers(type) apply, so Mimenix and Raw
            // throw there.
            IList<IChamberInfo> oChamberInfoList = GetPhysicalChambers(p_eDataProcessedType);
            return DetectorArrayInfoHelper.NoOfChambersInplaneForRegion(Conversion.GetDesignType(DetectorKey), oChamberInfoList, p_oRegion, COUNTOFCOLUMNS, COUNTOFROWS);
        }

        /// <summary>
        /// Gets the no of pixels on crossplane for the specified matrix data processed type and region.
        /// </summary>
        /// <param name="p_eDataProcessedType">The kind of process, the data should take before they added to the matrix.</param>
        /// <param name="p_oRegion">Defined region.</param>
        /// <returns>No of pixels on crossplane for the specified matrix data processed type and region.
        /// Result can be in a range from zero to result of <see cref="GetPhysicalChambersCount(MatrixDataProcessedType, RectangleF)"/>.</returns>
        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            Trace.Assert(Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.TwoDArray);
            IList<IChamberInfo> oChamberInfoList = GetPhysicalChambers(p_eDataProcessedType);
            return DetectorArrayInfoHelper.NoOfChambersCrossplaneForRegion(Conversion.GetDesignType(DetectorKey), oChamberInfoList, p_oRegion, COUNTOFCOLUMNS, COUNTOFROWS);
        }

        /// <summary>
        /// Returns information if a place of chamber is intepolated or not.
        /// </summary>
        /// <param name="p_eDataProcessedType">The matrix containing data with specified type of processing.</param>
        /// <param name="p_fDetectorCenterX">Detector center location relative detector array cetner.</param>
        /// <param name="p_fDetectorCenterY">Detector center location relative detector array cetner.</param>
        /// <returns>True if chamber location is intepolated, false otherwise.</returns>
        /// <exception cref="System.Exception">If value of <paramref name="p_eDataProcessedType"/> is a invalid.
        /// </exception>
        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            IMatrixInfo oMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            int iCol, iRow;
            // The helper maps a centre in mm, relative to the array centre, to a column and row of
            // this matrix.
            bool bLocated = DetectorArrayInfoHelper.GetColNRowByDetectorCenter(oMatrixInfo, p_fDetectorCenterX, p_fDetectorCenterY, out iCol, out iRow);
            // A centre that cannot be placed on the matrix raises an exception instead of
            // returning false.
            if (bLocated == false)
            {
                // fallback if location is not located by actual matrix data processed type
                throw new Exception(string.Format("Unable to locate detector center {0} mm / {1} mm on selected detector array.", p_fDetectorCenterX, p_fDetectorCenterY));
            }

            IList<short> sChamberNumberArray = oMatrixInfo.ChamberNumberArray;
            // A negative entry in the table marks an interpolated place. The index is row-major,
            // with the row length taken from the crossplane chamber count of this matrix info.
            return sChamberNumberArray[iCol + (iRow * oMatrixInfo.NumberOfChambersCrossplane)] < 0;
        }

        #endregion
        #endregion
    }
}
