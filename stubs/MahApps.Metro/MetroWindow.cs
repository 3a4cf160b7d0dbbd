// Stand-in for MahApps.Metro (not served here): the window base class the program's windows derive from.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
[assembly: XmlnsPrefix("http://metro.mahapps.com/winfx/xaml/controls", "controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// A plain WPF window.
    /// </summary>
    public class MetroWindow : Window
    {
    }
}
