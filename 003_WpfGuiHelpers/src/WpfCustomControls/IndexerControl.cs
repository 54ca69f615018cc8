/*
 * Provides a WPF control for picking one or more 1-based indices up to MaximalIndex, using
 * previous/next buttons and a text box that accepts lists and ranges such as "1,3-5". Button
 * clicks and committed text assign a new SelectedIndices list and change IsSelected or IsVariable;
 * the property-changed callbacks then refresh button enabling, tooltip and display text. Text
 * input is parsed on every key-up by IndexStringParser, which sets ControlContentStatus; the
 * key-up and focus handlers read that status to colour, reject or commit the input. A commit
 * raises IndexEditingHasFinishedEvent. The template must supply both buttons and the text box
 * before any of the Update methods can touch them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using LocalResources;

namespace WpfCustomControls
{
	/// <summary>
	/// Lookless control: the named template parts are required, and OnApplyTemplate throws if any
	/// is missing or has the wrong type.
	/// </summary>
	[TemplatePart(Name = PreviousButtonPartName, Type = typeof(Button))]
	[TemplatePart(Name = NextButtonPartName, Type = typeof(Button))]
	[TemplatePart(Name = TextBoxPartName, Type = typeof(TextBox))]
	public class IndexerControl : Control
	{
	#region fields
		private const string PreviousButtonPartName = "PART_PreviousButton";
		private const string NextButtonPartName = "PART_NextButton";
		private const string TextBoxPartName = "PART_TextBox";
		private Button _previousButton;
		private Button _nextButton;
		private TextBox _textBox;
		/// <summary>
		/// Set once an error message box has been shown, so that the key-up that dismisses the box,
		/// or the focus loss it causes, does not show the message a second time.
		/// </summary>
		private bool _ignoreNextEnterKeyUp;
		/// <summary>
		/// Background used while the typed text fails to parse; it is created once in the static
		/// constructor and shared by all instances.
		/// </summary>
		private static readonly System.Windows.Media.SolidColorBrush EditControlInValidBrush;

		/// <summary>
		/// Highest selectable index; the lowest is 1, or 0 when IsEmptySelectionPossible lets the
		/// parser accept it.
		/// </summary>
		public static readonly DependencyProperty MaximalIndexProperty           = DependencyProperty.Register("MaximalIndex",
		                                                                                                               typeof ( int ),
		                                                                                                               typeof ( IndexerControl ),
		                                                                                                               new PropertyMetadata(
		                                                                                                                0,
		                                                                                                                                    OnMaximalIndexChanged));
		/// <summary>
		/// Ascending 1-based indices. The control always assigns a new list rather than changing
		/// this one in place, so the changed callback runs on every assignment.
		/// </summary>
		public static readonly DependencyProperty SelectedIndicesProperty        = DependencyProperty.Register("SelectedIndices",
		                                                                                                               typeof ( List <int> ),
		                                                                                                               typeof ( IndexerControl ),
		                                                                                                               new PropertyMetadata(
		                                                                                                                new List <int>(),
		                                                                                                                                    OnSelectedIndicesChanged,
		                                                                                                                                    OnSelectedIndicesCoerceValue));
		public static readonly DependencyProperty TooltipFirstRowProperty        = DependencyProperty.Register("TooltipFirstRow",
		                                                                                                               typeof ( string ),
		                                                                                                               typeof ( IndexerControl ),
		                                                                                                               new PropertyMetadata(
		                                                                                                                null,
		                                                                                                                                    OnTooltipFirstRowChanged));

		public static readonly DependencyProperty EditTextProperty               = DependencyProperty.Register("EditText",
		                                                                                                               typeof ( object ),
		                                                                                                               typeof ( IndexerControl ),
		                                                                                                               new PropertyMetadata());
		/// <summary>
		/// When false, the control shows the no-selection text even if SelectedIndices still holds
		/// the last indices, which the Next button can restore.
		/// </summary>
		public static readonly DependencyProperty IsSelectedProperty             = DependencyProperty.Register("IsSelected",
		                                                                                                               typeof ( bool ),
		                                                                                                               typeof ( IndexerControl ),
		                                                                                                               new PropertyMetadata(false,
		                                                                                                                                    OnIsSelectedChanged));
		/// <summary>
		/// Lets Previous deselect from index 1 and lets the parser accept a 0.
		/// </summary>
		public static readonly DependencyProperty IsEmptySelectionPossibleProperty
			= DependencyProperty.Register("IsEmptySelectionPossible", typeof ( bool ), typeof ( IndexerControl ), new PropertyMetadata());
		/// <summary>
		/// When true, the display shows the variable text, and the first button click only clears
		/// this flag instead of moving the index.
		/// </summary>
		public static readonly DependencyProperty IsVariableProperty
			= DependencyProperty.Register("IsVariable", typeof ( object ), typeof ( IndexerControl ), new PropertyMetadata(false));
	#endregion
	#region constructor
		static IndexerControl()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof( IndexerControl ), new FrameworkPropertyMetadata(typeof( IndexerControl )));
			EditControlInValidBrush = new SolidColorBrush(Color.FromArgb(255, 248, 128, 128));
		}
	#endregion
	#region event
		/// <summary>
		/// Raised after a button click and after a committed text entry; it carries the current
		/// SelectedIndices list and IsSelected.
		/// </summary>
		public event EventHandler <IndexEditingHasFinishedEventArgs> IndexEditingHasFinishedEvent;
	#endregion
	#region properties
		public int MaximalIndex
		{
			get { return ((int)GetValue(MaximalIndexProperty)); }
			set { SetValue(MaximalIndexProperty, value); }
		}
		public List <int> SelectedIndices
		{
			get { return ((List <int>)GetValue(SelectedIndicesProperty)); }
			set { SetValue(SelectedIndicesProperty, value); }
		}
		public string TooltipFirstRow
		{
			get
			{
				return ((string)GetValue(TooltipFirstRowProperty));
			}
			set { SetValue(TooltipFirstRowProperty, value); }
		}
		/// <summary>
		/// Computed rather than stored, so UpdateTooltip must be called whenever TooltipFirstRow or
		/// MaximalIndex changes; the format gets the first row, a line break and the valid range 1
		/// to MaximalIndex.
		/// </summary>
		public string TooltipText
		{
			get
			{
				return string.Format(WpfControlsRes.IndexerControl_Edit_Tooltip_FormatString,
				                     TooltipFirstRow, System.Environment.NewLine, 1, MaximalIndex);
			}
		}
		public string EditText
		{
			get { return ((string)GetValue(EditTextProperty)); }
			set { SetValue(EditTextProperty, value); }
		}
		public bool IsSelected
		{
			get { return ((bool)GetValue(IsSelectedProperty)); }
			set { SetValue(IsSelectedProperty, value); }
		}
		public bool IsEmptySelectionPossible
		{
			get { return ((bool)GetValue(IsEmptySelectionPossibleProperty)); }
			set { SetValue(IsEmptySelectionPossibleProperty, value); }
		}
		public bool IsVariable
		{
			get { return ((bool)GetValue(IsVariableProperty)); }
			set { SetValue(IsVariableProperty, value); }
		}
	#endregion
	#region user events
		public override void OnApplyTemplate()
		{
			// Beim Click Event von Template-Button aufzurufende Methode
			// bestimmen => über Methode OnApplyTemplate
			base.OnApplyTemplate();

			// The Update methods skip their work while these fields are null, so the refresh calls
			// at the end of this method make up for any property changes made before the template
			// was applied.
			_previousButton = GetTemplateChild(PreviousButtonPartName) as Button;
			if (_previousButton == null) throw new InvalidOperationException("Template part 'PART_PreviousButton' not found.");
			_nextButton     = GetTemplateChild(NextButtonPartName) as Button;
			if (_nextButton == null) throw new InvalidOperationException("Template part 'PART_NextButton' not found.");
			_textBox = GetTemplateChild(TextBoxPartName) as TextBox;
			if (_textBox == null) throw new InvalidOperationException("Template part 'PART_TextBox' not found.");

			// Handlers are attached each time a template is applied.
			_previousButton.Click						+= PreviousButtonOnClick;
			_nextButton.Click							+= NextButtonOnClick;
			_textBox.KeyDown							+= TextBoxOnKeyDown;
			_textBox.KeyUp								+= TextBoxOnKeyUp;
			_textBox.GotKeyboardFocus					+= TextBoxOnGotKeyboardFocus;
			_textBox.LostKeyboardFocus					+= TextBoxOnLostKeyboardFocus;
			_textBox.PreviewMouseLeftButtonDown			+= TextBoxOnPreviewMouseLeftButtonDown;

			// variable Propertys anzeigen
			UpdateButtons();
			// UpdateEditText needs no template parts, but it runs here again so the initial
			// display matches the current properties.
			UpdateTooltip();
			UpdateEditText();
		}

		/// <summary>
		/// Vorgaenger - Schaltfläche angeklickt
		/// </summary>
		/// <param name="sender">Kann der ursprung des Events sein, falls dieser Event-Handler mehrfach verwendet wird.</param>
		/// <param name="e">Event daten</param>
		private void PreviousButtonOnClick(object sender, RoutedEventArgs e)
		{
			// With no indices Previous selects index 1; with one it steps down or deselects; with
			// several it collapses to the first. For example, {4} becomes {3}, and {2,3,7} becomes
			// {2}.
			switch (SelectedIndices.Count)
			{
				case 0:	    // keine Indizes ausgewählt => den 1. Index auswählen
					SelectedIndices = new List <int> { 1 };
					break;
				
				case 1:		// nur 1 Index ausgewählt => diesen um 1 verringern
					// A variable state is first turned into a fixed one; the index itself is left
					// unchanged on this click.
					if ((IsVariable))
					{
						IsVariable = false;
					}
					else
					{
						// At index 1 Previous deselects and keeps {1} in the list, so a later Next
						// click selects 1 again.
						if (SelectedIndices[0] == 1)		// erster Index ausgewählt?
						{
							IsSelected = false;
						}
						else
						{
							SelectedIndices = new List <int> { SelectedIndices[0] - 1 };
						}
					}
					break;

				// Also reached for an unselected multi-index list; IsSelected is left as it is.
				default:    // mehrere Indizes ausgewählt => 1. Index auswählen
					var firstIndex = SelectedIndices[0];
					SelectedIndices = new List <int> { firstIndex };
					break;
			}

			// status der schaltfläche an neuem zustand anpassen
			UpdateButtons();
			// These explicit calls still refresh the display when no property value actually
			// changed, for example when IsSelected was already false.
			UpdateEditText();
			FireEvent();
		}

		/// <summary>
		/// Nachfolger - Schaltfläche angeklickt
		/// </summary>
		/// <param name="sender">Kann der ursprung des Events sein, falls dieser Event-Handler mehrfach verwendet wird.</param>
		/// <param name="e">Event daten</param>
		private void NextButtonOnClick(object sender, RoutedEventArgs e)
		{
			// From the unselected state the first click only reselects the remembered index, or
			// {1} if there is none, without stepping forward.
			if (! IsSelected)
			{
				if (SelectedIndices.Count == 0)
				{
					SelectedIndices = new List <int> { 1 };
				}
				IsSelected = true;
			}
			else
			{
				switch (SelectedIndices.Count)
				{
					case 0:     // keine Indizes ausgewählt => den 1. Index auswählen
						SelectedIndices = new List <int> { 1 };
						break;

					case 1:     // nur 1 Index ausgewählt => diesen um 1 erhöhen
						if ((IsVariable))
						{
							IsVariable = false;
						}
						else
						{
							// Clamped at the top. With MaximalIndex 5, index 5 stays 5, although
							// UpdateButtons normally disables Next there.
							SelectedIndices = new List <int> { Math.Min(MaximalIndex, SelectedIndices[0] + 1) };
						}
						break;

					default:    // mehrere Indizes ausgewählt => 1. Index auswählen
						var firstIndex = SelectedIndices[0];
						SelectedIndices = new List <int> { firstIndex };
						break;
				}
			}

			// status der Pfeil-Schaltflächen an neuen zustand anpassen
			UpdateButtons();
			UpdateEditText();
			FireEvent();
		}

		/// <summary>
		/// A key-down in the text box means the next key-up belongs to a new keystroke typed there,
		/// so the flag is cleared and that key-up is handled normally.
		/// </summary>
		private void TextBoxOnKeyDown(object sender, KeyEventArgs e)
		{
			if (_ignoreNextEnterKeyUp)
			{
				_ignoreNextEnterKeyUp = false;
			}
		}

		/// <summary>
		/// A key-up with the flag still set had no key-down in the text box, as when Return, Escape
		/// or Space closed the message box; such a key-up is swallowed.
		/// </summary>
		private void TextBoxOnKeyUp(object sender, KeyEventArgs e)
		{
			if (_ignoreNextEnterKeyUp)
			{
				_ignoreNextEnterKeyUp = false;
				if (e.Key == Key.Return || e.Key == Key.Escape || e.Key == Key.Space) return;
			}

			string inputString = _textBox.Text;

		     // Escape throws away the typed text, restores the display text and clears the error
		     // state and colour before leaving the box.
		     if (e.Key == Key.Escape)
			{
				// zurücksetzen
				ControlContentStatus = IndexerStatusEnum.Valid;
				_textBox.SetCurrentValue(System.Windows.Controls.TextBox.TextProperty, EditText);
				_textBox.Background = Brushes.White;
				Keyboard.ClearFocus();
				return;
			}

			// The text is parsed on every key-up, so the background shows validity while typing;
			// parsing also sets ControlContentStatus.
			List <int> proposedList = ParseText(inputString);

			// On error the partial list from the parser is discarded. Only Return shows the
			// message, then refocuses and selects everything so the user can correct the text.
			if (ControlContentStatus != IndexerStatusEnum.Valid)
			{
				_textBox.Background = EditControlInValidBrush;
				if (e.Key == Key.Return)
				{
					_ignoreNextEnterKeyUp = true;
					DisplayErrorInfo();
					_textBox.Background = Brushes.White;
					_textBox.Focus();
					_textBox.SelectAll();
				}
				return;
			}
			_textBox.Background = Brushes.White;

			// Übernahme bei Return
			if (e.Key != Key.Return) return;
			// Commits when the parsed list differs, when nothing is selected, or always when
			// IsVariable is set, because ListsAreIdentical then reports a difference. Re-entering
			// the current selection just leaves the box.
			if (! ListsAreIdentical(SelectedIndices, proposedList) || ! IsSelected)
			{
				SelectedIndices = proposedList;
				// An empty text parses as a valid empty list, so committing it clears the
				// selection.
				IsSelected = SelectedIndices.Count > 0;
				FireEvent();
			}
			else
			{
				Keyboard.ClearFocus();
			}
		}

		/// <summary>
		/// Replaces the descriptive display text, such as the all-selected or "from" wording, with
		/// the plain range string the parser accepts, and selects it for overwriting.
		/// </summary>
		private void TextBoxOnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			_textBox.SetCurrentValue(System.Windows.Controls.TextBox.TextProperty, GetIndexRangesString());
			_textBox.SelectAll();
		}

		/// <summary>
		/// Valid or untouched input returns to the display text. Invalid input shows the message
		/// unless Return already showed it, then resets the status so that the next focus loss
		/// passes, and pulls focus back into the box.
		/// </summary>
		private void TextBoxOnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			if (ControlContentStatus == IndexerStatusEnum.Valid)
			{
				_textBox.SetCurrentValue(System.Windows.Controls.TextBox.TextProperty, EditText);
			}
			else
			{
				// bei Lost-Focus auch die Fehlermeldung anzeigen, falle diese nicht bereits anderweitig
				// bei KeyUp-Event angezeigt wurde
				if (! _ignoreNextEnterKeyUp)
				{
					_ignoreNextEnterKeyUp = true;
					DisplayErrorInfo();
				}
				ControlContentStatus = IndexerStatusEnum.Valid;
				_textBox.Background = Brushes.White;
				_textBox.Focus();
				_textBox.SelectAll();
			}
		}

		/// <summary>
		/// Without this, the TextBox's own mouse-down handling would place the caret and clear the
		/// selection made in the got-focus handler. Handling the event and focusing here keeps the
		/// whole text selected on the first click.
		/// </summary>
		private void TextBoxOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// damit der Inhalt selektiert wird, muss der Focus vor dem Event UpButtonDown aktiv sein
			if ( ! _textBox.IsKeyboardFocusWithin)
			{
				e.Handled = true;
				_textBox.Focus();
			}
		}

		/// <summary>
		/// Maps each invalid status to its resource message; Valid and any other value give an
		/// empty message.
		/// </summary>
		private void DisplayErrorInfo()
		{
			string messageString = "";
			switch (ControlContentStatus)
			{
				case IndexerStatusEnum.InvalidCharacters:
					messageString = WpfControlsRes.IndexerControl_Edit_Warning_InValidCharUsed;
					break;
				case IndexerStatusEnum.InvalidIndexOrder:
					messageString = WpfControlsRes.IndexerControl_Edit_Warning_ValueSmallerThenPrevious;
					break;
				case IndexerStatusEnum.InvalidOutOfRange:
					messageString = WpfControlsRes.IndexerControl_Edit_Warning_IndexOverMaximal;
					break;
				case IndexerStatusEnum.InvalidRepeatedIndex:
					messageString = WpfControlsRes.IndexerControl_Edit_Warning_IndexUsedMoreTimes;
					break;
				case IndexerStatusEnum.Valid :
					messageString = "";
					break;
					default:
					messageString = "";
					break;
			}

			MessageBox.Show(messageString, "Allplan", MessageBoxButton.OK, MessageBoxImage.Exclamation);
		}
	#endregion
	#region dependency property callbacks
		/// <summary>
		/// A new maximum can change which buttons are enabled, the range in the tooltip, and
		/// whether the current list counts as all selected.
		/// </summary>
		private static void OnMaximalIndexChanged(DependencyObject d,
		                                          DependencyPropertyChangedEventArgs e)
		{
			if (! (d is IndexerControl control)) return;
			control.UpdateButtons();
			control.UpdateTooltip();
			control.UpdateEditText();
		}

		private static void OnSelectedIndicesChanged(DependencyObject d,
		                                             DependencyPropertyChangedEventArgs e)
		{
			if (! (d is IndexerControl control)) return;
			control.UpdateButtons();
			control.UpdateTooltip();
			control.UpdateEditText();
		}

		// OnCoerce
		static object OnSelectedIndicesCoerceValue(DependencyObject d, object baseValue)
		{
			// A null assignment becomes an empty list, so readers of SelectedIndices never see
			// null through the property.
			return baseValue ?? new List <int>(); // setze neue leere Liste
		}

		private static void OnTooltipFirstRowChanged(DependencyObject d,
		                                             DependencyPropertyChangedEventArgs e)
		{
			if (! (d is IndexerControl control)) return;
			control.UpdateTooltip();
		}

		/// <summary>
		/// The tooltip does not depend on IsSelected, so only buttons and display text are
		/// refreshed.
		/// </summary>
		private static void OnIsSelectedChanged(DependencyObject d,
		                                        DependencyPropertyChangedEventArgs e)
		{
			if (! (d is IndexerControl control)) return;
			control.UpdateButtons();
			control.UpdateEditText();
		}
	#endregion
	#region control updates
		/// <summary>
		/// passt den Aktivierungszustand der Pfeil-Schaltflächen an den aktuellen Index-Status an
		/// </summary>
		private void UpdateButtons()
		{
			// Does nothing until OnApplyTemplate has found the buttons.
			if (_previousButton == null || _nextButton == null) return;

			if (IsSelected)
			{
				// With one fixed index the arrows stop at the ends. For example, with MaximalIndex
				// 3 and index 3 Next is disabled. Previous at index 1 stays enabled only if
				// deselecting is allowed. With several indices or a variable state both stay
				// enabled, because a click collapses or clears.
				if (SelectedIndices.Count == 1 && ! IsVariable)
				{
					_nextButton.IsEnabled = ! (SelectedIndices[0] == MaximalIndex);
					_previousButton.IsEnabled = SelectedIndices[0] != 1 || IsEmptySelectionPossible;
				}
				else
				{
					_previousButton.IsEnabled = true;
					_nextButton.IsEnabled = true;
				}
			}
			else
			{
				if (SelectedIndices.Count == 1)
				{
					_previousButton.IsEnabled = ! (SelectedIndices[0] == 1);
					// IsSelected is false in this branch, so Next is always enabled here and can
					// reselect the index.
					_nextButton.IsEnabled = ! IsSelected || (! (SelectedIndices[0] == MaximalIndex));
				}
				else
				{
					_previousButton.IsEnabled = true;
					_nextButton.IsEnabled = true;
				}
			}
		}

		/// <summary>
		/// ändert den Tooltip an den Index-Status an
		/// </summary>
		private void UpdateTooltip()
		{
			if (_textBox == null) return;
			_textBox.ToolTip = TooltipText;
		}

		/// <summary>
		/// ändert den Editier-Text an den Index-Status an
		/// </summary>
		private void UpdateEditText()
		{
			// Checked in priority order: variable, then no selection, then all selected, then the
			// index text.
			if (IsVariable)
			{
				EditText = WpfControlsRes.IndexerControl_Edit_IsVariableText;
			}
			else if (! IsSelected || SelectedIndices.Count == 0)
			{
				EditText = WpfControlsRes.IndexerControl_Edit_Tooltip_NoSelection;
			}
			else if (SelectedIndices.Count == MaximalIndex && MaximalIndex > 1)
			{
				// Because the list is ascending and unique within 1..MaximalIndex, a count equal
				// to MaximalIndex means every index is chosen. A single-index maximum falls
				// through to the "from" wording instead.
				EditText = WpfControlsRes.IndexerControl_Edit_Tooltip_AllSelected;
			}
			else EditText = SelectedIndices.Count > 1 ? 
                GetIndexRangesString() : string.Format(WpfControlsRes.IndexerControl_Edit_Tooltip_From, GetIndexRangesString(), MaximalIndex);
		}

		/// <summary>
		/// sucht zusammenhängende Zahlen in der Liste zur Darstellung als 3 - 5
		/// </summary>
		/// <returns></returns>
		private string GetIndexRangesString()
		{
#pragma warning disable IDE0017 // Objektinitialisierung vereinfachen
            // Joins runs of consecutive indices. For example, [1,2,3,5,7,8] gives "1-3,5,7-8". An
            // empty list gives "".
            string returnString = "";
			int oldIndex        = 0;
			int firstIndex      = 0;

			foreach (int selIndex in SelectedIndices)
			{
				// 0 in oldIndex and firstIndex means no run has started yet, so the first index
				// always opens a run.
				if (oldIndex == selIndex - 1 || oldIndex == 0)
				{
					oldIndex = selIndex;
					if (firstIndex == 0)
					{
						firstIndex = selIndex;
					}
				}
				else
				{
					// A gap closes the current run: a run of one number is written alone, a longer
					// one as first-last, and the new index starts the next run.
					if (oldIndex == firstIndex && firstIndex != 0)
					{
						returnString += oldIndex + ",";
					}
					else
					{
						returnString += firstIndex + "-" + oldIndex + ",";
					}
					oldIndex = selIndex;
					firstIndex = selIndex;
				}
			}

			// The last run is still open after the loop and is written here; the trailing comma is
			// trimmed below.
			if (oldIndex == firstIndex)
			{
				if (oldIndex > 0) returnString += oldIndex + ",";
			}
			else
			{
				returnString += firstIndex + "-" + oldIndex + ",";
			}

			char[] charToTrim = { ',' };
			returnString = returnString.TrimEnd(charToTrim);

			return returnString;
#pragma warning restore IDE0017 // Objektinitialisierung vereinfachen
        }
	#endregion
	#region private helper

		/// <summary>
		/// überprüft 2 Integers-Listen und vergleicht ihren Inhalt
		/// </summary>
		/// <param name="listA"></param>
		/// <param name="listB"></param>
		/// <returns>true for identical lists</returns>
		private bool ListsAreIdentical(IList <int> listA, IList <int> listB)
		{
			// A variable state never counts as equal, which forces a commit on Return.
			if (IsVariable) return false;

			// Compares element by element, so order matters: [1,2] and [2,1] differ.
			if (listA.Count != listB.Count) return false;
			for (int index = 0; index < listA.Count; index++)
			{
				if (listA[index] != listB[index])
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// erzeuge Event für das Ende der Eingabe
		/// </summary>
		private void FireEvent()
		{
			// Without subscribers nothing is built or raised.
			if (IndexEditingHasFinishedEvent is null) return;
#pragma warning disable IDE0017 // Objektinitialisierung vereinfachen
            var editingHasFinishedEventArgs = new IndexEditingHasFinishedEventArgs();
			// The args receive the control's current list object itself.
			editingHasFinishedEventArgs.SelectedIndices = SelectedIndices;
			editingHasFinishedEventArgs.IsSelected = IsSelected;

			IndexEditingHasFinishedEvent(this, editingHasFinishedEventArgs);
#pragma warning restore IDE0017 // Objektinitialisierung vereinfachen
        }

        /// <summary>
        /// parsen des Eingabestrings
        /// </summary>
        /// <param name="text">zu parsender Text</param>
        /// <returns>analysierte Liste</returns>
        private List <int> ParseText(string text)
		{
			// A new parser is built for each call, so no parse state carries over between
			// keystrokes.
			var indexStringParser = new IndexStringParser(text, MaximalIndex, IsEmptySelectionPossible);
			var parseResult = indexStringParser.Parse();

			// Sets ControlContentStatus as a side effect; callers read it right after this call to
			// decide whether the returned list may be used.
			ControlContentStatus = parseResult.Item1;
			return parseResult.Item2;
		}

		/// <summary>
		/// Shared by the key-up handler, the lost-focus handler and DisplayErrorInfo; only
		/// ParseText and the Escape and lost-focus resets change it.
		/// </summary>
		public IndexerStatusEnum ControlContentStatus { get; set; } = IndexerStatusEnum.Valid;

	#endregion
	}


	/// <summary>
	/// Single-pass parser for index text made of digits, ',' and '-'. A number is only completed
	/// when a separator or the end of the text is reached, and _lastNonDigitChar holds the
	/// separator in front of the pending number.
	/// </summary>
	public class IndexStringParser
	{
	#region fields
		/// <summary>
		/// '\0' means the pending number stands alone, either at the start or after a completed
		/// range, and ',' means the same; '-' means it ends a range.
		/// </summary>
		private char _lastNonDigitChar;
		private readonly List <int> _parsedList;
		private readonly string _textToParse;
		private string _oneNumber;
		private readonly int _maximalIndex;
		private readonly bool _isEmptySelectionPossible;
	#endregion
	#region constructor
		public IndexStringParser(string text, int maxIndex, bool emptyPossible)
		{
			_isEmptySelectionPossible = emptyPossible;
			_maximalIndex = maxIndex;
			_textToParse = text;
			_lastNonDigitChar = '\0';
			_parsedList = new List <int>();
		}
	#endregion
	#region methods

		/// <summary>
		/// Start Parsen eines Strings für die Eingabe der Blattindizes
		/// </summary>
		/// <returns>
		/// <para>Item1:	Statusinformation; Item2: List der gefundenen Zahlen</para>
		/// <para>Item1:	Valid   			normales Ende</para>
		/// <para>Item1:	InvalidOutOfRange    enthaltene Indizes außerhalb des gültigen Bereichs</para>
		/// <para>Item1:	InvalidIndexOrder    nicht sortierte Indices, also 1, 3, 2</para>
		/// <para>Item1:	InvalidCharacters    bei nicht erlaubten Zeichen</para>
		/// <para>Item1:	InvalidRepeatedIndex bei mehrmaligem Auftreten der selben Index-Werte</para>
		/// </returns>
		public Tuple <IndexerStatusEnum, List <int>> Parse()
		{
			// Resets the separator and digit state; _parsedList is created only in the
			// constructor.
			_lastNonDigitChar = '\0';
			_oneNumber = "";

			string s = _textToParse;
			for (int index = 0; index < s.Length; index++)
			{
				Char c = s[index];
				// Digits only build up text here; the range checks happen once a separator or the
				// end of input completes the number.
				if (Char.IsDigit(c))
				{
					_oneNumber += c;
				}
				else if (c == ',' || c == '-')
				{
					// A separator with no digits before it, as in ",1", "1,,2" or "1--3", is
					// reported as an order error.
					if (_oneNumber.Length == 0)
					{
						return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.InvalidIndexOrder, _parsedList); // invalide Indexreihenfolge
					}
					// A '-' is always taken as a separator, so no negative number reaches this
					// check. Numbers above the maximum, numbers too large for int, and 0 when an
					// empty selection is not allowed are all out of range.
					if (! int.TryParse(_oneNumber, out int integerValue) || (integerValue > _maximalIndex) || (! _isEmptySelectionPossible && integerValue == 0))
					{
						return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.InvalidOutOfRange, _parsedList);
					}
					// After '-' the number is a range end, so finding it already in the list is
					// expected; "2-2" does not trip this check.
					if (_parsedList.Contains(integerValue) && _lastNonDigitChar != '-') // z.B. 2,3,2
					{
						// ist bereits enthalten
						return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.InvalidRepeatedIndex, _parsedList);
					}
					IndexerStatusEnum addReturn;
					// Spezialfall:  Falls Input z.B. 1,2-5 ist muss 2-5 hinzugefuegt werden und LastChar auf '\0'
					if ((addReturn = AddNumbersToList(integerValue)) != IndexerStatusEnum.Valid)
					{
						return new Tuple <IndexerStatusEnum, List <int>>(addReturn, _parsedList);
					}
					_lastNonDigitChar = c;
				}
				else
				{
					// Any other character, including spaces, rejects the whole text.
					return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.InvalidCharacters, _parsedList);
				}
			}
			// fehlende Zahl setzen, falls _oneNumber ungleich Null ist:
			if (_oneNumber.Length > 0)
			{
				// The last number has no separator after it, so the same checks run here before it
				// is added.
				if (! int.TryParse(_oneNumber, out int endInteger) || (endInteger > _maximalIndex) || (! _isEmptySelectionPossible && endInteger == 0))
				{
					return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.InvalidOutOfRange, _parsedList);
				}
				if (_parsedList.Contains(endInteger) && _lastNonDigitChar != '-') // LastChar !='-', sonst könnte z.B. 1,2-2  mit Fehlermeldung versehen werden
				{
					// ist bereits enthalten
					return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.InvalidRepeatedIndex, _parsedList);
				}
				return new Tuple <IndexerStatusEnum, List <int>>(AddNumbersToList(endInteger), _parsedList);
			}

			// Reached for empty text, or for text ending in a separator such as "1,", where the
			// list built so far is valid.
			return new Tuple <IndexerStatusEnum, List <int>>(IndexerStatusEnum.Valid, _parsedList);
		}

		/// <summary>
		/// addiert je nach User-Input 1 Zahl oder eine Reihe von Zahlen zur bereits bestehenden Indizesliste
		/// </summary>
		/// <param name="nr">Integer-Wert der hinzugefügt werden soll</param>
		/// <returns></returns>
		private IndexerStatusEnum AddNumbersToList(int nr)
		{
			// After ',' or at the start the number is appended, as long as it is not below the
			// last stored one. "1,3,2" fails here when it reaches 2.
			if (_lastNonDigitChar == ',' || _lastNonDigitChar == '\0')
			{
				// z.B. 1,3,2: a single number must be larger than the last stored one
				if (_parsedList.Count > 0 && _parsedList[_parsedList.Count - 1] > nr)
				{
					return IndexerStatusEnum.InvalidIndexOrder;
				}
				_parsedList.Add(nr);
			}
			else if (_lastNonDigitChar == '-')
			{
				// A range needs a start; in practice Parse has always stored one before a '-' is
				// recorded.
				if (_parsedList.Count == 0)
				{
					return IndexerStatusEnum.InvalidIndexOrder;
				}
				int oldNr = _parsedList[_parsedList.Count - 1];
				if (oldNr > nr)
				{
					return IndexerStatusEnum.InvalidIndexOrder;
				}
				// Fills from the last stored value plus 1 up to the range end. For example, with
				// [2] and "-5" the list becomes [2,3,4,5]. With "2-2" nothing is added, because
				// the loop would start at 3.
				for (int subI = oldNr + 1; subI <= nr; subI++)
				{
					_parsedList.Add(subI);
				}
			}
			// Marks the number as consumed. Parse then records the separator that follows it, so
			// in "1-3-5" the 3 ends one range and also starts the next one.
			_lastNonDigitChar = '\0';
			_oneNumber = "";
			return IndexerStatusEnum.Valid;
		}
	#endregion
	}
}
