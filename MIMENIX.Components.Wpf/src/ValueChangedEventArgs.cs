using System;

namespace MIMENIX.Components.Wpf
{
    /// <summary>
    /// Carries the old and the new value of a changed state.
    /// </summary>
    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs(T p_oOldValue, T p_oNewValue)
        {
            OldValue = p_oOldValue;
            NewValue = p_oNewValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
