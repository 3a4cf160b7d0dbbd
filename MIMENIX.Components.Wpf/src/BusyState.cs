using System;
using System.Collections.Generic;

namespace MIMENIX.Components.Wpf
{
    /// <summary>
    /// Application wide busy state: busy while at least one indicator from <see cref="GetIndicator"/> is
    /// not disposed. The status message is the one of the latest indicator still alive.
    /// Names no WPF type, so it also runs where WPF does not (command line mode).
    /// </summary>
    public static class BusyState
    {
        private static readonly object msro_oLock = new object();
        private static readonly List<Indicator> msro_oIndicators = new List<Indicator>();

        public static event EventHandler<ValueChangedEventArgs<bool>> BusyStateChanged;

        public static event EventHandler<ValueChangedEventArgs<string>> StatusMessageChanged;

        public static bool IsBusy
        {
            get { lock (msro_oLock) { return msro_oIndicators.Count > 0; } }
        }

        public static string StatusMessage
        {
            get { lock (msro_oLock) { return CurrentMessage(); } }
        }

        /// <summary>
        /// Marks the application busy until the returned object is disposed.
        /// </summary>
        /// <param name="p_strStatusMessage">Status shown while this indicator is the latest one.</param>
        public static IDisposable GetIndicator(string p_strStatusMessage = null)
        {
            var oIndicator = new Indicator(p_strStatusMessage);
            Change(() => msro_oIndicators.Add(oIndicator));
            return oIndicator;
        }

        private static string CurrentMessage()
        {
            return msro_oIndicators.Count > 0 ? msro_oIndicators[msro_oIndicators.Count - 1].Message : null;
        }

        // Changes the list under the lock, raises the events after it for the values that changed.
        private static void Change(Action p_oChange)
        {
            bool bOldBusy, bNewBusy;
            string strOldMessage, strNewMessage;
            lock (msro_oLock)
            {
                bOldBusy = msro_oIndicators.Count > 0;
                strOldMessage = CurrentMessage();
                p_oChange();
                bNewBusy = msro_oIndicators.Count > 0;
                strNewMessage = CurrentMessage();
            }

            if (bOldBusy != bNewBusy)
            {
                BusyStateChanged?.Invoke(null, new ValueChangedEventArgs<bool>(bOldBusy, bNewBusy));
            }

            if (strOldMessage != strNewMessage)
            {
                StatusMessageChanged?.Invoke(null, new ValueChangedEventArgs<string>(strOldMessage, strNewMessage));
            }
        }

        private sealed class Indicator : IDisposable
        {
            public Indicator(string p_strMessage)
            {
                Message = p_strMessage;
            }

            public string Message { get; }

            // A second Dispose finds the indicator gone and changes nothing.
            public void Dispose()
            {
                Change(() => msro_oIndicators.Remove(this));
            }
        }
    }
}
