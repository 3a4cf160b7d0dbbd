/*
 * Describes a 53 × 53 detector grid with a 5 mm pitch and serves its layout as several Int16 maps:
 * Expanded and Raw, a 729-cell ThinedOut map, MergeTarget and Filled. The 1405 chambers sit on the
 * cells where row plus column is even. GetMatrixInfo picks or builds the map for a processing
 * type. GetPhysicalChambers walks a map row by row and places a ChamberInfo, centred on the grid
 * middle, for every positive entry. Outline, region and count methods build on that list through
 * OutlineData and DetectorArrayInfoHelper. A static ThinedOut cache and the per-instance
 * m_oChamberInfoList are shared state that those calls rewrite.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Matrix;
using Conversion = MIMENIX.Device.DetectorArray.Conversion;

namespace MIMENIX.Device.DetectorArray
{

    /// <summary>
    /// Only a key whose design type is Octavius_1500 yields an instance, so every member below can
    /// rely on the fixed 53 × 53 geometry and the three static maps at the end. The attribute keeps
    /// the type from being exposed to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Octavius1500DetectorArrayInfo : IDetectorArrayInfo
    {
        #region Public members

        /// <summary>
        /// Number of Chambers on OD1500
        /// </summary>
        public const Int32 COUNTOFCHAMBERS = 1405;

        /// <summary>
        /// Number of matrix rows on OD1500
        /// </summary>
        public const Int32 COUNTOFROWS = 53;

        /// <summary>
        /// Number of matrix columns
        /// </summary>
        public const Int32 COUNTOFCOLUMNS = 53;

        /// <summary>
        /// Crossplane resolution
        /// </summary>
        public const Single RESOLUTIONCROSSPLANE = 5.0f;

        /// <summary>
        /// In plane resolution
        /// </summary>
        public const Single RESOLUTIONINPLANE = 5.0f;

        /// <summary>
        /// Chamber  crossplane resolution
        /// </summary>
        public const Single CHAMBERDIMENSION_CROSSPLANE = 5.0f;

        /// <summary>
        /// Chamber  inplane resolution
        /// </summary>
        public const Single CHAMBERDIMENSION_INPLANE = 5.0f;

        /// <summary>
        /// Max Field Size 
        /// </summary>
        public const Single MAXFIELDSIZE = 260.0f;

        /// <summary>
        /// Property providing the max field size supported by this specific detectorarray implementation.
        /// </summary>
        public IFieldSize MaxFieldSize
        {
            // Set once by the constructor to a FieldSize built from MAXFIELDSIZE (260). The
            // private setter stops callers from replacing it afterwards.
            get;
            private set;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        [Obsolete("Use contstuctor which specifies whether od is xdr or not instead.")]
        public Octavius1500DetectorArrayInfo() : this(LEGACY_DEVICEKEY)
        {
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <remarks>
        /// Only detector keys of the OCTAVIUS 1500 design type are accepted.
        /// </remarks>
        /// <param name="p_eDetectorKey"></param>
        public Octavius1500DetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
        {           
            // Validation rests on the design type that Conversion derives, not on the key itself.
            // Any key that maps to Octavius_1500 is accepted, including LEGACY_DEVICEKEY, which
            // the parameterless constructor passes.
            var t_eDetectorDesignType = Conversion.GetDesignType(p_eDetectorKey);
            switch (t_eDetectorDesignType)
            {
                case mimenixDetectorDesignType.Octavius_1500:
                    {
                        // All instance state is assigned only on this branch. The default branch
                        // throws before any of it is set, so a constructed object always has a
                        // key, a field size and a dictionary.
                        DetectorKey = p_eDetectorKey;
                        MaxFieldSize = new FieldSize(MAXFIELDSIZE);
                        // The thinned-out map is static and shared by every instance, so
                        // constructing any new instance clears it for all of them. The next
                        // ThinedOut request in GetMatrixInfo rebuilds it from the expanded map,
                        // giving the same 729 values.
                        ms_sChamberNumberArrayThinedOut = null;
                        // Starts empty. GetMatrixInfo looks here first before it builds a new
                        // matrix info for a processing type.
                        m_oMatrixInfoDictionary = new Dictionary<MatrixDataProcessedType, IMatrixInfo>();
                    }
             
                    break;
                default:
                    // Any other design type ends here, with the key named in the message. None of
                    // the assignments above have run at that point.
                    throw new ArgumentOutOfRangeException(string.Format(@"Unsupported type of Ocatvius Detector 1500 {0} detected.",p_eDetectorKey));
            }
        }
        
        /// <summary>
        /// Get the chamber number by row index and col index factored by OD1500 expanded matrix
        /// </summary>
        /// <param name="p_iRowIndex"></param>
        /// <param name="p_iColIndex"></param>
        /// <returns></returns>
        public static Int32 GetChamberNumber(Int32 p_iRowIndex, Int32 p_iColIndex)
        {
            // Being static, this has no instance key: it always passes the legacy key's text, the
            // 53 × 53 size and the expanded map to the helper. Any range handling of the two
            // indices is up to the helper.
            return DetectorArrayInfoHelper.GetChamberNumber(LEGACY_DEVICEKEY.ToString(),COUNTOFROWS, COUNTOFCOLUMNS,msro_sChamberNumberArrayExpanded, p_iRowIndex, p_iColIndex);
        }
        
        #endregion

        #region Private / Internal members

        /// <summary>
        /// Device key used by the compatibility constructor, which implicitly behaves like a OD1500.
        /// </summary>
        internal const mimenixDetectorKey LEGACY_DEVICEKEY = mimenixDetectorKey.Octavius_1500;

        #region Static data

        /// <summary>
        /// Positive gap marker written into every gap of the merge-target map except the 26 gaps in
        /// row 0. At 10010 it is above 1405, so it cannot equal a real chamber number. Because it
        /// is greater than zero, GetPhysicalChambers lists those cells, and the interpolation
        /// checks report them as not interpolated.
        /// </summary>
        private const Int16 TG = 10010;
        /// <summary>
        /// Gap marker for the filled map, used in all 1404 of its gaps. Like TG it is positive and
        /// above 1405, so every one of the 2809 filled cells is listed as a chamber and none reads
        /// as interpolated.
        /// </summary>
        private const Int16 FIL = 10100;

        /// <summary>
        /// Lazily built 729-entry ThinedOut map shared across instances. It is null until
        /// GetMatrixInfo first needs it, and null again after any constructor runs.
        /// </summary>
        private static Int16[] ms_sChamberNumberArrayThinedOut;
        /// <summary>
        /// Number of positive entries in the merge-target map: 1405 chambers plus 1378 TG cells,
        /// i.e. 2809 cells minus the 26 row-0 gaps that keep -1, giving 2783.
        /// GetPhysicalChambersCount returns it so that the merge-target listing has exactly one
        /// slot per listed cell.
        /// </summary>
        private const int COUNTOFCHAMBERS_MERGETARGET = 2783;
        #endregion

        #region Support for Active Chambers

        /// <summary>
        /// Per-instance lookup of matrix infos keyed by processing type. readonly fixes only the
        /// reference. GetMatrixInfo reads from it before it falls back to building a new info.
        /// </summary>
        private readonly Dictionary<MatrixDataProcessedType, IMatrixInfo> m_oMatrixInfoDictionary;

        /// <summary>
        /// Output buffer for chamber listings. Each public GetPhysicalChambers overload, and
        /// IsChamberInterpolated by row and column, replace it with a fresh array sized for the
        /// processing type. The private overload then fills that array in place and returns it.
        /// </summary>
        private IList<IChamberInfo> m_oChamberInfoList;

        /// <summary>
        /// Property providing information describing selected DetectorProcessingType.
        /// </summary>
        /// <param name="p_eDataProcessedType"></param>
        /// <returns></returns>
        public IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
        	// Every path through the switches either assigns this or throws, so the return at the
        	// end always hands back a matrix info.
        	IMatrixInfo t_oMatrixInfo;
            // Ask if MatrixInfo exists for requested Type of processing
            switch (p_eDataProcessedType)
            {
                // The outer switch admits five types. Any other value, MergeRight for example,
                // goes to the outer default and raises a plain Exception naming the type.
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.Raw:
                case MatrixDataProcessedType.MergeTarget:
                case MatrixDataProcessedType.ThinedOut:
                case MatrixDataProcessedType.Filled:
            
                    {
                        // An entry already held for the type is returned as it is. Otherwise the
                        // inner switch builds a new Octavius1500MatrixInfo for this call from the
                        // matching static map.
                        if (m_oMatrixInfoDictionary.ContainsKey(p_eDataProcessedType))
                        {
                            // The stored object itself is handed out, so callers share one
                            // instance for a type whenever the dictionary holds it.
                            t_oMatrixInfo = m_oMatrixInfoDictionary[p_eDataProcessedType];
                        }
                        else
                        {
                            switch (p_eDataProcessedType)
                            {
                                case MatrixDataProcessedType.ThinedOut:
                                    // Load chamber map for this detector type
                                    Int32 t_iThinnedOutChamberIndex = 0;
                                    // The fill runs only while the shared cache is empty, so it
                                    // runs once until a constructor clears the cache again.
                                    if (ms_sChamberNumberArrayThinedOut == null)
                                    {
                                        // 27 × 27 = 729: the loops visit rows and columns 0, 2, …,
                                        // 52, which is 27 values each.
                                        ms_sChamberNumberArrayThinedOut = new Int16[729];
                                        for (int i = 0; i < COUNTOFROWS; i += 2)
                                        {
                                            for (Int32 j = 0; j < COUNTOFCOLUMNS; j += 2)
                                            {
                                                // Row-major read of the expanded map. For i = 2, j =
                                                // 0 the index is 2 × 53 + 0 = 106, which holds
                                                // chamber 54. Because 53 is odd, a cell holds a
                                                // chamber exactly when row plus column is even, so
                                                // every cell taken here is a real chamber and the
                                                // thinned map has no gaps.
                                                ms_sChamberNumberArrayThinedOut[t_iThinnedOutChamberIndex] = msro_sChamberNumberArrayExpanded[(i*COUNTOFCOLUMNS) + j];
                                                // Fills the thinned map in the same row-major order,
                                                // so entry (i / 2) × 27 + j / 2 holds the cell at
                                                // row i, column j. That is the layout the private
                                                // GetPhysicalChambers reads with step 2.
                                                t_iThinnedOutChamberIndex++;
                                            }
                                        }
                                    }
                                    // Add info for type of merging status
                                    t_oMatrixInfo = new Octavius1500MatrixInfo(DetectorKey, p_eDataProcessedType, ms_sChamberNumberArrayThinedOut);
                                    break;
                                // Raw and Expanded share the expanded map. They differ only in the
                                // list size GetPhysicalChambersCount gives them: 1405 for Raw,
                                // 2809 for Expanded.
                                case MatrixDataProcessedType.Expanded:
                                case MatrixDataProcessedType.Raw:
                                    // Add info for type of merging status
                                    t_oMatrixInfo = new Octavius1500MatrixInfo(DetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayExpanded);
                                    break;

                                // Merge-target map: only the row-0 gaps stay -1, and every other
                                // gap holds TG.
                                case MatrixDataProcessedType.MergeTarget:
                                    t_oMatrixInfo = new Octavius1500MatrixInfo(DetectorKey,p_eDataProcessedType,msro_sChamberNumberArrayExpandedMergeT);
                                    break;

                                // Filled map: every gap holds FIL, so no cell in it is negative.
                                case MatrixDataProcessedType.Filled:
                                    t_oMatrixInfo = new Octavius1500MatrixInfo(DetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayFilled);
                                    break;
                                // The outer switch admits only the five types handled above, so
                                // this branch is not reached.
                                default:
                                    throw new Exception(string.Format("Can not get matrix info object. Type of processing {0} is not supported.", p_eDataProcessedType));
                            }
                        }
                    }
                    break;
                default:
                    throw new Exception(string.Format("Can not get matrix info object. Type of processing {0} is not supported.", p_eDataProcessedType));
            }

            return t_oMatrixInfo;
        }

        public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Reports true only for Expanded, MergeTarget and Filled. ThinedOut, MergeRight and
            // every other value, including Raw through the default, report false, even though
            // GetMatrixInfo still builds infos for Raw and ThinedOut.
            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.MergeTarget:
                case MatrixDataProcessedType.Filled:
                    return true;
                case MatrixDataProcessedType.MergeRight:
                case MatrixDataProcessedType.ThinedOut:
                default:
                    return false;
            }
        }

        /// <summary>
        /// The human readable name of the detectorarray.    
        /// </summary>
        /// <remarks>
        /// <para>Determined by the detector key.</para>
        /// </remarks>
        public String DetectorDisplayName 
        {
            get
            {
                // Computed on every read from the current key, so the name always follows whatever
                // Conversion maps that key to.
                return Conversion.GetDisplayName(DetectorKey);
            }
        }

        /// <summary>
        /// Property returning the associated device key.        
        /// </summary>
        /// <remarks>
        /// Associated device key has been assigned in the constructor of this class. 
        /// </remarks>
        public mimenixDetectorKey DetectorKey
        {
            // Set only in the constructor, after the design-type check, so it always carries a key
            // of the Octavius_1500 design type.
            get;
            private set;
        }

        /// <summary>
        /// Property describing whether chamber corrections do support update.
        /// </summary>
        /// <remarks>
        /// Chamber corrections sometime are readonly e.g. in case the object is just a representation of a 
        /// device drive. 
        /// </remarks>
        public bool AreCorrectionsReadOnly {
            // A fixed answer: this type always reports its corrections as writable.
            get { return false; }
        }

        #region " (new) API "

        /// <summary>
        /// Number of Chambers on OD1500
        /// </summary>
        /// <returns></returns>
        public Int32 GetPhysicalChambersCount()
        {
            // The physical count for this design, whatever the processing type. It equals the
            // number of positive entries in the expanded map and is the size the parameterless
            // GetPhysicalChambers allocates.
            return COUNTOFCHAMBERS;
        }

        /// <summary>
        /// Get a list containing chamberinfo objects for all chambers being physically available on detectorarray.
        /// </summary>
        /// <returns></returns>
        /// <remarks>Use this method if you intend to enumerate or traverse through list of all phisical 
        /// chambers available in this detectorarray (e.g to draw detector overlay).</remarks>
        public IList<IChamberInfo> GetPhysicalChambers()
        {
            // Allocate container
            m_oChamberInfoList = new IChamberInfo[COUNTOFCHAMBERS];

            // Perpare MatrixInfo for Normal type of processing (active chambers on matrix are capable to receive data)
            var t_lstChamberIsInterpolInfo = GetMatrixInfo(MatrixDataProcessedType.Expanded).ChamberNumberArray;

            // Call general implementation
            return GetPhysicalChambers(t_lstChamberIsInterpolInfo);
        }

        /// <summary>
        /// Get a list containing information objects for all chambers being physically 
        /// available on detectorarray in representation choosen.
        /// </summary>
        /// <param name="p_eDataProcessedType"></param>
        /// <returns></returns>
        /// <remarks>Use this method if you intend to enumerate or traverse through list of all phisical 
        /// chambers available in this detectorarray (e.g to draw detector overlay).</remarks>
        public IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Allocate container
            m_oChamberInfoList = new IChamberInfo[GetPhysicalChambersCount(p_eDataProcessedType)];

            // Prepare MatrixInfo for request representation type of processing (active chambers in requested type 
            // of representation are capable to receive data)
            var t_lstChamberIsInterpolInfo = GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray;

            // Call general implementation
            return GetPhysicalChambers(t_lstChamberIsInterpolInfo);
        }

        /// <summary>
        /// Get list containing information objects for all chambers being physically available on detectorarray
        /// </summary>
        /// <param name="p_lstChamberIsInterpolInfo">List that containes chamber numbers for active chamber and indicates chambers being interpolated </param>
        /// <returns></returns>
        /// <remarks>
        ///  Input list that containes chamber numbers for active chambers and indicates 
        ///  with NEGATIVE sign chambers being interpolated. Only entries greater than zero are 
        ///  added to the returned list.
        /// </remarks>
        private IList<IChamberInfo> GetPhysicalChambers(IList<Int16> p_lstChamberIsInterpolInfo)
        {
            // Writes into m_oChamberInfoList, which the caller must allocate first with at least
            // one slot per positive map entry. The typed overload sizes it through
            // GetPhysicalChambersCount, e.g. 2783 for MergeTarget and 729 for ThinedOut. The
            // starting X is -(52 / 2) × 5 = -130 mm, the centre of the left-hand column.
            Single t_fChamberX = -(((COUNTOFCOLUMNS - 1) / 2.0f) * RESOLUTIONCROSSPLANE);
            // The top row starts at +130 mm, and Y falls by 5 mm per row, so row 52 lies at -130
            // mm. The grid is centred on (0, 0).
            Single t_fChamberY = ((COUNTOFROWS - 1) / 2.0f) * RESOLUTIONINPLANE;
            // Next free slot in the output array. Entries are packed in scan order with no holes,
            // so a chamber's slot says nothing about its row or column.
            int t_iChamberSequncialCount = 0;

            // A full map is indexed as row × 53 + column. The 729-entry thinned-out map covers
            // only even rows and columns and is indexed as (row / 2) × 27 + column / 2.
            Int32 t_iStep = p_lstChamberIsInterpolInfo.Count < COUNTOFROWS * COUNTOFCOLUMNS ? 2 : 1;
            // The step is 2 only for a map shorter than 2809 entries; among the maps here that is
            // the 729-entry thinned map, which then has (52 / 2) + 1 = 27 columns. Otherwise the
            // step is 1 and the map has 53 columns. The loops still walk all 53 × 53 positions, so
            // X and Y keep the full 5 mm pitch.
            Int32 t_iMapColumns = (COUNTOFCOLUMNS - 1) / t_iStep + 1;
            // Rows run from the top (Y = 130) downwards and columns from left to right, so listed
            // chambers come out in row-major order.
            for (Int32 rowIndex = 0; rowIndex < COUNTOFROWS; rowIndex++)
            {
                for (Int32 colIndex = 0; colIndex < COUNTOFCOLUMNS; colIndex++)
                {
                    // Example with step 2: row 4, column 6 gives 6 / 2 + (4 / 2) × 27 = 57. That
                    // thinned entry is chamber 110, placed at X = -130 + 6 × 5 = -100 and Y = 130
                    // - 4 × 5 = 110. For an odd row or column the index is computed but never
                    // read.
                    Int32 t_iMapIndex = (colIndex / t_iStep) + ((rowIndex / t_iStep) * t_iMapColumns);
                    // Valid chamber no. > or Filled the Gap
                    if (rowIndex % t_iStep == 0 && colIndex % t_iStep == 0 && p_lstChamberIsInterpolInfo[t_iMapIndex] > 0)
                    {
                        // The parity test runs before the map read, so with step 2 nothing is read
                        // at skipped positions. Entries of zero or below, such as -1, are left
                        // out, while TG and FIL cells are listed. The number stored is the map
                        // value itself, so those cells carry TG or FIL as their chamber number,
                        // and the last argument is always false.
                        ChamberInfo t_oChamberInfo = new ChamberInfo(CHAMBERDIMENSION_INPLANE, CHAMBERDIMENSION_CROSSPLANE,
                                                                    t_fChamberX, t_fChamberY, p_lstChamberIsInterpolInfo[t_iMapIndex], false);
                        // A buffer with fewer slots than the map's positive entries makes this
                        // assignment throw IndexOutOfRangeException. The counts from
                        // GetPhysicalChambersCount equal the positive entries for Raw, ThinedOut,
                        // MergeTarget and Filled.
                        m_oChamberInfoList[t_iChamberSequncialCount] = t_oChamberInfo;
                        t_iChamberSequncialCount++;
                    }

                    // X advances at every column, listed or not, so positions stay tied to grid
                    // coordinates rather than to the listed count.
                    t_fChamberX += RESOLUTIONCROSSPLANE;
                }
                t_fChamberY -= RESOLUTIONINPLANE;
                // Returns X to the left edge for the next row; Y has already been lowered by one
                // pitch.
                t_fChamberX = -(((COUNTOFCOLUMNS - 1) / 2.0f) * RESOLUTIONCROSSPLANE);
            }
            // Returns the field itself. The next call that reallocates m_oChamberInfoList assigns
            // a new array and leaves this returned one unchanged.
            return m_oChamberInfoList;
        }

        /// <summary>
        /// Method to get the coordinates of a specific detectorarray chamber for standard representation.
        /// </summary>
        /// <param name="p_iChamberNo"></param>
        /// <returns></returns>
        public IChamberInfo GetPhysicalChamber(Int32 p_iChamberNo)
        {
            // Uses the same origin as the listing: row 0, column 0 sits at (-130, 130) mm.
            Single t_fChamberX = -(((COUNTOFCOLUMNS - 1) / 2.0f) * RESOLUTIONCROSSPLANE);
            Single t_fChamberY = ((COUNTOFROWS - 1) / 2.0f) * RESOLUTIONINPLANE;

            for (Int32 rowIndex = 0; rowIndex < COUNTOFROWS; rowIndex++)
            {
                for (Int32 colIndex = 0; colIndex < COUNTOFCOLUMNS; colIndex++)
                {
                    // Linear search of the expanded map only, row by row. Example: chamber 54 sits
                    // at index 106, row 2 column 0, so it is returned at X = -130, Y = 120. TG and
                    // FIL values never occur in this map, so searching for them finds nothing.
                    if (msro_sChamberNumberArrayExpanded[colIndex + (rowIndex*COUNTOFCOLUMNS)] == p_iChamberNo)
                    {
                        // The chamber number is read back from the map rather than taken from the
                        // argument; the match above makes the two equal.
                        ChamberInfo t_oChamberInfo = new ChamberInfo(CHAMBERDIMENSION_INPLANE,
                                                                     CHAMBERDIMENSION_CROSSPLANE,
                                                                     t_fChamberX, t_fChamberY,
                                                                     msro_sChamberNumberArrayExpanded[colIndex +
                                                                                                      (rowIndex*
                                                                                                       COUNTOFCOLUMNS)],
                                                                     false);
                        // Each positive chamber number appears only once in the expanded map, so
                        // stopping at the first match misses nothing.
                        return t_oChamberInfo;
                    }

                    t_fChamberX += RESOLUTIONCROSSPLANE;
                }
                t_fChamberY -= RESOLUTIONINPLANE;
                t_fChamberX = -(((COUNTOFCOLUMNS - 1) / 2.0f) * RESOLUTIONCROSSPLANE);
            }
            // A number with no cell in the expanded map, such as 0 or 1406, ends here with null
            // rather than an exception.
            return null;
        }
        
        /// <summary>
        /// Returns the number of chambers of correct processing type
        /// </summary>
        /// <param name="p_eDataProcessedType">Ojbect from enum MatrixDataProcessedType</param>
        /// <returns>Number of chambers for the processing type</returns>
        /// <exception cref="Exception">If function is called for a non valid processing type</exception>
        public Int32 GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Each count is the size of the chamber list its map yields: ThinedOut 729 (27 × 27),
            // Raw 1405 physical chambers, Expanded and Filled 53 × 53 = 2809, and MergeTarget
            // 2783. Any other type throws at the outer default.
            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.Raw:
                case MatrixDataProcessedType.MergeTarget:
                case MatrixDataProcessedType.ThinedOut:
                case MatrixDataProcessedType.Filled:
                    {
                        switch (p_eDataProcessedType)
                        {
                            case MatrixDataProcessedType.ThinedOut:
                                // Every one of the 729 thinned entries is positive, so the listing
                                // fills this count exactly.
                                return 729;
                            case MatrixDataProcessedType.Raw:
                                // Raw is listed from the expanded map, whose 1405 positive entries
                                // fill this count exactly.
                                return COUNTOFCHAMBERS;
                            case MatrixDataProcessedType.Expanded:
							case MatrixDataProcessedType.Filled:
								// For Filled every cell is positive and fills the count. The
								// Expanded listing places only the 1405 positive entries of its
								// map, starting from slot 0.
								return COUNTOFROWS*COUNTOFCOLUMNS; //2809 to cover chambergaps inside the array
                            case MatrixDataProcessedType.MergeTarget:
                                // Merge-target listing: 1405 chambers plus 1378 TG cells.
                                return COUNTOFCHAMBERS_MERGETARGET;
                            default:
                                // The outer switch admits only the four cases above, so this
                                // branch is not reached.
                                throw new Exception(string.Format("Can not get number of physical chambers. Type of processing {0} is not supported.", p_eDataProcessedType));
                        }
                    }
                default:
                    throw new Exception(string.Format("Can not get number of physical chambers. Type of processing {0} is not supported.", p_eDataProcessedType));
            }
        }

        /// <summary>
        /// returns containers for the outline information
        /// </summary>
        /// <param name="p_fScalingFactor">ScalingFactor for Chamberdimensions</param>
        /// <param name="p_eDataProcessedType">Matrix view</param>
        /// <returns></returns>
        public IList<IDetectorOutline> GetOutlineData(Single p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            // Get chamber list according to data processing type
            IList<IChamberInfo> t_oChamberInfoList = GetPhysicalChambers(p_eDataProcessedType);

            // A null or empty chamber list stops here with a plain Exception before OutlineData is
            // called. The list passed on is the same array that GetPhysicalChambers stored in
            // m_oChamberInfoList.
            if (t_oChamberInfoList == null || t_oChamberInfoList.Count < 1)
            {
                throw new Exception(string.Format("Unable to get list of IChamberInfo."));
            }
            IList<IDetectorOutline> t_oOutline;
            // OutlineData fills the out parameter from the instance key, the chamber list and the
            // scale. This method returns whatever it produced, unchanged.
            OutlineData.GetOutlineData(DetectorKey, t_oChamberInfoList, p_fScalingFactor, out t_oOutline);
            return t_oOutline;
        }

        /// <summary>
        /// returns containers for the outline of field size information without change in chamber index number
        /// </summary>
        /// <param name="p_fScalingFactor">ScalingFactor for Chamberdimensions</param>
        /// <returns>Returns FieldSizeD; object of DetectorOutline which inherited IChamberInfo containing boundary information </returns>
        public IList<IDetectorOutline> GetFieldSizeOutlineData(Single p_fScalingFactor)
        {
            IList<IDetectorOutline> t_oOutline ;
            // Needs no chamber list: only the key and the scale reach OutlineData, so the result
            // does not depend on any processing type or on m_oChamberInfoList.
            OutlineData.GetFieldSizeOutlineData(DetectorKey, p_fScalingFactor, out t_oOutline);
            return t_oOutline;
        }

        /// <summary>
        /// Row and column are zero-based indices into the type's map, combined as column + row ×
        /// its columns (53, or 27 for ThinnedOut). A negative map value means interpolated. In
        /// Normal and ErrorCorrected every gap cell is interpolated, in NormAndErrCorrected only the
        /// 26 gaps of row 0, and in Filled none.
        /// </summary>
        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, Int32 p_iRowIndex, Int32 p_iColumnIndex)
        {
            // Replaces the shared chamber buffer with a fresh, empty array of the type's count. An
            // unsupported type throws here, inside GetPhysicalChambersCount, before the map is
            // looked up.
            m_oChamberInfoList = new IChamberInfo[GetPhysicalChambersCount(p_eDataProcessedType)];

            // Make GetChamberInfoArray according to type of data processing
            IMatrixInfo t_oMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            // The map chosen by GetMatrixInfo for the type: expanded, thinned, merge-target or
            // filled.
            IList<Int16> t_lstChamberIsInterpolInfo = t_oMatrixInfo.ChamberNumberArray;
			// There is no range check, so row and column must lie inside the type's map. Example
			// for Expanded: row 0, column 1 reads -1 and returns true. For MergeTarget, row 1,
			// column 0 reads TG and returns false. For Filled and ThinedOut this always returns
			// false.
			return t_lstChamberIsInterpolInfo[(p_iColumnIndex) + (p_iRowIndex * t_oMatrixInfo.NumberOfChambersCrossplane)] < 0;
        }

    	#endregion

        #region "Support for Valid Chambers (Data) in Selected Region on Active Array"

        /// <summary>
        /// Populate outline data for the given region of interest on the detector. 
        /// </summary>
        /// <param name="p_fScalingFactor">ScalingFactor for Chamberdimensions</param>
        /// <param name="p_eDataProcessedType">Matrix representation</param>        
        /// <param name="p_oRegion">Definition of region of interest to get outline data for.</param>
        /// <returns>Outline data for region of interest</returns>
        public IList<IDetectorOutline> GetOutlineData(Single p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {
            // The full outline for the type is always built first. An unsupported type or an empty
            // chamber list therefore throws even when the region is empty.
            IList<IDetectorOutline> t_rDetectorOutLineFromMatrix = GetOutlineData(p_fScalingFactor, p_eDataProcessedType);
            // RectangleF.IsEmpty is true when the width or height is zero or negative. Such a
            // region means no filter, and every outline is returned.
            if (p_oRegion.IsEmpty)
                {
                    return t_rDetectorOutLineFromMatrix;
                }
            
            // Filtering to the region is left entirely to OutlineData.
            return OutlineData.GetOutlineDataInRegion(t_rDetectorOutLineFromMatrix, p_oRegion);
        }

        /// <summary>
        /// Returns array with values which define the chamber numbers for the milhouse phantom
        /// </summary>
        /// <param name="p_eDataProcessedType">Ojbect from enum MatrixDataProcessedType</param>
        /// <param name="p_oRegion"></param>
        /// <returns></returns>
        public IList<Int16> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {
			//Include interpolated chambers
			IList<IChamberInfo> t_lstChamberInfo = GetPhysicalChambers(MatrixDataProcessedType.Filled);

            // Chamber positions always come from the Filled list, which has a ChamberInfo on all
            // 2809 cells. The chamber numbers come from the requested type's map.
            IList<Int16> t_rChamberNumberArrayFromMatrix = GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray;
            // The helper receives the full positioned list, the numbers for the requested type and
            // the region, and returns its result unchanged.
            return DetectorArrayInfoHelper.ChamberNumberArrayForRegion(t_lstChamberInfo, t_rChamberNumberArrayFromMatrix, p_oRegion);
        }
      
        /// <summary>
        /// Returns number of physical chambers for all valid chambers (having an unique chamber number != gap) in the given region of interest on the detector. 
        /// </summary>
        /// <remarks>Unique chamber numbers clusters adjacent detector chambers.</remarks>
        /// <param name="p_eDataProcessedType">Matrix representation</param>
        /// <param name="p_oRegion">Definition of region of interest to get number of physical chambers for.</param>
        /// <returns>Number of physical chambers for all valid chambers in region of interest</returns>
        public Int32 GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {            
            // The outline is built at scale 1.0 before the empty check, so an unsupported type
            // still throws. An empty region then yields 0, unlike the region overload of
            // GetOutlineData, which returns every outline for an empty region.
            var t_rDetectorOutLineFromMatrix = GetOutlineData(1.0f, p_eDataProcessedType);
            if (p_oRegion.IsEmpty)
            {
                return 0;
            }
            
            var t_rOutLineData = OutlineData.GetOutlineDataInRegion(t_rDetectorOutLineFromMatrix, p_oRegion);

            // Counts outline entries inside the region. For MergeTarget and Filled these include
            // the TG and FIL gap cells listed as chambers.
            return t_rOutLineData.Count;
        }

        /// <summary>
        /// Returns number of valid chambers per row for all valid chambers in the given <paramref name="p_oRegion">region of interest</paramref> on the detector. 
        /// </summary>
        /// <remarks>Gaps between detector chambers is not counted.</remarks>
        /// <param name="p_eDataProcessedType">Matrix representation</param>
        /// <param name="p_oRegion">Definition of region of interest to get number of physical chambers for.</param>
        /// <returns>Number of physical chambers for all valid chambers in region of interest</returns>
        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {
            // The constructor accepts only Octavius_1500 keys and DetectorKey has a private
            // setter, so this assertion holds for any constructed instance. Trace.Assert reports
            // to trace listeners rather than throwing.
            Trace.Assert(Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.Octavius_1500);
            //Include interpolated chambers
            IList<IChamberInfo> t_lstChamberInfo = GetPhysicalChambers(MatrixDataProcessedType.Filled);
            // The requested processing type is not used: counting always runs on the Filled list
            // of 2809 cells with the 53 × 53 dimensions. The helper also receives the design type.
            return DetectorArrayInfoHelper.NoOfChambersInplaneForRegion(Conversion.GetDesignType(DetectorKey), t_lstChamberInfo, p_oRegion, COUNTOFROWS, COUNTOFCOLUMNS);
        }
        
        /// <summary>
        /// Returns number of valid chambers per column for all valid chambers in the given <paramref name="p_oRegion">region of interest</paramref> on the detector. 
        /// </summary>
        /// <remarks>Gaps between detector chambers is not counted.</remarks>
        /// <param name="p_eDataProcessedType">Matrix representation</param>
        /// <param name="p_oRegion">Definition of region of interest to get number of physical chambers for.</param>
        /// <returns>Number of physical chambers for all valid chambers in region of interest</returns>
        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, System.Drawing.RectangleF p_oRegion)
        {
            // Same invariant as the in-plane count: any constructed instance satisfies this
            // assertion.
            Trace.Assert(Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.Octavius_1500);
            //Include interpolated chambers
            IList<IChamberInfo> t_lstChamberInfo = GetPhysicalChambers(MatrixDataProcessedType.Filled);
            // Like the in-plane count, this ignores the processing type and works on the Filled
            // list, asking the helper for the crossplane direction instead.
            return DetectorArrayInfoHelper.NoOfChambersCrossplaneForRegion(Conversion.GetDesignType(DetectorKey), t_lstChamberInfo, p_oRegion, COUNTOFROWS, COUNTOFCOLUMNS);
        }
        
        /// <summary>
        /// Returns wheter or not the specified detectorcenter coincides with an interpolated chamber.
        /// </summary>
        /// <param name="p_eDataProcessedType">The processing type</param>
        /// <param name="p_fDetectorCenterX">x-Coordinate of the detector center</param>
        /// <param name="p_fDetectorCenterY">y-Coordinate of the detector center</param>
        /// <returns></returns>
        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            // Get the coordinates of the detector center in matrix subscripts
            var t_rMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            // Set by the helper's out parameters. They are read only when it returns true; on
            // false the method throws first.
            Int32 t_iColIdxAtDetectorCenter;
            Int32 t_iRowIdxAtDetectorCenter;
            // The helper receives the requested type's matrix info together with the centre
            // coordinates, and reports through its return value whether a cell was found.
            var t_bResult = DetectorArrayInfoHelper.GetColNRowByDetectorCenter(t_rMatrixInfo, p_fDetectorCenterX, p_fDetectorCenterY, out t_iColIdxAtDetectorCenter, out t_iRowIdxAtDetectorCenter);
            if (!t_bResult)
            {
                // A centre that the helper cannot place on the array raises a plain Exception that
                // names both coordinates in millimetres.
                throw new Exception(string.Format("Unable to locate detector center {0} mm / {1} mm on selected detector array.", p_fDetectorCenterX, p_fDetectorCenterY));
            }

            // Get chamber numbers for current processing type
            var t_lstChamberArray = t_rMatrixInfo.ChamberNumberArray;

            // Check wheter or not the the matrix info does identify chamber at detector center as interpolated (<0)
            return t_lstChamberArray[t_iColIdxAtDetectorCenter + (t_iRowIdxAtDetectorCenter * t_rMatrixInfo.NumberOfChambersCrossplane)] < 0;
        }

        #endregion

        #endregion
        
        #region Data arrays / working multidimensional Array

        /// <summary>
        /// Expanded map, row-major with index row × 53 + column. Even indices hold chambers 1 to
        /// 1405 in order (index k holds k / 2 + 1), and odd indices hold -1. Since 53 is odd,
        /// chambers land where row plus column is even. Example: index 2808, row 52 column 52,
        /// holds 1405 at (130, -130) mm. Text lines do not match grid rows.
        /// </summary>
        public static readonly Int16[] msro_sChamberNumberArrayExpanded = new Int16[COUNTOFROWS * COUNTOFCOLUMNS]
            {
                001,-1,002,-1,003,-1,004,-1,005,-1,006,-1,007,-1,008,-1,009,-1,010,-1,011,-1,012,-1,013,-1,014,-1,015,-1,016,-1,017,-1,018,-1,019,-1,020,-1,021,-1,022,-1,023,-1,024,-1,025,-1,026,-1,027,-1,028,-1,029,-1,030,-1,031,-1,032,-1,033,-1,034,-1,035,-1,036,-1,037,-1,038,-1,039,-1,040,-1,041,-1,042,-1,043,-1,044,-1,045,-1,046,-1,047,-1,048,-1,049,-1,050,-1,051,-1,052,-1,
                053,-1,054,-1,055,-1,056,-1,057,-1,058,-1,059,-1,060,-1,061,-1,062,-1,063,-1,064,-1,065,-1,066,-1,067,-1,068,-1,069,-1,070,-1,071,-1,072,-1,073,-1,074,-1,075,-1,076,-1,077,-1,078,-1,079,-1,080,-1,081,-1,082,-1,083,-1,084,-1,085,-1,086,-1,087,-1,088,-1,089,-1,090,-1,091,-1,092,-1,093,-1,094,-1,095,-1,096,-1,097,-1,098,-1,099,-1,100,-1,101,-1,102,-1,103,-1,104,-1,105,-1,
                106,-1,107,-1,108,-1,109,-1,110,-1,111,-1,112,-1,113,-1,114,-1,115,-1,116,-1,117,-1,118,-1,119,-1,120,-1,121,-1,122,-1,123,-1,124,-1,125,-1,126,-1,127,-1,128,-1,129,-1,130,-1,131,-1,132,-1,133,-1,134,-1,135,-1,136,-1,137,-1,138,-1,139,-1,140,-1,141,-1,142,-1,143,-1,144,-1,145,-1,146,-1,147,-1,148,-1,149,-1,150,-1,151,-1,152,-1,153,-1,154,-1,155,-1,156,-1,157,-1,158,-1,
                159,-1,160,-1,161,-1,162,-1,163,-1,164,-1,165,-1,166,-1,167,-1,168,-1,169,-1,170,-1,171,-1,172,-1,173,-1,174,-1,175,-1,176,-1,177,-1,178,-1,179,-1,180,-1,181,-1,182,-1,183,-1,184,-1,185,-1,186,-1,187,-1,188,-1,189,-1,190,-1,191,-1,192,-1,193,-1,194,-1,195,-1,196,-1,197,-1,198,-1,199,-1,200,-1,201,-1,202,-1,203,-1,204,-1,205,-1,206,-1,207,-1,208,-1,209,-1,210,-1,211,-1,212,-1,
                213,-1,214,-1,215,-1,216,-1,217,-1,218,-1,219,-1,220,-1,221,-1,222,-1,223,-1,224,-1,225,-1,226,-1,227,-1,228,-1,229,-1,230,-1,231,-1,232,-1,233,-1,234,-1,235,-1,236,-1,237,-1,238,-1,239,-1,240,-1,241,-1,242,-1,243,-1,244,-1,245,-1,246,-1,247,-1,248,-1,249,-1,250,-1,251,-1,252,-1,253,-1,254,-1,255,-1,256,-1,257,-1,258,-1,259,-1,260,-1,261,-1,262,-1,263,-1,264,-1,265,-1,266,-1,267,-1,268,-1,
                269,-1,270,-1,271,-1,272,-1,273,-1,274,-1,275,-1,276,-1,277,-1,278,-1,279,-1,280,-1,281,-1,282,-1,283,-1,284,-1,285,-1,286,-1,287,-1,288,-1,289,-1,290,-1,291,-1,292,-1,293,-1,294,-1,295,-1,296,-1,297,-1,298,-1,299,-1,300,-1,301,-1,302,-1,303,-1,304,-1,305,-1,306,-1,307,-1,308,-1,309,-1,310,-1,311,-1,312,-1,313,-1,314,-1,315,-1,316,-1,317,-1,318,-1,319,-1,320,-1,321,-1,322,-1,323,-1,324,-1,
                325,-1,326,-1,327,-1,328,-1,329,-1,330,-1,331,-1,332,-1,333,-1,334,-1,335,-1,336,-1,337,-1,338,-1,339,-1,340,-1,341,-1,342,-1,343,-1,344,-1,345,-1,346,-1,347,-1,348,-1,349,-1,350,-1,351,-1,352,-1,353,-1,354,-1,355,-1,356,-1,357,-1,358,-1,359,-1,360,-1,361,-1,362,-1,363,-1,364,-1,365,-1,366,-1,367,-1,368,-1,369,-1,370,-1,371,-1,372,-1,373,-1,374,-1,375,-1,376,-1,377,-1,378,-1,379,-1,380,-1,
                381,-1,382,-1,383,-1,384,-1,385,-1,386,-1,387,-1,388,-1,389,-1,390,-1,391,-1,392,-1,393,-1,394,-1,395,-1,396,-1,397,-1,398,-1,399,-1,400,-1,401,-1,402,-1,403,-1,404,-1,405,-1,406,-1,407,-1,408,-1,409,-1,410,-1,411,-1,412,-1,413,-1,414,-1,415,-1,416,-1,417,-1,418,-1,419,-1,420,-1,421,-1,422,-1,423,-1,424,-1,425,-1,426,-1,427,-1,428,-1,429,-1,430,-1,431,-1,432,-1,433,-1,434,-1,435,-1,436,-1,
                437,-1,438,-1,439,-1,440,-1,441,-1,442,-1,443,-1,444,-1,445,-1,446,-1,447,-1,448,-1,449,-1,450,-1,451,-1,452,-1,453,-1,454,-1,455,-1,456,-1,457,-1,458,-1,459,-1,460,-1,461,-1,462,-1,463,-1,464,-1,465,-1,466,-1,467,-1,468,-1,469,-1,470,-1,471,-1,472,-1,473,-1,474,-1,475,-1,476,-1,477,-1,478,-1,479,-1,480,-1,481,-1,482,-1,483,-1,484,-1,485,-1,486,-1,487,-1,488,-1,489,-1,490,-1,491,-1,492,-1,
                493,-1,494,-1,495,-1,496,-1,497,-1,498,-1,499,-1,500,-1,501,-1,502,-1,503,-1,504,-1,505,-1,506,-1,507,-1,508,-1,509,-1,510,-1,511,-1,512,-1,513,-1,514,-1,515,-1,516,-1,517,-1,518,-1,519,-1,520,-1,521,-1,522,-1,523,-1,524,-1,525,-1,526,-1,527,-1,528,-1,529,-1,530,-1,531,-1,532,-1,533,-1,534,-1,535,-1,536,-1,537,-1,538,-1,539,-1,540,-1,541,-1,542,-1,543,-1,544,-1,545,-1,546,-1,547,-1,548,-1,
                549,-1,550,-1,551,-1,552,-1,553,-1,554,-1,555,-1,556,-1,557,-1,558,-1,559,-1,560,-1,561,-1,562,-1,563,-1,564,-1,565,-1,566,-1,567,-1,568,-1,569,-1,570,-1,571,-1,572,-1,573,-1,574,-1,575,-1,576,-1,577,-1,578,-1,579,-1,580,-1,581,-1,582,-1,583,-1,584,-1,585,-1,586,-1,587,-1,588,-1,589,-1,590,-1,591,-1,592,-1,593,-1,594,-1,595,-1,596,-1,597,-1,598,-1,599,-1,600,-1,601,-1,602,-1,603,-1,604,-1,
                605,-1,606,-1,607,-1,608,-1,609,-1,610,-1,611,-1,612,-1,613,-1,614,-1,615,-1,616,-1,617,-1,618,-1,619,-1,620,-1,621,-1,622,-1,623,-1,624,-1,625,-1,626,-1,627,-1,628,-1,629,-1,630,-1,631,-1,632,-1,633,-1,634,-1,635,-1,636,-1,637,-1,638,-1,639,-1,640,-1,641,-1,642,-1,643,-1,644,-1,645,-1,646,-1,647,-1,648,-1,649,-1,650,-1,651,-1,652,-1,653,-1,654,-1,655,-1,656,-1,657,-1,658,-1,659,-1,660,-1,
                661,-1,662,-1,663,-1,664,-1,665,-1,666,-1,667,-1,668,-1,669,-1,670,-1,671,-1,672,-1,673,-1,674,-1,675,-1,676,-1,677,-1,678,-1,679,-1,680,-1,681,-1,682,-1,683,-1,684,-1,685,-1,686,-1,687,-1,688,-1,689,-1,690,-1,691,-1,692,-1,693,-1,694,-1,695,-1,696,-1,697,-1,698,-1,699,-1,700,-1,701,-1,702,-1,703,-1,704,-1,705,-1,706,-1,707,-1,708,-1,709,-1,710,-1,711,-1,712,-1,713,-1,714,-1,715,-1,716,-1,
                717,-1,718,-1,719,-1,720,-1,721,-1,722,-1,723,-1,724,-1,725,-1,726,-1,727,-1,728,-1,729,-1,730,-1,731,-1,732,-1,733,-1,734,-1,735,-1,736,-1,737,-1,738,-1,739,-1,740,-1,741,-1,742,-1,743,-1,744,-1,745,-1,746,-1,747,-1,748,-1,749,-1,750,-1,751,-1,752,-1,753,-1,754,-1,755,-1,756,-1,757,-1,758,-1,759,-1,760,-1,761,-1,762,-1,763,-1,764,-1,765,-1,766,-1,767,-1,768,-1,769,-1,770,-1,771,-1,772,-1,
                773,-1,774,-1,775,-1,776,-1,777,-1,778,-1,779,-1,780,-1,781,-1,782,-1,783,-1,784,-1,785,-1,786,-1,787,-1,788,-1,789,-1,790,-1,791,-1,792,-1,793,-1,794,-1,795,-1,796,-1,797,-1,798,-1,799,-1,800,-1,801,-1,802,-1,803,-1,804,-1,805,-1,806,-1,807,-1,808,-1,809,-1,810,-1,811,-1,812,-1,813,-1,814,-1,815,-1,816,-1,817,-1,818,-1,819,-1,820,-1,821,-1,822,-1,823,-1,824,-1,825,-1,826,-1,827,-1,828,-1,
                829,-1,830,-1,831,-1,832,-1,833,-1,834,-1,835,-1,836,-1,837,-1,838,-1,839,-1,840,-1,841,-1,842,-1,843,-1,844,-1,845,-1,846,-1,847,-1,848,-1,849,-1,850,-1,851,-1,852,-1,853,-1,854,-1,855,-1,856,-1,857,-1,858,-1,859,-1,860,-1,861,-1,862,-1,863,-1,864,-1,865,-1,866,-1,867,-1,868,-1,869,-1,870,-1,871,-1,872,-1,873,-1,874,-1,875,-1,876,-1,877,-1,878,-1,879,-1,880,-1,881,-1,882,-1,883,-1,884,-1,
                885,-1,886,-1,887,-1,888,-1,889,-1,890,-1,891,-1,892,-1,893,-1,894,-1,895,-1,896,-1,897,-1,898,-1,899,-1,900,-1,901,-1,902,-1,903,-1,904,-1,905,-1,906,-1,907,-1,908,-1,909,-1,910,-1,911,-1,912,-1,913,-1,914,-1,915,-1,916,-1,917,-1,918,-1,919,-1,920,-1,921,-1,922,-1,923,-1,924,-1,925,-1,926,-1,927,-1,928,-1,929,-1,930,-1,931,-1,932,-1,933,-1,934,-1,935,-1,936,-1,937,-1,938,-1,939,-1,940,-1,
                941,-1,942,-1,943,-1,944,-1,945,-1,946,-1,947,-1,948,-1,949,-1,950,-1,951,-1,952,-1,953,-1,954,-1,955,-1,956,-1,957,-1,958,-1,959,-1,960,-1,961,-1,962,-1,963,-1,964,-1,965,-1,966,-1,967,-1,968,-1,969,-1,970,-1,971,-1,972,-1,973,-1,974,-1,975,-1,976,-1,977,-1,978,-1,979,-1,980,-1,981,-1,982,-1,983,-1,984,-1,985,-1,986,-1,987,-1,988,-1,989,-1,990,-1,991,-1,992,-1,993,-1,994,-1,995,-1,996,-1,
                997,-1,998,-1,999,-1,1000,-1,1001,-1,1002,-1,1003,-1,1004,-1,1005,-1,1006,-1,1007,-1,1008,-1,1009,-1,1010,-1,1011,-1,1012,-1,1013,-1,1014,-1,1015,-1,1016,-1,1017,-1,1018,-1,1019,-1,1020,-1,1021,-1,1022,-1,1023,-1,1024,-1,1025,-1,1026,-1,1027,-1,1028,-1,1029,-1,1030,-1,1031,-1,1032,-1,1033,-1,1034,-1,1035,-1,1036,-1,1037,-1,1038,-1,1039,-1,1040,-1,1041,-1,1042,-1,1043,-1,1044,-1,1045,-1,1046,-1,1047,-1,1048,-1,
                1049,-1,1050,-1,1051,-1,1052,-1,1053,-1,1054,-1,1055,-1,1056,-1,1057,-1,1058,-1,1059,-1,1060,-1,1061,-1,1062,-1,1063,-1,1064,-1,1065,-1,1066,-1,1067,-1,1068,-1,1069,-1,1070,-1,1071,-1,1072,-1,1073,-1,1074,-1,1075,-1,1076,-1,1077,-1,1078,-1,1079,-1,1080,-1,1081,-1,1082,-1,1083,-1,1084,-1,1085,-1,1086,-1,1087,-1,1088,-1,1089,-1,1090,-1,1091,-1,1092,-1,1093,-1,1094,-1,1095,-1,1096,-1,1097,-1,1098,-1,1099,-1,1100,-1,
                1101,-1,1102,-1,1103,-1,1104,-1,1105,-1,1106,-1,1107,-1,1108,-1,1109,-1,1110,-1,1111,-1,1112,-1,1113,-1,1114,-1,1115,-1,1116,-1,1117,-1,1118,-1,1119,-1,1120,-1,1121,-1,1122,-1,1123,-1,1124,-1,1125,-1,1126,-1,1127,-1,1128,-1,1129,-1,1130,-1,1131,-1,1132,-1,1133,-1,1134,-1,1135,-1,1136,-1,1137,-1,1138,-1,1139,-1,1140,-1,1141,-1,1142,-1,1143,-1,1144,-1,1145,-1,1146,-1,1147,-1,1148,-1,1149,-1,1150,-1,1151,-1,1152,-1,
                1153,-1,1154,-1,1155,-1,1156,-1,1157,-1,1158,-1,1159,-1,1160,-1,1161,-1,1162,-1,1163,-1,1164,-1,1165,-1,1166,-1,1167,-1,1168,-1,1169,-1,1170,-1,1171,-1,1172,-1,1173,-1,1174,-1,1175,-1,1176,-1,1177,-1,1178,-1,1179,-1,1180,-1,1181,-1,1182,-1,1183,-1,1184,-1,1185,-1,1186,-1,1187,-1,1188,-1,1189,-1,1190,-1,1191,-1,1192,-1,1193,-1,1194,-1,1195,-1,1196,-1,1197,-1,1198,-1,1199,-1,1200,-1,1201,-1,1202,-1,1203,-1,1204,-1,1205,-1,
                1206,-1,1207,-1,1208,-1,1209,-1,1210,-1,1211,-1,1212,-1,1213,-1,1214,-1,1215,-1,1216,-1,1217,-1,1218,-1,1219,-1,1220,-1,1221,-1,1222,-1,1223,-1,1224,-1,1225,-1,1226,-1,1227,-1,1228,-1,1229,-1,1230,-1,1231,-1,1232,-1,1233,-1,1234,-1,1235,-1,1236,-1,1237,-1,1238,-1,1239,-1,1240,-1,1241,-1,1242,-1,1243,-1,1244,-1,1245,-1,1246,-1,1247,-1,1248,-1,1249,-1,1250,-1,1251,-1,1252,-1,1253,-1,1254,-1,1255,-1,1256,-1,1257,-1,1258,-1,
                1259,-1,1260,-1,1261,-1,1262,-1,1263,-1,1264,-1,1265,-1,1266,-1,1267,-1,1268,-1,1269,-1,1270,-1,1271,-1,1272,-1,1273,-1,1274,-1,1275,-1,1276,-1,1277,-1,1278,-1,1279,-1,1280,-1,1281,-1,1282,-1,1283,-1,1284,-1,1285,-1,1286,-1,1287,-1,1288,-1,1289,-1,1290,-1,1291,-1,1292,-1,1293,-1,1294,-1,1295,-1,1296,-1,1297,-1,1298,-1,1299,-1,1300,-1,1301,-1,1302,-1,1303,-1,1304,-1,1305,-1,1306,-1,1307,-1,1308,-1,1309,-1,1310,-1,1311,-1,
                1312,-1,1313,-1,1314,-1,1315,-1,1316,-1,1317,-1,1318,-1,1319,-1,1320,-1,1321,-1,1322,-1,1323,-1,1324,-1,1325,-1,1326,-1,1327,-1,1328,-1,1329,-1,1330,-1,1331,-1,1332,-1,1333,-1,1334,-1,1335,-1,1336,-1,1337,-1,1338,-1,1339,-1,1340,-1,1341,-1,1342,-1,1343,-1,1344,-1,1345,-1,1346,-1,1347,-1,1348,-1,1349,-1,1350,-1,1351,-1,1352,-1,1353,-1,1354,-1,1355,-1,1356,-1,1357,-1,1358,-1,1359,-1,1360,-1,1361,-1,1362,-1,1363,-1,1364,-1,
                1365,-1,1366,-1,1367,-1,1368,-1,1369,-1,1370,-1,1371,-1,1372,-1,1373,-1,1374,-1,1375,-1,1376,-1,1377,-1,1378,-1,1379,-1,1380,-1,1381,-1,1382,-1,1383,-1,1384,-1,1385,-1,1386,-1,1387,-1,1388,-1,1389,-1,1390,-1,1391,-1,1392,-1,1393,-1,1394,-1,1395,-1,1396,-1,1397,-1,1398,-1,1399,-1,1400,-1,1401,-1,1402,-1,1403,-1,1404,-1,1405
            };

        /// <summary>
        /// Same numbering and positions as the expanded map, but each of the 1404 gaps holds FIL
        /// instead of -1. All 2809 entries are positive, which is why GetPhysicalChambersCount
        /// gives Filled the full 2809.
        /// </summary>
        public static readonly Int16[] msro_sChamberNumberArrayFilled = new Int16[COUNTOFROWS * COUNTOFCOLUMNS]
            {
                001, FIL, 002, FIL, 003, FIL, 004, FIL, 005, FIL, 006, FIL, 007, FIL, 008, FIL, 009, FIL, 010, FIL, 011, FIL, 012, FIL, 013, FIL, 014, FIL, 015, FIL, 016, FIL, 017, FIL, 018, FIL, 019, FIL, 020, FIL, 021, FIL, 022, FIL, 023, FIL, 024, FIL, 025, FIL, 026, FIL, 027, FIL, 028, FIL, 029, FIL, 030, FIL, 031, FIL, 032, FIL, 033, FIL, 034, FIL, 035, FIL, 036, FIL, 037, FIL, 038, FIL, 039, FIL, 040, FIL, 041, FIL, 042, FIL, 043, FIL, 044, FIL, 045, FIL, 046, FIL, 047, FIL, 048, FIL, 049, FIL, 050, FIL, 051, FIL, 052, FIL,
                053, FIL, 054, FIL, 055, FIL, 056, FIL, 057, FIL, 058, FIL, 059, FIL, 060, FIL, 061, FIL, 062, FIL, 063, FIL, 064, FIL, 065, FIL, 066, FIL, 067, FIL, 068, FIL, 069, FIL, 070, FIL, 071, FIL, 072, FIL, 073, FIL, 074, FIL, 075, FIL, 076, FIL, 077, FIL, 078, FIL, 079, FIL, 080, FIL, 081, FIL, 082, FIL, 083, FIL, 084, FIL, 085, FIL, 086, FIL, 087, FIL, 088, FIL, 089, FIL, 090, FIL, 091, FIL, 092, FIL, 093, FIL, 094, FIL, 095, FIL, 096, FIL, 097, FIL, 098, FIL, 099, FIL, 100, FIL, 101, FIL, 102, FIL, 103, FIL, 104, FIL, 105, FIL,
                106, FIL, 107, FIL, 108, FIL, 109, FIL, 110, FIL, 111, FIL, 112, FIL, 113, FIL, 114, FIL, 115, FIL, 116, FIL, 117, FIL, 118, FIL, 119, FIL, 120, FIL, 121, FIL, 122, FIL, 123, FIL, 124, FIL, 125, FIL, 126, FIL, 127, FIL, 128, FIL, 129, FIL, 130, FIL, 131, FIL, 132, FIL, 133, FIL, 134, FIL, 135, FIL, 136, FIL, 137, FIL, 138, FIL, 139, FIL, 140, FIL, 141, FIL, 142, FIL, 143, FIL, 144, FIL, 145, FIL, 146, FIL, 147, FIL, 148, FIL, 149, FIL, 150, FIL, 151, FIL, 152, FIL, 153, FIL, 154, FIL, 155, FIL, 156, FIL, 157, FIL, 158, FIL,
                159, FIL, 160, FIL, 161, FIL, 162, FIL, 163, FIL, 164, FIL, 165, FIL, 166, FIL, 167, FIL, 168, FIL, 169, FIL, 170, FIL, 171, FIL, 172, FIL, 173, FIL, 174, FIL, 175, FIL, 176, FIL, 177, FIL, 178, FIL, 179, FIL, 180, FIL, 181, FIL, 182, FIL, 183, FIL, 184, FIL, 185, FIL, 186, FIL, 187, FIL, 188, FIL, 189, FIL, 190, FIL, 191, FIL, 192, FIL, 193, FIL, 194, FIL, 195, FIL, 196, FIL, 197, FIL, 198, FIL, 199, FIL, 200, FIL, 201, FIL, 202, FIL, 203, FIL, 204, FIL, 205, FIL, 206, FIL, 207, FIL, 208, FIL, 209, FIL, 210, FIL, 211, FIL, 212, FIL,
                213, FIL, 214, FIL, 215, FIL, 216, FIL, 217, FIL, 218, FIL, 219, FIL, 220, FIL, 221, FIL, 222, FIL, 223, FIL, 224, FIL, 225, FIL, 226, FIL, 227, FIL, 228, FIL, 229, FIL, 230, FIL, 231, FIL, 232, FIL, 233, FIL, 234, FIL, 235, FIL, 236, FIL, 237, FIL, 238, FIL, 239, FIL, 240, FIL, 241, FIL, 242, FIL, 243, FIL, 244, FIL, 245, FIL, 246, FIL, 247, FIL, 248, FIL, 249, FIL, 250, FIL, 251, FIL, 252, FIL, 253, FIL, 254, FIL, 255, FIL, 256, FIL, 257, FIL, 258, FIL, 259, FIL, 260, FIL, 261, FIL, 262, FIL, 263, FIL, 264, FIL, 265, FIL, 266, FIL, 267, FIL, 268, FIL,
                269, FIL, 270, FIL, 271, FIL, 272, FIL, 273, FIL, 274, FIL, 275, FIL, 276, FIL, 277, FIL, 278, FIL, 279, FIL, 280, FIL, 281, FIL, 282, FIL, 283, FIL, 284, FIL, 285, FIL, 286, FIL, 287, FIL, 288, FIL, 289, FIL, 290, FIL, 291, FIL, 292, FIL, 293, FIL, 294, FIL, 295, FIL, 296, FIL, 297, FIL, 298, FIL, 299, FIL, 300, FIL, 301, FIL, 302, FIL, 303, FIL, 304, FIL, 305, FIL, 306, FIL, 307, FIL, 308, FIL, 309, FIL, 310, FIL, 311, FIL, 312, FIL, 313, FIL, 314, FIL, 315, FIL, 316, FIL, 317, FIL, 318, FIL, 319, FIL, 320, FIL, 321, FIL, 322, FIL, 323, FIL, 324, FIL,
                325, FIL, 326, FIL, 327, FIL, 328, FIL, 329, FIL, 330, FIL, 331, FIL, 332, FIL, 333, FIL, 334, FIL, 335, FIL, 336, FIL, 337, FIL, 338, FIL, 339, FIL, 340, FIL, 341, FIL, 342, FIL, 343, FIL, 344, FIL, 345, FIL, 346, FIL, 347, FIL, 348, FIL, 349, FIL, 350, FIL, 351, FIL, 352, FIL, 353, FIL, 354, FIL, 355, FIL, 356, FIL, 357, FIL, 358, FIL, 359, FIL, 360, FIL, 361, FIL, 362, FIL, 363, FIL, 364, FIL, 365, FIL, 366, FIL, 367, FIL, 368, FIL, 369, FIL, 370, FIL, 371, FIL, 372, FIL, 373, FIL, 374, FIL, 375, FIL, 376, FIL, 377, FIL,
                378, FIL, 379, FIL, 380, FIL, 381, FIL, 382, FIL, 383, FIL, 384, FIL, 385, FIL, 386, FIL, 387, FIL, 388, FIL, 389, FIL, 390, FIL, 391, FIL, 392, FIL, 393, FIL, 394, FIL, 395, FIL, 396, FIL, 397, FIL, 398, FIL, 399, FIL, 400, FIL, 401, FIL, 402, FIL, 403, FIL, 404, FIL, 405, FIL, 406, FIL, 407, FIL, 408, FIL, 409, FIL, 410, FIL, 411, FIL, 412, FIL, 413, FIL, 414, FIL, 415, FIL, 416, FIL, 417, FIL, 418, FIL, 419, FIL, 420, FIL, 421, FIL, 422, FIL, 423, FIL, 424, FIL, 425, FIL, 426, FIL, 427, FIL, 428, FIL, 429, FIL, 430, FIL, 431, FIL,
                432, FIL, 433, FIL, 434, FIL, 435, FIL, 436, FIL, 437, FIL, 438, FIL, 439, FIL, 440, FIL, 441, FIL, 442, FIL, 443, FIL, 444, FIL, 445, FIL, 446, FIL, 447, FIL, 448, FIL, 449, FIL, 450, FIL, 451, FIL, 452, FIL, 453, FIL, 454, FIL, 455, FIL, 456, FIL, 457, FIL, 458, FIL, 459, FIL, 460, FIL, 461, FIL, 462, FIL, 463, FIL, 464, FIL, 465, FIL, 466, FIL, 467, FIL, 468, FIL, 469, FIL, 470, FIL, 471, FIL, 472, FIL, 473, FIL, 474, FIL, 475, FIL, 476, FIL, 477, FIL, 478, FIL, 479, FIL, 480, FIL, 481, FIL, 482, FIL, 483, FIL, 484, FIL,
                485, FIL, 486, FIL, 487, FIL, 488, FIL, 489, FIL, 490, FIL, 491, FIL, 492, FIL, 493, FIL, 494, FIL, 495, FIL, 496, FIL, 497, FIL, 498, FIL, 499, FIL, 500, FIL, 501, FIL, 502, FIL, 503, FIL, 504, FIL, 505, FIL, 506, FIL, 507, FIL, 508, FIL, 509, FIL, 510, FIL, 511, FIL, 512, FIL, 513, FIL, 514, FIL, 515, FIL, 516, FIL, 517, FIL, 518, FIL, 519, FIL, 520, FIL, 521, FIL, 522, FIL, 523, FIL, 524, FIL, 525, FIL, 526, FIL, 527, FIL, 528, FIL, 529, FIL, 530, FIL, 531, FIL, 532, FIL, 533, FIL, 534, FIL, 535, FIL, 536, FIL, 537, FIL, 538, FIL,
                539, FIL, 540, FIL, 541, FIL, 542, FIL, 543, FIL, 544, FIL, 545, FIL, 546, FIL, 547, FIL, 548, FIL, 549, FIL, 550, FIL, 551, FIL, 552, FIL, 553, FIL, 554, FIL, 555, FIL, 556, FIL, 557, FIL, 558, FIL, 559, FIL, 560, FIL, 561, FIL, 562, FIL, 563, FIL, 564, FIL, 565, FIL, 566, FIL, 567, FIL, 568, FIL, 569, FIL, 570, FIL, 571, FIL, 572, FIL, 573, FIL, 574, FIL, 575, FIL, 576, FIL, 577, FIL, 578, FIL, 579, FIL, 580, FIL, 581, FIL, 582, FIL, 583, FIL, 584, FIL, 585, FIL, 586, FIL, 587, FIL, 588, FIL, 589, FIL, 590, FIL, 591, FIL,
                592, FIL, 593, FIL, 594, FIL, 595, FIL, 596, FIL, 597, FIL, 598, FIL, 599, FIL, 600, FIL, 601, FIL, 602, FIL, 603, FIL, 604, FIL, 605, FIL, 606, FIL, 607, FIL, 608, FIL, 609, FIL, 610, FIL, 611, FIL, 612, FIL, 613, FIL, 614, FIL, 615, FIL, 616, FIL, 617, FIL, 618, FIL, 619, FIL, 620, FIL, 621, FIL, 622, FIL, 623, FIL, 624, FIL, 625, FIL, 626, FIL, 627, FIL, 628, FIL, 629, FIL, 630, FIL, 631, FIL, 632, FIL, 633, FIL, 634, FIL, 635, FIL, 636, FIL, 637, FIL, 638, FIL, 639, FIL, 640, FIL, 641, FIL, 642, FIL, 643, FIL, 644, FIL,
                645, FIL, 646, FIL, 647, FIL, 648, FIL, 649, FIL, 650, FIL, 651, FIL, 652, FIL, 653, FIL, 654, FIL, 655, FIL, 656, FIL, 657, FIL, 658, FIL, 659, FIL, 660, FIL, 661, FIL, 662, FIL, 663, FIL, 664, FIL, 665, FIL, 666, FIL, 667, FIL, 668, FIL, 669, FIL, 670, FIL, 671, FIL, 672, FIL, 673, FIL, 674, FIL, 675, FIL, 676, FIL, 677, FIL, 678, FIL, 679, FIL, 680, FIL, 681, FIL, 682, FIL, 683, FIL, 684, FIL, 685, FIL, 686, FIL, 687, FIL, 688, FIL, 689, FIL, 690, FIL, 691, FIL, 692, FIL, 693, FIL, 694, FIL, 695, FIL,
                696, FIL, 697, FIL, 698, FIL, 699, FIL, 700, FIL, 701, FIL, 702, FIL, 703, FIL, 704, FIL, 705, FIL, 706, FIL, 707, FIL, 708, FIL, 709, FIL, 710, FIL, 711, FIL, 712, FIL, 713, FIL, 714, FIL, 715, FIL, 716, FIL, 717, FIL, 718, FIL, 719, FIL, 720, FIL, 721, FIL, 722, FIL, 723, FIL, 724, FIL, 725, FIL, 726, FIL, 727, FIL, 728, FIL, 729, FIL, 730, FIL, 731, FIL, 732, FIL, 733, FIL, 734, FIL, 735, FIL, 736, FIL, 737, FIL, 738, FIL, 739, FIL, 740, FIL, 741, FIL, 742, FIL, 743, FIL, 744, FIL, 745, FIL, 746, FIL, 747, FIL, 748, FIL,
                749, FIL, 750, FIL, 751, FIL, 752, FIL, 753, FIL, 754, FIL, 755, FIL, 756, FIL, 757, FIL, 758, FIL, 759, FIL, 760, FIL, 761, FIL, 762, FIL, 763, FIL, 764, FIL, 765, FIL, 766, FIL, 767, FIL, 768, FIL, 769, FIL, 770, FIL, 771, FIL, 772, FIL, 773, FIL, 774, FIL, 775, FIL, 776, FIL, 777, FIL, 778, FIL, 779, FIL, 780, FIL, 781, FIL, 782, FIL, 783, FIL, 784, FIL, 785, FIL, 786, FIL, 787, FIL, 788, FIL, 789, FIL, 790, FIL, 791, FIL, 792, FIL, 793, FIL, 794, FIL, 795, FIL, 796, FIL, 797, FIL, 798, FIL, 799, FIL, 800, FIL,
                801, FIL, 802, FIL, 803, FIL, 804, FIL, 805, FIL, 806, FIL, 807, FIL, 808, FIL, 809, FIL, 810, FIL, 811, FIL, 812, FIL, 813, FIL, 814, FIL, 815, FIL, 816, FIL, 817, FIL, 818, FIL, 819, FIL, 820, FIL, 821, FIL, 822, FIL, 823, FIL, 824, FIL, 825, FIL, 826, FIL, 827, FIL, 828, FIL, 829, FIL, 830, FIL, 831, FIL, 832, FIL, 833, FIL, 834, FIL, 835, FIL, 836, FIL, 837, FIL, 838, FIL, 839, FIL, 840, FIL, 841, FIL, 842, FIL, 843, FIL, 844, FIL, 845, FIL, 846, FIL, 847, FIL, 848, FIL, 849, FIL, 850, FIL, 851, FIL, 852, FIL, 853, FIL,
                854, FIL, 855, FIL, 856, FIL, 857, FIL, 858, FIL, 859, FIL, 860, FIL, 861, FIL, 862, FIL, 863, FIL, 864, FIL, 865, FIL, 866, FIL, 867, FIL, 868, FIL, 869, FIL, 870, FIL, 871, FIL, 872, FIL, 873, FIL, 874, FIL, 875, FIL, 876, FIL, 877, FIL, 878, FIL, 879, FIL, 880, FIL, 881, FIL, 882, FIL, 883, FIL, 884, FIL, 885, FIL, 886, FIL, 887, FIL, 888, FIL, 889, FIL, 890, FIL, 891, FIL, 892, FIL, 893, FIL, 894, FIL, 895, FIL, 896, FIL, 897, FIL, 898, FIL, 899, FIL, 900, FIL, 901, FIL, 902, FIL, 903, FIL, 904, FIL,
                905, FIL, 906, FIL, 907, FIL, 908, FIL, 909, FIL, 910, FIL, 911, FIL, 912, FIL, 913, FIL, 914, FIL, 915, FIL, 916, FIL, 917, FIL, 918, FIL, 919, FIL, 920, FIL, 921, FIL, 922, FIL, 923, FIL, 924, FIL, 925, FIL, 926, FIL, 927, FIL, 928, FIL, 929, FIL, 930, FIL, 931, FIL, 932, FIL, 933, FIL, 934, FIL, 935, FIL, 936, FIL, 937, FIL, 938, FIL, 939, FIL, 940, FIL, 941, FIL, 942, FIL, 943, FIL, 944, FIL, 945, FIL, 946, FIL, 947, FIL, 948, FIL, 949, FIL, 950, FIL, 951, FIL, 952, FIL, 953, FIL, 954, FIL,
                955, FIL, 956, FIL, 957, FIL, 958, FIL, 959, FIL, 960, FIL, 961, FIL, 962, FIL, 963, FIL, 964, FIL, 965, FIL, 966, FIL, 967, FIL, 968, FIL, 969, FIL, 970, FIL, 971, FIL, 972, FIL, 973, FIL, 974, FIL, 975, FIL, 976, FIL, 977, FIL, 978, FIL, 979, FIL, 980, FIL, 981, FIL, 982, FIL, 983, FIL, 984, FIL, 985, FIL, 986, FIL, 987, FIL, 988, FIL, 989, FIL, 990, FIL, 991, FIL, 992, FIL, 993, FIL, 994, FIL, 995, FIL, 996, FIL, 997, FIL, 998, FIL, 999, FIL, 1000, FIL, 1001, FIL, 1002, FIL, 1003, FIL, 1004, FIL, 1005, FIL, 1006, FIL, 1007, FIL, 1008, FIL, 1009, FIL,
                1010, FIL, 1011, FIL, 1012, FIL, 1013, FIL, 1014, FIL, 1015, FIL, 1016, FIL, 1017, FIL, 1018, FIL, 1019, FIL, 1020, FIL, 1021, FIL, 1022, FIL, 1023, FIL, 1024, FIL, 1025, FIL, 1026, FIL, 1027, FIL, 1028, FIL, 1029, FIL, 1030, FIL, 1031, FIL, 1032, FIL, 1033, FIL, 1034, FIL, 1035, FIL, 1036, FIL, 1037, FIL, 1038, FIL, 1039, FIL, 1040, FIL, 1041, FIL, 1042, FIL, 1043, FIL, 1044, FIL, 1045, FIL, 1046, FIL, 1047, FIL, 1048, FIL, 1049, FIL, 1050, FIL, 1051, FIL, 1052, FIL, 1053, FIL, 1054, FIL, 1055, FIL, 1056, FIL, 1057, FIL, 1058, FIL,
                1059, FIL, 1060, FIL, 1061, FIL, 1062, FIL, 1063, FIL, 1064, FIL, 1065, FIL, 1066, FIL, 1067, FIL, 1068, FIL, 1069, FIL, 1070, FIL, 1071, FIL, 1072, FIL, 1073, FIL, 1074, FIL, 1075, FIL, 1076, FIL, 1077, FIL, 1078, FIL, 1079, FIL, 1080, FIL, 1081, FIL, 1082, FIL, 1083, FIL, 1084, FIL, 1085, FIL, 1086, FIL, 1087, FIL, 1088, FIL, 1089, FIL, 1090, FIL, 1091, FIL, 1092, FIL, 1093, FIL, 1094, FIL, 1095, FIL, 1096, FIL, 1097, FIL, 1098, FIL, 1099, FIL, 1100, FIL, 1101, FIL, 1102, FIL, 1103, FIL, 1104, FIL, 1105, FIL, 1106, FIL, 1107, FIL, 1108, FIL,
                1109, FIL, 1110, FIL, 1111, FIL, 1112, FIL, 1113, FIL, 1114, FIL, 1115, FIL, 1116, FIL, 1117, FIL, 1118, FIL, 1119, FIL, 1120, FIL, 1121, FIL, 1122, FIL, 1123, FIL, 1124, FIL, 1125, FIL, 1126, FIL, 1127, FIL, 1128, FIL, 1129, FIL, 1130, FIL, 1131, FIL, 1132, FIL, 1133, FIL, 1134, FIL, 1135, FIL, 1136, FIL, 1137, FIL, 1138, FIL, 1139, FIL, 1140, FIL, 1141, FIL, 1142, FIL, 1143, FIL, 1144, FIL, 1145, FIL, 1146, FIL, 1147, FIL, 1148, FIL, 1149, FIL, 1150, FIL, 1151, FIL, 1152, FIL, 1153, FIL, 1154, FIL, 1155, FIL, 1156, FIL, 1157, FIL, 1158, FIL,
                1159, FIL, 1160, FIL, 1161, FIL, 1162, FIL, 1163, FIL, 1164, FIL, 1165, FIL, 1166, FIL, 1167, FIL, 1168, FIL, 1169, FIL, 1170, FIL, 1171, FIL, 1172, FIL, 1173, FIL, 1174, FIL, 1175, FIL, 1176, FIL, 1177, FIL, 1178, FIL, 1179, FIL, 1180, FIL, 1181, FIL, 1182, FIL, 1183, FIL, 1184, FIL, 1185, FIL, 1186, FIL, 1187, FIL, 1188, FIL, 1189, FIL, 1190, FIL, 1191, FIL, 1192, FIL, 1193, FIL, 1194, FIL, 1195, FIL, 1196, FIL, 1197, FIL, 1198, FIL, 1199, FIL, 1200, FIL, 1201, FIL, 1202, FIL, 1203, FIL, 1204, FIL, 1205, FIL, 1206, FIL, 1207, FIL, 1208, FIL,
                1209, FIL, 1210, FIL, 1211, FIL, 1212, FIL, 1213, FIL, 1214, FIL, 1215, FIL, 1216, FIL, 1217, FIL, 1218, FIL, 1219, FIL, 1220, FIL, 1221, FIL, 1222, FIL, 1223, FIL, 1224, FIL, 1225, FIL, 1226, FIL, 1227, FIL, 1228, FIL, 1229, FIL, 1230, FIL, 1231, FIL, 1232, FIL, 1233, FIL, 1234, FIL, 1235, FIL, 1236, FIL, 1237, FIL, 1238, FIL, 1239, FIL, 1240, FIL, 1241, FIL, 1242, FIL, 1243, FIL, 1244, FIL, 1245, FIL, 1246, FIL, 1247, FIL, 1248, FIL, 1249, FIL, 1250, FIL, 1251, FIL, 1252, FIL, 1253, FIL, 1254, FIL, 1255, FIL, 1256, FIL, 1257, FIL, 1258, FIL,
                1259, FIL, 1260, FIL, 1261, FIL, 1262, FIL, 1263, FIL, 1264, FIL, 1265, FIL, 1266, FIL, 1267, FIL, 1268, FIL, 1269, FIL, 1270, FIL, 1271, FIL, 1272, FIL, 1273, FIL, 1274, FIL, 1275, FIL, 1276, FIL, 1277, FIL, 1278, FIL, 1279, FIL, 1280, FIL, 1281, FIL, 1282, FIL, 1283, FIL, 1284, FIL, 1285, FIL, 1286, FIL, 1287, FIL, 1288, FIL, 1289, FIL, 1290, FIL, 1291, FIL, 1292, FIL, 1293, FIL, 1294, FIL, 1295, FIL, 1296, FIL, 1297, FIL, 1298, FIL, 1299, FIL, 1300, FIL, 1301, FIL, 1302, FIL, 1303, FIL, 1304, FIL, 1305, FIL, 1306, FIL, 1307, FIL, 1308, FIL,
                1309, FIL, 1310, FIL, 1311, FIL, 1312, FIL, 1313, FIL, 1314, FIL, 1315, FIL, 1316, FIL, 1317, FIL, 1318, FIL, 1319, FIL, 1320, FIL, 1321, FIL, 1322, FIL, 1323, FIL, 1324, FIL, 1325, FIL, 1326, FIL, 1327, FIL, 1328, FIL, 1329, FIL, 1330, FIL, 1331, FIL, 1332, FIL, 1333, FIL, 1334, FIL, 1335, FIL, 1336, FIL, 1337, FIL, 1338, FIL, 1339, FIL, 1340, FIL, 1341, FIL, 1342, FIL, 1343, FIL, 1344, FIL, 1345, FIL, 1346, FIL, 1347, FIL, 1348, FIL, 1349, FIL, 1350, FIL, 1351, FIL, 1352, FIL, 1353, FIL, 1354, FIL, 1355, FIL, 1356, FIL, 1357, FIL, 1358, FIL,
                1359, FIL, 1360, FIL, 1361, FIL, 1362, FIL, 1363, FIL, 1364, FIL, 1365, FIL, 1366, FIL, 1367, FIL, 1368, FIL, 1369, FIL, 1370, FIL, 1371, FIL, 1372, FIL, 1373, FIL, 1374, FIL, 1375, FIL, 1376, FIL, 1377, FIL, 1378, FIL, 1379, FIL, 1380, FIL, 1381, FIL, 1382, FIL, 1383, FIL, 1384, FIL, 1385, FIL, 1386, FIL, 1387, FIL, 1388, FIL, 1389, FIL, 1390, FIL, 1391, FIL, 1392, FIL, 1393, FIL, 1394, FIL, 1395, FIL, 1396, FIL, 1397, FIL, 1398, FIL, 1399, FIL, 1400, FIL, 1401, FIL, 1402, FIL, 1403, FIL, 1404, FIL, 1405
            };

        /// <summary>
        /// Same numbering as the expanded map. The 26 gaps at odd indices 1 to 51, all in row 0,
        /// keep -1, and the remaining 1378 gaps hold TG. Only those 26 cells are negative, so only
        /// they read as interpolated, and the listing from this map has 2783 entries.
        /// </summary>
        public static readonly Int16[] msro_sChamberNumberArrayExpandedMergeT = new Int16[COUNTOFROWS * COUNTOFCOLUMNS]
            {
                001,-1,002,-1,003,-1,004,-1,005,-1,006,-1,007,-1,008,-1,009,-1,010,-1,011,-1,012,-1,013,-1,014,-1,015,-1,016,-1,017,-1,018,-1,019,-1,020,-1,021,-1,022,-1,023,-1,024,-1,025,-1,026,-1,027,TG,028,TG,029,TG,030,TG,031,TG,032,TG,033,TG,034,TG,035,TG,036,TG,037,TG,038,TG,039,TG,040,TG,041,TG,042,TG,043,TG,044,TG,045,TG,046,TG,047,TG,048,TG,049,TG,050,TG,051,TG,052,TG,053,TG,054,TG,055,TG,056,TG,057,TG,058,TG,059,TG,060,TG,061,TG,062,TG,063,TG,064,TG,065,TG,066,TG,067,TG,068,TG,069,TG,
                070,TG,071,TG,072,TG,073,TG,074,TG,075,TG,076,TG,077,TG,078,TG,079,TG,080,TG,081,TG,082,TG,083,TG,084,TG,085,TG,086,TG,087,TG,088,TG,089,TG,090,TG,091,TG,092,TG,093,TG,094,TG,095,TG,096,TG,097,TG,098,TG,099,TG,100,TG,101,TG,102,TG,103,TG,104,TG,105,TG,106,TG,107,TG,108,TG,109,TG,110,TG,111,TG,112,TG,113,TG,114,TG,115,TG,116,TG,117,TG,118,TG,119,TG,120,TG,121,TG,122,TG,123,TG,124,TG,125,TG,126,TG,127,TG,128,TG,129,TG,130,TG,131,TG,132,TG,133,TG,134,TG,135,TG,136,TG,137,TG,138,TG,139,TG,140,TG,
                141,TG,142,TG,143,TG,144,TG,145,TG,146,TG,147,TG,148,TG,149,TG,150,TG,151,TG,152,TG,153,TG,154,TG,155,TG,156,TG,157,TG,158,TG,159,TG,160,TG,161,TG,162,TG,163,TG,164,TG,165,TG,166,TG,167,TG,168,TG,169,TG,170,TG,171,TG,172,TG,173,TG,174,TG,175,TG,176,TG,177,TG,178,TG,179,TG,180,TG,181,TG,182,TG,183,TG,184,TG,185,TG,186,TG,187,TG,188,TG,189,TG,190,TG,191,TG,192,TG,193,TG,194,TG,195,TG,196,TG,197,TG,198,TG,199,TG,200,TG,201,TG,202,TG,203,TG,204,TG,205,TG,206,TG,207,TG,208,TG,209,TG,210,TG,211,TG,212,TG,
                213,TG,214,TG,215,TG,216,TG,217,TG,218,TG,219,TG,220,TG,221,TG,222,TG,223,TG,224,TG,225,TG,226,TG,227,TG,228,TG,229,TG,230,TG,231,TG,232,TG,233,TG,234,TG,235,TG,236,TG,237,TG,238,TG,239,TG,240,TG,241,TG,242,TG,243,TG,244,TG,245,TG,246,TG,247,TG,248,TG,249,TG,250,TG,251,TG,252,TG,253,TG,254,TG,255,TG,256,TG,257,TG,258,TG,259,TG,260,TG,261,TG,262,TG,263,TG,264,TG,265,TG,266,TG,267,TG,268,TG,269,TG,270,TG,271,TG,272,TG,273,TG,274,TG,275,TG,276,TG,277,TG,278,TG,279,TG,280,TG,281,TG,282,TG,
                283,TG,284,TG,285,TG,286,TG,287,TG,288,TG,289,TG,290,TG,291,TG,292,TG,293,TG,294,TG,295,TG,296,TG,297,TG,298,TG,299,TG,300,TG,301,TG,302,TG,303,TG,304,TG,305,TG,306,TG,307,TG,308,TG,309,TG,310,TG,311,TG,312,TG,313,TG,314,TG,315,TG,316,TG,317,TG,318,TG,319,TG,320,TG,321,TG,322,TG,323,TG,324,TG,325,TG,326,TG,327,TG,328,TG,329,TG,330,TG,331,TG,332,TG,333,TG,334,TG,335,TG,336,TG,337,TG,338,TG,339,TG,340,TG,341,TG,342,TG,343,TG,344,TG,345,TG,346,TG,347,TG,348,TG,349,TG,350,TG,351,TG,352,TG,353,TG,354,TG,
                355,TG,356,TG,357,TG,358,TG,359,TG,360,TG,361,TG,362,TG,363,TG,364,TG,365,TG,366,TG,367,TG,368,TG,369,TG,370,TG,371,TG,372,TG,373,TG,374,TG,375,TG,376,TG,377,TG,378,TG,379,TG,380,TG,381,TG,382,TG,383,TG,384,TG,385,TG,386,TG,387,TG,388,TG,389,TG,390,TG,391,TG,392,TG,393,TG,394,TG,395,TG,396,TG,397,TG,398,TG,399,TG,400,TG,401,TG,402,TG,403,TG,404,TG,405,TG,406,TG,407,TG,408,TG,409,TG,410,TG,411,TG,412,TG,413,TG,414,TG,415,TG,416,TG,417,TG,418,TG,419,TG,420,TG,421,TG,422,TG,423,TG,424,TG,425,TG,
                426,TG,427,TG,428,TG,429,TG,430,TG,431,TG,432,TG,433,TG,434,TG,435,TG,436,TG,437,TG,438,TG,439,TG,440,TG,441,TG,442,TG,443,TG,444,TG,445,TG,446,TG,447,TG,448,TG,449,TG,450,TG,451,TG,452,TG,453,TG,454,TG,455,TG,456,TG,457,TG,458,TG,459,TG,460,TG,461,TG,462,TG,463,TG,464,TG,465,TG,466,TG,467,TG,468,TG,469,TG,470,TG,471,TG,472,TG,473,TG,474,TG,475,TG,476,TG,477,TG,478,TG,479,TG,480,TG,481,TG,482,TG,483,TG,484,TG,485,TG,486,TG,487,TG,488,TG,489,TG,490,TG,491,TG,492,TG,493,TG,494,TG,495,TG,496,TG,
                497,TG,498,TG,499,TG,500,TG,501,TG,502,TG,503,TG,504,TG,505,TG,506,TG,507,TG,508,TG,509,TG,510,TG,511,TG,512,TG,513,TG,514,TG,515,TG,516,TG,517,TG,518,TG,519,TG,520,TG,521,TG,522,TG,523,TG,524,TG,525,TG,526,TG,527,TG,528,TG,529,TG,530,TG,531,TG,532,TG,533,TG,534,TG,535,TG,536,TG,537,TG,538,TG,539,TG,540,TG,541,TG,542,TG,543,TG,544,TG,545,TG,546,TG,547,TG,548,TG,549,TG,550,TG,551,TG,552,TG,553,TG,554,TG,555,TG,556,TG,557,TG,558,TG,559,TG,560,TG,561,TG,562,TG,563,TG,564,TG,565,TG,566,TG,
                567,TG,568,TG,569,TG,570,TG,571,TG,572,TG,573,TG,574,TG,575,TG,576,TG,577,TG,578,TG,579,TG,580,TG,581,TG,582,TG,583,TG,584,TG,585,TG,586,TG,587,TG,588,TG,589,TG,590,TG,591,TG,592,TG,593,TG,594,TG,595,TG,596,TG,597,TG,598,TG,599,TG,600,TG,601,TG,602,TG,603,TG,604,TG,605,TG,606,TG,607,TG,608,TG,609,TG,610,TG,611,TG,612,TG,613,TG,614,TG,615,TG,616,TG,617,TG,618,TG,619,TG,620,TG,621,TG,622,TG,623,TG,624,TG,625,TG,626,TG,627,TG,628,TG,629,TG,630,TG,631,TG,632,TG,633,TG,634,TG,635,TG,636,TG,
                637,TG,638,TG,639,TG,640,TG,641,TG,642,TG,643,TG,644,TG,645,TG,646,TG,647,TG,648,TG,649,TG,650,TG,651,TG,652,TG,653,TG,654,TG,655,TG,656,TG,657,TG,658,TG,659,TG,660,TG,661,TG,662,TG,663,TG,664,TG,665,TG,666,TG,667,TG,668,TG,669,TG,670,TG,671,TG,672,TG,673,TG,674,TG,675,TG,676,TG,677,TG,678,TG,679,TG,680,TG,681,TG,682,TG,683,TG,684,TG,685,TG,686,TG,687,TG,688,TG,689,TG,690,TG,691,TG,692,TG,693,TG,694,TG,695,TG,696,TG,697,TG,698,TG,699,TG,700,TG,701,TG,702,TG,703,TG,704,TG,705,TG,706,TG,707,TG,
                708,TG,709,TG,710,TG,711,TG,712,TG,713,TG,714,TG,715,TG,716,TG,717,TG,718,TG,719,TG,720,TG,721,TG,722,TG,723,TG,724,TG,725,TG,726,TG,727,TG,728,TG,729,TG,730,TG,731,TG,732,TG,733,TG,734,TG,735,TG,736,TG,737,TG,738,TG,739,TG,740,TG,741,TG,742,TG,743,TG,744,TG,745,TG,746,TG,747,TG,748,TG,749,TG,750,TG,751,TG,752,TG,753,TG,754,TG,755,TG,756,TG,757,TG,758,TG,759,TG,760,TG,761,TG,762,TG,763,TG,764,TG,765,TG,766,TG,767,TG,768,TG,769,TG,770,TG,771,TG,772,TG,773,TG,774,TG,775,TG,776,TG,777,TG,
                778,TG,779,TG,780,TG,781,TG,782,TG,783,TG,784,TG,785,TG,786,TG,787,TG,788,TG,789,TG,790,TG,791,TG,792,TG,793,TG,794,TG,795,TG,796,TG,797,TG,798,TG,799,TG,800,TG,801,TG,802,TG,803,TG,804,TG,805,TG,806,TG,807,TG,808,TG,809,TG,810,TG,811,TG,812,TG,813,TG,814,TG,815,TG,816,TG,817,TG,818,TG,819,TG,820,TG,821,TG,822,TG,823,TG,824,TG,825,TG,826,TG,827,TG,828,TG,829,TG,830,TG,831,TG,832,TG,833,TG,834,TG,835,TG,836,TG,837,TG,838,TG,839,TG,840,TG,841,TG,842,TG,843,TG,844,TG,845,TG,846,TG,847,TG,
                848,TG,849,TG,850,TG,851,TG,852,TG,853,TG,854,TG,855,TG,856,TG,857,TG,858,TG,859,TG,860,TG,861,TG,862,TG,863,TG,864,TG,865,TG,866,TG,867,TG,868,TG,869,TG,870,TG,871,TG,872,TG,873,TG,874,TG,875,TG,876,TG,877,TG,878,TG,879,TG,880,TG,881,TG,882,TG,883,TG,884,TG,885,TG,886,TG,887,TG,888,TG,889,TG,890,TG,891,TG,892,TG,893,TG,894,TG,895,TG,896,TG,897,TG,898,TG,899,TG,900,TG,901,TG,902,TG,903,TG,904,TG,905,TG,906,TG,907,TG,908,TG,909,TG,910,TG,911,TG,912,TG,913,TG,914,TG,915,TG,916,TG,917,TG,918,TG,919,TG,920,TG,921,TG,
                922,TG,923,TG,924,TG,925,TG,926,TG,927,TG,928,TG,929,TG,930,TG,931,TG,932,TG,933,TG,934,TG,935,TG,936,TG,937,TG,938,TG,939,TG,940,TG,941,TG,942,TG,943,TG,944,TG,945,TG,946,TG,947,TG,948,TG,949,TG,950,TG,951,TG,952,TG,953,TG,954,TG,955,TG,956,TG,957,TG,958,TG,959,TG,960,TG,961,TG,962,TG,963,TG,964,TG,965,TG,966,TG,967,TG,968,TG,969,TG,970,TG,971,TG,972,TG,973,TG,974,TG,975,TG,976,TG,977,TG,978,TG,979,TG,980,TG,981,TG,982,TG,983,TG,984,TG,985,TG,986,TG,987,TG,988,TG,989,TG,990,TG,991,TG,992,TG,993,TG,994,TG,
                995,TG,996,TG,997,TG,998,TG,999,TG,1000,TG,1001,TG,1002,TG,1003,TG,1004,TG,1005,TG,1006,TG,1007,TG,1008,TG,1009,TG,1010,TG,1011,TG,1012,TG,1013,TG,1014,TG,1015,TG,1016,TG,1017,TG,1018,TG,1019,TG,1020,TG,1021,TG,1022,TG,1023,TG,1024,TG,1025,TG,1026,TG,1027,TG,1028,TG,1029,TG,1030,TG,1031,TG,1032,TG,1033,TG,1034,TG,1035,TG,1036,TG,1037,TG,1038,TG,1039,TG,1040,TG,1041,TG,1042,TG,1043,TG,1044,TG,1045,TG,1046,TG,1047,TG,1048,TG,1049,TG,1050,TG,1051,TG,1052,TG,1053,TG,1054,TG,1055,TG,1056,TG,1057,TG,1058,TG,1059,TG,1060,TG,1061,TG,
                1062,TG,1063,TG,1064,TG,1065,TG,1066,TG,1067,TG,1068,TG,1069,TG,1070,TG,1071,TG,1072,TG,1073,TG,1074,TG,1075,TG,1076,TG,1077,TG,1078,TG,1079,TG,1080,TG,1081,TG,1082,TG,1083,TG,1084,TG,1085,TG,1086,TG,1087,TG,1088,TG,1089,TG,1090,TG,1091,TG,1092,TG,1093,TG,1094,TG,1095,TG,1096,TG,1097,TG,1098,TG,1099,TG,1100,TG,1101,TG,1102,TG,1103,TG,1104,TG,1105,TG,1106,TG,1107,TG,1108,TG,1109,TG,1110,TG,1111,TG,1112,TG,1113,TG,1114,TG,1115,TG,1116,TG,1117,TG,1118,TG,1119,TG,1120,TG,1121,TG,1122,TG,1123,TG,1124,TG,1125,TG,1126,TG,
                1127,TG,1128,TG,1129,TG,1130,TG,1131,TG,1132,TG,1133,TG,1134,TG,1135,TG,1136,TG,1137,TG,1138,TG,1139,TG,1140,TG,1141,TG,1142,TG,1143,TG,1144,TG,1145,TG,1146,TG,1147,TG,1148,TG,1149,TG,1150,TG,1151,TG,1152,TG,1153,TG,1154,TG,1155,TG,1156,TG,1157,TG,1158,TG,1159,TG,1160,TG,1161,TG,1162,TG,1163,TG,1164,TG,1165,TG,1166,TG,1167,TG,1168,TG,1169,TG,1170,TG,1171,TG,1172,TG,1173,TG,1174,TG,1175,TG,1176,TG,1177,TG,1178,TG,1179,TG,1180,TG,1181,TG,1182,TG,1183,TG,1184,TG,1185,TG,1186,TG,1187,TG,1188,TG,1189,TG,1190,TG,1191,TG,1192,TG,
                1193,TG,1194,TG,1195,TG,1196,TG,1197,TG,1198,TG,1199,TG,1200,TG,1201,TG,1202,TG,1203,TG,1204,TG,1205,TG,1206,TG,1207,TG,1208,TG,1209,TG,1210,TG,1211,TG,1212,TG,1213,TG,1214,TG,1215,TG,1216,TG,1217,TG,1218,TG,1219,TG,1220,TG,1221,TG,1222,TG,1223,TG,1224,TG,1225,TG,1226,TG,1227,TG,1228,TG,1229,TG,1230,TG,1231,TG,1232,TG,1233,TG,1234,TG,1235,TG,1236,TG,1237,TG,1238,TG,1239,TG,1240,TG,1241,TG,1242,TG,1243,TG,1244,TG,1245,TG,1246,TG,1247,TG,1248,TG,1249,TG,1250,TG,1251,TG,1252,TG,1253,TG,1254,TG,1255,TG,1256,TG,1257,TG,1258,TG,
                1259,TG,1260,TG,1261,TG,1262,TG,1263,TG,1264,TG,1265,TG,1266,TG,1267,TG,1268,TG,1269,TG,1270,TG,1271,TG,1272,TG,1273,TG,1274,TG,1275,TG,1276,TG,1277,TG,1278,TG,1279,TG,1280,TG,1281,TG,1282,TG,1283,TG,1284,TG,1285,TG,1286,TG,1287,TG,1288,TG,1289,TG,1290,TG,1291,TG,1292,TG,1293,TG,1294,TG,1295,TG,1296,TG,1297,TG,1298,TG,1299,TG,1300,TG,1301,TG,1302,TG,1303,TG,1304,TG,1305,TG,1306,TG,1307,TG,1308,TG,1309,TG,1310,TG,1311,TG,1312,TG,1313,TG,1314,TG,1315,TG,1316,TG,1317,TG,1318,TG,1319,TG,1320,TG,1321,TG,1322,TG,1323,TG,1324,TG,
                1325,TG,1326,TG,1327,TG,1328,TG,1329,TG,1330,TG,1331,TG,1332,TG,1333,TG,1334,TG,1335,TG,1336,TG,1337,TG,1338,TG,1339,TG,1340,TG,1341,TG,1342,TG,1343,TG,1344,TG,1345,TG,1346,TG,1347,TG,1348,TG,1349,TG,1350,TG,1351,TG,1352,TG,1353,TG,1354,TG,1355,TG,1356,TG,1357,TG,1358,TG,1359,TG,1360,TG,1361,TG,1362,TG,1363,TG,1364,TG,1365,TG,1366,TG,1367,TG,1368,TG,1369,TG,1370,TG,1371,TG,1372,TG,1373,TG,1374,TG,1375,TG,1376,TG,1377,TG,1378,TG,1379,TG,1380,TG,1381,TG,1382,TG,1383,TG,1384,TG,1385,TG,1386,TG,1387,TG,1388,TG,1389,TG,1390,TG,
                1391,TG,1392,TG,1393,TG,1394,TG,1395,TG,1396,TG,1397,TG,1398,TG,1399,TG,1400,TG,1401,TG,1402,TG,1403,TG,1404,TG,1405
            };

        #endregion
        #endregion
    }
}
