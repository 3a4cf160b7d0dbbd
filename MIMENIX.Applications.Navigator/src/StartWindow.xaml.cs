/*
 * Shows a splash window with one caller-supplied message at a given screen position, then closes
 * it without any user input. Loading applies the text and position and scales the window up from
 * zero over half a second. A chain of animations then holds the window visible, fades it out and
 * closes it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Interaction logic for StartWindow.xaml
	/// </summary>
	public partial class StartWindow : Window
	{
		private readonly double m_fLeft;
		private readonly double m_fTop;
		private readonly string m_strText;

		public StartWindow(double p_fLeft, double p_fTop, string p_strText)
		{
			m_fLeft = p_fLeft;
			m_fTop = p_fTop;
			m_strText = p_strText;

			InitializeComponent();
		}

		private void StartWindow_Loaded(object p_oSender, RoutedEventArgs p_oEventArgs)
		{
			label1.Content = m_strText;

			Left = m_fLeft;
			Top = m_fTop;
			ScaleTransform oScaling = new ScaleTransform();
			RenderTransform = oScaling;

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

			// opacity of 1 is necessary to display breakout animation in animation test mode
			DoubleAnimation oDelayAnimation =
				new DoubleAnimation
				{
					From = 1,
					To = 1,
					Duration = TimeSpan.Parse("0:0:1.0"),
				};
			// Animating opacity from 1 to 1 changes nothing on screen, so this animation works as
			// a one-second timer whose Completed event starts the fade-out.
			oDelayAnimation.Completed += FadeOutWindow;
			BeginAnimation(OpacityProperty, oDelayAnimation);
		}

		/// <summary>
		/// Opacity fades from 1 to 0 over two seconds before the window closes, so it disappears
		/// about three seconds after loading (1 s hold plus 2 s fade).
		/// </summary>
		private void FadeOutWindow(object p_oSender, EventArgs p_oEventArgs)
		{
			DoubleAnimation oFadeOutAnimation =
				new DoubleAnimation
				{
					From = 1,
					To = 0,
					Duration = TimeSpan.Parse("0:0:2"),
				};
			oFadeOutAnimation.Completed += CloseWindow;
			BeginAnimation(OpacityProperty, oFadeOutAnimation);
		}

		private void CloseWindow(object p_oSender, EventArgs p_oEventArgs)
		{
			Close();
		}
	}
}
