/*
 * Describes the geometry of a 45 × 45 detector grid with a 2.5 mm pitch. Static tables map each
 * grid cell to one of three kinds of value: a chamber number, -1 for an empty cell, or a positive
 * marker for merged or filled cells. The tables are stored row by row, with row 0 at y = +55 mm
 * and column 0 at x = -55 mm. GetMatrixInfo picks a table by MatrixDataProcessedType and wraps it
 * in an Octavius1000MatrixInfo; on first use it builds a 23 × 23 thinned-out table from every
 * second row and column. GetPhysicalChambers walks a table and turns every positive cell into a
 * ChamberInfo, and the outline, region and pixel-count methods pass that list on to OutlineData or
 * DetectorArrayInfoHelper. Several calls replace the shared m_oChamberInfoList field with a new
 * array, and each constructor clears the static thinned-out table that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Matrix;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Provides information about the OCTAVIUS Detector 1000
    /// </summary>
    [ComVisible(false)]
    public class Octavius1000DetectorArrayInfo : IDetectorArrayInfo
    {
        #region Members
        /// <summary>
        /// Device key checked and stored by the constructor. It feeds the display name and the
        /// design-type checks, and every Octavius1000MatrixInfo and outline request built here
        /// receives it.
        /// </summary>
        private readonly mimenixDetectorKey m_eDetectorKey;
        /// <summary>
        /// Key used by the parameterless constructor and by the static GetChamberNumber, which has
        /// no instance key of its own.
        /// </summary>
        internal const mimenixDetectorKey LEGACY_DEVICEKEY = mimenixDetectorKey.Octavius_1000;
        /// <summary>
        /// Number of numbered chambers. It sizes the array filled by the parameterless
        /// GetPhysicalChambers and is the count reported for Raw data; the expanded table's chamber
        /// numbers run from 1 up to this value.
        /// </summary>
        public const int COUNTOFCHAMBERS = 977;
        /// <summary>
        /// Rows and columns give 45 × 45 = 2025 cells, the length of every full-size table below.
        /// With a 2.5 mm pitch, the 44 gaps between the outermost centres give 110 mm, which
        /// matches MAXFIELDSIZE.
        /// </summary>
        public const int COUNTOFROWS = 45;
        public const int COUNTOFCOLUMNS = 45;
        /// <summary>
        /// All four markers are positive. GetPhysicalChambers keeps any cell whose value is above
        /// zero, so it emits a ChamberInfo for marker cells that carries the marker as its number.
        /// The negative test in IsChamberInterpolated counts these cells as not interpolated.
        /// </summary>
        private const short LR = 10001;    // ChamberNumber for inteprolated chamber LEFT/RIGHT 
        private const short TG = 10010;    // ChamberNumber for inteprolated chamber TOP/GANTRY 
        private const short TGLR = 10011;  // ChamberNumber for inteprolated chamber TOP/GANTRY/LEFT/RIGHT 
        private const short FIL = 10100;   // ChamberNumber for extrapolated chambers 
        /// <summary>
        /// Centre-to-centre spacing of neighbouring cells in the full 45-column grid, in
        /// millimetres. GetPhysicalChamber steps by exactly this value, while GetPhysicalChambers
        /// rescales it for smaller grids (5 mm for the 23-column thinned-out grid).
        /// </summary>
        public const float RESOLUTIONCROSSPLANE = 25.0f / 10f;
        public const float RESOLUTIONINPLANE = 25.0f / 10f;
        /// <summary>
        /// Width and height given to every ChamberInfo built here. They equal the 2.5 mm pitch, so
        /// cells on neighbouring grid positions touch edge to edge.
        /// </summary>
        public const float CHAMBERDIMENSION_CROSSPLANE = 25.0f / 10f;
        public const float CHAMBERDIMENSION_INPLANE = 25.0f / 10f;
        /// <summary>
        /// Full extent of the grid in millimetres (44 × 2.5). Half of it, ±55 mm, is where the
        /// position walks in GetPhysicalChambers and GetPhysicalChamber start.
        /// </summary>
        public const float MAXFIELDSIZE = 110f;
        /// <summary>
        /// Slot count GetPhysicalChambersCount reports for MergeTarget, and therefore the array
        /// length GetPhysicalChambers allocates for that type. It must be at least the number of
        /// positive cells in the MergeT table, or the fill loop runs past the end.
        /// </summary>
        private const int COUNTOFCHAMBERS_MERGETARGET = 1383;
        /// <summary>
        /// Same role for MergeRight and the MergeR table: it sets the array length allocated before
        /// the positive cells are copied in.
        /// </summary>
        private const int COUNTOFCHAMBERS_MERGERIGHT = 1383;
        /// <summary>
        /// Taking rows and columns 0, 2, …, 44 gives 23 of each, and 23 × 23 = 529 entries in the
        /// thinned-out table.
        /// </summary>
        private const int COUNTOFCHAMBERS_THINNEDOUT = 529;
        /// <summary>
        /// Thinned-out chamber table, built lazily by GetMatrixInfo. Being static, it is shared by
        /// every instance, and each constructor sets it back to null so the next ThinedOut request
        /// rebuilds it.
        /// </summary>
        private static short[] ms_sChamberNumberArrayThinedOut;
        /// <summary>
        /// Per-instance cache that GetMatrixInfo consults before building a new matrix info for a
        /// processing type.
        /// </summary>
        private readonly Dictionary<MatrixDataProcessedType, IMatrixInfo> m_oMatrixInfoDictionary;
        /// <summary>
        /// Most recent chamber array. GetPhysicalChambers and the row/column IsChamberInterpolated
        /// replace it with a new array on each call, so a list returned earlier is never
        /// overwritten by a later call.
        /// </summary>
        private IList<IChamberInfo> m_oChamberInfoList;
        #endregion

        #region Constructors
        /// <summary>
        /// Keeps the old parameterless construction working by forwarding the legacy key, which
        /// passes the design-type check in the main constructor.
        /// </summary>
        [Obsolete("Use constructor with mimenixDetectorKey argument instead.")]
        public Octavius1000DetectorArrayInfo()
            : this(LEGACY_DEVICEKEY)
        {
        }

        /// <summary>
        /// Accepts any device key whose design type is Octavius_1000. It sets the maximum field
        /// size, starts an empty matrix-info cache and clears the shared thinned-out table.
        /// </summary>
        public Octavius1000DetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
        {
            // The key is reduced to its design type because several keys can share one layout;
            // only the Octavius_1000 design matches the tables in this class.
            mimenixDetectorDesignType eDesignType = Conversion.GetDesignType(p_eDetectorKey);
            if (eDesignType != mimenixDetectorDesignType.Octavius_1000)
            {
                // Rejects keys of other designs, because the hard-coded 45 × 45 tables would
                // describe the wrong detector for them.
                throw new ArgumentOutOfRangeException(string.Format("Unsupported type of Ocatvius Detector 1000 {0} detected.", p_eDetectorKey));
            }
            m_eDetectorKey = p_eDetectorKey;
            // Maximum field size is fixed at 110 mm, the grid's full extent, whatever key was
            // passed.
            MaxFieldSize = new FieldSize(MAXFIELDSIZE);
            m_oMatrixInfoDictionary = new Dictionary<MatrixDataProcessedType, IMatrixInfo>();
            // Resetting the static table here affects all instances. Its contents are rebuilt from
            // the same expanded table on the next ThinedOut request, so the result is the same
            // data.
            ms_sChamberNumberArrayThinedOut = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Distance between the centres of diagonally neighbouring cells: √2 × 2.5 mm ≈ 3.536 mm.
        /// </summary>
        public static double ResoultionDiagonal
        {
            get { return Math.Sqrt(2d) * RESOLUTIONCROSSPLANE; }
        }

        /// <summary>
        /// Set once in the constructor from MAXFIELDSIZE; the private setter keeps callers from
        /// changing it.
        /// </summary>
        public IFieldSize MaxFieldSize { get; private set; }

        /// <summary>
        /// Unconditionally true for this detector, whatever key or processing type is in use.
        /// </summary>
        public bool AreCorrectionsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Looked up through Conversion on each read, so it follows the exact key given to the
        /// constructor, not just the design type.
        /// </summary>
        public string DetectorDisplayName
        {
            get { return Conversion.GetDisplayName(m_eDetectorKey); }
        }

        public mimenixDetectorKey DetectorKey
        {
            get { return m_eDetectorKey; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Static lookup against the full expanded table, so it needs no instance. It hands the
        /// legacy key's name, the 45 × 45 dimensions and the table to DetectorArrayInfoHelper,
        /// which resolves the row and column index.
        /// </summary>
        public static int GetChamberNumber(int p_iRowIndex, int p_iColIndex)
        {
            return DetectorArrayInfoHelper.GetChamberNumber(LEGACY_DEVICEKEY.ToString(), COUNTOFROWS, COUNTOFCOLUMNS, msro_sChamberNumberArrayExpanded, p_iRowIndex, p_iColIndex);
        }

        /// <summary>
        /// Builds chamber objects for the expanded table's positive cells into an array of
        /// COUNTOFCHAMBERS slots. Both steps go through the private overload, which fills
        /// m_oChamberInfoList in row-major order.
        /// </summary>
        public IList<IChamberInfo> GetPhysicalChambers()
        {
            // The array must be assigned before the private overload runs, because that method
            // writes into m_oChamberInfoList and does not allocate it.
            m_oChamberInfoList = new IChamberInfo[COUNTOFCHAMBERS];
            IList<short> lstChamberNumbers = GetMatrixInfo(MatrixDataProcessedType.Expanded).ChamberNumberArray;
            return GetPhysicalChambers(lstChamberNumbers);
        }

        /// <summary>
        /// Same as the parameterless version, but the slot count and the table both come from the
        /// requested processing type. GetPhysicalChambersCount throws for types it does not handle
        /// before any table is read.
        /// </summary>
        public IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Array length comes from GetPhysicalChambersCount. For Filled that is 2025, one slot
            // per cell, because the filled table has FIL where the expanded table has -1.
            m_oChamberInfoList = new IChamberInfo[GetPhysicalChambersCount(p_eDataProcessedType)];
            IList<short> lstChamberNumbers = GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray;
            return GetPhysicalChambers(lstChamberNumbers);
        }

        /// <summary>
        /// Turns a square, row-major chamber table into ChamberInfo objects. It works out the grid
        /// width from the table length, spreads the grid over the full 110 mm field and keeps only
        /// cells with a positive number. Results go into the m_oChamberInfoList array prepared by
        /// the caller, packed from index 0 in row-major order.
        /// </summary>
        private IList<IChamberInfo> GetPhysicalChambers(IList<short> p_lstChamberIsInterpolInfo)
        {
            // The table must be square. A length of 2025 gives 45 columns and 529 gives 23; the
            // row count is taken to equal the column count.
            int iColumns = (int)Math.Round(Math.Sqrt(p_lstChamberIsInterpolInfo.Count));
            // Scales the pitch so the first and last centres always land at ±55 mm. For 45
            // columns: 2.5 × 44 / 44 = 2.5 mm; for 23 columns: 2.5 × 44 / 22 = 5.0 mm.
            float fStepX = RESOLUTIONCROSSPLANE * (COUNTOFCOLUMNS - 1) / (iColumns - 1);
            float fStepY = RESOLUTIONINPLANE * (COUNTOFROWS - 1) / (iColumns - 1);
            // The walk starts at the top-left centre, x = -55 mm and y = +55 mm. X grows along a
            // row and y falls from row to row.
            float fPosX = -MAXFIELDSIZE / 2f;
            float fPosY = MAXFIELDSIZE / 2f;
            // Separate output index, because skipped cells leave no slot; the output array is
            // packed while the table is sparse.
            int iChamberIndex = 0;
            for (int iRow = 0; iRow < iColumns; iRow++)
            {
                for (int iCol = 0; iCol < iColumns; iCol++)
                {
                    // Row-major index: on the 45-column grid, row 2 column 4 is entry 94.
                    short sChamberNumber = p_lstChamberIsInterpolInfo[iCol + iRow * iColumns];
                    // Empty cells (-1) are skipped. Real chamber numbers and the positive markers
                    // TG, LR, TGLR and FIL all pass this test and become entries.
                    if (sChamberNumber > 0)
                    {
                        // Every entry gets the fixed 2.5 mm size, even on the 5 mm thinned-out
                        // grid, and carries the table value as its number (a marker such as 10010
                        // for a TG cell).
                        m_oChamberInfoList[iChamberIndex] = new ChamberInfo(CHAMBERDIMENSION_CROSSPLANE, CHAMBERDIMENSION_INPLANE, fPosX, fPosY, sChamberNumber, false);
                        iChamberIndex++;
                    }
                    // X moves on for skipped cells too, so each kept cell keeps the position of
                    // its grid column and not of its place in the output.
                    fPosX += fStepX;
                }
                // After each row, y drops by one step and x returns to the left edge. Row 22 of
                // the 45-row grid ends up at y = 55 - 22 × 2.5 = 0.
                fPosY -= fStepY;
                fPosX = -MAXFIELDSIZE / 2f;
            }
            // Returns the field's array itself. Slots past the last positive cell stay null when
            // the table has fewer positive cells than the array length.
            return m_oChamberInfoList;
        }

        /// <summary>
        /// Returns a matrix description for a processing type. A cached entry wins if present;
        /// otherwise a new Octavius1000MatrixInfo is built around the matching static table
        /// together with the instance's device key.
        /// </summary>
        public IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Cache hit: the stored object is returned as is, with no check against the current
            // key.
            if (m_oMatrixInfoDictionary.ContainsKey(p_eDataProcessedType))
            {
                return m_oMatrixInfoDictionary[p_eDataProcessedType];
            }

            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.ThinedOut:
                    // Built on first request, or after a constructor has cleared it, then reused
                    // by later ThinedOut requests from any instance.
                    if (ms_sChamberNumberArrayThinedOut == null)
                    {
                        int iIndex = 0;
                        ms_sChamberNumberArrayThinedOut = new short[COUNTOFCHAMBERS_THINNEDOUT];
                        // Rows and columns advance by 2, which keeps the 23 even indices 0 to 44
                        // of each.
                        for (int iRow = 0; iRow < COUNTOFROWS; iRow += 2)
                        {
                            for (int iCol = 0; iCol < COUNTOFCOLUMNS; iCol += 2)
                            {
                                // Target index is (row / 2) × 23 + column / 2. For example, row 2
                                // column 4 reads expanded entry 94, chamber 904, into thinned
                                // entry 25; row 22 column 22 reads chamber 489 into entry 264, the
                                // centre of the 23 × 23 grid.
                                ms_sChamberNumberArrayThinedOut[iIndex] = msro_sChamberNumberArrayExpanded[iRow * COUNTOFCOLUMNS + iCol];
                                iIndex++;
                            }
                        }
                    }
                    // The wrapper receives the shared static array, so every ThinedOut matrix info
                    // refers to the same table.
                    return new Octavius1000MatrixInfo(m_eDetectorKey, p_eDataProcessedType, ms_sChamberNumberArrayThinedOut);
                // Raw and Expanded are both served by the expanded table, where non-chamber cells
                // are -1. The two types still differ in the chamber count reported by
                // GetPhysicalChambersCount.
                case MatrixDataProcessedType.Raw:
                case MatrixDataProcessedType.Expanded:
                    return new Octavius1000MatrixInfo(m_eDetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayExpanded);
                // Filled uses the table where each empty cell holds FIL, so no entry of the grid
                // is negative.
                case MatrixDataProcessedType.Filled:
                    return new Octavius1000MatrixInfo(m_eDetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayFilled);
                case MatrixDataProcessedType.MergeRight:
                    return new Octavius1000MatrixInfo(m_eDetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayExpandedMergeR);
                // MergeTarget and MergeTargetRight tables keep the expanded chamber numbers and
                // mark selected empty cells with TG, LR or TGLR instead of -1.
                case MatrixDataProcessedType.MergeTarget:
                    return new Octavius1000MatrixInfo(m_eDetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayExpandedMergeT);
                case MatrixDataProcessedType.MergeTargetRight:
                    return new Octavius1000MatrixInfo(m_eDetectorKey, p_eDataProcessedType, msro_sChamberNumberArrayExpandedMergeTR);
                default:
                    // Any other processing type ends here with a general Exception naming the
                    // type.
                    throw new Exception(string.Format("Can not get matrix info object. Type of processing {0} is not supported.", p_eDataProcessedType));
            }
        }

        /// <summary>
        /// Reports whether a processing type is offered for this detector. Raw falls into the
        /// default branch and reports false, although GetMatrixInfo and GetPhysicalChambersCount
        /// accept it.
        /// </summary>
        public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
        {
            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.ThinedOut:
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.MergeTarget:
                case MatrixDataProcessedType.MergeRight:
                case MatrixDataProcessedType.MergeTargetRight:
                case MatrixDataProcessedType.Filled:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Parameterless count: the number of numbered chambers, 977, independent of any processing
        /// type.
        /// </summary>
        public int GetPhysicalChambersCount()
        {
            return COUNTOFCHAMBERS;
        }

        /// <summary>
        /// Finds one chamber by number in the expanded table and returns it with its grid position,
        /// or null when no cell holds that number. The first match in row-major order wins.
        /// </summary>
        public IChamberInfo GetPhysicalChamber(int p_iChamberNo)
        {
            // Same top-left start as GetPhysicalChambers. Here the step is always the full 2.5 mm
            // pitch, because only the 45 × 45 table is searched.
            float fPosX = -MAXFIELDSIZE / 2f;
            float fPosY = MAXFIELDSIZE / 2f;
            for (int iRow = 0; iRow < COUNTOFROWS; iRow++)
            {
                for (int iCol = 0; iCol < COUNTOFCOLUMNS; iCol++)
                {
                    // Reads the expanded table directly, not through GetMatrixInfo, so the result
                    // does not depend on any processing type.
                    short sChamberNumber = msro_sChamberNumberArrayExpanded[iCol + iRow * COUNTOFCOLUMNS];
                    // Chamber 1 sits at row 0 column 44, which gives x = -55 + 44 × 2.5 = 55 and y
                    // = 55. Chamber 489 at row 22 column 22 gives (0, 0). An argument of -1
                    // matches the first empty cell, row 0 column 1, and returns an entry numbered
                    // -1.
                    if (sChamberNumber == p_iChamberNo)
                    {
                        return new ChamberInfo(CHAMBERDIMENSION_CROSSPLANE, CHAMBERDIMENSION_INPLANE, fPosX, fPosY, sChamberNumber, false);
                    }
                    // X advances for every cell, so the position stays tied to the column while
                    // the search runs.
                    fPosX += RESOLUTIONCROSSPLANE;
                }
                fPosY -= RESOLUTIONINPLANE;
                fPosX = -MAXFIELDSIZE / 2f;
            }
            // Reached when no cell holds the number, for example 0, or any value above 977 apart
            // from -1.
            return null;
        }

        /// <summary>
        /// Gives the array length GetPhysicalChambers allocates for a processing type. ThinedOut
        /// has 529 slots, Raw 977, the full-grid types 2025, and the two single merges 1383.
        /// </summary>
        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType)
        {
            switch (p_eDataProcessedType)
            {
                case MatrixDataProcessedType.ThinedOut:
                    return COUNTOFCHAMBERS_THINNEDOUT;
                case MatrixDataProcessedType.Raw:
                    return COUNTOFCHAMBERS;
                case MatrixDataProcessedType.Expanded:
                case MatrixDataProcessedType.MergeTargetRight:
                case MatrixDataProcessedType.Filled:
                    // One slot per cell of the 45 × 45 grid, 2025, matching the table length.
                    return COUNTOFROWS * COUNTOFCOLUMNS;
                case MatrixDataProcessedType.MergeTarget:
                    return COUNTOFCHAMBERS_MERGETARGET;
                case MatrixDataProcessedType.MergeRight:
                    return COUNTOFCHAMBERS_MERGERIGHT;
                default:
                    // Unsupported types throw, which also stops GetPhysicalChambers and every
                    // method built on it for those types.
                    throw new Exception(string.Format("Can not get number of physical chambers. Type of processing {0} is not supported.", p_eDataProcessedType));
            }
        }

        /// <summary>
        /// Outline shapes for the chambers of a processing type, scaled by the given factor. The
        /// chamber list is built first and passed to OutlineData with the device key.
        /// </summary>
        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            IList<IChamberInfo> lstChambers = GetPhysicalChambers(p_eDataProcessedType);
            // An empty or missing list raises an error, so OutlineData only ever receives a list
            // with at least one element.
            if (lstChambers == null || lstChambers.Count < 1)
            {
                throw new Exception("Unable to get list of IChamberInfo.");
            }
            IList<IDetectorOutline> lstOutlines;
            // OutlineData fills the output list through an out parameter; the method just passes
            // it back.
            OutlineData.GetOutlineData(DetectorKey, lstChambers, p_fScalingFactor, out lstOutlines);
            return lstOutlines;
        }

        /// <summary>
        /// Outline of the field-size area, depending only on the device key and the scaling factor,
        /// with no chamber list built.
        /// </summary>
        public IList<IDetectorOutline> GetFieldSizeOutlineData(float p_fScalingFactor)
        {
            IList<IDetectorOutline> lstOutlines;
            OutlineData.GetFieldSizeOutlineData(DetectorKey, p_fScalingFactor, out lstOutlines);
            return lstOutlines;
        }

        /// <summary>
        /// Tells whether a grid cell of a processing type holds a negative value, that is, an empty
        /// -1 cell. Marker cells are positive and count as not interpolated.
        /// </summary>
        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex)
        {
            // Replaces m_oChamberInfoList with an empty array sized for the type, so a later read
            // of the field sees no chambers. This line also throws for types
            // GetPhysicalChambersCount does not handle.
            m_oChamberInfoList = new IChamberInfo[GetPhysicalChambersCount(p_eDataProcessedType)];
            IMatrixInfo oMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            IList<short> lstChamberNumbers = oMatrixInfo.ChamberNumberArray;
            // Index is column + row × the matrix info's crossplane count, the row-major layout of
            // the tables. Indices outside the table make the list indexer throw.
            return lstChamberNumbers[p_iColumnIndex + p_iRowIndex * oMatrixInfo.NumberOfChambersCrossplane] < 0;
        }

        /// <summary>
        /// Outlines as in the two-argument overload, then cut down to those OutlineData finds
        /// inside the region.
        /// </summary>
        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            IList<IDetectorOutline> lstOutlines = GetOutlineData(p_fScalingFactor, p_eDataProcessedType);
            // An empty rectangle means no restriction here and returns every outline.
            if (p_oRegion.IsEmpty)
            {
                return lstOutlines;
            }
            return OutlineData.GetOutlineDataInRegion(lstOutlines, p_oRegion);
        }

        /// <summary>
        /// Chamber numbers from the requested processing type's table, restricted to a region by
        /// DetectorArrayInfoHelper. Positions come from the filled grid, since FIL cells give every
        /// grid cell a chamber entry.
        /// </summary>
        public IList<short> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // Built for Filled whatever type is requested, so the helper gets one positioned entry
            // for every cell of the 45 × 45 grid.
            IList<IChamberInfo> lstChambers = GetPhysicalChambers(MatrixDataProcessedType.Filled);
            IList<short> lstChamberNumbers = GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray;
            return DetectorArrayInfoHelper.ChamberNumberArrayForRegion(lstChambers, lstChamberNumbers, p_oRegion);
        }

        /// <summary>
        /// Counts the outlines of a processing type that fall inside a region. The outlines are
        /// built at scaling factor 1, so the region is compared with unscaled outline coordinates.
        /// </summary>
        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            IList<IDetectorOutline> lstOutlines = GetOutlineData(1f, p_eDataProcessedType);
            // An empty rectangle gives 0 here, while the region overload of GetOutlineData returns
            // every outline for one. The outlines are still built first, so an unsupported type
            // throws even for an empty region.
            if (p_oRegion.IsEmpty)
            {
                return 0;
            }
            IList<IDetectorOutline> lstOutlinesInRegion = OutlineData.GetOutlineDataInRegion(lstOutlines, p_oRegion);
            return lstOutlinesInRegion.Count;
        }

        /// <summary>
        /// Number of grid positions in the inplane direction that a region spans. It uses the
        /// chamber list of the filled grid and the 45 × 45 dimensions.
        /// </summary>
        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // The constructor already enforces this design type, so the assertion only fails if
            // the stored key no longer maps to Octavius_1000.
            Trace.Assert(Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.Octavius_1000);
            // The filled grid supplies a positioned entry for every cell, so the count follows the
            // region and not which cells hold chambers.
            IList<IChamberInfo> lstChambers = GetPhysicalChambers(MatrixDataProcessedType.Filled);
            return DetectorArrayInfoHelper.NoOfChambersInplaneForRegion(Conversion.GetDesignType(DetectorKey), lstChambers, p_oRegion, COUNTOFROWS, COUNTOFCOLUMNS);
        }

        /// <summary>
        /// Crossplane counterpart of the inplane method: same filled chamber list, design type and
        /// 45 × 45 dimensions, with the helper counting positions across the other axis.
        /// </summary>
        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            Trace.Assert(Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.Octavius_1000);
            IList<IChamberInfo> lstChambers = GetPhysicalChambers(MatrixDataProcessedType.Filled);
            return DetectorArrayInfoHelper.NoOfChambersCrossplaneForRegion(Conversion.GetDesignType(DetectorKey), lstChambers, p_oRegion, COUNTOFROWS, COUNTOFCOLUMNS);
        }

        /// <summary>
        /// Same negative-value test as the row/column overload, but the cell is located from a
        /// centre position in millimetres through DetectorArrayInfoHelper.
        /// </summary>
        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            IMatrixInfo oMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            int iColumn, iRow;
            // The helper reports through its return value whether the position maps to a cell of
            // this matrix; column and row are only used after a successful lookup.
            bool bFound = DetectorArrayInfoHelper.GetColNRowByDetectorCenter(oMatrixInfo, p_fDetectorCenterX, p_fDetectorCenterY, out iColumn, out iRow);
            if (!bFound)
            {
                // A position the helper cannot place on the grid raises an error naming both
                // coordinates, not returning false.
                throw new Exception(string.Format("Unable to locate detector center {0} mm / {1} mm on selected detector array.", p_fDetectorCenterX, p_fDetectorCenterY));
            }
            IList<short> lstChamberNumbers = oMatrixInfo.ChamberNumberArray;
            // Same row-major index as the other overload; only -1 cells are negative, so marker
            // cells report false.
            return lstChamberNumbers[iColumn + iRow * oMatrixInfo.NumberOfChambersCrossplane] < 0;
        }
        #endregion

        /// <summary>
        /// Master table of the 45 × 45 grid in row-major order, with chamber numbers 1 to 977 and
        /// -1 for empty cells. Even rows hold chambers on the even columns, while the block of rows
        /// and columns 11 to 33 is filled at full pitch. Row 22 and column 22 are full, and odd
        /// rows outside the block also hold single chambers where column equals row or 44 minus
        /// row. Every other table keeps these numbers in place.
        /// </summary>
        public static readonly short[] msro_sChamberNumberArrayExpanded = 
        {
            955, -1, 929, -1, 903, -1, 877, -1, 851, -1, 825, -1, 767, -1, 709, -1, 651, -1, 593, -1, 535, -1, 467, -1, 409, -1, 351, -1, 293, -1, 235, -1, 177, -1, 131, -1, 105, -1, 79, -1, 53, -1, 27, -1, 1,
            -1, 952, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 468, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 24, -1,
            956, -1, 930, -1, 904, -1, 878, -1, 852, -1, 826, -1, 768, -1, 710, -1, 652, -1, 594, -1, 536, -1, 469, -1, 410, -1, 352, -1, 294, -1, 236, -1, 178, -1, 132, -1, 106, -1, 80, -1, 54, -1, 28, -1, 2,
            -1, -1, -1, 926, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 470, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 50, -1, -1, -1,
            957, -1, 931, -1, 905, -1, 879, -1, 853, -1, 827, -1, 769, -1, 711, -1, 653, -1, 595, -1, 537, -1, 471, -1, 411, -1, 353, -1, 295, -1, 237, -1, 179, -1, 133, -1, 107, -1, 81, -1, 55, -1, 29, -1, 3,
            -1, -1, -1, -1, -1, 900, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 472, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 76, -1, -1, -1, -1, -1,
            958, -1, 932, -1, 906, -1, 880, -1, 854, -1, 828, -1, 770, -1, 712, -1, 654, -1, 596, -1, 538, -1, 473, -1, 412, -1, 354, -1, 296, -1, 238, -1, 180, -1, 134, -1, 108, -1, 82, -1, 56, -1, 30, -1, 4,
            -1, -1, -1, -1, -1, -1, -1, 874, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 474, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 102, -1, -1, -1, -1, -1, -1, -1,
            959, -1, 933, -1, 907, -1, 881, -1, 855, -1, 829, -1, 771, -1, 713, -1, 655, -1, 597, -1, 539, -1, 475, -1, 413, -1, 355, -1, 297, -1, 239, -1, 181, -1, 135, -1, 109, -1, 83, -1, 57, -1, 31, -1, 5,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, 848, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 476, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 128, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            960, -1, 934, -1, 908, -1, 882, -1, 856, -1, 830, -1, 772, -1, 714, -1, 656, -1, 598, -1, 540, -1, 477, -1, 414, -1, 356, -1, 298, -1, 240, -1, 182, -1, 136, -1, 110, -1, 84, -1, 58, -1, 32, -1, 6,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 802, 773, 744, 715, 686, 657, 628, 599, 570, 541, 512, 478, 444, 415, 386, 357, 328, 299, 270, 241, 212, 183, 154, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            961, -1, 935, -1, 909, -1, 883, -1, 857, -1, 831, 803, 774, 745, 716, 687, 658, 629, 600, 571, 542, 513, 479, 445, 416, 387, 358, 329, 300, 271, 242, 213, 184, 155, 137, -1, 111, -1, 85, -1, 59, -1, 33, -1, 7,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 804, 775, 746, 717, 688, 659, 630, 601, 572, 543, 514, 480, 446, 417, 388, 359, 330, 301, 272, 243, 214, 185, 156, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            962, -1, 936, -1, 910, -1, 884, -1, 858, -1, 832, 805, 776, 747, 718, 689, 660, 631, 602, 573, 544, 515, 481, 447, 418, 389, 360, 331, 302, 273, 244, 215, 186, 157, 138, -1, 112, -1, 86, -1, 60, -1, 34, -1, 8,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 806, 777, 748, 719, 690, 661, 632, 603, 574, 545, 516, 482, 448, 419, 390, 361, 332, 303, 274, 245, 216, 187, 158, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            963, -1, 937, -1, 911, -1, 885, -1, 859, -1, 833, 807, 778, 749, 720, 691, 662, 633, 604, 575, 546, 517, 483, 449, 420, 391, 362, 333, 304, 275, 246, 217, 188, 159, 139, -1, 113, -1, 87, -1, 61, -1, 35, -1, 9,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 808, 779, 750, 721, 692, 663, 634, 605, 576, 547, 518, 484, 450, 421, 392, 363, 334, 305, 276, 247, 218, 189, 160, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            964, -1, 938, -1, 912, -1, 886, -1, 860, -1, 834, 809, 780, 751, 722, 693, 664, 635, 606, 577, 548, 519, 485, 451, 422, 393, 364, 335, 306, 277, 248, 219, 190, 161, 140, -1, 114, -1, 88, -1, 62, -1, 36, -1, 10,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 810, 781, 752, 723, 694, 665, 636, 607, 578, 549, 520, 486, 452, 423, 394, 365, 336, 307, 278, 249, 220, 191, 162, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            965, -1, 939, -1, 913, -1, 887, -1, 861, -1, 835, 811, 782, 753, 724, 695, 666, 637, 608, 579, 550, 521, 487, 453, 424, 395, 366, 337, 308, 279, 250, 221, 192, 163, 141, -1, 115, -1, 89, -1, 63, -1, 37, -1, 11,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 812, 783, 754, 725, 696, 667, 638, 609, 580, 551, 522, 488, 454, 425, 396, 367, 338, 309, 280, 251, 222, 193, 164, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            966, 953, 940, 927, 914, 901, 888, 875, 862, 849, 836, 813, 784, 755, 726, 697, 668, 639, 610, 581, 552, 523, 489, 455, 426, 397, 368, 339, 310, 281, 252, 223, 194, 165, 142, 129, 116, 103, 90, 77, 64, 51, 38, 25, 12,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 814, 785, 756, 727, 698, 669, 640, 611, 582, 553, 524, 490, 456, 427, 398, 369, 340, 311, 282, 253, 224, 195, 166, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            967, -1, 941, -1, 915, -1, 889, -1, 863, -1, 837, 815, 786, 757, 728, 699, 670, 641, 612, 583, 554, 525, 491, 457, 428, 399, 370, 341, 312, 283, 254, 225, 196, 167, 143, -1, 117, -1, 91, -1, 65, -1, 39, -1, 13,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 816, 787, 758, 729, 700, 671, 642, 613, 584, 555, 526, 492, 458, 429, 400, 371, 342, 313, 284, 255, 226, 197, 168, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            968, -1, 942, -1, 916, -1, 890, -1, 864, -1, 838, 817, 788, 759, 730, 701, 672, 643, 614, 585, 556, 527, 493, 459, 430, 401, 372, 343, 314, 285, 256, 227, 198, 169, 144, -1, 118, -1, 92, -1, 66, -1, 40, -1, 14,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 818, 789, 760, 731, 702, 673, 644, 615, 586, 557, 528, 494, 460, 431, 402, 373, 344, 315, 286, 257, 228, 199, 170, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            969, -1, 943, -1, 917, -1, 891, -1, 865, -1, 839, 819, 790, 761, 732, 703, 674, 645, 616, 587, 558, 529, 495, 461, 432, 403, 374, 345, 316, 287, 258, 229, 200, 171, 145, -1, 119, -1, 93, -1, 67, -1, 41, -1, 15,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 820, 791, 762, 733, 704, 675, 646, 617, 588, 559, 530, 496, 462, 433, 404, 375, 346, 317, 288, 259, 230, 201, 172, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            970, -1, 944, -1, 918, -1, 892, -1, 866, -1, 840, 821, 792, 763, 734, 705, 676, 647, 618, 589, 560, 531, 497, 463, 434, 405, 376, 347, 318, 289, 260, 231, 202, 173, 146, -1, 120, -1, 94, -1, 68, -1, 42, -1, 16,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 822, 793, 764, 735, 706, 677, 648, 619, 590, 561, 532, 498, 464, 435, 406, 377, 348, 319, 290, 261, 232, 203, 174, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            971, -1, 945, -1, 919, -1, 893, -1, 867, -1, 841, 823, 794, 765, 736, 707, 678, 649, 620, 591, 562, 533, 499, 465, 436, 407, 378, 349, 320, 291, 262, 233, 204, 175, 147, -1, 121, -1, 95, -1, 69, -1, 43, -1, 17,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 824, 795, 766, 737, 708, 679, 650, 621, 592, 563, 534, 500, 466, 437, 408, 379, 350, 321, 292, 263, 234, 205, 176, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            972, -1, 946, -1, 920, -1, 894, -1, 868, -1, 842, -1, 796, -1, 738, -1, 680, -1, 622, -1, 564, -1, 501, -1, 438, -1, 380, -1, 322, -1, 264, -1, 206, -1, 148, -1, 122, -1, 96, -1, 70, -1, 44, -1, 18,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, 850, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 502, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 130, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            973, -1, 947, -1, 921, -1, 895, -1, 869, -1, 843, -1, 797, -1, 739, -1, 681, -1, 623, -1, 565, -1, 503, -1, 439, -1, 381, -1, 323, -1, 265, -1, 207, -1, 149, -1, 123, -1, 97, -1, 71, -1, 45, -1, 19,
            -1, -1, -1, -1, -1, -1, -1, 876, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 504, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 104, -1, -1, -1, -1, -1, -1, -1,
            974, -1, 948, -1, 922, -1, 896, -1, 870, -1, 844, -1, 798, -1, 740, -1, 682, -1, 624, -1, 566, -1, 505, -1, 440, -1, 382, -1, 324, -1, 266, -1, 208, -1, 150, -1, 124, -1, 98, -1, 72, -1, 46, -1, 20,
            -1, -1, -1, -1, -1, 902, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 506, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 78, -1, -1, -1, -1, -1,
            975, -1, 949, -1, 923, -1, 897, -1, 871, -1, 845, -1, 799, -1, 741, -1, 683, -1, 625, -1, 567, -1, 507, -1, 441, -1, 383, -1, 325, -1, 267, -1, 209, -1, 151, -1, 125, -1, 99, -1, 73, -1, 47, -1, 21,
            -1, -1, -1, 928, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 508, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 52, -1, -1, -1,
            976, -1, 950, -1, 924, -1, 898, -1, 872, -1, 846, -1, 800, -1, 742, -1, 684, -1, 626, -1, 568, -1, 509, -1, 442, -1, 384, -1, 326, -1, 268, -1, 210, -1, 152, -1, 126, -1, 100, -1, 74, -1, 48, -1, 22,
            -1, 954, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 510, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 26, -1,
            977, -1, 951, -1, 925, -1, 899, -1, 873, -1, 847, -1, 801, -1, 743, -1, 685, -1, 627, -1, 569, -1, 511, -1, 443, -1, 385, -1, 327, -1, 269, -1, 211, -1, 153, -1, 127, -1, 101, -1, 75, -1, 49, -1, 23
        };

        /// <summary>
        /// Expanded table with many of its -1 cells replaced by the TG marker, for example the even
        /// columns of odd rows outside the central block (row 1 column 0) and the odd columns of
        /// row 34 between 842 and 148. Chamber numbers and remaining -1 cells are as in the
        /// expanded table.
        /// </summary>
        public static readonly short[] msro_sChamberNumberArrayExpandedMergeT = 
        {
            955, -1, 929, -1, 903, -1, 877, -1, 851, -1, 825, -1, 767, -1, 709, -1, 651, -1, 593, -1, 535, -1, 467, -1, 409, -1, 351, -1, 293, -1, 235, -1, 177, -1, 131, -1, 105, -1, 79, -1, 53, -1, 27, -1, 1,
            TG, 952, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 468, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 24, TG,
            956, TG, 930, -1, 904, -1, 878, -1, 852, -1, 826, -1, 768, -1, 710, -1, 652, -1, 594, -1, 536, -1, 469, -1, 410, -1, 352, -1, 294, -1, 236, -1, 178, -1, 132, -1, 106, -1, 80, -1, 54, -1, 28, TG, 2,
            TG, -1, TG, 926, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 470, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 50, TG, -1, TG,
            957, -1, 931, TG, 905, -1, 879, -1, 853, -1, 827, -1, 769, -1, 711, -1, 653, -1, 595, -1, 537, -1, 471, -1, 411, -1, 353, -1, 295, -1, 237, -1, 179, -1, 133, -1, 107, -1, 81, -1, 55, TG, 29, -1, 3,
            TG, -1, TG, -1, TG, 900, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 472, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 76, TG, -1, TG, -1, TG,
            958, -1, 932, -1, 906, TG, 880, -1, 854, -1, 828, -1, 770, -1, 712, -1, 654, -1, 596, -1, 538, -1, 473, -1, 412, -1, 354, -1, 296, -1, 238, -1, 180, -1, 134, -1, 108, -1, 82, TG, 56, -1, 30, -1, 4,
            TG, -1, TG, -1, TG, -1, TG, 874, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 474, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 102, TG, -1, TG, -1, TG, -1, TG,
            959, -1, 933, -1, 907, -1, 881, TG, 855, -1, 829, -1, 771, -1, 713, -1, 655, -1, 597, -1, 539, -1, 475, -1, 413, -1, 355, -1, 297, -1, 239, -1, 181, -1, 135, -1, 109, TG, 83, -1, 57, -1, 31, -1, 5,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, 848, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 476, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 128, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            960, -1, 934, -1, 908, -1, 882, -1, 856, TG, 830, -1, 772, -1, 714, -1, 656, -1, 598, -1, 540, -1, 477, -1, 414, -1, 356, -1, 298, -1, 240, -1, 182, -1, 136, TG, 110, -1, 84, -1, 58, -1, 32, -1, 6,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 802, 773, 744, 715, 686, 657, 628, 599, 570, 541, 512, 478, 444, 415, 386, 357, 328, 299, 270, 241, 212, 183, 154, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            961, -1, 935, -1, 909, -1, 883, -1, 857, -1, 831, 803, 774, 745, 716, 687, 658, 629, 600, 571, 542, 513, 479, 445, 416, 387, 358, 329, 300, 271, 242, 213, 184, 155, 137, -1, 111, -1, 85, -1, 59, -1, 33, -1, 7,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 804, 775, 746, 717, 688, 659, 630, 601, 572, 543, 514, 480, 446, 417, 388, 359, 330, 301, 272, 243, 214, 185, 156, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            962, -1, 936, -1, 910, -1, 884, -1, 858, -1, 832, 805, 776, 747, 718, 689, 660, 631, 602, 573, 544, 515, 481, 447, 418, 389, 360, 331, 302, 273, 244, 215, 186, 157, 138, -1, 112, -1, 86, -1, 60, -1, 34, -1, 8,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 806, 777, 748, 719, 690, 661, 632, 603, 574, 545, 516, 482, 448, 419, 390, 361, 332, 303, 274, 245, 216, 187, 158, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            963, -1, 937, -1, 911, -1, 885, -1, 859, -1, 833, 807, 778, 749, 720, 691, 662, 633, 604, 575, 546, 517, 483, 449, 420, 391, 362, 333, 304, 275, 246, 217, 188, 159, 139, -1, 113, -1, 87, -1, 61, -1, 35, -1, 9,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 808, 779, 750, 721, 692, 663, 634, 605, 576, 547, 518, 484, 450, 421, 392, 363, 334, 305, 276, 247, 218, 189, 160, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            964, -1, 938, -1, 912, -1, 886, -1, 860, -1, 834, 809, 780, 751, 722, 693, 664, 635, 606, 577, 548, 519, 485, 451, 422, 393, 364, 335, 306, 277, 248, 219, 190, 161, 140, -1, 114, -1, 88, -1, 62, -1, 36, -1, 10,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 810, 781, 752, 723, 694, 665, 636, 607, 578, 549, 520, 486, 452, 423, 394, 365, 336, 307, 278, 249, 220, 191, 162, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            965, -1, 939, -1, 913, -1, 887, -1, 861, -1, 835, 811, 782, 753, 724, 695, 666, 637, 608, 579, 550, 521, 487, 453, 424, 395, 366, 337, 308, 279, 250, 221, 192, 163, 141, -1, 115, -1, 89, -1, 63, -1, 37, -1, 11,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 812, 783, 754, 725, 696, 667, 638, 609, 580, 551, 522, 488, 454, 425, 396, 367, 338, 309, 280, 251, 222, 193, 164, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            966, 953, 940, 927, 914, 901, 888, 875, 862, 849, 836, 813, 784, 755, 726, 697, 668, 639, 610, 581, 552, 523, 489, 455, 426, 397, 368, 339, 310, 281, 252, 223, 194, 165, 142, 129, 116, 103, 90, 77, 64, 51, 38, 25, 12,
            TG, TG, TG, TG, TG, TG, TG, TG, TG, TG, TG, 814, 785, 756, 727, 698, 669, 640, 611, 582, 553, 524, 490, 456, 427, 398, 369, 340, 311, 282, 253, 224, 195, 166, TG, TG, TG, TG, TG, TG, TG, TG, TG, TG, TG,
            967, -1, 941, -1, 915, -1, 889, -1, 863, -1, 837, 815, 786, 757, 728, 699, 670, 641, 612, 583, 554, 525, 491, 457, 428, 399, 370, 341, 312, 283, 254, 225, 196, 167, 143, -1, 117, -1, 91, -1, 65, -1, 39, -1, 13,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 816, 787, 758, 729, 700, 671, 642, 613, 584, 555, 526, 492, 458, 429, 400, 371, 342, 313, 284, 255, 226, 197, 168, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            968, -1, 942, -1, 916, -1, 890, -1, 864, -1, 838, 817, 788, 759, 730, 701, 672, 643, 614, 585, 556, 527, 493, 459, 430, 401, 372, 343, 314, 285, 256, 227, 198, 169, 144, -1, 118, -1, 92, -1, 66, -1, 40, -1, 14,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 818, 789, 760, 731, 702, 673, 644, 615, 586, 557, 528, 494, 460, 431, 402, 373, 344, 315, 286, 257, 228, 199, 170, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            969, -1, 943, -1, 917, -1, 891, -1, 865, -1, 839, 819, 790, 761, 732, 703, 674, 645, 616, 587, 558, 529, 495, 461, 432, 403, 374, 345, 316, 287, 258, 229, 200, 171, 145, -1, 119, -1, 93, -1, 67, -1, 41, -1, 15,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 820, 791, 762, 733, 704, 675, 646, 617, 588, 559, 530, 496, 462, 433, 404, 375, 346, 317, 288, 259, 230, 201, 172, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            970, -1, 944, -1, 918, -1, 892, -1, 866, -1, 840, 821, 792, 763, 734, 705, 676, 647, 618, 589, 560, 531, 497, 463, 434, 405, 376, 347, 318, 289, 260, 231, 202, 173, 146, -1, 120, -1, 94, -1, 68, -1, 42, -1, 16,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 822, 793, 764, 735, 706, 677, 648, 619, 590, 561, 532, 498, 464, 435, 406, 377, 348, 319, 290, 261, 232, 203, 174, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            971, -1, 945, -1, 919, -1, 893, -1, 867, -1, 841, 823, 794, 765, 736, 707, 678, 649, 620, 591, 562, 533, 499, 465, 436, 407, 378, 349, 320, 291, 262, 233, 204, 175, 147, -1, 121, -1, 95, -1, 69, -1, 43, -1, 17,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 824, 795, 766, 737, 708, 679, 650, 621, 592, 563, 534, 500, 466, 437, 408, 379, 350, 321, 292, 263, 234, 205, 176, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            972, -1, 946, -1, 920, -1, 894, -1, 868, -1, 842, TG, 796, TG, 738, TG, 680, TG, 622, TG, 564, TG, 501, TG, 438, TG, 380, TG, 322, TG, 264, TG, 206, TG, 148, -1, 122, -1, 96, -1, 70, -1, 44, -1, 18,
            TG, -1, TG, -1, TG, -1, TG, -1, TG, 850, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 502, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 130, TG, -1, TG, -1, TG, -1, TG, -1, TG,
            973, -1, 947, -1, 921, -1, 895, -1, 869, TG, 843, -1, 797, -1, 739, -1, 681, -1, 623, -1, 565, -1, 503, -1, 439, -1, 381, -1, 323, -1, 265, -1, 207, -1, 149, TG, 123, -1, 97, -1, 71, -1, 45, -1, 19,
            TG, -1, TG, -1, TG, -1, TG, 876, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 504, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 104, TG, -1, TG, -1, TG, -1, TG,
            974, -1, 948, -1, 922, -1, 896, TG, 870, -1, 844, -1, 798, -1, 740, -1, 682, -1, 624, -1, 566, -1, 505, -1, 440, -1, 382, -1, 324, -1, 266, -1, 208, -1, 150, -1, 124, TG, 98, -1, 72, -1, 46, -1, 20,
            TG, -1, TG, -1, TG, 902, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 506, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 78, TG, -1, TG, -1, TG,
            975, -1, 949, -1, 923, TG, 897, -1, 871, -1, 845, -1, 799, -1, 741, -1, 683, -1, 625, -1, 567, -1, 507, -1, 441, -1, 383, -1, 325, -1, 267, -1, 209, -1, 151, -1, 125, -1, 99, TG, 73, -1, 47, -1, 21,
            TG, -1, TG, 928, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 508, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 52, TG, -1, TG,
            976, -1, 950, TG, 924, -1, 898, -1, 872, -1, 846, -1, 800, -1, 742, -1, 684, -1, 626, -1, 568, -1, 509, -1, 442, -1, 384, -1, 326, -1, 268, -1, 210, -1, 152, -1, 126, -1, 100, -1, 74, TG, 48, -1, 22,
            TG, 954, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, 510, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, -1, TG, 26, TG,
            977, TG, 951, -1, 925, -1, 899, -1, 873, -1, 847, -1, 801, -1, 743, -1, 685, -1, 627, -1, 569, -1, 511, -1, 443, -1, 385, -1, 327, -1, 269, -1, 211, -1, 153, -1, 127, -1, 101, -1, 75, -1, 49, TG, 23
        };

        /// <summary>
        /// Expanded table with LR markers placed in cells that directly follow a chamber in the
        /// same row, such as column 1 of row 0 after 955 and column 23 of row 1 after 468. Cells
        /// that are -1 in the expanded table and not replaced stay -1.
        /// </summary>
        public static readonly short[] msro_sChamberNumberArrayExpandedMergeR = 
        {
            955, LR, 929, LR, 903, LR, 877, LR, 851, LR, 825, LR, 767, LR, 709, LR, 651, LR, 593, LR, 535, LR, 467, LR, 409, LR, 351, LR, 293, LR, 235, LR, 177, LR, 131, LR, 105, LR, 79, LR, 53, LR, 27, LR, 1,
            -1, 952, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 468, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 24, LR,
            956, LR, 930, LR, 904, LR, 878, LR, 852, LR, 826, LR, 768, LR, 710, LR, 652, LR, 594, LR, 536, LR, 469, LR, 410, LR, 352, LR, 294, LR, 236, LR, 178, LR, 132, LR, 106, LR, 80, LR, 54, LR, 28, LR, 2,
            -1, -1, -1, 926, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 470, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 50, LR, -1, -1,
            957, LR, 931, LR, 905, LR, 879, LR, 853, LR, 827, LR, 769, LR, 711, LR, 653, LR, 595, LR, 537, LR, 471, LR, 411, LR, 353, LR, 295, LR, 237, LR, 179, LR, 133, LR, 107, LR, 81, LR, 55, LR, 29, LR, 3,
            -1, -1, -1, -1, -1, 900, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 472, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 76, LR, -1, -1, -1, -1,
            958, LR, 932, LR, 906, LR, 880, LR, 854, LR, 828, LR, 770, LR, 712, LR, 654, LR, 596, LR, 538, LR, 473, LR, 412, LR, 354, LR, 296, LR, 238, LR, 180, LR, 134, LR, 108, LR, 82, LR, 56, LR, 30, LR, 4,
            -1, -1, -1, -1, -1, -1, -1, 874, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 474, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 102, LR, -1, -1, -1, -1, -1, -1,
            959, LR, 933, LR, 907, LR, 881, LR, 855, LR, 829, LR, 771, LR, 713, LR, 655, LR, 597, LR, 539, LR, 475, LR, 413, LR, 355, LR, 297, LR, 239, LR, 181, LR, 135, LR, 109, LR, 83, LR, 57, LR, 31, LR, 5,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, 848, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 476, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 128, LR, -1, -1, -1, -1, -1, -1, -1, -1,
            960, LR, 934, LR, 908, LR, 882, LR, 856, LR, 830, LR, 772, LR, 714, LR, 656, LR, 598, LR, 540, LR, 477, LR, 414, LR, 356, LR, 298, LR, 240, LR, 182, LR, 136, LR, 110, LR, 84, LR, 58, LR, 32, LR, 6,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 802, 773, 744, 715, 686, 657, 628, 599, 570, 541, 512, 478, 444, 415, 386, 357, 328, 299, 270, 241, 212, 183, 154, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            961, LR, 935, LR, 909, LR, 883, LR, 857, LR, 831, 803, 774, 745, 716, 687, 658, 629, 600, 571, 542, 513, 479, 445, 416, 387, 358, 329, 300, 271, 242, 213, 184, 155, 137, LR, 111, LR, 85, LR, 59, LR, 33, LR, 7,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 804, 775, 746, 717, 688, 659, 630, 601, 572, 543, 514, 480, 446, 417, 388, 359, 330, 301, 272, 243, 214, 185, 156, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            962, LR, 936, LR, 910, LR, 884, LR, 858, LR, 832, 805, 776, 747, 718, 689, 660, 631, 602, 573, 544, 515, 481, 447, 418, 389, 360, 331, 302, 273, 244, 215, 186, 157, 138, LR, 112, LR, 86, LR, 60, LR, 34, LR, 8,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 806, 777, 748, 719, 690, 661, 632, 603, 574, 545, 516, 482, 448, 419, 390, 361, 332, 303, 274, 245, 216, 187, 158, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            963, LR, 937, LR, 911, LR, 885, LR, 859, LR, 833, 807, 778, 749, 720, 691, 662, 633, 604, 575, 546, 517, 483, 449, 420, 391, 362, 333, 304, 275, 246, 217, 188, 159, 139, LR, 113, LR, 87, LR, 61, LR, 35, LR, 9,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 808, 779, 750, 721, 692, 663, 634, 605, 576, 547, 518, 484, 450, 421, 392, 363, 334, 305, 276, 247, 218, 189, 160, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            964, LR, 938, LR, 912, LR, 886, LR, 860, LR, 834, 809, 780, 751, 722, 693, 664, 635, 606, 577, 548, 519, 485, 451, 422, 393, 364, 335, 306, 277, 248, 219, 190, 161, 140, LR, 114, LR, 88, LR, 62, LR, 36, LR, 10,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 810, 781, 752, 723, 694, 665, 636, 607, 578, 549, 520, 486, 452, 423, 394, 365, 336, 307, 278, 249, 220, 191, 162, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            965, LR, 939, LR, 913, LR, 887, LR, 861, LR, 835, 811, 782, 753, 724, 695, 666, 637, 608, 579, 550, 521, 487, 453, 424, 395, 366, 337, 308, 279, 250, 221, 192, 163, 141, LR, 115, LR, 89, LR, 63, LR, 37, LR, 11,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 812, 783, 754, 725, 696, 667, 638, 609, 580, 551, 522, 488, 454, 425, 396, 367, 338, 309, 280, 251, 222, 193, 164, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            966, 953, 940, 927, 914, 901, 888, 875, 862, 849, 836, 813, 784, 755, 726, 697, 668, 639, 610, 581, 552, 523, 489, 455, 426, 397, 368, 339, 310, 281, 252, 223, 194, 165, 142, 129, 116, 103, 90, 77, 64, 51, 38, 25, 12,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 814, 785, 756, 727, 698, 669, 640, 611, 582, 553, 524, 490, 456, 427, 398, 369, 340, 311, 282, 253, 224, 195, 166, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            967, LR, 941, LR, 915, LR, 889, LR, 863, LR, 837, 815, 786, 757, 728, 699, 670, 641, 612, 583, 554, 525, 491, 457, 428, 399, 370, 341, 312, 283, 254, 225, 196, 167, 143, LR, 117, LR, 91, LR, 65, LR, 39, LR, 13,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 816, 787, 758, 729, 700, 671, 642, 613, 584, 555, 526, 492, 458, 429, 400, 371, 342, 313, 284, 255, 226, 197, 168, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            968, LR, 942, LR, 916, LR, 890, LR, 864, LR, 838, 817, 788, 759, 730, 701, 672, 643, 614, 585, 556, 527, 493, 459, 430, 401, 372, 343, 314, 285, 256, 227, 198, 169, 144, LR, 118, LR, 92, LR, 66, LR, 40, LR, 14,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 818, 789, 760, 731, 702, 673, 644, 615, 586, 557, 528, 494, 460, 431, 402, 373, 344, 315, 286, 257, 228, 199, 170, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            969, LR, 943, LR, 917, LR, 891, LR, 865, LR, 839, 819, 790, 761, 732, 703, 674, 645, 616, 587, 558, 529, 495, 461, 432, 403, 374, 345, 316, 287, 258, 229, 200, 171, 145, LR, 119, LR, 93, LR, 67, LR, 41, LR, 15,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 820, 791, 762, 733, 704, 675, 646, 617, 588, 559, 530, 496, 462, 433, 404, 375, 346, 317, 288, 259, 230, 201, 172, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            970, LR, 944, LR, 918, LR, 892, LR, 866, LR, 840, 821, 792, 763, 734, 705, 676, 647, 618, 589, 560, 531, 497, 463, 434, 405, 376, 347, 318, 289, 260, 231, 202, 173, 146, LR, 120, LR, 94, LR, 68, LR, 42, LR, 16,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 822, 793, 764, 735, 706, 677, 648, 619, 590, 561, 532, 498, 464, 435, 406, 377, 348, 319, 290, 261, 232, 203, 174, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            971, LR, 945, LR, 919, LR, 893, LR, 867, LR, 841, 823, 794, 765, 736, 707, 678, 649, 620, 591, 562, 533, 499, 465, 436, 407, 378, 349, 320, 291, 262, 233, 204, 175, 147, LR, 121, LR, 95, LR, 69, LR, 43, LR, 17,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 824, 795, 766, 737, 708, 679, 650, 621, 592, 563, 534, 500, 466, 437, 408, 379, 350, 321, 292, 263, 234, 205, 176, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
            972, LR, 946, LR, 920, LR, 894, LR, 868, LR, 842, LR, 796, LR, 738, LR, 680, LR, 622, LR, 564, LR, 501, LR, 438, LR, 380, LR, 322, LR, 264, LR, 206, LR, 148, LR, 122, LR, 96, LR, 70, LR, 44, LR, 18,
            -1, -1, -1, -1, -1, -1, -1, -1, -1, 850, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 502, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 130, LR, -1, -1, -1, -1, -1, -1, -1, -1,
            973, LR, 947, LR, 921, LR, 895, LR, 869, LR, 843, LR, 797, LR, 739, LR, 681, LR, 623, LR, 565, LR, 503, LR, 439, LR, 381, LR, 323, LR, 265, LR, 207, LR, 149, LR, 123, LR, 97, LR, 71, LR, 45, LR, 19,
            -1, -1, -1, -1, -1, -1, -1, 876, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 504, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 104, LR, -1, -1, -1, -1, -1, -1,
            974, LR, 948, LR, 922, LR, 896, LR, 870, LR, 844, LR, 798, LR, 740, LR, 682, LR, 624, LR, 566, LR, 505, LR, 440, LR, 382, LR, 324, LR, 266, LR, 208, LR, 150, LR, 124, LR, 98, LR, 72, LR, 46, LR, 20,
            -1, -1, -1, -1, -1, 902, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 506, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 78, LR, -1, -1, -1, -1,
            975, LR, 949, LR, 923, LR, 897, LR, 871, LR, 845, LR, 799, LR, 741, LR, 683, LR, 625, LR, 567, LR, 507, LR, 441, LR, 383, LR, 325, LR, 267, LR, 209, LR, 151, LR, 125, LR, 99, LR, 73, LR, 47, LR, 21,
            -1, -1, -1, 928, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 508, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 52, LR, -1, -1,
            976, LR, 950, LR, 924, LR, 898, LR, 872, LR, 846, LR, 800, LR, 742, LR, 684, LR, 626, LR, 568, LR, 509, LR, 442, LR, 384, LR, 326, LR, 268, LR, 210, LR, 152, LR, 126, LR, 100, LR, 74, LR, 48, LR, 22,
            -1, 954, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 510, LR, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 26, LR,
            977, LR, 951, LR, 925, LR, 899, LR, 873, LR, 847, LR, 801, LR, 743, LR, 685, LR, 627, LR, 569, LR, 511, LR, 443, LR, 385, LR, 327, LR, 269, LR, 211, LR, 153, LR, 127, LR, 101, LR, 75, LR, 49, LR, 23
        };

        /// <summary>
        /// Combines the two single merges: cells marked TG or LR in them carry the same marker
        /// here. Most remaining empty cells of the odd rows outside the central block become TGLR,
        /// as in row 1 column 3. Row 1 shows the pattern: TG at column 0, chamber 952, TG at column
        /// 2, then TGLR and TG alternating.
        /// </summary>
        public static readonly short[] msro_sChamberNumberArrayExpandedMergeTR = 
        {
            955, LR, 929, LR, 903, LR, 877, LR, 851, LR, 825, LR, 767, LR, 709, LR, 651, LR, 593, LR, 535, LR, 467, LR, 409, LR, 351, LR, 293, LR, 235, LR, 177, LR, 131, LR, 105, LR, 79, LR, 53, LR, 27, LR, 1,
            TG, 952, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 468, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 24, TG,
            956, TG, 930, LR, 904, LR, 878, LR, 852, LR, 826, LR, 768, LR, 710, LR, 652, LR, 594, LR, 536, LR, 469, LR, 410, LR, 352, LR, 294, LR, 236, LR, 178, LR, 132, LR, 106, LR, 80, LR, 54, LR, 28, TG, 2,
            TG, TGLR, TG, 926, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 470, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 50, TG, TGLR, TG,
            957, LR, 931, TG, 905, LR, 879, LR, 853, LR, 827, LR, 769, LR, 711, LR, 653, LR, 595, LR, 537, LR, 471, LR, 411, LR, 353, LR, 295, LR, 237, LR, 179, LR, 133, LR, 107, LR, 81, LR, 55, TG, 29, LR, 3,
            TG, TGLR, TG, TGLR, TG, 900, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 472, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 76, TG, TGLR, TG, TGLR, TG,
            958, LR, 932, LR, 906, TG, 880, LR, 854, LR, 828, LR, 770, LR, 712, LR, 654, LR, 596, LR, 538, LR, 473, LR, 412, LR, 354, LR, 296, LR, 238, LR, 180, LR, 134, LR, 108, LR, 82, TG, 56, LR, 30, LR, 4,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, 874, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 474, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 102, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            959, LR, 933, LR, 907, LR, 881, TG, 855, LR, 829, LR, 771, LR, 713, LR, 655, LR, 597, LR, 539, LR, 475, LR, 413, LR, 355, LR, 297, LR, 239, LR, 181, LR, 135, LR, 109, TG, 83, LR, 57, LR, 31, LR, 5,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 848, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 476, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 128, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            960, LR, 934, LR, 908, LR, 882, LR, 856, TG, 830, LR, 772, LR, 714, LR, 656, LR, 598, LR, 540, LR, 477, LR, 414, LR, 356, LR, 298, LR, 240, LR, 182, LR, 136, TG, 110, LR, 84, LR, 58, LR, 32, LR, 6,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 802, 773, 744, 715, 686, 657, 628, 599, 570, 541, 512, 478, 444, 415, 386, 357, 328, 299, 270, 241, 212, 183, 154, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            961, LR, 935, LR, 909, LR, 883, LR, 857, LR, 831, 803, 774, 745, 716, 687, 658, 629, 600, 571, 542, 513, 479, 445, 416, 387, 358, 329, 300, 271, 242, 213, 184, 155, 137, LR, 111, LR, 85, LR, 59, LR, 33, LR, 7,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 804, 775, 746, 717, 688, 659, 630, 601, 572, 543, 514, 480, 446, 417, 388, 359, 330, 301, 272, 243, 214, 185, 156, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            962, LR, 936, LR, 910, LR, 884, LR, 858, LR, 832, 805, 776, 747, 718, 689, 660, 631, 602, 573, 544, 515, 481, 447, 418, 389, 360, 331, 302, 273, 244, 215, 186, 157, 138, LR, 112, LR, 86, LR, 60, LR, 34, LR, 8,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 806, 777, 748, 719, 690, 661, 632, 603, 574, 545, 516, 482, 448, 419, 390, 361, 332, 303, 274, 245, 216, 187, 158, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            963, LR, 937, LR, 911, LR, 885, LR, 859, LR, 833, 807, 778, 749, 720, 691, 662, 633, 604, 575, 546, 517, 483, 449, 420, 391, 362, 333, 304, 275, 246, 217, 188, 159, 139, LR, 113, LR, 87, LR, 61, LR, 35, LR, 9,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 808, 779, 750, 721, 692, 663, 634, 605, 576, 547, 518, 484, 450, 421, 392, 363, 334, 305, 276, 247, 218, 189, 160, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            964, LR, 938, LR, 912, LR, 886, LR, 860, LR, 834, 809, 780, 751, 722, 693, 664, 635, 606, 577, 548, 519, 485, 451, 422, 393, 364, 335, 306, 277, 248, 219, 190, 161, 140, LR, 114, LR, 88, LR, 62, LR, 36, LR, 10,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 810, 781, 752, 723, 694, 665, 636, 607, 578, 549, 520, 486, 452, 423, 394, 365, 336, 307, 278, 249, 220, 191, 162, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            965, LR, 939, LR, 913, LR, 887, LR, 861, LR, 835, 811, 782, 753, 724, 695, 666, 637, 608, 579, 550, 521, 487, 453, 424, 395, 366, 337, 308, 279, 250, 221, 192, 163, 141, LR, 115, LR, 89, LR, 63, LR, 37, LR, 11,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 812, 783, 754, 725, 696, 667, 638, 609, 580, 551, 522, 488, 454, 425, 396, 367, 338, 309, 280, 251, 222, 193, 164, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            966, 953, 940, 927, 914, 901, 888, 875, 862, 849, 836, 813, 784, 755, 726, 697, 668, 639, 610, 581, 552, 523, 489, 455, 426, 397, 368, 339, 310, 281, 252, 223, 194, 165, 142, 129, 116, 103, 90, 77, 64, 51, 38, 25, 12,
            TG, TG, TG, TG, TG, TG, TG, TG, TG, TG, TG, 814, 785, 756, 727, 698, 669, 640, 611, 582, 553, 524, 490, 456, 427, 398, 369, 340, 311, 282, 253, 224, 195, 166, TG, TG, TG, TG, TG, TG, TG, TG, TG, TG, TG,
            967, LR, 941, LR, 915, LR, 889, LR, 863, LR, 837, 815, 786, 757, 728, 699, 670, 641, 612, 583, 554, 525, 491, 457, 428, 399, 370, 341, 312, 283, 254, 225, 196, 167, 143, LR, 117, LR, 91, LR, 65, LR, 39, LR, 13,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 816, 787, 758, 729, 700, 671, 642, 613, 584, 555, 526, 492, 458, 429, 400, 371, 342, 313, 284, 255, 226, 197, 168, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            968, LR, 942, LR, 916, LR, 890, LR, 864, LR, 838, 817, 788, 759, 730, 701, 672, 643, 614, 585, 556, 527, 493, 459, 430, 401, 372, 343, 314, 285, 256, 227, 198, 169, 144, LR, 118, LR, 92, LR, 66, LR, 40, LR, 14,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 818, 789, 760, 731, 702, 673, 644, 615, 586, 557, 528, 494, 460, 431, 402, 373, 344, 315, 286, 257, 228, 199, 170, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            969, LR, 943, LR, 917, LR, 891, LR, 865, LR, 839, 819, 790, 761, 732, 703, 674, 645, 616, 587, 558, 529, 495, 461, 432, 403, 374, 345, 316, 287, 258, 229, 200, 171, 145, LR, 119, LR, 93, LR, 67, LR, 41, LR, 15,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 820, 791, 762, 733, 704, 675, 646, 617, 588, 559, 530, 496, 462, 433, 404, 375, 346, 317, 288, 259, 230, 201, 172, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            970, LR, 944, LR, 918, LR, 892, LR, 866, LR, 840, 821, 792, 763, 734, 705, 676, 647, 618, 589, 560, 531, 497, 463, 434, 405, 376, 347, 318, 289, 260, 231, 202, 173, 146, LR, 120, LR, 94, LR, 68, LR, 42, LR, 16,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 822, 793, 764, 735, 706, 677, 648, 619, 590, 561, 532, 498, 464, 435, 406, 377, 348, 319, 290, 261, 232, 203, 174, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            971, LR, 945, LR, 919, LR, 893, LR, 867, LR, 841, 823, 794, 765, 736, 707, 678, 649, 620, 591, 562, 533, 499, 465, 436, 407, 378, 349, 320, 291, 262, 233, 204, 175, 147, LR, 121, LR, 95, LR, 69, LR, 43, LR, 17,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 824, 795, 766, 737, 708, 679, 650, 621, 592, 563, 534, 500, 466, 437, 408, 379, 350, 321, 292, 263, 234, 205, 176, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            972, LR, 946, LR, 920, LR, 894, LR, 868, LR, 842, TG, 796, TG, 738, TG, 680, TG, 622, TG, 564, TG, 501, TG, 438, TG, 380, TG, 322, TG, 264, TG, 206, TG, 148, LR, 122, LR, 96, LR, 70, LR, 44, LR, 18,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 850, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 502, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 130, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            973, LR, 947, LR, 921, LR, 895, LR, 869, TG, 843, LR, 797, LR, 739, LR, 681, LR, 623, LR, 565, LR, 503, LR, 439, LR, 381, LR, 323, LR, 265, LR, 207, LR, 149, TG, 123, LR, 97, LR, 71, LR, 45, LR, 19,
            TG, TGLR, TG, TGLR, TG, TGLR, TG, 876, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 504, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 104, TG, TGLR, TG, TGLR, TG, TGLR, TG,
            974, LR, 948, LR, 922, LR, 896, TG, 870, LR, 844, LR, 798, LR, 740, LR, 682, LR, 624, LR, 566, LR, 505, LR, 440, LR, 382, LR, 324, LR, 266, LR, 208, LR, 150, LR, 124, TG, 98, LR, 72, LR, 46, LR, 20,
            TG, TGLR, TG, TGLR, TG, 902, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 506, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 78, TG, TGLR, TG, TGLR, TG,
            975, LR, 949, LR, 923, TG, 897, LR, 871, LR, 845, LR, 799, LR, 741, LR, 683, LR, 625, LR, 567, LR, 507, LR, 441, LR, 383, LR, 325, LR, 267, LR, 209, LR, 151, LR, 125, LR, 99, TG, 73, LR, 47, LR, 21,
            TG, TGLR, TG, 928, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 508, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 52, TG, TGLR, TG,
            976, LR, 950, TG, 924, LR, 898, LR, 872, LR, 846, LR, 800, LR, 742, LR, 684, LR, 626, LR, 568, LR, 509, LR, 442, LR, 384, LR, 326, LR, 268, LR, 210, LR, 152, LR, 126, LR, 100, LR, 74, TG, 48, LR, 22,
            TG, 954, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, 510, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, TGLR, TG, 26, TG,
            977, TG, 951, LR, 925, LR, 899, LR, 873, LR, 847, LR, 801, LR, 743, LR, 685, LR, 627, LR, 569, LR, 511, LR, 443, LR, 385, LR, 327, LR, 269, LR, 211, LR, 153, LR, 127, LR, 101, LR, 75, LR, 49, TG, 23
        };

        /// <summary>
        /// Expanded table with every -1 replaced by FIL and all chamber numbers kept. No entry is
        /// negative, so GetPhysicalChambers returns one entry per cell (2025) and
        /// IsChamberInterpolated reports false everywhere.
        /// </summary>
        public static readonly short[] msro_sChamberNumberArrayFilled = 
        {
            955, FIL, 929, FIL, 903, FIL, 877, FIL, 851, FIL, 825, FIL, 767, FIL, 709, FIL, 651, FIL, 593, FIL, 535, FIL, 467, FIL, 409, FIL, 351, FIL, 293, FIL, 235, FIL, 177, FIL, 131, FIL, 105, FIL, 79, FIL, 53, FIL, 27, FIL, 1,
            FIL, 952, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 468, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 24, FIL,
            956, FIL, 930, FIL, 904, FIL, 878, FIL, 852, FIL, 826, FIL, 768, FIL, 710, FIL, 652, FIL, 594, FIL, 536, FIL, 469, FIL, 410, FIL, 352, FIL, 294, FIL, 236, FIL, 178, FIL, 132, FIL, 106, FIL, 80, FIL, 54, FIL, 28, FIL, 2,
            FIL, FIL, FIL, 926, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 470, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 50, FIL, FIL, FIL,
            957, FIL, 931, FIL, 905, FIL, 879, FIL, 853, FIL, 827, FIL, 769, FIL, 711, FIL, 653, FIL, 595, FIL, 537, FIL, 471, FIL, 411, FIL, 353, FIL, 295, FIL, 237, FIL, 179, FIL, 133, FIL, 107, FIL, 81, FIL, 55, FIL, 29, FIL, 3,
            FIL, FIL, FIL, FIL, FIL, 900, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 472, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 76, FIL, FIL, FIL, FIL, FIL,
            958, FIL, 932, FIL, 906, FIL, 880, FIL, 854, FIL, 828, FIL, 770, FIL, 712, FIL, 654, FIL, 596, FIL, 538, FIL, 473, FIL, 412, FIL, 354, FIL, 296, FIL, 238, FIL, 180, FIL, 134, FIL, 108, FIL, 82, FIL, 56, FIL, 30, FIL, 4,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, 874, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 474, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 102, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            959, FIL, 933, FIL, 907, FIL, 881, FIL, 855, FIL, 829, FIL, 771, FIL, 713, FIL, 655, FIL, 597, FIL, 539, FIL, 475, FIL, 413, FIL, 355, FIL, 297, FIL, 239, FIL, 181, FIL, 135, FIL, 109, FIL, 83, FIL, 57, FIL, 31, FIL, 5,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 848, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 476, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 128, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            960, FIL, 934, FIL, 908, FIL, 882, FIL, 856, FIL, 830, FIL, 772, FIL, 714, FIL, 656, FIL, 598, FIL, 540, FIL, 477, FIL, 414, FIL, 356, FIL, 298, FIL, 240, FIL, 182, FIL, 136, FIL, 110, FIL, 84, FIL, 58, FIL, 32, FIL, 6,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 802, 773, 744, 715, 686, 657, 628, 599, 570, 541, 512, 478, 444, 415, 386, 357, 328, 299, 270, 241, 212, 183, 154, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            961, FIL, 935, FIL, 909, FIL, 883, FIL, 857, FIL, 831, 803, 774, 745, 716, 687, 658, 629, 600, 571, 542, 513, 479, 445, 416, 387, 358, 329, 300, 271, 242, 213, 184, 155, 137, FIL, 111, FIL, 85, FIL, 59, FIL, 33, FIL, 7,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 804, 775, 746, 717, 688, 659, 630, 601, 572, 543, 514, 480, 446, 417, 388, 359, 330, 301, 272, 243, 214, 185, 156, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            962, FIL, 936, FIL, 910, FIL, 884, FIL, 858, FIL, 832, 805, 776, 747, 718, 689, 660, 631, 602, 573, 544, 515, 481, 447, 418, 389, 360, 331, 302, 273, 244, 215, 186, 157, 138, FIL, 112, FIL, 86, FIL, 60, FIL, 34, FIL, 8,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 806, 777, 748, 719, 690, 661, 632, 603, 574, 545, 516, 482, 448, 419, 390, 361, 332, 303, 274, 245, 216, 187, 158, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            963, FIL, 937, FIL, 911, FIL, 885, FIL, 859, FIL, 833, 807, 778, 749, 720, 691, 662, 633, 604, 575, 546, 517, 483, 449, 420, 391, 362, 333, 304, 275, 246, 217, 188, 159, 139, FIL, 113, FIL, 87, FIL, 61, FIL, 35, FIL, 9,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 808, 779, 750, 721, 692, 663, 634, 605, 576, 547, 518, 484, 450, 421, 392, 363, 334, 305, 276, 247, 218, 189, 160, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            964, FIL, 938, FIL, 912, FIL, 886, FIL, 860, FIL, 834, 809, 780, 751, 722, 693, 664, 635, 606, 577, 548, 519, 485, 451, 422, 393, 364, 335, 306, 277, 248, 219, 190, 161, 140, FIL, 114, FIL, 88, FIL, 62, FIL, 36, FIL, 10,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 810, 781, 752, 723, 694, 665, 636, 607, 578, 549, 520, 486, 452, 423, 394, 365, 336, 307, 278, 249, 220, 191, 162, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            965, FIL, 939, FIL, 913, FIL, 887, FIL, 861, FIL, 835, 811, 782, 753, 724, 695, 666, 637, 608, 579, 550, 521, 487, 453, 424, 395, 366, 337, 308, 279, 250, 221, 192, 163, 141, FIL, 115, FIL, 89, FIL, 63, FIL, 37, FIL, 11,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 812, 783, 754, 725, 696, 667, 638, 609, 580, 551, 522, 488, 454, 425, 396, 367, 338, 309, 280, 251, 222, 193, 164, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            966, 953, 940, 927, 914, 901, 888, 875, 862, 849, 836, 813, 784, 755, 726, 697, 668, 639, 610, 581, 552, 523, 489, 455, 426, 397, 368, 339, 310, 281, 252, 223, 194, 165, 142, 129, 116, 103, 90, 77, 64, 51, 38, 25, 12,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 814, 785, 756, 727, 698, 669, 640, 611, 582, 553, 524, 490, 456, 427, 398, 369, 340, 311, 282, 253, 224, 195, 166, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            967, FIL, 941, FIL, 915, FIL, 889, FIL, 863, FIL, 837, 815, 786, 757, 728, 699, 670, 641, 612, 583, 554, 525, 491, 457, 428, 399, 370, 341, 312, 283, 254, 225, 196, 167, 143, FIL, 117, FIL, 91, FIL, 65, FIL, 39, FIL, 13,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 816, 787, 758, 729, 700, 671, 642, 613, 584, 555, 526, 492, 458, 429, 400, 371, 342, 313, 284, 255, 226, 197, 168, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            968, FIL, 942, FIL, 916, FIL, 890, FIL, 864, FIL, 838, 817, 788, 759, 730, 701, 672, 643, 614, 585, 556, 527, 493, 459, 430, 401, 372, 343, 314, 285, 256, 227, 198, 169, 144, FIL, 118, FIL, 92, FIL, 66, FIL, 40, FIL, 14,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 818, 789, 760, 731, 702, 673, 644, 615, 586, 557, 528, 494, 460, 431, 402, 373, 344, 315, 286, 257, 228, 199, 170, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            969, FIL, 943, FIL, 917, FIL, 891, FIL, 865, FIL, 839, 819, 790, 761, 732, 703, 674, 645, 616, 587, 558, 529, 495, 461, 432, 403, 374, 345, 316, 287, 258, 229, 200, 171, 145, FIL, 119, FIL, 93, FIL, 67, FIL, 41, FIL, 15,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 820, 791, 762, 733, 704, 675, 646, 617, 588, 559, 530, 496, 462, 433, 404, 375, 346, 317, 288, 259, 230, 201, 172, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            970, FIL, 944, FIL, 918, FIL, 892, FIL, 866, FIL, 840, 821, 792, 763, 734, 705, 676, 647, 618, 589, 560, 531, 497, 463, 434, 405, 376, 347, 318, 289, 260, 231, 202, 173, 146, FIL, 120, FIL, 94, FIL, 68, FIL, 42, FIL, 16,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 822, 793, 764, 735, 706, 677, 648, 619, 590, 561, 532, 498, 464, 435, 406, 377, 348, 319, 290, 261, 232, 203, 174, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            971, FIL, 945, FIL, 919, FIL, 893, FIL, 867, FIL, 841, 823, 794, 765, 736, 707, 678, 649, 620, 591, 562, 533, 499, 465, 436, 407, 378, 349, 320, 291, 262, 233, 204, 175, 147, FIL, 121, FIL, 95, FIL, 69, FIL, 43, FIL, 17,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 824, 795, 766, 737, 708, 679, 650, 621, 592, 563, 534, 500, 466, 437, 408, 379, 350, 321, 292, 263, 234, 205, 176, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            972, FIL, 946, FIL, 920, FIL, 894, FIL, 868, FIL, 842, FIL, 796, FIL, 738, FIL, 680, FIL, 622, FIL, 564, FIL, 501, FIL, 438, FIL, 380, FIL, 322, FIL, 264, FIL, 206, FIL, 148, FIL, 122, FIL, 96, FIL, 70, FIL, 44, FIL, 18,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 850, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 502, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 130, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            973, FIL, 947, FIL, 921, FIL, 895, FIL, 869, FIL, 843, FIL, 797, FIL, 739, FIL, 681, FIL, 623, FIL, 565, FIL, 503, FIL, 439, FIL, 381, FIL, 323, FIL, 265, FIL, 207, FIL, 149, FIL, 123, FIL, 97, FIL, 71, FIL, 45, FIL, 19,
            FIL, FIL, FIL, FIL, FIL, FIL, FIL, 876, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 504, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 104, FIL, FIL, FIL, FIL, FIL, FIL, FIL,
            974, FIL, 948, FIL, 922, FIL, 896, FIL, 870, FIL, 844, FIL, 798, FIL, 740, FIL, 682, FIL, 624, FIL, 566, FIL, 505, FIL, 440, FIL, 382, FIL, 324, FIL, 266, FIL, 208, FIL, 150, FIL, 124, FIL, 98, FIL, 72, FIL, 46, FIL, 20,
            FIL, FIL, FIL, FIL, FIL, 902, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 506, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 78, FIL, FIL, FIL, FIL, FIL,
            975, FIL, 949, FIL, 923, FIL, 897, FIL, 871, FIL, 845, FIL, 799, FIL, 741, FIL, 683, FIL, 625, FIL, 567, FIL, 507, FIL, 441, FIL, 383, FIL, 325, FIL, 267, FIL, 209, FIL, 151, FIL, 125, FIL, 99, FIL, 73, FIL, 47, FIL, 21,
            FIL, FIL, FIL, 928, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 508, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 52, FIL, FIL, FIL,
            976, FIL, 950, FIL, 924, FIL, 898, FIL, 872, FIL, 846, FIL, 800, FIL, 742, FIL, 684, FIL, 626, FIL, 568, FIL, 509, FIL, 442, FIL, 384, FIL, 326, FIL, 268, FIL, 210, FIL, 152, FIL, 126, FIL, 100, FIL, 74, FIL, 48, FIL, 22,
            FIL, 954, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 510, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, FIL, 26, FIL,
            977, FIL, 951, FIL, 925, FIL, 899, FIL, 873, FIL, 847, FIL, 801, FIL, 743, FIL, 685, FIL, 627, FIL, 569, FIL, 511, FIL, 443, FIL, 385, FIL, 327, FIL, 269, FIL, 211, FIL, 153, FIL, 127, FIL, 101, FIL, 75, FIL, 49, FIL, 23
        };
    }
}
