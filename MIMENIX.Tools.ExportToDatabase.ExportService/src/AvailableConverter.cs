/*
 * Pairs a converter instance with the path of the assembly it came from and owns that instance, so
 * disposing the pair also disposes the converter. An IsDisposed flag makes disposal run at most
 * once.
 */
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    public class AvailableConverter : IDisposable
    {
        #region Public constructors

        public AvailableConverter()
        {
            Instance = null;
            AssemblyPath = String.Empty;
            IsDisposed = false;
        }

        #endregion Public constructors

        #region Public properties

        public ELLETRAExportToDatabase Instance { get; set; }
        public String AssemblyPath { get; set; }

        #endregion Public properties

        #region Private properties

        private Boolean IsDisposed { get; set; }

        #endregion Private properties

        #region Public  functions

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion Public  functions

        #region Protected functions

        /// <summary>
        /// A second call does nothing because IsDisposed stays true after the first. When
        /// p_bDisposing is false, Instance is left untouched and only the flag is set.
        /// </summary>
        protected virtual void Dispose(Boolean p_bDisposing)
        {
            if (!IsDisposed)
            {
                if (p_bDisposing)
                {
                    Instance?.Dispose();
                }
            }
            IsDisposed = true;
        }

        #endregion Protected functions
    }
}
