using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;

namespace WpfGuiHelpers
{
    #region other wpf helper classes

    /// <summary>
    /// Negates a nullable bool binding value in both directions.
    /// </summary>
    [ValueConversion(typeof(Nullable<bool>), typeof(bool))]
    public sealed class ExtendedNegationConverter : IValueConverter
    {
        public object Convert(
            object value, Type __unnamedParameter1, object __unnamedParameter2, System.Globalization.CultureInfo __unnamedParameter3)
        {
            // A boxed nullable bool with a value boxes as a plain bool, so this test matches any
            // bool. Null and non-bool values give false, not null.
            if (value is Nullable<bool>)
            {
                return !(bool)value;
            }
            else
            {
                return false;
            }
        }

        public object ConvertBack(
            object value, Type __unnamedParameter1, object __unnamedParameter2, System.Globalization.CultureInfo __unnamedParameter3)
        {
            // Same as Convert: negating twice gives back the source value. Anything that is not a
            // bool converts back to false.
            if (value is Nullable<bool>)
            {
                return !(bool)value;
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// MarkupExtension class to localize. 
    /// </summary>
    public sealed partial class LocalizeExtension : MarkupExtension
    {
        /// <summary>
        /// Corresponding LocalizeDict entry
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Hint - useful during development.
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// The variable / string used as search string in the variables dictionary.
        /// </summary>
        public string VariableStrg { get; set; }

        /// <summary>
        /// If the related control is a text box - the value tied to its MaxLength property
        /// </summary>
        public int MaxTextLength { get; set; }

        /// <summary>
        /// The value to bind to IsMultiLine of MultiTextEditControl
        /// </summary>
        public bool IsMultiLine { get; set; }

        /// <summary>
        /// Selected line in MultiTextEditControl
        /// </summary>
        public int SelectedLine { get; set; }

        /// <summary>
        /// Default constructor of MarkupExtension class.
        /// </summary>
        /// <param name="stringIdAndHint">
        /// Corresponding LocalizeDict entry - or - hint to be used </param>
        public LocalizeExtension(string stringIdAndHint)
        {
            Id = string.Empty;
            Hint = string.Empty;
            IsMultiLine = false; // DEFAULT...
            VariableStrg = string.Empty;
            MaxTextLength = 256; // DEFAULT...

            // Null or empty input keeps the defaults: empty Id and Hint, MaxTextLength 256.
            if (string.IsNullOrEmpty(stringIdAndHint))
            {
                return;
            }

            char[] delimiters = { ' ' };    // single, space only.
            // Runs of spaces give no empty entries, but a string of only spaces gives an empty
            // array. Then split_strg[0] throws IndexOutOfRangeException.
            var split_strg = stringIdAndHint.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);

            int idAsNumber = 0; // local use.
            // If the first word is a number, it is the Id and the second word, if any, is the
            // Hint. Otherwise the first word is the Hint and the second word becomes the Id only
            // if it is a number. For example "Save 42" gives Hint "Save" and Id "42". Words after
            // the second are dropped.
            if (int.TryParse(split_strg[0], out idAsNumber) == true)
            {
                Id = split_strg[0];
                if (split_strg.Length > 1)
                {
                    Hint = split_strg[1];
                }
            }
            else
            {
                Hint = split_strg[0];
                if (split_strg.Length > 1 && int.TryParse(split_strg[1], out idAsNumber) == true)
                {
                    Id = split_strg[1];
                }
            }
        }

        //! Default constructor of MarkupExtension class.
        /*! The different WPF controls require providing values. */
        public LocalizeExtension()
        {
            Id = string.Empty;
            Hint = string.Empty;
            VariableStrg = string.Empty;
            MaxTextLength = 256; // DEFAULT...
            IsMultiLine = false;
        }

        public ContentPresenter ProvideContentPresenter()
        {
            ContentPresenter contentPresenter = new ContentPresenter();
            // With RecognizesAccessKey set, the '_' markers made by CheckAndPreserveUnderscores
            // show as access keys instead of literal text.
            contentPresenter.RecognizesAccessKey = true;
            // ProvideValue is called with a null service provider, so it must not depend on one
            // here.
            contentPresenter.Content = ProvideValue(null);
            return contentPresenter;
        }

        static public string CheckAndPreserveUnderscores(string str)
        {
            // first - double the underscores (so that they are not "converted" out)
            string new_str = str.Replace("_", "__");
            // Underscores are already doubled at this point, so the '_' added for an accelerator
            // is the only single underscore. For example "a_b&c" becomes "a__b_c".
            if (new_str.Contains("&"))
            {
                var acceleratorSwitchElement = new System.Text.StringBuilder();
                int strLength = new_str.Length;
                char[] charsArray = new_str.ToCharArray();
                // iterate through the string.
                int ampersand_switch_count = 0;     // toggle - '&&' means accelerator is ignored.
                for (int i = 0; i < strLength; i++)
                {
                    char currentChar = charsArray[i];
                    // check for "AcceleratorIgnoreSwitch" - check ampersand...
                    if (currentChar == '&')
                    {
                        ampersand_switch_count += 1;
                        // Two ampersands in a row give one literal '&' and clear the pending
                        // accelerator. For example "A&&B" becomes "A&B".
                        if (ampersand_switch_count == 2)
                        {
                            acceleratorSwitchElement.Append('&');
                            ampersand_switch_count = 0; // always reset on second occurrance...
                        }
                    }
                    else
                    {
                        // A single '&' before an ordinary character becomes the WPF access key
                        // marker '_'. For example "&File" becomes "_File".
                        if (ampersand_switch_count == 1)
                        {
                            acceleratorSwitchElement.Append("_");
                        }

                        ampersand_switch_count = 0;
                        acceleratorSwitchElement.Append(currentChar);
                    }
                }

                // If the string ends on an odd '&', no character follows it to take the
                // accelerator, so it stays a plain '&'.
                if (ampersand_switch_count == 1)
                {
                    // trailing single ampersand is kept as it is
                    acceleratorSwitchElement.Append("&");
                }

                new_str = acceleratorSwitchElement.ToString();
            }

            return new_str;
        }

        public static string RemoveDoubleUnderscores(string str)
        {
            // This only undoes the doubling. Each "__" becomes "_", so "a____b" becomes "a__b".
            return str.Replace("__", "_");
        }

        static public int GetDefaultSelectedLine()
        {
            return 0;
        }
    }

    /// <summary>
    /// Derived from MarkupExtension. 
    /// </summary>
    public sealed partial class ProvideToolTipExtension : MarkupExtension
    {
        public static string PlaceHolderString = "PlaceHolder for ProvideToolTip";

        public string ToolTipHint { get; set; }
    }

    /// <summary>
    /// HostedControlsInitCollector class
    /// </summary>
    public sealed class HostedControlsInitCollector : DependencyObject
    {
        #region class variables / methods

        /// <summary>
        /// The attached property ties a hosted window to its collector, so
        /// OnHostedControlInitialized can find the collector from the control alone.
        /// </summary>
        public static DependencyProperty CollectorProperty = DependencyProperty.RegisterAttached("Collector",
                                                                                                 typeof(
                                                                                                     HostedControlsInitCollector
                                                                                                     ),
                                                                                                 typeof(
                                                                                                     HostedControlsInitCollector
                                                                                                     ));

        public static HostedControlsInitCollector GetCollector(Win32BasicHostedWindow element)
        {
            return element.GetValue(CollectorProperty) as HostedControlsInitCollector;
        }

        public static void SetCollector(Win32BasicHostedWindow element, HostedControlsInitCollector value)
        {
            element.SetValue(CollectorProperty, value);
        }

        /// <summary>
        /// _HCIinit was modified to be able to pass in a null value... apparently this can happen if the event is
        /// raised after the dude is already disposed of...
        /// </summary>
        public static void OnHostedControlInitialized(Win32BasicHostedWindow hostedControl)
        {
            // A null control is ignored. Only controls whose attached Collector is set are added,
            // and Add ignores controls already monitored.
            if (hostedControl != null)
            {
                HostedControlsInitCollector collector = GetCollector(hostedControl);
                if (collector != null)
                {
                    collector.Add(hostedControl);
                }
            }
        }

        /// <summary>
        ///  class used for RequireCommonControlGroupInit event...
        /// </summary>
        public class CollectedInitEventArgs : EventArgs
        {
            public List<Win32BasicHostedWindow> commonControlsToInitialize;
        };

        public event EventHandler<CollectedInitEventArgs> RequireCommonControlGroupInit;

        #endregion

        # region constructors / basic inits

        /// <summary>
        /// Constructor - monitors lista of Win32BasicHostedWindow
        /// </summary>
        public HostedControlsInitCollector(params Win32BasicHostedWindow[] commonControlsToMonitor)
        {
            // basic init 
            basicInit();

            // iterate... - add to list
            for (int i = 0; i < commonControlsToMonitor.Length; i++)
            {
                // The params array must not be null. Null entries inside it are skipped by Add.
                Add(commonControlsToMonitor[i]);
            }
        }

        /// <summary>
        /// Default constructor... (parameters can be added dynamically after the constructor is
        //  called with "Add" method)
        /// </summary>
        public HostedControlsInitCollector()
        {
            // basic init 
            basicInit();
        }

        /// <summary>
        /// Add a common control manually...  (can be done anytime)
        /// </summary>
        public void Add(Win32BasicHostedWindow commonControlToMonitor)
        {
            // Null and duplicate controls are skipped. Then each control adds exactly one to the
            // not-ready count and subscribes exactly once, and the count stays equal to the
            // controls still waiting.
            if (commonControlToMonitor != null && !m_CommonControlsToMonitor.Contains(commonControlToMonitor))
            {
                //integrity of m counter... (don't know if this happens actually, but seems reasonable to test...)
                m_CommonControlsNotReadyYet += 1;

                m_CommonControlsToMonitor.Add(commonControlToMonitor);
                commonControlToMonitor.RequireCommonControlInit += OnCollectInitRequest;
            }
        }

        // basic init to both Constructors above
        private void basicInit()
        {
            // The count and the list start in step. Only Add changes both together.
            m_CommonControlsNotReadyYet = 0;
            m_CommonControlsToMonitor = new List<Win32BasicHostedWindow>();
        }

        #endregion

        #region events, event handlers

        //  event handler functions

        void OnCollectInitRequest(object sender, EventArgs e)
        {
            // Fires once, when the count reaches exactly zero. Every monitored control must raise
            // RequireCommonControlInit once before the group event fires. A second raise from one
            // control drops the count below zero, so the group event never fires again. If
            // controls are added after the group event, it fires again only once all of them have
            // raised too.
            if (--m_CommonControlsNotReadyYet == 0)
            {
                CollectedInitEventArgs collectedInitEventArgs = new CollectedInitEventArgs();

                // The handler receives the collector's own list, not a copy. Adding controls later
                // changes what the handler sees.
                collectedInitEventArgs.commonControlsToInitialize = m_CommonControlsToMonitor;
                RequireCommonControlGroupInit?.Invoke(this, collectedInitEventArgs);
            }
        }

        #endregion

        #region class members used to control init sequence...

        private List<Win32BasicHostedWindow> m_CommonControlsToMonitor;
        private int m_CommonControlsNotReadyYet;

        #endregion
    }

    #endregion
}
