/*
 * Shows a window with a caller-supplied message and OK/Cancel captions at a given screen position,
 * and reports the choice through DialogResult. The constructor stores the values, the Loaded
 * handler applies them and grows the window from zero to full size, and each button sets
 * DialogResult before closing.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Interaction logic for MimenixDialog.xaml
	/// </summary>
	public partial class MimenixDialog : Window
	{
        /// <summary>
        /// These fields are static, so every instance shares them and the most recent constructor
        /// call supplies the text and position.
        /// </summary>
        private static double ms_fLeft;
        private static double ms_fTop;
        private static string ms_strText;
        private static string ms_strCancel;
        private static string ms_strOk;

        public MimenixDialog(double p_fLeft, double p_fTop, string p_strText, string p_strOk, string p_strCancel)
		{
			ms_fLeft = p_fLeft;
			ms_fTop = p_fTop;
			ms_strText = p_strText;
            ms_strCancel = p_strCancel;
            ms_strOk = p_strOk;

			InitializeComponent();
		}

		private void MimenixDialog_Loaded(object p_oSender, RoutedEventArgs p_oE)
		{
			labelText.Content = ms_strText;
			buttonOk.Content = ms_strOk;
            buttonCancel.Content = ms_strCancel;

			Left = ms_fLeft;
			Top = ms_fTop;

			// Both axes scale from 0 to 1 over half a second, so the window grows from nothing to
			// full size.
			ScaleTransform oScaling = new ScaleTransform();
			this.RenderTransform = oScaling;

			DoubleAnimation oOpeningXAnimation =
				new DoubleAnimation
				{
					From = 0,
					To = 1,
					Duration = TimeSpan.Parse("0:0:0.5"),
				};

			DoubleAnimation oOpeningYAnimation =
				new DoubleAnimation
				{
					From = 0,
					To = 1,
					Duration = TimeSpan.Parse("0:0:0.5"),
				};
			oScaling.BeginAnimation(ScaleTransform.ScaleXProperty, oOpeningXAnimation);
			oScaling.BeginAnimation(ScaleTransform.ScaleYProperty, oOpeningYAnimation);
		}



		private void buttonOk_Click(object p_oSender, RoutedEventArgs p_oE)
		{
            this.DialogResult = true;
            Close();
        }


        private void buttonCancel_Click(object p_oSender, RoutedEventArgs p_oE)
        {
            // cancel all actions
            this.DialogResult = false;
            Close();
        }


	}
}
