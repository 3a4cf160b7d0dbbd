using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Profile;
using MIMENIX.Device.DetectorArray.Layouts;

namespace MIMENIX.Device.DetectorArray.Matrix
{
    /// <summary>
    /// Implementation for the matrix data.
    /// </summary>
    internal class MatrixData : IMatrixData, IDataSource
    {
        #region Members

        private readonly ChamberValues<float> m_oValues;
        private readonly IDataSource m_oDataSource;
        /// <summary>
        /// Only set for the 729 design type; at all other times it stays null and m_oValues is read
        /// directly.
        /// </summary>
        private readonly float[] m_o729RotatedValues;
        private readonly bool m_bIs729DesignType = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the matrix data.
        /// </summary>
        /// <param name="p_oData">the data source</param>
        /// <param name="p_eDoseType">the dose type</param>
        public MatrixData(IDataSource p_oData, mimenixDetectorDataTypes p_eDoseType)
        {
            if (p_oData == null)
            {
                throw new ArgumentNullException();
            }

            m_oValues = p_oData.GetInternalValues(p_eDoseType);
            m_oDataSource = p_oData;
            DataType = p_eDoseType;

            // For the 729 design the stored order is rotated once here, and every read path
            // (GetValues, GetRowColumnValue, the enumerator) uses the rotated copy.
            // GetInternalValues and GetDataInfo still use the unrotated order.
            if (Conversion.GetDesignType(DetectorKey) == mimenixDetectorDesignType.TwoDArray)
            {
                m_bIs729DesignType = true;
                m_o729RotatedValues = MatrixBuilder.RotateCounterClockwise(m_oValues);
            }
        }

        #endregion

        #region IMatrixData Members

        /// <summary>
        /// Gets the number of columns.
        /// </summary>
        public Int32 ColumnCount
        {
            get
            {
                return Layout.ChamberCountGT;
            }
        }

        /// <summary>
        /// Gets the number of rows.
        /// </summary>
        public Int32 RowCount
        {
            get
            {
                return Layout.ChamberCountLR;
            }
        }

        /// <summary>
        /// Gets the detector key.
        /// </summary>
        public mimenixDetectorKey DetectorKey
        {
            get
            {
                return m_oDataSource.DetectorKey;
            }
        }

        /// <summary>
        /// Gets the unit of measurement.
        /// </summary>
        public mimenixDetectorUnit Unit
        {
            get
            {
                return Conversion.GetUnit(DataType, m_oDataSource.MeasPreset);
            }
        }

        /// <summary>
        /// Gets the data type.
        /// </summary>
        public mimenixDetectorDataTypes DataType
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the measurement mode.
        /// </summary>
        public mimenixDetectorMeasMode MeasMode
        {
            get
            {
                return m_oDataSource.MeasMode;
            }
        }

        public mimenixDetectorMeasPreset MeasPreset
        {
            get
            {
                return m_oDataSource.MeasPreset;
            }
        }

        /// <summary>
        /// Gets the matrix values.
        /// </summary>
        /// <returns>the matrix values</returns>
        public float[] GetValues()
        {
            if (m_bIs729DesignType)
            {
                // Returns a copy, so callers cannot change the stored values.
                return m_o729RotatedValues.ToArray();
            }

            return m_oValues.ToArray();
        }
        
        public IProfilesData GetProfilesData()
        {
            return new ProfilesData(this, DataType, mimenixDetectorProfilesType.Base, null);
        }

        public IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            return new ProfileData(this, DataType, p_eProfileType, p_fOffset);
        }

        /// <summary>
        /// Returns the value.
        /// </summary>
        /// <param name="p_iRow">the row</param>
        /// <param name="p_iColumn">the column</param>
        /// <returns>the matrix value</returns>
        public float GetRowColumnValue(Int32 p_iRow, Int32 p_iColumn)
        {
            // Rows and columns are 1-based.
            if (p_iRow < 1 || p_iRow > RowCount)
            {
                throw new ArgumentOutOfRangeException("Row number must be between 1 and " + RowCount + ".");
            }
            else if (p_iColumn < 1 || p_iColumn > ColumnCount)
            {
                throw new ArgumentOutOfRangeException("Column number must be between 1 and " + ColumnCount + ".");
            }

            // Row 1 is the last row in storage, so rows are counted from the bottom. Example: with
            // 3 rows and 4 columns, row 3, column 1 gives (3 - 3) * 4 + 1 = 1, which is index 0.
            Int32 iIndex = (RowCount - p_iRow) * ColumnCount + p_iColumn;

            if (m_bIs729DesignType)
            {
                return m_o729RotatedValues[iIndex - 1];
            }

            return m_oValues[iIndex - 1];
        }

        /// <summary>
        /// Gets the data information.
        /// </summary>
        /// <param name="p_iDataIndex">the data index</param>
        /// <returns>the data information</returns>
        public IDataInfo GetDataInfo(int p_iDataIndex)
        {
            // The index is 0-based into the raw, unrotated values.
            if (p_iDataIndex < 0 || p_iDataIndex >= m_oValues.Count)
            {
                throw new ArgumentException("Invalid data index");
            }

            bool bIsDeactivated = false;
            int iChamberNumber = p_iDataIndex + 1;

            // For these keys the chamber number follows a 27-wide rotation. Example: index 28
            // gives rotations 1, rotated index 2, chamber 2 * 27 - 1 = 53.
            if (Enumerations.IsAny(
                    DetectorKey,
                    mimenixDetectorKey.TwoDArray,
                    mimenixDetectorKey.TwoDArrayXDR,
                    mimenixDetectorKey.Octavius_729,
                    mimenixDetectorKey.Octavius_729XDR,
                    mimenixDetectorKey.TwoDArrayDemo))
            {
                int rotations = p_iDataIndex / 27;            // implicit floor for integer div by 27
                int iRotatedIndex = p_iDataIndex - rotations * 27 + 1;    // start counting with 1
                iChamberNumber = iRotatedIndex * 27 - rotations;
            }
            else if (DetectorKey == mimenixDetectorKey.Octavius_1000 ||
                DetectorKey == mimenixDetectorKey.Octavius_1000XDR)
            {
                short[] coDataMap = Octavius1000DetectorArrayInfo.msro_sChamberNumberArrayExpanded;
                iChamberNumber = coDataMap[p_iDataIndex];
                // A map entry of -1 marks a position with no chamber, which counts as deactivated.
                bIsDeactivated = iChamberNumber == -1;
            }
            else if (DetectorKey == mimenixDetectorKey.Octavius_1500MR ||
                DetectorKey == mimenixDetectorKey.Octavius_1500 ||
                DetectorKey == mimenixDetectorKey.Octavius_1500XDR)
            {
                short[] dataMap = Octavius1500DetectorArrayInfo.msro_sChamberNumberArrayExpanded;
                iChamberNumber = dataMap[p_iDataIndex];
                bIsDeactivated = iChamberNumber == -1;
            }

            // Only positive chamber numbers are checked against the list, and the list result
            // replaces the -1 flag.
            if (m_oDataSource.DeactivatedChambers != null && iChamberNumber > 0)
            {
                bIsDeactivated = m_oDataSource.DeactivatedChambers.IndexOf(iChamberNumber) >= 0;
            }

            return new DataInfo(iChamberNumber, bIsDeactivated);
        }

        /// <summary>
        /// Gets the detector array's structure.
        /// </summary>
        public IDetectorArrayLayout Layout
        {
            get 
            {
                return m_oDataSource.Layout;
            }
        }

        /// <summary>
        /// Gets the interval time in [ms].
        /// </summary>
        public float IntervalTime
        {
            get
            {
                return m_oDataSource.IntervalTime;
            }
        }

        /// <summary>
        /// Gets the measurement date.
        /// </summary>
        public DateTime MeasDateTime
        {
            get
            {
                return m_oDataSource.MeasDateTime; 
            }
        }

        /// <summary>
        /// Gets the list of deactivated chambers.
        /// </summary>
        public IList<int> DeactivatedChambers
        {
            get 
            {
                return m_oDataSource.DeactivatedChambers; 
            }
        }

        public mimenixDetectorProfileDirections DataSubSet
        {
            get
            {
                return m_oDataSource.DataSubSet;
            }
        }
        
        public mimenixLA48Orientation LA48Orientation
        {
            get 
            {
                // Always reports None, whatever the data source holds.
                return mimenixLA48Orientation.None; 
            }
        }

        /// <summary>
        /// Gets the raw measurement data.
        /// </summary>
        /// <returns></returns>
        public ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType)
        {
            // This object holds only the dose type it was built with, so a request for any other
            // type throws instead of returning mismatched values.
            if (DataType != p_eDoseType)
            {
                throw new ArgumentException("The data does not contain values for the given dose type."); 
            }

            return m_oValues; 
        }

        #endregion

        #region Other

        /// <summary>
        /// Returns an enumerator that iterates through the matrix array.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<float> GetEnumerator()
        {
            if (m_bIs729DesignType)
            {
                // The enumeration follows the same rotated order as GetValues.
                return m_o729RotatedValues.AsEnumerable().GetEnumerator();
            }

            return m_oValues.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the matrix array.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Other
    }
}
