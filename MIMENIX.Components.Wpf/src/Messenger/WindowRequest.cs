using System.Windows;

namespace MIMENIX.Components.Wpf.Messenger
{
    /// <summary>
    /// A window a view model asks its view to show modally; <see cref="Result"/> holds the dialog result.
    /// </summary>
    public class WindowRequest
    {
        public WindowRequest(Window p_oWindow)
        {
            Window = p_oWindow;
        }

        public Window Window { get; }

        public bool? Result { get; set; }

        public void ShowDialog(Window p_oOwner)
        {
            if (p_oOwner != null && p_oOwner != Window)
            {
                Window.Owner = p_oOwner;
            }

            Result = Window.ShowDialog();
        }
    }
}
