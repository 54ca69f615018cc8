/*
 * Shows a string and sets its tooltip to that same string only when the text is wider than the
 * block. The text comes in through TextAndSmartToolTip, and both a change of that property and any
 * size change rerun SetTextAndSmartToolTip.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BelteTix
{
	public class DormerioTextBlock : System.Windows.Controls.TextBlock
	{
		public static DependencyProperty TextAndSmartToolTipProperty;

		static DormerioTextBlock ()
		{
			PropertyMetadata metadata = new PropertyMetadata("", new PropertyChangedCallback(OnTextAndSmartToolTipChanged));
			DormerioTextBlock.TextAndSmartToolTipProperty = System.Windows.DependencyProperty.Register("TextAndSmartToolTip",
				typeof(string), typeof(DormerioTextBlock), metadata);
		}

		public DormerioTextBlock ()
		{
			this.SizeChanged += new SizeChangedEventHandler(OnSizeChanged);
		}

		public string TextAndSmartToolTip
		{
			get
			{
				return (string)this.GetValue (TextAndSmartToolTipProperty);
			}
			set
			{
				this.SetValue (TextAndSmartToolTipProperty, value);
			}
		}

		public void OnSizeChanged (object sender, SizeChangedEventArgs e)
		{
			DormerioTextBlock dormerioTextBlock = sender as DormerioTextBlock;

			if (dormerioTextBlock != null)
			{
				dormerioTextBlock.SetTextAndSmartToolTip();
				GC.KeepAlive (this);
			}
		}

		public static void OnTextAndSmartToolTipChanged (DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			DormerioTextBlock dormerioTextBlock = d as DormerioTextBlock;

			if (dormerioTextBlock != null)
			{
				dormerioTextBlock.SetTextAndSmartToolTip();
			}
		}

		/// <summary>
		/// Hiding these with private setters stops callers that hold a DormerioTextBlock from
		/// setting them, but code holding a TextBlock reference still reaches the base properties.
		/// </summary>
		public new virtual String Text
		{
			get { return base.Text; }
			private set { base.Text = value; }
		}

		public new virtual object ToolTip
		{
			get { return base.ToolTip; }
			private set { base.ToolTip = value; }
		}

		private void SetTextAndSmartToolTip()
		{
			try
			{
				this.Text = this.TextAndSmartToolTip;

				// Measuring with infinite space gives the unwrapped width. For example, a desired
				// width of 120 in an ActualWidth of 80 sets the tooltip, while an ActualWidth of
				// 120 or more clears it.
				Size anySize = new Size(Double.PositiveInfinity,Double.PositiveInfinity);
				this.Measure(anySize);
				var desiredSize = this.DesiredSize;

				if (this.ActualWidth  < desiredSize.Width)
				{
					this.ToolTip = this.Text;
				}
				else
					this.ToolTip = null;
			}
			catch (Exception exception)
			{
				// Any failure shows the exception message as the tooltip instead of leaving the
				// old one in place.
				this.ToolTip = exception.Message;
			}

			GC.KeepAlive (this);
		}
	}
}
