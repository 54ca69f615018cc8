using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Width animation used by AnimationHelpers. When it completes and m_whenCompletedFitTo is set,
    /// the animation is removed from m_objectToAnimate and its width is set to the current width
    /// of m_whenCompletedFitTo, so the two stay aligned after the next layout pass.
    /// </summary>
    public class MyDoubleAnimation : DoubleAnimation
    {
        public FrameworkElement m_objectToAnimate;
        public FrameworkElement m_whenCompletedFitTo;

        public MyDoubleAnimation()
        {
            // The handler stays with this instance, also when WPF runs a frozen copy of the
            // timeline.
            Completed += onCompleted;
        }

        protected override Freezable CreateInstanceCore()
        {
            return new MyDoubleAnimation();
        }

        private void onCompleted(object sender, EventArgs e)
        {
            if (m_objectToAnimate != null && m_whenCompletedFitTo != null)
            {
                m_objectToAnimate.BeginAnimation(FrameworkElement.WidthProperty, null);
                m_objectToAnimate.Width = m_whenCompletedFitTo.ActualWidth;
            }
        }
    }
}
