using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace MIMENIX.Components.Wpf.Controls
{
    /// <summary>
    /// Shows the product name with its version and the copyright of the running program.
    /// </summary>
    public class AboutBox : Window
    {
        private readonly TextBlock m_oProduct = new TextBlock { FontSize = 16, FontWeight = FontWeights.Bold };

        public AboutBox(string p_strProductName)
        {
            Title = "About " + p_strProductName;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            Assembly oAssembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            ProductNameWithVersion = $"{p_strProductName} {oAssembly.GetName().Version}";

            // IsDefault and IsCancel make Enter and Escape both act on this button.
            var oOk = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 80, Margin = new Thickness(0, 12, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            oOk.Click += (s, e) => Close();

            var oPanel = new StackPanel { Margin = new Thickness(12), MinWidth = 300 };
            oPanel.Children.Add(m_oProduct);
            oPanel.Children.Add(new TextBlock { Margin = new Thickness(0, 8, 0, 0), Text = oAssembly.GetCustomAttributes<AssemblyCopyrightAttribute>().FirstOrDefault()?.Copyright ?? string.Empty });
            oPanel.Children.Add(oOk);
            Content = oPanel;
        }

        /// <summary>
        /// Replaces the whole heading, name and version together.
        /// </summary>
        public string ProductNameWithVersion
        {
            get { return m_oProduct.Text; }
            set { m_oProduct.Text = value; }
        }
    }
}
