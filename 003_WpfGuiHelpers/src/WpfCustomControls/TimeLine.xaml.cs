/*
 * A WPF user control shows a row of sliders marking points on a timeline, with an editable text
 * box between each neighbouring pair that holds that interval's length as MM:SS.TT. Times are kept
 * internally in milliseconds, while the public properties and interval methods use seconds.
 * Dragging a slider runs slider_ValueChanged. With LockTotalTime on, only that point moves;
 * otherwise every later point shifts and the total grows or shrinks. Typing in a text box goes
 * through ValidateIntervalTextBox and then sets a slider value, which feeds the same path. Each
 * point's allowed range is held in SelectionStart and SelectionEnd, at least MinDistance from its
 * neighbours, and InitSliderItems must build the sliders before the interval and total-time
 * methods do anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Globalization;

namespace WpfCustomControls
{
    public partial class TimeLine : UserControl
    {
        /// <summary>
        /// One slider per timeline point, in order from left to right; the first is pinned to 0 and
        /// the last to the total time.
        /// </summary>
        private List<SliderItem> Sliders;
        /// <summary>
        /// One text box per interval, one fewer than Sliders; Intervals[i] shows the gap between
        /// Sliders[i] and Sliders[i + 1].
        /// </summary>
        private List<TextBox> Intervals;

        /// <summary>
        /// Matches the 30-pixel left and right margins each slider gets in InitSliderItems, so the
        /// tick bar and interval canvas are this much narrower than the slider panel.
        /// </summary>
        private const double SlidersMargin = 60.0;
        /// <summary>
        /// Widest an interval text box gets; SetEditPosition narrows it when the gap on screen is
        /// smaller.
        /// </summary>
        private double InitTextWidth = 60.0;
        /// <summary>
        /// Unzoomed width in pixels of the timeline track; ScrollViewer_SizeChanged recomputes it
        /// from the viewport.
        /// </summary>
        private double InitWidth = 440.0;

        /// <summary>
        /// Re-entrancy guard: set while the control itself moves sliders, so slider_ValueChanged
        /// and SetTotalTime ignore the changes they cause.
        /// </summary>
        bool updatingValues = false;

        /// <summary>
        /// Set when an interval box gets keyboard focus, so the next single left click selects its
        /// whole text.
        /// </summary>
        bool m_GotFocus = false;
        /// <summary>
        /// Set while updateIntervalValues writes text, so interval_TextChanged does not re-validate
        /// values the control wrote.
        /// </summary>
        bool m_intervalsUpdating = false;

        /// <summary>
        /// Static, so all instances share these brushes and each new instance reloads them.
        /// </summary>
        public static SolidColorBrush DefaultBackground;
        public static SolidColorBrush EditBoxInvalidBackground;

        public TimeLine()
        {
            // Defaults are in milliseconds and are set before InitializeComponent because
            // InitSliderItems does nothing while m_TotalTime is zero. 3599990 ms is 59:59.99, the
            // largest value the MM:SS.TT format accepts with minutes under 60.
            m_MaxTime = 3599990.0;
            m_MinTime = 0.0;
            m_MinDistance = 1000.0;
            m_LockTotalTime = false;
            m_TimelineZoom = 1.0;
            m_TotalTime = 60.0 * 1000;

            InitializeComponent();
            // Builds the sliders for the current ItemsCount; with fewer than two items, or before
            // the named parts exist, nothing is built.
            InitSliderItems(ItemsCount);

            // set default brush
            ResourceDictionary dict = new ResourceDictionary();
            // Loads a resource dictionary from a styles assembly by pack URI to get the normal
            // text box background.
            dict.Source = new System.Uri("pack://application:,,,/ObvoNia_WPFStyles;component/SnowWhiteStyles/BrushesSnowWhite.xaml");
            DefaultBackground = dict["DefaultBackground"] as SolidColorBrush;

            // set invalid brush
            dict = new ResourceDictionary();
            // Second dictionary supplies the background used by ValidateIntervalTextBox to mark
            // unaccepted input.
            dict.Source = new System.Uri("pack://application:,,,/ObvoNia_WPFStyles;component/Styles/Brushes.xaml");
            EditBoxInvalidBackground = dict["EditBoxInvalidInputBackground"] as SolidColorBrush;
        }
        #region public functions

        int m_ItemsCount;
        /// <summary>
        /// Number of points, not intervals; setting a new value discards all sliders and rebuilds
        /// them evenly spaced.
        /// </summary>
        public int ItemsCount
        {
            get { return m_ItemsCount; }
            set
            {
                if (value == m_ItemsCount)
                    return;
                m_ItemsCount = value;
                InitSliderItems(m_ItemsCount);
            }
        }

        private double m_TotalTime;
        public double TotalTime
        {
            // Stored in milliseconds and exposed in seconds. The setter goes through SetTotalTime,
            // which rescales the existing intervals instead of just storing the value.
            get { return m_TotalTime / 1000; }
            set { SetTotalTime(value * 1000); }
        }


        private double m_MaxTime;
        public double MaxTime
        {
            get { return m_MaxTime / 1000; }
            // Upper limit on the total time in seconds. Only later edits are checked against it;
            // the current total is not re-clamped here.
            set { m_MaxTime = value * 1000; }
        }


        private double m_MinTime;
        public double MinTime
        {
            get { return m_MinTime / 1000; }
            // Lower limit on the total time in seconds, applied the same way as MaxTime.
            set { m_MinTime = value * 1000; }
        }


        private double m_MinDistance;
        public double MinDistance
        {
            get { return m_MinDistance / 1000; }
            set
            {
                // Minimum gap between neighbouring points, stored in milliseconds; it is used when
                // ranges are next set and does not move existing sliders.
                m_MinDistance = value * 1000;
            }
        }


        private bool m_LockTotalTime;
        public bool LockTotalTime
        {
            get { return m_LockTotalTime; }
            set
            {
                // Locking cannot be turned on with exactly two points, because both ends are
                // pinned and nothing could move. InitSliderItems also forces it off when
                // rebuilding with two.
                if ((value == m_LockTotalTime) || (value && (ItemsCount == 2)))
                    return;
                m_LockTotalTime = value;
            }
        }


        private double m_TimelineZoom;
        public double TimelineZoom
        {
            get { return m_TimelineZoom; }
            set
            {
                if (value == m_TimelineZoom)
                    return;

                // The old scroll offset is read before anything changes so the view can be
                // re-centred afterwards.
                double oldOffset = 0.0;
                if (scrollViewer != null)
                    oldOffset = scrollViewer.HorizontalOffset;

                m_TimelineZoom = value;
                if ((sliderItems == null) || (tickBar == null) || (intervalEdits == null) || (scrollViewer == null))
                    return;

                double lastTickWidth = tickBar.Width;
              
                sliderItems.Width = InitWidth * m_TimelineZoom + SlidersMargin;
                tickBar.Width = InitWidth * m_TimelineZoom;
                intervalEdits.Width = InitWidth * m_TimelineZoom;

                // Keeps the point at the centre of the viewport in place while zooming. Example:
                // offset 100, viewport 400, tick width 440 growing to 880 gives (100 + 200) * 880
                // / 440 - 200 = 400.
                double offset = (oldOffset + (scrollViewer.ActualWidth / 2)) * tickBar.Width / lastTickWidth - scrollViewer.ActualWidth / 2;
                if (offset < 0)
                    offset = 0;
                scrollViewer.ScrollToHorizontalOffset(offset);
                // Text box pixel positions depend on tickBar.Width, so they are recomputed after
                // every width change.
                updateIntervalPositions();
            }
        }

        /// <summary>
        /// Raised with null event args whenever the total changes through a slider drag or
        /// SetTotalTime.
        /// </summary>
        public event EventHandler<EventArgs> TotalTimeChanged;

        #endregion


        #region public static functions

        /// <summary>
        /// Accepts "M:SS" or "M:SS.fraction" where the seconds part before any dot must be exactly
        /// two digits; the minutes part has no fixed width. Example: "01:05.5" gives 65.5 seconds.
        /// Digits past hundredths are truncated, and an all-zero time or minutes or seconds of 60
        /// or more is rejected.
        /// </summary>
        public static bool TimeTextBoxValidation_MMSSTT(string value, out double dSeconds)
        {
            // if string is valid, < Number1 > : < Number2 >
            //                     MM      : SSTT
            // Antoher option, MM:SS.TT (SS and TT must be 2 digits)
            dSeconds = 0.0;

            string[] arr = value.Split(':');
            if (arr != null && (arr.Length == 2))
            {
                // checking format
                if (arr[1].Contains("."))
                {
                    // number has single dot
                    string[] seconds = arr[1].Split('.');
                    if (seconds != null)
                    {
                        // "5.25" or "5" after the colon fails here or below, so "1:5" is rejected
                        // while "1:05" is accepted.
                        if (seconds[0].Length != 2)
                            return false;
                    }
                    else
                        return false;
                }
                else
                {
                    if (arr[1].Length != 2)
                        return false;
                }

                int iMinutes = 0;
                int iSeconds = 0;
                double dSecondsWithFraction = 0;
                int iHundredths = 0;
                // validation 
                if (int.TryParse(arr[0], out iMinutes) && double.TryParse(arr[1], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out dSecondsWithFraction))
                {
                    iSeconds = (int)dSecondsWithFraction;
                    // Truncates rather than rounds the fraction, so ".129" yields 12 hundredths.
                    iHundredths = (int)((dSecondsWithFraction - iSeconds) * 100);

                    if ((iMinutes > 0 || iSeconds > 0 || iHundredths > 0) && (iMinutes < 60 && iSeconds < 60 && iHundredths < 100))
                    {
                        dSeconds = iMinutes * 60.0 + iSeconds + iHundredths / 100.0;
                        return true;
                    }
                }
            }
            return false;
        }

        public static void GetTimeValues(double dSeconds, out int iMinutes, out int iSeconds, out int iHundredths)
        {
            // Converts seconds to milliseconds and shares the millisecond split.
            GetTimeValues_MS(dSeconds * 1000, out iMinutes, out iSeconds, out iHundredths);
        }

        public static void GetTimeValues_MS(double dMilliSeconds, out int iMinutes, out int iSeconds, out int iHundredths)
        {
            // Whole minutes first, then whole seconds of the remainder, then hundredths of what is
            // left.
            iMinutes = (int)(dMilliSeconds / 60000);
            iSeconds = (int)((dMilliSeconds - iMinutes * 60000) / 1000);
            // Hundredths are rounded to the nearest value: 1234 ms gives 0 min, 1 s,
            // Round(23.4) = 23.
            iHundredths = (int)Math.Round(((dMilliSeconds - iMinutes * 60000 - iSeconds * 1000) / 10), 0);
            // Rounding can reach 100 without carrying into seconds. For example, 59999 ms leaves
            // 999 ms, and 99.9 rounds to 100, so it is clamped to 99 and shows 00:59.99 instead of
            // 01:00.00.
            if (iHundredths == 100)
                iHundredths = 99;
        }

        public static string GetTimeString(double seconds)
        {
            int iMinutes = 0;
            int iSeconds = 0;
            int iHundredths = 0;

            GetTimeValues(seconds, out iMinutes, out iSeconds, out iHundredths);

            // D2 pads to two digits; minutes above 99 simply print more digits.
            return iMinutes.ToString("D2") + ":" + iSeconds.ToString("D2") + "." + iHundredths.ToString("D2");
        }

        public static string GetTimeString_MS(double milliSeconds)
        {
            int iMinutes = 0;
            int iSeconds = 0;
            int iHundredths = 0;

            GetTimeValues_MS(milliSeconds, out iMinutes, out iSeconds, out iHundredths);

            return iMinutes.ToString("D2") + ":" + iSeconds.ToString("D2") + "." + iHundredths.ToString("D2");
        }

        #endregion

        #region UI events

        /// <summary>
        /// Runs on Loaded because the slider's template, and the thumb's template inside it, are
        /// applied by then, so the named parts can be found.
        /// </summary>
        private void slider_Loaded(object sender, RoutedEventArgs e)
        {
            SliderItem slider = sender as SliderItem;
            if (slider == null)
                return;
            
            Thumb thumb = slider.Template.FindName("Thumb", slider) as Thumb;
            if (thumb == null)
                return;

            TextBlock thumbIndexText = thumb.Template.FindName("ThumbIndex", thumb) as TextBlock;
            if (thumbIndexText == null)
                return;

            // The binding's source is the ItemNr value read at this moment, with no path, so the
            // thumb shows the point's one-based number.
            Binding binding = new Binding();
            binding.Source = slider.ItemNr;
            thumbIndexText.SetBinding(TextBlock.TextProperty, binding);
        }

        private void interval_KeyDown(object sender, KeyEventArgs e)
        {
            double newValue = 0.0;
            TextBox txb = sender as TextBox;
            if (txb == null)
                return;

            // Finds which interval this is; Intervals and Sliders stay aligned so index and index
            // + 1 are the bounding sliders.
            int index = Intervals.IndexOf(txb);
            if (index < 0 || index > (Sliders.Count - 2))
                return;

            if (e.Key == Key.Escape)
            {
                // Escape discards typing and restores the length that the sliders currently
                // define.
                double len = Sliders[index + 1].Value - Sliders[index].Value;
                txb.Text = GetTimeString_MS(len);
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                e.Handled = true;

                if (!ValidateIntervalTextBox(txb, out newValue))
                {
                    // Invalid input is left in place and selected so it can be retyped;
                    // ValidateIntervalTextBox has already coloured it.
                    txb.SelectAll();
                }
                else
                {
                    if (LockTotalTime) // the method is different if lock total time is on
                    {
                        // With the total locked, lock can only be on with at least three points,
                        // so index - 1 exists. The last interval is changed by moving its left
                        // point, because the end point is pinned.
                        if (index == Intervals.Count - 1) // last interval
                        {
                            // Refuses a length that would leave the previous interval shorter than
                            // m_MinDistance. Example: points 0, 20000, 40000, 60000 and 30000 for
                            // the last interval: limit 60000 - 20000 - 1000 = 39000, so Sliders[2]
                            // moves by -10000 to 30000.
                            if (newValue > (Sliders[index + 1].Value - Sliders[index - 1].Value - m_MinDistance))
                                return;
                            Sliders[index].Value += Sliders[index + 1].Value - Sliders[index].Value - newValue;
                        }
                        else
                        {
                            // Other intervals move their right point, taking the change from the
                            // next interval, which must stay at least m_MinDistance long.
                            if (newValue > (Sliders[index + 2].Value - Sliders[index].Value - m_MinDistance))
                                return;
                            Sliders[index + 1].Value = Sliders[index].Value + newValue;
                        }
                    }
                    else
                    {
                        // lengh of total time
                        double timeLenNew = m_TotalTime + newValue - (Sliders[index + 1].Value - Sliders[index].Value);
                        if (timeLenNew > m_MaxTime)
                        {
                            // Any overshoot past MaxTime is taken off the typed length. With
                            // MaxTime 65000 in the example above, 30000 becomes 25000.
                            newValue -= timeLenNew - m_MaxTime;
                            timeLenNew = m_MaxTime;
                        }
                        if (timeLenNew < m_MinTime)
                        {
                            newValue -= timeLenNew - m_MinTime;
                            timeLenNew = m_MinTime;
                        }

                        // Raised first so the new value is not capped by the slider's current
                        // Maximum.
                        Sliders[index + 1].Maximum = timeLenNew;
                        if (index == Intervals.Count - 1)
                        {
                            // last one, so the total time changed
                            Sliders[index + 1].SelectionEnd = timeLenNew;
                            m_TotalTime = timeLenNew;
                        }

                        // Setting Value raises slider_ValueChanged, which shifts all later points
                        // by the change and updates the total and text boxes.
                        Sliders[index + 1].Value = Sliders[index].Value + newValue;
                    }
                }
            }
        }

        private void interval_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Validation while typing only recolours the box; the value is applied on Return or on
            // focus loss.
            if (m_intervalsUpdating)
                return;

            double newValue = 0.0;
            ValidateIntervalTextBox(sender as TextBox, out newValue);
        }

        private void onRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // Marking the request handled stops the surrounding scroll viewer from scrolling a
            // focused slider or text box into view.
            e.Handled = true;
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Ignores the value changes the control makes itself through Item_SetNewValue.
            if (updatingValues)
                return;

            SliderItem slider = sender as SliderItem;
            if (slider == null || sliderItems == null)
                return;

            updatingValues = true;

            // SelectionStart holds the lowest allowed position (left neighbour plus MinDistance).
            // SetCurrentValue changes the value without replacing any binding on it.
            if (slider.Value < slider.SelectionStart)
                slider.SetCurrentValue(RangeBase.ValueProperty, slider.SelectionStart);

            if (LockTotalTime) // for lock total time
            {
                // In locked mode SelectionEnd is the upper limit too, so a point can only move
                // between its neighbours.
                if (slider.Value > slider.SelectionEnd)
                    slider.SetCurrentValue(RangeBase.ValueProperty, slider.SelectionEnd);

                Item_SetNewValue(slider, slider.Value);
            }
            else
            {
                // length of diff. new value
                double diff = 0.0;
                // End points are pinned, so dragging them changes nothing; a middle point's
                // movement becomes the change in total length.
                if (!(slider.IsFirst || slider.IsLast))
                    diff = slider.Value - e.OldValue;


                // total time
                double slider_value = slider.Value;
                m_TotalTime += diff;
                if (m_TotalTime > m_MaxTime)
                {
                    // Overshoot past MaxTime is taken off both the shift and the dragged point.
                    // Example: total 60000, MaxTime 65000, a drag of +8000 gives 68000, so the
                    // shift becomes 5000.
                    diff -= m_TotalTime - m_MaxTime;
                    slider_value -= m_TotalTime - m_MaxTime;
                    m_TotalTime = m_MaxTime;
                }
                if (m_TotalTime < m_MinTime)
                {
                    diff -= m_TotalTime - m_MinTime;
                    slider_value -= m_TotalTime - m_MinTime;
                    m_TotalTime = m_MinTime;
                }
                TotalTimeChanged?.Invoke(this, null);

                // total
                slider.Maximum = m_TotalTime;
                Item_SetNewValue(slider, slider_value); 
                // set others
                for (int i = 0; i < Sliders.Count; ++i)
                {
                    double val = Sliders[i].Value + diff;
                    Sliders[i].Maximum = m_TotalTime;
                    // Only points after the dragged one are shifted; earlier points keep their
                    // positions, so the intervals after the drag keep their lengths.
                    if (i > slider.ItemNr - 1)
                        Item_SetNewValue(Sliders[i], val);
                }
                tickBar.Maximum = m_TotalTime;
            }


            // Guard cleared before refreshing so the text boxes reflect the final values.
            updatingValues = false;

            updateIntervalPositions();
            updateIntervalValues();
        }
     

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Track width is the viewport width minus the slider margins; zoom is applied on top
            // of it.
            InitWidth = (sender as ScrollViewer).ActualWidth - SlidersMargin;

            if ((sliderItems == null) || (tickBar == null) || (intervalEdits == null))
                return;
            
            sliderItems.Width = InitWidth * m_TimelineZoom + SlidersMargin;
            tickBar.Width = InitWidth * m_TimelineZoom;
            intervalEdits.Width = InitWidth * m_TimelineZoom;

            updateIntervalPositions();
        }

        private void interval_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Paired with interval_MouseUp: the first click after focusing selects all text, later
            // clicks place the caret normally.
            m_GotFocus = true;
        }

        private void interval_LostFocus(object sender, RoutedEventArgs e)
        {
            // Reset here so a later click does not select all unless focus was regained.
            m_GotFocus = false;

            double newValue = 0.0;
            TextBox txb = sender as TextBox;
            if (txb == null)
                return;

            int index = Intervals.IndexOf(txb);
            if (index < 0 || index > (Sliders.Count - 2))
                return;

            // Leaving the box applies the value the same way Return does, except that unaccepted
            // text is reverted to the current length instead of being selected.
            if (!ValidateIntervalTextBox(txb, out newValue))
            {
                double len = Sliders[index + 1].Value - Sliders[index].Value;
                txb.Text = GetTimeString_MS(len);
            }
            else
            {
                if (LockTotalTime) // the method is different if lock total time is on
                {
                    if (index == Intervals.Count - 1) // last interval
                    {
                        if (newValue > (Sliders[index + 1].Value - Sliders[index - 1].Value - m_MinDistance))
                            return;
                        Sliders[index].Value += Sliders[index + 1].Value - Sliders[index].Value - newValue;
                    }
                    else
                    {
                        if (newValue > (Sliders[index + 2].Value - Sliders[index].Value - m_MinDistance))
                            return;
                        Sliders[index + 1].Value = Sliders[index].Value + newValue;
                    }
                }
                else
                {
                    // lengh of total time
                    double timeLenNew = m_TotalTime + newValue - (Sliders[index + 1].Value - Sliders[index].Value);

                    if (timeLenNew > m_MaxTime)
                    {
                        newValue -= timeLenNew - m_MaxTime;
                        timeLenNew = m_MaxTime;
                    }
                    if (timeLenNew < m_MinTime)
                    {
                        newValue -= timeLenNew - m_MinTime;
                        timeLenNew = m_MinTime;
                    }

                    Sliders[index + 1].Maximum = timeLenNew;
                    if (index == Intervals.Count - 1)
                    {
                        // last one, so the total time changed
                        Sliders[index + 1].SelectionEnd = timeLenNew;
                        m_TotalTime = timeLenNew;
                    }

                    Sliders[index + 1].Value = Sliders[index].Value + newValue;
                }
            }
        }

        private void interval_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Only a single left click selects the text, so double clicks and other buttons behave
            // normally.
            if (m_GotFocus && (e.ChangedButton == MouseButton.Left) && (e.ClickCount == 1))
            {
                m_GotFocus = false;

                (sender as TextBox).SelectAll();
            }
        }
        #endregion

        #region Interval set/get funcions

        public List<double> GetIntervals()
        {
            // Returns null until InitSliderItems has built the sliders; otherwise one length in
            // seconds per interval.
            if (Sliders == null)
                return null;

            List<double> intervalList = new List<double>();
            for (int i = 1; i < Sliders.Count; ++i)
                intervalList.Add((Sliders[i].Value - Sliders[i - 1].Value) / 1000);
            return intervalList;
        }

        public void SetIntervals(List<double> intervalList)
        {
            if (Sliders == null || intervalList == null)
                return;
            // The list must hold exactly one length per interval, or it is ignored entirely.
            if ((Sliders.Count - intervalList.Count) != 1)
                return;
            
            // Applied left to right, and each call shifts the later points, so later intervals
            // start from already-moved points.
            for (int i = 0; i < intervalList.Count; ++i)
                SetIntervalLength(i, intervalList[i]);
        }

        public double GetIntervalLength(int index)
        {
            // -1 signals both "not built" and "index out of range".
            if (Sliders == null)
                return -1;
            if (index < 0 || index > (Sliders.Count - 2))
                return -1;

            return (Sliders[index + 1].Value - Sliders[index].Value) / 1000;
        }

        public void SetIntervalLength(int index, double seconds)
        {
            if (Sliders == null)
                return;
            if (index < 0 || index > (Sliders.Count - 2))
                return;

            // The field is cleared directly, bypassing the property, so slider_ValueChanged takes
            // the unlocked path: later points shift and the total changes. The old setting is
            // restored afterwards.
            bool oldLock = m_LockTotalTime;
            m_LockTotalTime = false;
            // Widens the moved point's range to the expected new total before setting its value,
            // so the value is not coerced to the old maximum.
            Sliders[index + 1].Maximum = Math.Max(Sliders[index + 1].Maximum, m_TotalTime + seconds * 1000 - (Sliders[index + 1].Value - Sliders[index].Value));
            if (index == Intervals.Count - 1)
            {
                // last one, so the total time changed
                Sliders[index + 1].Maximum = Sliders[index].Value + seconds * 1000;
                Sliders[index + 1].SelectionEnd = Sliders[index].Value + seconds * 1000;
                m_TotalTime = Sliders[index].Value + seconds * 1000;
            }
            Sliders[index + 1].Value = Sliders[index].Value + seconds * 1000;
            m_LockTotalTime = oldLock;
        }

        #endregion

        public void InitSliderItems(int count)
        {
            // Needs the named XAML parts, at least two points and a non-zero total; otherwise the
            // existing sliders stay.
            if (sliderItems == null || intervalEdits == null || tickBar == null)
                return;
            if (count < 2 || m_TotalTime == 0)
                return;

            if (count == 2)
                LockTotalTime = false;

            // set width
            sliderItems.Width = InitWidth + SlidersMargin;
            intervalEdits.Width = InitWidth;
            tickBar.Width = InitWidth;

            tickBar.Maximum = m_TotalTime;

            // Rebuilding discards all existing sliders and text boxes along with their values.
            sliderItems.Children.Clear();
            intervalEdits.Children.Clear();
            Sliders = new List<SliderItem>();
            Intervals = new List<TextBox>();

            double prev_value = 0.0;
            for (int i = 0; i < count; ++i)
            {
                double subMinDistance = m_MinDistance;

                // slider
                SliderItem slider = new SliderItem();
                slider.Template = (ControlTemplate)FindResource("SliderControlTemplate");
                slider.Margin = new System.Windows.Thickness(30, 0, 30, 0);
                slider.IsSnapToTickEnabled = true;
                slider.SetValue(AutomationProperties.AutomationIdProperty, String.Format("slider{0}", i));

                // ItemNr is one-based; Item_SetNewValue subtracts 1 to index Sliders.
                slider.ItemNr = i + 1;
                if (i == 0)
                    slider.IsFirst = true;
                else if (i == count - 1)
                {
                    slider.IsLast = true;
                    subMinDistance = 0;
                }

                slider.Minimum = 0;
                slider.Maximum = m_TotalTime;

                if (slider.IsFirst)
                {
                    slider.SelectionStart = 0;
                    slider.SelectionEnd = 0;
                    slider.Value = 0;
                }
                else if (slider.IsLast)
                {
                    slider.SelectionStart = m_TotalTime;
                    slider.SelectionEnd = m_TotalTime;
                    slider.Value = m_TotalTime;
                }
                else
                {
                    // Middle points start evenly spaced, each with a range from the previous point
                    // plus MinDistance up to the next point's position minus MinDistance. Example:
                    // 4 points over 60000 are 0, 20000, 40000, 60000, and point 1 may move between
                    // 1000 and 39000.
                    slider.SelectionStart = prev_value + m_MinDistance;
                    slider.SelectionEnd = m_TotalTime * (i + 1) / (count - 1) - subMinDistance;
                    slider.Value = m_TotalTime * i / (count - 1);
                }

                double len = slider.Value - prev_value;
                prev_value = slider.Value;

                // Handlers are attached after the initial values are set, so building does not
                // trigger slider_ValueChanged.
                slider.RequestBringIntoView += new RequestBringIntoViewEventHandler(onRequestBringIntoView);
                slider.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slider_ValueChanged);
                slider.Loaded += slider_Loaded;

                // interval
                TextBox interval = new TextBox();
                // Text holds the gap to the previous point in milliseconds, formatted as MM:SS.TT.
                interval.Text = GetTimeString_MS(len);
                interval.Width = InitTextWidth;
                interval.TextAlignment = TextAlignment.Center;
                interval.ToolTip = String.Format(LocalResources.WpfControlsRes.TimeLine_IntervalTooltip, i, i + 1);
                interval.SetValue(AutomationProperties.AutomationIdProperty, String.Format("interval{0}", i));
                interval.KeyDown += new KeyEventHandler(interval_KeyDown);
                interval.TextChanged += new TextChangedEventHandler(interval_TextChanged);
                interval.LostFocus += new RoutedEventHandler(interval_LostFocus);
                interval.GotKeyboardFocus += new KeyboardFocusChangedEventHandler(interval_GotKeyboardFocus);
                interval.MouseUp += new MouseButtonEventHandler(interval_MouseUp);
                interval.RequestBringIntoView += new RequestBringIntoViewEventHandler(onRequestBringIntoView);

                Sliders.Add(slider);
                sliderItems.Children.Add(slider);

                // first and last slider will not have an interval
                if (i > 0 && i < count)
                {
                    Intervals.Add(interval);
                    intervalEdits.Children.Add(interval);
                    // prev_value - len is the previous point's value, so the box is centred
                    // between the previous point and this one.
                    SetEditPosition(i - 1, prev_value - len, prev_value);
                }
            }
        }

        private void SetEditPosition(int index, double leftValue, double rightValue)
        {
            if ((tickBar == null) || (intervalEdits == null) || (Intervals == null))
                return;

            if (index < 0 || index > (intervalEdits.Children.Count - 1)) 
                return;

            // calculating coresponding double values
            double left = tickBar.Width * leftValue / m_TotalTime;
            double right = tickBar.Width * rightValue / m_TotalTime;

            // Narrow gaps shrink the box to fit instead of letting it overlap its neighbours.
            if ((right - left) < InitTextWidth)
                Intervals[index].Width = (right - left);
            else
                Intervals[index].Width = InitTextWidth;

            // Centres the box on the gap. In the example, 0 - 30 + 73.3 places it at about 43.3.
            Canvas.SetLeft(Intervals[index], left - Intervals[index].Width / 2 + (right - left) / 2);
        }
        
        private void updateIntervalPositions()
        {
            if (Sliders == null)
                return;

            // Re-lays out every box from the current slider values; call it after any width or
            // value change.
            for (int i = 1; i < Sliders.Count; ++i)
                SetEditPosition(i - 1, Sliders[i - 1].Value, Sliders[i].Value);
        }

        private void updateIntervalValues()
        {
            if (Intervals == null)
                return;

            List<double> intervals = GetIntervals();
            if (intervals == null)
                return;

            // Flag suppresses interval_TextChanged validation for text written here.
            m_intervalsUpdating = true;

            for (int i = 0; i < intervals.Count; ++i)
                Intervals[i].Text = GetTimeString(intervals[i]);

            m_intervalsUpdating = false;
        }


        private void Item_SetNewValue(SliderItem slider, double newValue)
        {
            // End points ignore newValue: the first is pinned to 0 and the last to the total, with
            // their selection ranges collapsed to that point.
            if (slider.IsFirst)
            {
                slider.SetCurrentValue(RangeBase.ValueProperty, 0.0);
                slider.SetCurrentValue(Slider.SelectionEndProperty, 0.0);
                slider.SetCurrentValue(Slider.SelectionStartProperty, 0.0);
            }
            else if (slider.IsLast)
            {
                slider.SetCurrentValue(RangeBase.ValueProperty, m_TotalTime);
                slider.SetCurrentValue(Slider.SelectionEndProperty, m_TotalTime);
                slider.SetCurrentValue(Slider.SelectionStartProperty, m_TotalTime);
            }
            else
                slider.SetCurrentValue(RangeBase.ValueProperty, newValue);

            SliderItem left = null;
            SliderItem right = null;
            // ItemNr - 1 is this slider's index. Neighbours are updated only if they are middle
            // points, since the end points' ranges are fixed.
            if (slider.ItemNr - 1 > 1)
                left = Sliders[slider.ItemNr - 1 - 1];
            if (slider.ItemNr - 1 < (Sliders.Count - 2))
                right = Sliders[slider.ItemNr - 1 + 1];

            // Keeps each neighbour at least MinDistance away. Example: a point at 20000 limits its
            // left neighbour to 19000 and its right neighbour to at least 21000.
            if (left != null)
                left.SelectionEnd = slider.Value - m_MinDistance;
            if (right != null)
                right.SelectionStart = slider.Value + m_MinDistance;
        }

        private void SetTotalTime(double newValue)
        {
            if (newValue == m_TotalTime)
                return;
            // Before the sliders exist, the value is only stored, so it becomes the total used by
            // the next InitSliderItems.
            if (Sliders == null || tickBar == null)
            {
                m_TotalTime = newValue; 
                return;
            }
            if (updatingValues)
                return;

            if (newValue > m_MaxTime)
                newValue = m_MaxTime;
            if (newValue < m_MinTime)
                newValue = m_MinTime;

            List<double> lens = new List<double>();
            double sum = 0.0;
            // Scales each interval by the ratio of new total to old total, raising any that fall
            // below MinDistance.
            for (int i = 1; i < Sliders.Count; ++i)
            {
                double len = Sliders[i].Value - Sliders[i - 1].Value;
                double subLen = len * newValue / m_TotalTime;
                if (subLen < m_MinDistance)
                    subLen = m_MinDistance;
                sum += subLen;
                lens.Add(subLen);
            }

            // Raising short intervals can push the sum past the target, so the excess is taken
            // from the last interval backwards without going under MinDistance. Example: 57000 and
            // 3000 scaled to 10000 give 9500 and 500, then 1000, sum 10500; the last cannot
            // shrink, so the first becomes 9000.
            if (sum > newValue)
            {
                for (int i = lens.Count - 1; i >= 0; --i)
                {
                    if (sum == newValue)
                        break;

                    if ((lens[i] - (sum - newValue)) > m_MinDistance)
                    {
                        lens[i] -= (sum - newValue); 
                        sum = newValue;
                    }
                    else
                    {
                        sum -= lens[i] - m_MinDistance;
                        lens[i] = m_MinDistance;
                    }
                }
                // If every interval reached MinDistance, the total ends up larger than requested.
                newValue = sum;
            }
            m_TotalTime = newValue;
            TotalTimeChanged?.Invoke(this, null);
            tickBar.Maximum = m_TotalTime;

            // Guard stops slider_ValueChanged from shifting points while they are set to the
            // running sums of the new lengths; the first point stays at 0.
            updatingValues = true;
            double val = 0.0;
            for (int i = 1; i < Sliders.Count; ++i)
            {
                val += lens[i - 1];

                Sliders[i].Maximum = m_TotalTime;
                Item_SetNewValue(Sliders[i], val); 
            }
            updatingValues = false;

            updateIntervalPositions();
            updateIntervalValues();
        }

        /// <summary>
        /// Returns the entered length in milliseconds and colours the box. Plain positive numbers
        /// are read as seconds, for example "12.5", when the MM:SS.TT form fails.
        /// </summary>
        private bool ValidateIntervalTextBox(TextBox interval, out double newValue)
        {
            newValue = 0.0;
            bool isOk = TimeTextBoxValidation_MMSSTT(interval.Text, out newValue);
            if (!isOk)
                if (double.TryParse(interval.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out newValue))
                    if (newValue > 0.0)
                        isOk = true;

            newValue = newValue * 1000;

            double max = m_MaxTime;
            double min = m_MinTime;
            
            int index = Intervals.IndexOf(interval);
            // Unlocked: the bounds are MaxTime and MinTime minus all other intervals, so the total
            // stays within range. Example: with three 20-second intervals, editing one allows at
            // most 3599990 - 40000 ms.
            if (!LockTotalTime)
            {
                List<double> ints = GetIntervals();
                for (int i = 0; i < ints.Count; ++i)
                    if (i != index)
                    {
                        max -= ints[i] * 1000;
                        min -= ints[i] * 1000;
                    }
            }
            else
            {
                // Locked: an interval shares a fixed span with its right neighbour, or with its
                // left neighbour if it is the last one, and the neighbour must keep MinDistance.
                if (index == Intervals.Count - 1)
                    index--;
                max = GetIntervalLength(index) * 1000 + GetIntervalLength(index + 1) * 1000 - m_MinDistance;
                min = m_MinDistance;
            }

            // Every interval must also be at least MinDistance long, whatever the other bounds
            // allow.
            if (isOk && ((newValue > max) || (newValue < min) || (newValue < m_MinDistance)))
                isOk = false;

            if (!isOk)
                interval.Background = EditBoxInvalidBackground;
            else
                interval.Background = DefaultBackground;

            return isOk;
        }
    }
}
