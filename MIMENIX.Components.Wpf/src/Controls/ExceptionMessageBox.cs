/*
 * Builds an error dialog in code: an icon beside a wrapping message, a collapsed Details expander
 * holding a read-only stack trace box, and an OK button. The parameterless constructor lays this
 * out and sets the icon to Error. The exception constructor chains to it, then fills the title,
 * message and trace from the exception. Image, Message and StackTrace write straight through to
 * the controls, so they can be set in any order, before or after the dialog is shown.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace MIMENIX.Components.Wpf.Controls
{
    /// <summary>
    /// Shows an error with its icon, message and an expandable stack trace.
    /// </summary>
    public class ExceptionMessageBox : Window
    {
        private readonly System.Windows.Controls.Image m_oImage = new System.Windows.Controls.Image { Width = 32, Height = 32, Margin = new Thickness(0, 0, 12, 0), VerticalAlignment = VerticalAlignment.Top };
        private readonly TextBlock m_oMessage = new TextBlock { TextWrapping = TextWrapping.Wrap, MaxWidth = 500 };
        private readonly TextBox m_oStackTrace = new TextBox { IsReadOnly = true, MaxHeight = 300, MaxWidth = 600, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        private MessageBoxImage m_eImage;

        public ExceptionMessageBox()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Title = "Error";

            // Setting both IsDefault and IsCancel lets Enter as well as Escape close the dialog.
            var oOk = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            oOk.Click += (s, e) => Close();

            var oTop = new DockPanel();
            DockPanel.SetDock(m_oImage, Dock.Left);
            oTop.Children.Add(m_oImage);
            oTop.Children.Add(m_oMessage);

            var oPanel = new StackPanel { Margin = new Thickness(12) };
            oPanel.Children.Add(oTop);
            oPanel.Children.Add(new Expander { Header = "Details", Content = m_oStackTrace, Margin = new Thickness(0, 12, 0, 0) });
            oPanel.Children.Add(oOk);
            Content = oPanel;

            // This goes through the property rather than the field, so the icon bitmap is actually
            // created.
            Image = MessageBoxImage.Error;
        }

        public ExceptionMessageBox(Exception p_oException)
            : this()
        {
            Title = p_oException.GetType().Name;
            Message = p_oException.Message;
            StackTrace = p_oException.StackTrace;
        }

        public MessageBoxImage Image
        {
            get { return m_eImage; }
            set
            {
                m_eImage = value;
                // Only the four values that have a system icon are mapped; None and any other
                // value leave the image empty. Aliases such as Hand or Stop share Error's
                // underlying number, so they also show the error icon.
                Icon oIcon = value == MessageBoxImage.Error ? SystemIcons.Error
                           : value == MessageBoxImage.Warning ? SystemIcons.Warning
                           : value == MessageBoxImage.Question ? SystemIcons.Question
                           : value == MessageBoxImage.Information ? SystemIcons.Information
                           : null;
                m_oImage.Source = oIcon == null ? null : Imaging.CreateBitmapSourceFromHIcon(oIcon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
        }

        public string Message
        {
            get { return m_oMessage.Text; }
            set { m_oMessage.Text = value; }
        }

        public string StackTrace
        {
            get { return m_oStackTrace.Text; }
            set { m_oStackTrace.Text = value; }
        }

        public bool? ShowDialog(Window p_oOwner)
        {
            // A window cannot own itself, and a null owner leaves it unowned, so only a different
            // window is assigned; CenterOwner then centres the dialog on that window.
            if (p_oOwner != null && p_oOwner != this)
            {
                Owner = p_oOwner;
            }

            return ShowDialog();
        }
    }
}
