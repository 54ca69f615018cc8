/*
 * Lays its children out in one horizontal row, left to right, with each sized child's width
 * rounded up to a multiple of an increment and clamped to 50–300. With AllChildrenSizingIncrement
 * non-zero, every sized child gets the same width: the widest content rounded to that increment.
 * Otherwise each child uses its own attached SizingIncrement. Children marked NoSizingRequired, or
 * with increment zero in the per-child mode, keep their content width. MeasureOverride measures
 * the children and then builds the rectangles with getChildrenRects, and ArrangeOverride rebuilds
 * them the same way, so arrange depends on the DesiredSize values that the last measure left
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControls
{
    public class DiscreteSizingPanel : Panel
    {
        #region StaticProperties

        /// <summary>
        /// Zero is the "not set" marker for both increment properties; it makes getChildrenRects
        /// skip rounding rather than divide by it.
        /// </summary>
        private const int SizingIncrementNotSetValue = 0;
        public const int DefaultSizingIncrement = 25;
        public const int DefaultMinButtonWidth = 50;
        public const int DefaultMaxButtonWidth = 300;

        /// <summary>
        /// Attached to children; AffectsParentMeasure makes a change on a child re-run this panel's
        /// measure.
        /// </summary>
        public static readonly DependencyProperty NoSizingRequiredProperty =
            DependencyProperty.RegisterAttached(
                name: "NoSizingRequired",
                propertyType: typeof(bool),
                ownerType: typeof(DiscreteSizingPanel),
                defaultMetadata: new FrameworkPropertyMetadata(
                    defaultValue: false,
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure)
            );

        public static readonly DependencyProperty SizingIncrementProperty =
            DependencyProperty.RegisterAttached(
                name: "SizingIncrement",
                propertyType: typeof(int),
                ownerType: typeof(DiscreteSizingPanel),
                defaultMetadata: new FrameworkPropertyMetadata(
                        defaultValue: 0, // If zero, then do not set.
                        FrameworkPropertyMetadataOptions.AffectsParentMeasure)
                );

        /// <summary>
        /// Set on the panel itself; any non-zero value switches getChildrenRects to the
        /// uniform-width branch and ignores the children's own SizingIncrement.
        /// </summary>
        public static readonly DependencyProperty AllChildrenSizingIncrementProperty =
            DependencyProperty.Register(
                name: "AllChildrenSizingIncrement",
                propertyType: typeof(int),
                ownerType: typeof(DiscreteSizingPanel),
                typeMetadata: new FrameworkPropertyMetadata(
                        defaultValue: 0, 
                        FrameworkPropertyMetadataOptions.AffectsMeasure));
        
        #endregion

        #region Property Accessors

        public static bool GetNoSizingRequired(DependencyObject obj) => (bool) obj.GetValue(NoSizingRequiredProperty);
        public static void SetNoSizingRequired(DependencyObject obj, bool value) => obj.SetValue(NoSizingRequiredProperty, value);

        public static int GetSizingIncrement(DependencyObject obj) => (int) obj.GetValue(SizingIncrementProperty);
        public static void SetSizingIncrement(DependencyObject obj, int value) => obj.SetValue(SizingIncrementProperty, value);

        public int AllChildrenSizingIncrement
        {
            get => (int)GetValue(AllChildrenSizingIncrementProperty);
            set { SetValue(AllChildrenSizingIncrementProperty, value); }
        }
        #endregion

        /// <summary>
        /// Rounds up to the next multiple, e.g. 73 with increment 25 gives ceil(2.92)=3, so 75; an
        /// exact multiple such as 75 stays 75.
        /// </summary>
        private double getDiscreteRoundUp(double widthOrHeight, double discreteSizeIncrement)
        {
            return Math.Ceiling(widthOrHeight / discreteSizeIncrement) * discreteSizeIncrement;
        }

        /// <summary>
        /// DesiredSize includes margins, so they are removed here to round only the content;
        /// callers add them back afterwards. E.g. desired 80 with margins 5 and 5 gives 70.
        /// </summary>
        private double getContentWidth(UIElement child)
        {
            var element = child as FrameworkElement;
            if (element == null)
                return child.DesiredSize.Width;
            return child.DesiredSize.Width - element.Margin.Left - element.Margin.Right;
        }

        /// <summary>
        /// Returns one rectangle per child in InternalChildren order, each at Y 0 with the child's
        /// desired height and X equal to the summed widths of the children before it.
        /// </summary>
        private Rect[] getChildrenRects()
        {
            var rects = new Rect[InternalChildren.Count];

            if (AllChildrenSizingIncrement != SizingIncrementNotSetValue)
            {
                // One global increment for the panel to maintain the look of (width:height => NxN)
                IEnumerable<UIElement> sizingRequired = InternalChildren.Cast<UIElement>().Where(child => !GetNoSizingRequired(child));
                // Stays 0 when every child has NoSizingRequired, in which case no child reads it.
                var newWidth = 0.0;
                if (sizingRequired.Count() > 0)
                {
                    // Example: widest content 112 at increment 25 rounds to 125 and stays inside
                    // the clamp; content 20 rounds to 25 and is raised to 50; content 400 is cut
                    // to 300.
                    newWidth = sizingRequired.Max(child => getContentWidth(child));
                    newWidth = getDiscreteRoundUp(newWidth, AllChildrenSizingIncrement);
                    newWidth = Math.Max(newWidth, DefaultMinButtonWidth);
                    newWidth = Math.Min(newWidth, DefaultMaxButtonWidth);
                }

                var curX = 0.0;
                for (var i = 0; i < InternalChildren.Count; i++)
                {
                    var child = InternalChildren[i];
                    rects[i].X = curX;
                    rects[i].Y = 0.0;
                    rects[i].Height = child.DesiredSize.Height;
                    if (GetNoSizingRequired(child))
                        rects[i].Width = getContentWidth(child);
                    else
                        rects[i].Width = newWidth;


                    // Margins are added back so the rectangle covers the whole slot;
                    // FrameworkElement.Arrange places the margin inside the rectangle it receives.
                    if (child is FrameworkElement)
                        rects[i].Width = rects[i].Width + (child as FrameworkElement).Margin.Left + (child as FrameworkElement).Margin.Right;

                    // The next child starts at this child's right edge, margins included.
                    curX += rects[i].Width;
                }


            } 
            else
            {
                var curX = 0.0;
                for (var i = 0; i < InternalChildren.Count; i++)
                {
                    var child = InternalChildren[i];
                    rects[i].X = curX;
                    rects[i].Y = 0.0;
                    rects[i].Height = child.DesiredSize.Height;
                    var childIncrement = GetSizingIncrement(child);
                    // A child with no increment of its own is left at its content width, without
                    // the 50–300 clamp.
                    if (GetNoSizingRequired(child) || (GetSizingIncrement(child) == SizingIncrementNotSetValue))
                    {
                        rects[i].Width = getContentWidth(child);
                    }
                    else
                    {
                        // Same rounding and clamp as the uniform branch, but per child: content 60
                        // at increment 40 gives 80.
                        rects[i].Width = getDiscreteRoundUp(getContentWidth(child), GetSizingIncrement(child));
                        rects[i].Width = Math.Max(rects[i].Width, DefaultMinButtonWidth);
                        rects[i].Width = Math.Min(rects[i].Width, DefaultMaxButtonWidth);
                    }

                    if (child is FrameworkElement)
                        rects[i].Width = rects[i].Width + (child as FrameworkElement).Margin.Left + (child as FrameworkElement).Margin.Right;

                    curX += rects[i].Width;
                }
            }

            return rects;
        }
        /// <summary>
        /// Children are measured with the full available size rather than their final widths, so
        /// DesiredSize reflects natural size; getChildrenRects must run after this loop because it
        /// reads those sizes.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in this.InternalChildren)
            {
                child.Measure(availableSize);
            }

            double maxHeight = 0;
            double widthRequired = 0;

            Rect[] childrenRects = getChildrenRects();
            // An empty panel measures as 0 by 0; availableSize does not limit the returned size.
            if (childrenRects?.Length > 0)
            {
                maxHeight = childrenRects.Max(rect => rect.Height);
                widthRequired = childrenRects.Sum(rect => rect.Width);
            }

            var measuredSize = new Size(widthRequired, maxHeight);
            return measuredSize;
        }

        /// <summary>
        /// finalSize is not used; the widths computed from the last measure are applied even if the
        /// parent grants more or less space.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var maxHeight = 0.0;
            var widthRequired = 0.0;

            Rect[] childrenRects = getChildrenRects();
            if (childrenRects?.Length > 0)
            {
                maxHeight = childrenRects.Max(rect => rect.Height);
                widthRequired = childrenRects.Sum(rect => rect.Width);
                for (var i = 0; i < InternalChildren.Count; i++)
                {
                    var child = InternalChildren[i];
                    child.Arrange(childrenRects[i]);
                }
            }
            return new Size(widthRequired, maxHeight);
        }
    }
}
