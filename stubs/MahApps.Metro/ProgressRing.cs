// Stand-in for MahApps.Metro (not served here): a busy indicator shown while IsActive is true.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// An indeterminate progress bar, visible only while <see cref="IsActive"/> is true.
    /// </summary>
    public class ProgressRing : ProgressBar
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(ProgressRing),
            new FrameworkPropertyMetadata(true, (o, e) => ((ProgressRing)o).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public ProgressRing()
        {
            IsIndeterminate = true;
            Width = 120;
            Height = 12;
            HorizontalAlignment = HorizontalAlignment.Center;
            VerticalAlignment = VerticalAlignment.Center;
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }
    }
}
