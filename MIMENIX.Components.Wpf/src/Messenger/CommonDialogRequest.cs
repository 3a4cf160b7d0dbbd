using System.Windows;
using Microsoft.Win32;

namespace MIMENIX.Components.Wpf.Messenger
{
    /// <summary>
    /// A file dialog a view model asks its view to show; <see cref="Result"/> holds the dialog result.
    /// </summary>
    public class CommonDialogRequest
    {
        public CommonDialogRequest(CommonDialog p_oDialog)
        {
            Dialog = p_oDialog;
        }

        public CommonDialog Dialog { get; }

        public bool? Result { get; set; }

        public void ShowDialog(Window p_oOwner)
        {
            Result = p_oOwner == null ? Dialog.ShowDialog() : Dialog.ShowDialog(p_oOwner);
        }
    }
}
