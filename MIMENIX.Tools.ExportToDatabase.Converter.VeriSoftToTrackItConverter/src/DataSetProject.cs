/*
 * Holds the per-scan settings of a project's A and B data sets and fills them from two sources: a
 * project object queried by slash-separated key paths, and an output XML tree. Read is the single
 * entry point. It gathers file paths, passes the output XML to the inherited depth reader, and
 * decodes scan device codes. It then calls the private helpers for dosimetry options and compose
 * offsets, and finally reads slice directions and detectors. The dosimetry helper branches on the
 * scan device, so scan devices must be decoded before it runs. Values missing from the project
 * stay null, and GetHashCode folds the set values into one number.
 */
using MIMENIX.ApplicationData;
using MIMENIXDefinesTlb51;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// Class containing the information of the project section of VeriSoft project
    /// </summary>
    class DataSetProject : DataSet
    {
        /// <summary>
        /// Relative electron density of A scan
        /// </summary>
        public double? RelativeElectronDensityA { get; private set; }

        /// <summary>
        /// Relative electron density of B scan
        /// </summary>
        public double? RelativeElectronDensityB { get; private set; }

        /// <summary>
        /// Voxel side lengths of A scan
        /// </summary>
        public Tuple<double?, double?, double?> VoxelSideLengthA { get; private set; }

        /// <summary>
        /// Voxel side lengths of B scan
        /// </summary>
        public Tuple<double?, double?, double?> VoxelSideLengthB { get; private set; }

        /// <summary>
        /// Slice orientation of A scan
        /// </summary>
        public string SliceOrientationA { get; private set; }

        /// <summary>
        /// Slice orientation of B scan
        /// </summary>
        public string SliceOrientationB { get; private set; }

        /// <summary>
        /// Phantom offset of A scan
        /// </summary>
        public Tuple<float?, float?, float?> OffAxisPhantomShiftA { get; private set; }

        /// <summary>
        /// Phantom offset of B scan
        /// </summary>
        public Tuple<float?, float?, float?> OffAxisPhantomShiftB { get; private set; }

        /// <summary>
        /// List of couch angles of A scan
        /// </summary>
        public IList<float> CouchAngleListA { get; private set; }

        /// <summary>
        /// List of couch angles of B scan
        /// </summary>
        public IList<float> CouchAngleListB { get; private set; }

        /// <summary>
        /// Compose offset of A scan
        /// </summary>
        public double? ComposeOffsetA { get; private set; }

        /// <summary>
        /// Compose offset of B scan
        /// </summary>
        public double? ComposeOffsetB { get; private set; }

        /// <summary>
        /// List containing PDD files that should be used for A scan dosimetry
        /// </summary>
        public IList<string> PddFilesA { get; }

        /// <summary>
        /// List containing PDD files that should be used for B scan dosimetry
        /// </summary>
        public IList<string> PddFilesB { get; }

        /// <summary>
        /// Phantom length of A scan
        /// </summary>
        public double? PhantomLengthA { get; private set; }

        /// <summary>
        /// Phantom length of B scan
        /// </summary>
        public double? PhantomLengthB { get; private set; }

        /// <summary>
        /// Phantom length of A scan, if the Semiflex RS detector is used.
        /// </summary>
        public double? PhantomLengthSRS_A { get; private set; }

        /// <summary>
        /// Phantom length of B scan, if the Semiflex RS detector is used.
        /// </summary>
        public double? PhantomLengthSRS_B { get; private set; }

        /// <summary>
        /// SDD of A scan
        /// </summary>
        public double? SDD_A { get; private set; }

        /// <summary>
        /// SDD of B scan
        /// </summary>
        public double? SDD_B { get; private set; }

        /// <summary>
        /// Detector of A scan
        /// </summary>
        public mimenixDetector? Detector_A { get; private set; }

        /// <summary>
        /// Detector of B scan
        /// </summary>
        public mimenixDetector? Detector_B { get; private set; }
        
        /// <summary>
        /// Scan device of A scan
        /// </summary>
        public mimenixScanDevice? ScanDevice_A { get; private set; }

        /// <summary>
        /// Scan device of B scan
        /// </summary>
        public mimenixScanDevice? ScanDevice_B { get; private set; }

        /// <summary>
        /// Reference dataset indicator
        /// </summary>
        public eIsReferenceDataset? IsReferenceDataset { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DataSetProject()
        {
            // Initialize members
            SliceOrientationA = null;
            SliceOrientationB = null;
            RelativeElectronDensityA = null;
            RelativeElectronDensityB = null;
            // The PDD lists are get-only and created only here, so they are never null afterwards;
            // GetHashCode relies on that by iterating them without a null check. Couch angle
            // lists, voxel sizes, phantom shifts and compose offsets keep their default null until
            // read.
            PddFilesA = new List<string>();
            PddFilesB = new List<string>();
            SDD_A = null;
            SDD_B = null;
            PhantomLengthA = null;
            PhantomLengthB = null;
            PhantomLengthSRS_A = null;
            PhantomLengthSRS_B = null;
            Detector_A = null;
            Detector_B = null;
            ScanDevice_A = null;
            ScanDevice_B = null;
            IsReferenceDataset = null;
        }

        /// <summary>
        /// Method reading the data from the project
        /// </summary>
        /// <param name="p_oProject">Project to be read</param>
        /// <param name="p_oVeriSoftOutputContent">Contains VeriSoft output file xml content</param>
        public void Read(ELLETRAGeneralXML p_oProject, XElement p_oVeriSoftOutputContent)
        {
            msro_oLogger.Debug("Reading data set...");

            // Reference dataset
            IsReferenceDataset = (eIsReferenceDataset)p_oProject.GetInt32("WhichDatasetIsReference", -1);

            // Read files
            int l_nMultiFileDataTypeA = p_oProject.GetInt32("DataSetA/MultiFileDataType", -1);
            int l_nMultiFileDataTypeB = p_oProject.GetInt32("DataSetB/MultiFileDataType", -1);

            // The data type code selects how the file list is stored: 0 means a single FileName
            // entry, while 1, 2 and 3 mean parallel lists of names and directories. Any other
            // code, including the -1 default for a missing key, adds no files for that scan.
            switch (l_nMultiFileDataTypeA)
            {
                case 0:
                {
                    string l_sFile = p_oProject.GetString("DataSetA/FileName", null);
                    // A blank or missing name is skipped, so no empty path is added.
                    if (!string.IsNullOrWhiteSpace(l_sFile))
                    {
                        FilesA.Add(l_sFile);
                    }

                    break;
                }
                case 1:
                {
                    IList<string> l_oFiles = p_oProject.GetStringList("DataSetA/ListOfFiles");
                    IList<string> l_oDirectories = p_oProject.GetStringList("DataSetA/ListOfDirectories");
                    // When the name list is missing, nothing is added for this layout.
                    if (l_oFiles != null)
                    {
                        // The first entry of the name list is dropped, after which name i pairs
                        // with directory i, so the directory list must hold at least as many
                        // entries as the names that remain or indexing throws. Example: names [x,
                        // a.dat, b.dat] with directories [D1, D2] give D1\a.dat and D2\b.dat.
                        l_oFiles.RemoveAt(0);
                        for (int l_nIndex = 0; l_nIndex < l_oFiles.Count; l_nIndex++)
                        {
                            // Every occurrence of the literal Add_up_ is removed from the combined
                            // path, in the directory part as well as the file name, e.g.
                            // D1\Add_up_a.dat becomes D1\a.dat.
                            FilesA.Add(Path.Combine(l_oDirectories[l_nIndex], l_oFiles[l_nIndex]).Replace("Add_up_", string.Empty));
                        }
                    }

                    break;
                }
                case 2:
                case 3:
                {
                    IList<string> l_oFiles = p_oProject.GetStringList("DataSetA/ListOfFiles");
                    IList<string> l_oDirectories = p_oProject.GetStringList("DataSetA/ListOfDirectories");
                    l_oFiles.RemoveAt(0);
                    for (int l_nIndex = 0; l_nIndex < l_oFiles.Count; l_nIndex++)
                    {
                        // The pattern removes every run of two uppercase letters followed by a
                        // colon and a space anywhere in the combined path. A drive root such as
                        // C:\ is untouched because it has one letter and no space. Example:
                        // directory D1 and name AB: scan.dat combine to D1\AB: scan.dat and are
                        // stored as D1\scan.dat.
                        Regex l_oPrefix = new Regex("[A-Z]{2}: ");
                        FilesA.Add(l_oPrefix.Replace(Path.Combine(l_oDirectories[l_nIndex], l_oFiles[l_nIndex]), string.Empty));
                    }

                    break;
                }
            }

            // The B scan follows the same three storage layouts under the DataSetB keys and fills
            // FilesB.
            switch (l_nMultiFileDataTypeB)
            {
                case 0:
                {
                    string l_sFile = p_oProject.GetString("DataSetB/FileName", null);
                    // Blank names are skipped here as for the A scan.
                    if (!string.IsNullOrWhiteSpace(l_sFile))
                    {
                        FilesB.Add(l_sFile);
                    }

                    break;
                }
                case 1:
                {
                    IList<string> l_oFiles = p_oProject.GetStringList("DataSetB/ListOfFiles");
                    IList<string> l_oDirectories = p_oProject.GetStringList("DataSetB/ListOfDirectories");
                    l_oFiles.RemoveAt(0);
                    for (int l_nIndex = 0; l_nIndex < l_oFiles.Count; l_nIndex++)
                    {
                        FilesB.Add(Path.Combine(l_oDirectories[l_nIndex], l_oFiles[l_nIndex]).Replace("Add_up_", string.Empty));
                    }

                    break;
                }
                case 2:
                case 3:
                {
                    IList<string> l_oFiles = p_oProject.GetStringList("DataSetB/ListOfFiles");
                    IList<string> l_oDirectories = p_oProject.GetStringList("DataSetB/ListOfDirectories");
                    l_oFiles.RemoveAt(0);
                    for (int l_nIndex = 0; l_nIndex < l_oFiles.Count; l_nIndex++)
                    {
                        Regex l_oPrefix = new Regex("[A-Z]{2}: ");
                        FilesB.Add(l_oPrefix.Replace(Path.Combine(l_oDirectories[l_nIndex], l_oFiles[l_nIndex]), string.Empty));
                    }

                    break;
                }
            }

            // Read depths
            ReadFileDepths(p_oVeriSoftOutputContent);

            // Scan device
            int l_nScanDeviceA = p_oProject.GetInt32("DataSetA/ScanDevice", int.MaxValue);
            int l_nScanDeviceB = p_oProject.GetInt32("DataSetB/ScanDevice", int.MaxValue);
            // int.MaxValue marks a missing key and 0 is treated as no device, so in both cases
            // ScanDevice_A keeps its null value.
            if (l_nScanDeviceA != int.MaxValue && l_nScanDeviceA != 0)
            {
                try
                {
                    // The integer is cast straight to the enum, so a code with no named member is
                    // still stored as that numeric value.
                    ScanDevice_A = (mimenixScanDevice)l_nScanDeviceA;
                }
                catch (Exception l_oException)
                {
                    msro_oLogger.Debug("Error reading measurement parameter: 'ScanDevice A':", l_oException);
                }
            }

            // Same sentinel filtering for the B scan device; ReadOptions4DDosimetry, called next,
            // reads both device properties set here.
            if (l_nScanDeviceB != int.MaxValue && l_nScanDeviceB != 0)
            {
                try
                {
                    ScanDevice_B = (mimenixScanDevice)l_nScanDeviceB;
                }
                catch (Exception l_oException)
                {
                    msro_oLogger.Debug("Error reading measurement parameter: 'ScanDevice A':", l_oException);
                }
            }

            // 4D dosimetry options
            ReadOptions4DDosimetry(p_oProject);

            // Read compose parameter
            ReadComposeParameters(p_oProject);

            // Read slice direction of A and B scan
            SliceOrientationA = p_oProject.GetString("DataSetA/SliceDirection", null);
            // Slice directions are copied as raw strings; a missing key leaves null.
            SliceOrientationB = p_oProject.GetString("DataSetB/SliceDirection", null);

            // Detector
            int l_nDetectorA = p_oProject.GetInt32("DataSetA/Detector", int.MaxValue);
            int l_nDetectorB = p_oProject.GetInt32("DataSetB/Detector", int.MaxValue);
            // Detector codes use the same sentinels as the scan devices: int.MaxValue for a
            // missing key and 0 for none, both leaving the property null.
            if (l_nDetectorA != int.MaxValue && l_nDetectorA != 0)
            {
                try
                {
                    Detector_A = (mimenixDetector)l_nDetectorA;
                }
                catch (Exception l_oException)
                {
                    msro_oLogger.Debug("Error reading measurement parameter: 'Detector A':", l_oException);
                }
            }

            if (l_nDetectorB != int.MaxValue && l_nDetectorB != 0)
            {
                try
                {
                    Detector_B = (mimenixDetector)l_nDetectorB;
                }
                catch (Exception l_oException)
                {
                    msro_oLogger.Debug("Error reading measurement parameter: 'Detector B':", l_oException);
                }
            }

            msro_oLogger.Debug("Reading data set completed successfully.");
        }

        /// <summary>
        /// Method calculation hash code for that object
        /// </summary>
        /// <returns>Object hash code</returns>
        public override int GetHashCode()
        {
            // Calculate hash code
            int l_nHash = base.GetHashCode();

            // Each present value is folded in by multiplying the running hash by 47 and adding the
            // value's hash, wrapping on overflow in the default unchecked context. Absent values
            // are skipped rather than mixed in. Example: a base hash of 5 with only SDD_A set and
            // hashing to 10 gives 5 * 47 + 10 = 245.
            if (RelativeElectronDensityA != null)
            {
                // The fold depends on order, so swapping the values of the A and B slots generally
                // changes the result.
                l_nHash = l_nHash * 47 + RelativeElectronDensityA.GetHashCode();
            }

            if (RelativeElectronDensityB != null)
            {
                l_nHash = l_nHash * 47 + RelativeElectronDensityB.GetHashCode();
            }

            // A whitespace-only orientation is skipped just like null, so the two hash alike.
            if (!string.IsNullOrWhiteSpace(SliceOrientationA))
            {
                l_nHash = l_nHash * 47 + SliceOrientationA.GetHashCode();
            }

            if (!string.IsNullOrWhiteSpace(SliceOrientationB))
            {
                l_nHash = l_nHash * 47 + SliceOrientationB.GetHashCode();
            }

            if (ComposeOffsetA != null)
            {
                l_nHash = l_nHash * 47 + ComposeOffsetA.GetHashCode();
            }

            if (ComposeOffsetB != null)
            {
                l_nHash = l_nHash * 47 + ComposeOffsetB.GetHashCode();
            }

            // Tuple hashing combines its three components, so two tuples with equal components
            // hash alike.
            if (VoxelSideLengthA != null)
            {
                l_nHash = l_nHash * 47 + VoxelSideLengthA.GetHashCode();
            }

            if (VoxelSideLengthB != null)
            {
                l_nHash = l_nHash * 47 + VoxelSideLengthB.GetHashCode();
            }

            if (OffAxisPhantomShiftA != null)
            {
                l_nHash = l_nHash * 47 + OffAxisPhantomShiftA.GetHashCode();
            }

            if (OffAxisPhantomShiftB != null)
            {
                l_nHash = l_nHash * 47 + OffAxisPhantomShiftB.GetHashCode();
            }
            
            if (SDD_A != null)
            {
                l_nHash = l_nHash * 47 + SDD_A.GetHashCode();
            }

            if (SDD_B != null)
            {
                l_nHash = l_nHash * 47 + SDD_B.GetHashCode();
            }

            if (PhantomLengthA != null)
            {
                l_nHash = l_nHash * 47 + PhantomLengthA.GetHashCode();
            }

            if (PhantomLengthB != null)
            {
                l_nHash = l_nHash * 47 + PhantomLengthB.GetHashCode();
            }

            if (PhantomLengthSRS_A != null)
            {
                l_nHash = l_nHash * 47 + PhantomLengthSRS_A.GetHashCode();
            }

            if (PhantomLengthSRS_B != null)
            {
                l_nHash = l_nHash * 47 + PhantomLengthSRS_B.GetHashCode();
            }

            if (Detector_A != null)
            {
                l_nHash = l_nHash * 47 + Detector_A.GetHashCode();
            }

            if (Detector_B != null)
            {
                l_nHash = l_nHash * 47 + Detector_B.GetHashCode();
            }

            if (ScanDevice_A != null)
            {
                l_nHash = l_nHash * 47 + ScanDevice_A.GetHashCode();
            }

            if (ScanDevice_B != null)
            {
                l_nHash = l_nHash * 47 + ScanDevice_B.GetHashCode();
            }

            // NotSet is excluded along with null, so an unset indicator contributes nothing.
            if (IsReferenceDataset != null && IsReferenceDataset != eIsReferenceDataset.NotSet)
            {
                l_nHash = l_nHash * 47 + IsReferenceDataset.GetHashCode();
            }

            // File names are hashed in stored order, so the same PDD files in another order give a
            // different hash.
            foreach (string l_oFile in PddFilesA)
            {
                l_nHash = l_nHash * 47 + l_oFile.GetHashCode();
            }

            foreach (string l_oFile in PddFilesB)
            {
                l_nHash = l_nHash * 47 + l_oFile.GetHashCode();
            }

            // Couch angle lists stay null when the 4D options are disabled or no angle was read,
            // so they are checked before iterating.
            if (CouchAngleListA != null)
            {
                foreach (float l_nValue in CouchAngleListA)
                {
                    // Each float is widened to double, an exact conversion, and the double's hash
                    // is folded in.
                    var l_oV = (double)l_nValue;
                    l_nHash = l_nHash * 47 + l_oV.GetHashCode();
                }
            }

            if (CouchAngleListB != null)
            {
                foreach (float l_nValue in CouchAngleListB)
                {
                    var l_oV = (double)l_nValue;
                    l_nHash = l_nHash * 47 + l_oV.GetHashCode();
                }
            }

            // Return result
            return l_nHash;
        }

        #region Private Methods

        /// <summary>
        /// Reads the file depths.
        /// </summary>
        /// <param name="p_oVeriSoftOutput">The veri soft output.</param>
        private void ReadFileDepths(XContainer p_oVeriSoftOutput)
        {
            // The null-conditional chain yields null as soon as DataSet, Data or the scan element
            // is missing, so a partial output tree passes null instead of throwing. ToList
            // materializes the items before the overload runs.
            IEnumerable<XElement> l_oFilesAList = p_oVeriSoftOutput.Element("DataSet")?.Element("Data")?.Element("DataSetA")?.Elements("Item");
            IEnumerable<XElement> l_oFilesBList = p_oVeriSoftOutput.Element("DataSet")?.Element("Data")?.Element("DataSetB")?.Elements("Item");
            ReadFileDepths(l_oFilesAList?.ToList(), l_oFilesBList?.ToList());
        }

        /// <summary>
        /// Reads the 4D dosimetry options of A and B scan.
        /// </summary>
        /// <param name="p_oProject">Project to be read</param>
        private void ReadOptions4DDosimetry(ELLETRAGeneralXML p_oProject)
        {
            // These prefixes are used only for the SDD and phantom length keys; the other keys
            // spell the same path literally.
            string l_sOptionsA = string.Format("{0}/{1}", "DataSetA", "Options4DDosimetry");
            string l_sOptionsB = string.Format("{0}/{1}", "DataSetB", "Options4DDosimetry");
            bool l_bUseOptionsA = p_oProject.GetBool(string.Format("{0}/{1}", "DataSetA", "UseOptions4DDosimetry"), false);
            bool l_bUseOptionsB = p_oProject.GetBool(string.Format("{0}/{1}", "DataSetB", "UseOptions4DDosimetry"), false);
            // Projects of version 7.2 and later store a couch angle list, earlier ones a single
            // angle. Example: 7.1 gives Major 7 and Minor 1, so false; 8.0 gives true through
            // Major > 7.
            bool l_bHasCouchAngleList = p_oProject.Version.Major > 7 || (p_oProject.Version.Major == 7 && p_oProject.Version.Minor >= 2);

            // Nothing is read for the A scan unless its UseOptions4DDosimetry flag is true (false
            // when the key is missing), so all of these properties otherwise keep their defaults.
            if (l_bUseOptionsA)
            {
                // NaN is the missing-value default for these reads. The conversion factor is
                // inverted into the relative electron density below: a factor of 1.04 gives 1 /
                // 1.04 ≈ 0.962, while NaN becomes null.
                double l_dConversionFactor = p_oProject.GetDouble("DataSetA/Options4DDosimetry/WaterPolystyrolConversionFactor", double.NaN);
                double l_dVoxelSizeX = p_oProject.GetDouble("DataSetA/Options4DDosimetry/VoxelSideLengthX", double.NaN);
                double l_dVoxelSizeY = p_oProject.GetDouble("DataSetA/Options4DDosimetry/VoxelSideLengthY", double.NaN);
                double l_dVoxelSizeZ = p_oProject.GetDouble("DataSetA/Options4DDosimetry/VoxelSideLengthZ", double.NaN);

                // Couch angles
                if (l_bHasCouchAngleList)
                {
                    CouchAngleListA = p_oProject.GetSingleList("DataSetA/CouchAngles");
                }
                else
                {
                    // An older project's single angle becomes a one-element list, so consumers see
                    // a list in both formats; a NaN result means no angle and leaves the list
                    // null.
                    float l_nValue = p_oProject.GetSingle("DataSetA/CouchAngle", float.NaN);
                    if (!float.IsNaN(l_nValue))
                    {
                        CouchAngleListA = new List<float>();
                        CouchAngleListA.Add(l_nValue);
                    }
                }

                // Offset
                IList<float> l_oList = p_oProject.GetSingleList("DataSetA/OffAxisShiftValues");
                // The shift is taken only when exactly three values are present; a list of any
                // other length leaves the property null.
                if (l_oList != null && l_oList.Count == 3)
                {
                    OffAxisPhantomShiftA = new Tuple<float?, float?, float?>(l_oList[0], l_oList[1], l_oList[2]);
                }

                // Conversion factor
                RelativeElectronDensityA = double.IsNaN(l_dConversionFactor) ? null : new double?(1.0d / l_dConversionFactor);

                // Voxel size
                if (!double.IsNaN(l_dVoxelSizeX) && !double.IsNaN(l_dVoxelSizeY) && !double.IsNaN(l_dVoxelSizeZ))
                {
                    // The tuple is built only when all three sizes are present, so its components
                    // are never null even though the type allows it.
                    VoxelSideLengthA = new Tuple<double?, double?, double?>(double.IsNaN(l_dVoxelSizeX) ? null : new double?(l_dVoxelSizeX), double.IsNaN(l_dVoxelSizeY) ? null : new double?(l_dVoxelSizeY), double.IsNaN(l_dVoxelSizeZ) ? null : new double?(l_dVoxelSizeZ));
                }

                // PDD
                if (p_oProject.GetStringList("DataSetA/Options4DDosimetry/PddsForMultipleEnergies") != null)
                {
                    // The multi-energy list is read again for the loop, and its entries are
                    // appended in their stored order.
                    foreach (string l_oFile in p_oProject.GetStringList("DataSetA/Options4DDosimetry/PddsForMultipleEnergies"))
                    {
                        PddFilesA.Add(l_oFile);
                    }
                }

                // The single PDD filename is a fallback used only when the multi-energy list added
                // nothing; a blank name is ignored.
                if (PddFilesA.Count == 0)
                {
                    string l_sPddFile = p_oProject.GetString("DataSetA/Options4DDosimetry/PDDFilename", string.Empty);
                    if (!string.IsNullOrWhiteSpace(l_sPddFile))
                    {
                        PddFilesA.Add(l_sPddFile);
                    }
                }

                // SDD
                double l_nLengthA = p_oProject.GetDouble(string.Format("{0}/{1}", l_sOptionsA, "SDD"), double.NaN);
                // A NaN read means the SDD key is missing, and SDD_A then stays null.
                if (!double.IsNaN(l_nLengthA))
                {
                    SDD_A = l_nLengthA;
                }

                // Phantom length
                if (ScanDevice_A != null)
                {
                    // ScanDevice_A was set in Read before this helper runs, so this branch depends
                    // on that call order. Only the RFA and Rot devices read a length, each into a
                    // different property; other devices read none.
                    switch (ScanDevice_A)
                    {
                        case mimenixScanDevice.mimenixScanDevice_RFA:
                            double l_nPhantomLength = p_oProject.GetDouble(string.Format("{0}/{1}", l_sOptionsA, "PhantomLength"), double.MaxValue);
                            // double.MaxValue is the missing-key default. Neighbouring doubles
                            // near MaxValue lie far more than 1e-07 apart, so this test in effect
                            // rejects only that exact value and accepts any other stored length.
                            if (Math.Abs(l_nPhantomLength - double.MaxValue) > 1e-07)
                            {
                                PhantomLengthA = l_nPhantomLength;
                            }

                            break;
                        case mimenixScanDevice.mimenixScanDevice_Rot:
                            // This is a strange case (VeriSoft), but we need to handle full rotation unit with the modular 17 cm diameter phantom (V7.0.1) length corrected
                            double l_nPhantomLengthSRS = p_oProject.GetDouble(string.Format("{0}/{1}", l_sOptionsA, "RotationUnitModularWith17CmDiameterPhantomLength"), double.MaxValue);
                            // The rotation unit length goes to PhantomLengthSRS_A, not
                            // PhantomLengthA, with the same MaxValue test.
                            if (Math.Abs(l_nPhantomLengthSRS - double.MaxValue) > 1e-07)
                            {
                                PhantomLengthSRS_A = l_nPhantomLengthSRS;
                            }

                            break;
                    }
                }
            }

            // The B scan block mirrors the A block key for key, writing only the B properties and
            // depending on ScanDevice_B in the same way.
            if (l_bUseOptionsB)
            {
                double l_dConversionFactor = p_oProject.GetDouble("DataSetB/Options4DDosimetry/WaterPolystyrolConversionFactor", double.NaN);
                double l_dVoxelSizeX = p_oProject.GetDouble("DataSetB/Options4DDosimetry/VoxelSideLengthX", double.NaN);
                double l_dVoxelSizeY = p_oProject.GetDouble("DataSetB/Options4DDosimetry/VoxelSideLengthY", double.NaN);
                double l_dVoxelSizeZ = p_oProject.GetDouble("DataSetB/Options4DDosimetry/VoxelSideLengthZ", double.NaN);

                // Couch angles
                if (l_bHasCouchAngleList)
                {
                    CouchAngleListB = p_oProject.GetSingleList("DataSetB/CouchAngles");
                }
                else
                {
                    float l_nValue = p_oProject.GetSingle("DataSetB/CouchAngle", float.NaN);
                    if (!float.IsNaN(l_nValue))
                    {
                        CouchAngleListB = new List<float>();
                        CouchAngleListB.Add(l_nValue);
                    }
                }

                // Offset
                IList<float> l_oList = p_oProject.GetSingleList("DataSetB/OffAxisShiftValues");
                if (l_oList != null && l_oList.Count == 3)
                {
                    OffAxisPhantomShiftB = new Tuple<float?, float?, float?>(l_oList[0], l_oList[1], l_oList[2]);
                }

                // Conversion factor
                RelativeElectronDensityB = double.IsNaN(l_dConversionFactor) ? null : new double?(1.0d / l_dConversionFactor);

                // Voxel size
                if (!double.IsNaN(l_dVoxelSizeX) && !double.IsNaN(l_dVoxelSizeY) && !double.IsNaN(l_dVoxelSizeZ))
                {
                    VoxelSideLengthB = new Tuple<double?, double?, double?>(double.IsNaN(l_dVoxelSizeX) ? null : new double?(l_dVoxelSizeX), double.IsNaN(l_dVoxelSizeY) ? null : new double?(l_dVoxelSizeY), double.IsNaN(l_dVoxelSizeZ) ? null : new double?(l_dVoxelSizeZ));
                }

                // PDD
                if (p_oProject.GetStringList("DataSetB/Options4DDosimetry/PddsForMultipleEnergies") != null)
                {
                    foreach (string l_oFile in p_oProject.GetStringList("DataSetB/Options4DDosimetry/PddsForMultipleEnergies"))
                    {
                        PddFilesB.Add(l_oFile);
                    }
                }

                if (PddFilesB.Count == 0)
                {
                    string l_sPddFile = p_oProject.GetString("DataSetB/Options4DDosimetry/PDDFilename", string.Empty);
                    if (!string.IsNullOrWhiteSpace(l_sPddFile))
                    {
                        PddFilesB.Add(l_sPddFile);
                    }
                }

                // SDD
                double l_nLengthB = p_oProject.GetDouble(string.Format("{0}/{1}", l_sOptionsB, "SDD"), double.NaN);
                if (!double.IsNaN(l_nLengthB))
                {
                    SDD_B = l_nLengthB;
                }

                // Phantom length
                if (ScanDevice_B != null)
                {
                    switch (ScanDevice_B)
                    {
                        case mimenixScanDevice.mimenixScanDevice_RFA:
                            double l_nPhantomLength = p_oProject.GetDouble(string.Format("{0}/{1}", l_sOptionsB, "PhantomLength"), double.MaxValue);
                            if (Math.Abs(l_nPhantomLength - double.MaxValue) > 1e-07)
                            {
                                PhantomLengthB = l_nPhantomLength;
                            }

                            break;
                        case mimenixScanDevice.mimenixScanDevice_Rot:
                            // This is a strange case (VeriSoft), but we need to handle full rotation unit with the modular 17 cm diameter phantom (V7.0.1) length corrected
                            double l_nPhantomLengthSRS = p_oProject.GetDouble(string.Format("{0}/{1}", l_sOptionsB, "RotationUnitModularWith17CmDiameterPhantomLength"), double.MaxValue);
                            if (Math.Abs(l_nPhantomLengthSRS - double.MaxValue) > 1e-07)
                            {
                                PhantomLengthSRS_B = l_nPhantomLengthSRS;
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the compose parameters of A and B scan.
        /// </summary>
        /// <param name="p_oProject">Project to be read</param>
        private void ReadComposeParameters(ELLETRAGeneralXML p_oProject)
        {
            // NaN marks a missing offset key and is mapped to null. Unlike the dosimetry options,
            // these offsets are read without any enable flag.
            double l_dComposeOffsetA = p_oProject.GetDouble("DataSetA/ComposeParameter/TGXccMeasurementOffset", double.NaN);
            double l_dComposeOffsetB = p_oProject.GetDouble("DataSetB/ComposeParameter/TGXccMeasurementOffset", double.NaN);
            ComposeOffsetA = double.IsNaN(l_dComposeOffsetA) ? null : new double?(l_dComposeOffsetA);
            ComposeOffsetB = double.IsNaN(l_dComposeOffsetB) ? null : new double?(l_dComposeOffsetB);
        }

        #endregion
    }
}
