// Stand-in for MaterialDesignThemes (not served here): the text column the program's data grids use.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: XmlnsPrefix("http://materialdesigninxaml.net/winfx/xaml/themes", "materialDesign")]

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// The WPF text column.
    /// </summary>
    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn
    {
    }
}
