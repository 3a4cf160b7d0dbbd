using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// One row of the navigator: a group of Applications or Toolbox, or a module of the program panel.
	/// The rectangle takes the mouse; selecting paints it red with a white name.
	/// </summary>
	public partial class NavigatorElement : UserControl
	{
		private static readonly Color msro_oSelectedColor = Color.FromArgb(255, 175, 17, 29);
		private static readonly TimeSpan msro_oAnimationDuration = TimeSpan.FromSeconds(0.3);
		private Brush m_oNameForeground;

		public NavigatorElement()
		{
			InitializeComponent();
		}

		public void SetWidth(int p_iWidth)
		{
			GridElement.Width = p_iWidth;
		}

		public void Select()
		{
			rectA1c.Fill = new SolidColorBrush(msro_oSelectedColor);
			SetNameSelected(true);
		}

		public void Deselect()
		{
			rectA1c.Fill = Brushes.DarkGray;
			SetNameSelected(false);
		}

		public void SelectAnimated()
		{
			AnimateFill(msro_oSelectedColor);
			SetNameSelected(true);
		}

		public void DeselectAnimated()
		{
			AnimateFill(Colors.DarkGray);
			SetNameSelected(false);
		}

		/// <summary>
		/// The name turns white while selected and gets its own colour (black, or grey for a missing
		/// program) back afterwards.
		/// </summary>
		private void SetNameSelected(bool p_bSelected)
		{
			if (p_bSelected)
			{
				if (m_oNameForeground == null)
					m_oNameForeground = labelName.Foreground;
				labelName.Foreground = Brushes.White;
			}
			else if (m_oNameForeground != null)
			{
				labelName.Foreground = m_oNameForeground;
				m_oNameForeground = null;
			}
		}

		private void AnimateFill(Color p_oTarget)
		{
			var oBrush = new SolidColorBrush(rectA1c.Fill is SolidColorBrush oCurrent ? oCurrent.Color : Colors.DarkGray);
			rectA1c.Fill = oBrush;
			oBrush.BeginAnimation(SolidColorBrush.ColorProperty, new ColorAnimation(p_oTarget, msro_oAnimationDuration));
		}
	}
}
