using System.Windows;

namespace WpfGuiHelpers
{
    public class AnimationHelpers
    {
        //=====================================================================================
        /// <summary>
        /// Animates one object landscape using an animation timeline to the width of the second 
        /// (could be animated landscape already) object.
        /// </summary>
        /// <param name="objectTop"></param>
        /// <param name="objectBottom"></param>
        /// <param name="animFromLeft"></param>
        //=====================================================================================
        public static void AnimateObject1ToObject2(FrameworkElement objectTop, 
            FrameworkElement objectBottom, bool animFromLeft)
        {
            // One new animation per call, so a call replaces any running width animation on
            // objectTop.
            MyDoubleAnimation aclInNoZineAnimation = new MyDoubleAnimation();
            if (animFromLeft == true) // '==' for --> no 'Implicit conversion' compiler warning
            {
                // dynamic resizing from left
                aclInNoZineAnimation.From = 0.0;
                // ActualWidth is read at call time. If objectBottom has not had a layout pass yet,
                // it may be 0.
                aclInNoZineAnimation.To   = objectBottom.ActualWidth;

                // [h] it is your logical responsibility to pass the correct targetelement
                // into the initial animation object
                aclInNoZineAnimation.m_objectToAnimate       = objectTop;

                // [h] if this is initialized the animation will 
                // finally align the layout-property's length of two objects
                // [o] purpose: avoid ugly jumps in the window layout when an animation
                // has finished but still is displayed in a people twice as broad as
                // the actual window did not get any layoutpass yet
                aclInNoZineAnimation.m_whenCompletedFitTo    = objectBottom;
            }
            else
            {
                // to avoid not completed animation we have to disable horizontal alignment and 
                // fix width to actual value
                objectTop.Width = objectTop.ActualWidth;
                // Fixing Width and left alignment gives the shrink a concrete start value. Stretch
                // alignment would keep the width from collapsing.
                objectTop.HorizontalAlignment = HorizontalAlignment.Left;

                // No From value is set, so the shrink starts from the current width.
                aclInNoZineAnimation.To = 0.0;
                aclInNoZineAnimation.m_objectToAnimate = objectTop;
                aclInNoZineAnimation.m_whenCompletedFitTo = null;
            }

            // Width is the animated property; for example, a 300-wide element shrinks from 300 to
            // 0.
            objectTop.BeginAnimation(FrameworkElement.WidthProperty, aclInNoZineAnimation);
        }
    }
}
