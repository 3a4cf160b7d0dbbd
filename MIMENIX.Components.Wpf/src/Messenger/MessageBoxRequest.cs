using System.Windows;

namespace MIMENIX.Components.Wpf.Messenger
{
    /// <summary>
    /// A message box a view model asks its view to show; the view calls <see cref="Show()"/> and
    /// the sender reads <see cref="Result"/> afterwards.
    /// </summary>
    public class MessageBoxRequest
    {
        public string Caption { get; set; }

        public string Text { get; set; }

        public MessageBoxImage Icon { get; set; }

        public MessageBoxButton Button { get; set; }

        public MessageBoxResult DefaultResult { get; set; }

        public MessageBoxResult Result { get; set; }

        public void Show()
        {
            Result = MessageBox.Show(Text, Caption, Button, Icon, DefaultResult);
        }

        public void Show(Window p_oOwner)
        {
            if (p_oOwner == null)
            {
                Show();
                return;
            }

            Result = MessageBox.Show(p_oOwner, Text, Caption, Button, Icon, DefaultResult);
        }
    }
}
