/*
 * Picks a matrix builder subclass by detector key and caches, per interpolation type, the matrix
 * data that the subclass's Process computes from the stored source and dose type. GetMatrixData
 * builds each entry on first request and returns the same object afterwards. The static rotation
 * helpers turn a square row-major list by a quarter turn and are independent of the cache.
 */
using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Matrix;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Base implementation for matrices, e.g. for compensated or interpolated matrices
    /// </summary>
    internal abstract class MatrixBuilder : IMatrixBuilder
    {
        /// <summary>
        /// A dictionary with all different compensation and interpolation data sets
        /// </summary>
        protected readonly Dictionary<MatrixInterpolation, MatrixData> InterpolatedMatrixData;

        /// <summary>
        /// Creates the matrix builder for the detector of the given data
        /// </summary>
        public static IMatrixBuilder Create ( IDataSource p_oData, mimenixDetectorDataTypes p_eDataType )
        {
            if ( p_oData == null )  {
                throw new System.ArgumentNullException ( "p_oData", "Can not create new interpolation object. Argument is null." );
            }
            MatrixBuilder oResult;

            // The listed Octavius 1000 and 1500 keys get a builder; every other key throws
            // ArgumentException.
            switch ( p_oData.DetectorKey )    {
                case mimenixDetectorKey.Octavius_1000:
                case mimenixDetectorKey.Octavius_1000XDR:
                    oResult = new Octavius1000MatrixBuilder ( p_oData, p_eDataType );
                    break;

                case mimenixDetectorKey.Octavius_1500:
                case mimenixDetectorKey.Octavius_1500XDR:
                case mimenixDetectorKey.Octavius_1500MR:
                    oResult = new Octavius1500MatrixBuilder ( p_oData, p_eDataType );
                    break;

                default:
                    throw new ArgumentException ( string.Format ( "Can not create interpolator for {0}. Detector does not support interpolation.", 
                                                                  p_oData.DetectorKey ) );			
            }

            return oResult;
        }

        ///<summary>
        ///Constructs the matrix
        /// </summary>
        protected MatrixBuilder ( IDataSource p_oDataSource, mimenixDetectorDataTypes p_eDoseType )
        {
            if ( p_oDataSource == null ) {
                throw new ArgumentNullException ( "p_oDataSource", "Input data must not be null." );
            }

            InterpolatedMatrixData = new Dictionary<MatrixInterpolation, MatrixData> ();
            DataSource = p_oDataSource;
            DataType = p_eDoseType;
        }

        /// <summary>
        /// Returns the per-chamber values for one interpolation type; through GetMatrixData it runs
        /// once per type.
        /// </summary>
        protected abstract IList<float> Process ( MatrixInterpolation p_oInterpolationType );

        public static T[] RotateClockwise<T> ( IList<T> p_oInput )
        {
            if ( p_oInput == null ) {
                throw new ArgumentNullException ();
            }

            int nCount = p_oInput.Count;
            // Rounding the square root absorbs floating error, and the product check rejects
            // non-square counts. An empty list passes the check and yields an empty array.
            int nDimension = (int)Math.Round ( Math.Sqrt ( nCount ) );

            if ( nDimension * nDimension != nCount ) {
                throw new ArgumentException ( "Matrix is not square, rotation not supported." );
            }

            T[] arrResult = new T[nCount];

            for ( int x = 0; x < nDimension; x++ ) {
                for ( int y = 0; y < nDimension; y++ ) {
                    // Index x*n+y is row x, column y, and it moves to row y, column n-1-x. For a
                    // 2x2 input with rows ab/cd, the result has rows ca/db.
                    arrResult[(nDimension - x - 1) + y * nDimension] = p_oInput[(x * nDimension) + y];
                }
            }

            return arrResult;
        }

        public static T[] RotateCounterClockwise<T> ( IList<T> p_oInput )
        {
            if ( p_oInput == null ) {
                throw new ArgumentNullException ();
            }

            int nCount = p_oInput.Count;
            int nDimension = (int)Math.Round ( Math.Sqrt ( nCount ) );

            if ( nDimension * nDimension != nCount ) {
                throw new ArgumentException ( "Matrix is not square, rotation not supported." );
            }

            T[] arrResult = new T[nCount];

            for ( int x = 0; x < nDimension; x++ ) {
                for ( int y = 0; y < nDimension; y++ ) {
                    // Inverse of RotateClockwise: result row x, column y reads the input at row y,
                    // column n-1-x, so rows ab/cd become bd/ac.
                    arrResult[(x * nDimension) + y] = p_oInput[(nDimension - x - 1) + y * nDimension];
                }
            }
            
            return arrResult;
        }
        
        public IMatrixData GetMatrixData ( MatrixInterpolation p_oInterpolationType )
        {
            // The first request runs Process and wraps the values in a new DataSource built from
            // the original one. Later requests return the cached MatrixData without recomputing.
            if ( !InterpolatedMatrixData.ContainsKey ( p_oInterpolationType ) ) {
                var oSignalData = new ChamberValues<float> ( Process ( p_oInterpolationType ) );
                var oData = new DataSource ( DataSource, oSignalData );
                InterpolatedMatrixData.Add ( p_oInterpolationType, new MatrixData ( oData, DataType ) );
            }

            return InterpolatedMatrixData[p_oInterpolationType];
        }

        /// <summary>
        /// Source and dose type that subclasses use in Process; both are set once in the
        /// constructor.
        /// </summary>
        protected readonly IDataSource DataSource;
        protected readonly mimenixDetectorDataTypes DataType;
    }
}
