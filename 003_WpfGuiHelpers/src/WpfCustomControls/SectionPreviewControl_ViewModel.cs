/*
 * Computes a visual-state name for each part of a section preview: the top and bottom arrows, the
 * horizontal and vertical planes, three section bodies and their level markers. Everything derives
 * from SectionType (vertical, horizontal top or horizontal bottom), IsSectionBodyOn, and one hover
 * flag per part that the Hilite and Unhilite commands set. Check commands either change
 * SectionType or toggle IsSectionBodyOn. Those setters clear hover flags where needed and raise
 * PropertyChanged for every dependent visual-state property, so bindings re-read the getters. Each
 * command is created on first access and cached in its backing field.
 */
using System.Windows.Input;
using AttachedCommandBehavior;
using UnifiedViewsAndSections;
using WpfCustomControls;
using WpfGuiHelpers;

namespace WpfCustomControls
{
    class SectionPreviewControl_ViewModel : ObservableBase
    {
        #region TopArrow

        /// <summary>
        /// Being checked takes precedence over hover. With SectionType HorizontalTopSection and the
        /// mouse over the arrow, the getter returns TopArrowChecked. With VerticalSection and the
        /// mouse over the arrow, it returns TopArrowHilited.
        /// </summary>
        public string TopArrowVisualState
        {
            get
            {
                var VisualState = SectionPreviewControl.VisualStateNames.TopArrowUnchecked;
                if (SectionType == ArchSectionType.HorizontalTopSection)
                    VisualState = SectionPreviewControl.VisualStateNames.TopArrowChecked;
                else if (m_TopArrowHilited == true)
                    VisualState = SectionPreviewControl.VisualStateNames.TopArrowHilited;

                return VisualState;
            }
        }

        private ICommand m_TopArrowHiliteCommand;
        public ICommand TopArrowHiliteCommand
        {
            get
            {
                // Created lazily and cached, so every binding gets the same command instance; all
                // other commands here follow the same pattern.
                if (m_TopArrowHiliteCommand == null)
                    m_TopArrowHiliteCommand = new SimpleCommand(param => this.onTopArrowHiliteChangeCommand(true));
                return m_TopArrowHiliteCommand;
            }
        }

        private ICommand m_TopArrowUnhiliteCommand;
        public ICommand TopArrowUnhiliteCommand
        {
            get
            {
                if (m_TopArrowUnhiliteCommand == null)
                    m_TopArrowUnhiliteCommand = new SimpleCommand(param => this.onTopArrowHiliteChangeCommand(false));
                return m_TopArrowUnhiliteCommand;
            }
        }
        /// <summary>
        /// The horizontal-plane state also reads m_TopArrowHilited, so both properties must be
        /// re-read after the flag changes.
        /// </summary>
        private void onTopArrowHiliteChangeCommand(bool hilited)
        {
            // Top Arrow Visual State depends on both mouse over status and ArchSectionType.
            m_TopArrowHilited = hilited;
            NotifyPropertyChanged("TopArrowVisualState");

            // When the TopArrow state changes, also update the HorizPlane state.
            NotifyPropertyChanged("HorizPlaneVisualState"); 

        }

        /// <summary>
        /// This flag is cleared by the SectionType setter whenever the selection changes.
        /// </summary>
        bool m_TopArrowHilited;

        private ICommand m_TopArrowCheckCommand;
        public ICommand TopArrowCheckCommand
        {
            get
            {
                // Selecting the top section goes through the SectionType setter. That setter
                // records it as the last horizontal type, clears the hover flags and refreshes all
                // states. Selecting the type that is already current does nothing.
                if (m_TopArrowCheckCommand == null)
                    m_TopArrowCheckCommand = new SimpleCommand(param => this.SectionType = ArchSectionType.HorizontalTopSection);
                return m_TopArrowCheckCommand;
            }
        }
        #endregion TopArrow

        #region BottomArrow

        /// <summary>
        /// Mirrors TopArrowVisualState for the bottom section: checked first, then hovered,
        /// otherwise unchecked.
        /// </summary>
        public string BottomArrowVisualState
        {
            get
            {
                var VisualState = SectionPreviewControl.VisualStateNames.BottomArrowUnchecked;
                if (SectionType == ArchSectionType.HorizontalBottomSection)
                    VisualState = SectionPreviewControl.VisualStateNames.BottomArrowChecked;
                else if (m_BottomArrowHilited == true)
                    VisualState = SectionPreviewControl.VisualStateNames.BottomArrowHilited;

                return VisualState;
            }
        }

        private ICommand m_BottomArrowHiliteCommand;
        public ICommand BottomArrowHiliteCommand
        {
            get
            {
                if (m_BottomArrowHiliteCommand == null)
                    m_BottomArrowHiliteCommand = new SimpleCommand(param => this.onBottomArrowHiliteChangeCommand(true));
                return m_BottomArrowHiliteCommand;
            }
        }

        private ICommand m_BottomArrowUnhiliteCommand;
        public ICommand BottomArrowUnhiliteCommand
        {
            get
            {
                if (m_BottomArrowUnhiliteCommand == null)
                    m_BottomArrowUnhiliteCommand = new SimpleCommand(param => this.onBottomArrowHiliteChangeCommand(false));
                return m_BottomArrowUnhiliteCommand;
            }
        }
        /// <summary>
        /// Like the top arrow, hovering here also changes HorizPlaneVisualState, so both are
        /// re-notified.
        /// </summary>
        private void onBottomArrowHiliteChangeCommand(bool hilite)
        {
            m_BottomArrowHilited = hilite;
            NotifyPropertyChanged("BottomArrowVisualState");

            // When the BottomArrow state changes, also update the HorizPlane state.
            NotifyPropertyChanged("HorizPlaneVisualState");
        }

        private bool m_BottomArrowHilited;

        private ICommand m_BottomArrowCheckCommand;
        public ICommand BottomArrowCheckCommand
        {
            get
            {
                // Sets HorizontalBottomSection, which the setter also stores as the last used
                // horizontal type.
                if (m_BottomArrowCheckCommand == null)
                    m_BottomArrowCheckCommand = new SimpleCommand(param => this.SectionType = ArchSectionType.HorizontalBottomSection);
                return m_BottomArrowCheckCommand;
            }
        }
        #endregion BottomArrow

        #region Horiz Plane

        /// <summary>
        /// When the vertical section is selected, the horizontal plane shows as hilited if the
        /// plane or either arrow is hovered. When either horizontal section is selected, it is
        /// always checked and hover is ignored. For example, VerticalSection with only the bottom
        /// arrow hovered gives HorizPlaneHilited.
        /// </summary>
        public string HorizPlaneVisualState
        {
            get
            {
                var VisualState = SectionPreviewControl.VisualStateNames.HorizPlaneUnchecked;
                if (SectionType == ArchSectionType.VerticalSection)
                {
                    // Show the HorizPlane as Hilited if the Horiz Top, Horiz Bottom, or HorizPlane itself are hilited.
                    if (m_HorizPlaneHilited == true || m_TopArrowHilited == true || m_BottomArrowHilited == true)
                        VisualState = SectionPreviewControl.VisualStateNames.HorizPlaneHilited;
                }
                else
                {
                    VisualState = SectionPreviewControl.VisualStateNames.HorizPlaneChecked;
                }

                return VisualState;
            }
        }

        private ICommand m_HorizPlaneHiliteCommand;
        public ICommand HorizPlaneHiliteCommand
        {
            get
            {
                if (m_HorizPlaneHiliteCommand == null)
                    m_HorizPlaneHiliteCommand = new SimpleCommand(param => this.onHorizPlaneHiliteChangeCommand(true));
                return m_HorizPlaneHiliteCommand;
            }
        }

        private ICommand m_HorizPlaneUnhiliteCommand;
        public ICommand HorizPlaneUnhiliteCommand
        {
            get
            {
                if (m_HorizPlaneUnhiliteCommand == null)
                    m_HorizPlaneUnhiliteCommand = new SimpleCommand(param => this.onHorizPlaneHiliteChangeCommand(false));
                return m_HorizPlaneUnhiliteCommand;
            }
        }
        /// <summary>
        /// The flag is forced false while a horizontal type is selected, so it only records hover
        /// while the vertical section is current.
        /// </summary>
        private void onHorizPlaneHiliteChangeCommand(bool hilited)                
        {
            m_HorizPlaneHilited = hilited;

            if (SectionType == ArchSectionType.HorizontalTopSection ||
                SectionType == ArchSectionType.HorizontalBottomSection)
                    m_HorizPlaneHilited = false;    // Don't allow Hilite State when the horizontal plane is checked.

            NotifyPropertyChanged("HorizPlaneVisualState");
        }
        private bool m_HorizPlaneHilited;

        private ICommand m_HorizPlaneCheckCommand;
        public ICommand HorizPlaneCheckCommand
        {
            get
            {
                if (m_HorizPlaneCheckCommand == null)
                    m_HorizPlaneCheckCommand = new SimpleCommand(param => this.onHorizPlaneCheckCommand());
                return m_HorizPlaneCheckCommand;
            }
        }
        /// <summary>
        /// Restores the last horizontal type that was chosen, or HorizontalTopSection if none has
        /// been. For example, choosing bottom, then vertical, then clicking the plane selects
        /// HorizontalBottomSection again.
        /// </summary>
        private void onHorizPlaneCheckCommand()
        {
            this.SectionType = m_LastUsedHorizontalType;
        }

        #endregion Horiz Plane

        #region Vert Plane

        /// <summary>
        /// Unlike the arrows, hover is tested after the checked test and overrides it. However,
        /// m_VertPlaneHilited cannot be true while VerticalSection is selected (see
        /// onVertPlaneHiliteChangeCommand and the SectionType setter), so VertPlaneHilited only
        /// appears when a horizontal type is current.
        /// </summary>
        public string VertPlaneVisualState
        {
            get
            {
                var VisualState = SectionType == ArchSectionType.VerticalSection ? SectionPreviewControl.VisualStateNames.VertPlaneChecked : SectionPreviewControl.VisualStateNames.VertPlaneUnchecked;
                if (m_VertPlaneHilited == true)
                    VisualState = SectionPreviewControl.VisualStateNames.VertPlaneHilited;
                return VisualState;
            }
        }

        private ICommand m_VertPlaneCheckCommand;
        public ICommand VertPlaneCheckCommand
        {
            get
            {
                if (m_VertPlaneCheckCommand == null)
                    m_VertPlaneCheckCommand = new SimpleCommand(param => this.onVertPlaneCheckCommand());
                return m_VertPlaneCheckCommand;
            }
        }
        private void onVertPlaneCheckCommand()
        {
            // Does not touch m_LastUsedHorizontalType, so a later HorizPlaneCheckCommand returns
            // to the horizontal type used before.
            this.SectionType = ArchSectionType.VerticalSection;
        }

        private ICommand m_VertPlaneHiliteCommand;
        public ICommand VertPlaneHiliteCommand
        {
            get
            {
                if (m_VertPlaneHiliteCommand == null)
                    m_VertPlaneHiliteCommand = new SimpleCommand(param => this.onVertPlaneHiliteChangeCommand(true));
                return m_VertPlaneHiliteCommand;
            }
        }

        private ICommand m_VertPlaneUnhiliteCommand;
        public ICommand VertPlaneUnhiliteCommand
        {
            get
            {
                if (m_VertPlaneUnhiliteCommand == null)
                    m_VertPlaneUnhiliteCommand = new SimpleCommand(param => this.onVertPlaneHiliteChangeCommand(false));
                return m_VertPlaneUnhiliteCommand;
            }
        }
        /// <summary>
        /// The flag is ignored while the vertical plane is already checked, so hovering a selected
        /// plane leaves it in VertPlaneChecked.
        /// </summary>
        private void onVertPlaneHiliteChangeCommand(bool hilited)
        {
            m_VertPlaneHilited = hilited;

            if (SectionType == ArchSectionType.VerticalSection)
                m_VertPlaneHilited = false;     // Don't allow Hilite State when the plane it checked.

            NotifyPropertyChanged("VertPlaneVisualState");
        }
        private bool m_VertPlaneHilited;


        #endregion Vert Plane

        #region HorizTopBody

        /// <summary>
        /// The body is hidden unless the top section is selected. When it is selected, hover and
        /// IsSectionBodyOn pick one of four states; for example, hovered with the body off gives
        /// HorizTopBodyUncheckedHilited.
        /// </summary>
        public string HorizTopBodyVisualState
        {
            get
            {
                var VisualState = SectionPreviewControl.VisualStateNames.HorizTopBodyHidden; // default for .VerticalSection;
                if (SectionType == ArchSectionType.HorizontalTopSection)
                {
                    if (m_HorizTopBodyHilited == true)
                    {
                        VisualState = IsSectionBodyOn ? SectionPreviewControl.VisualStateNames.HorizTopBodyCheckedHilited : SectionPreviewControl.VisualStateNames.HorizTopBodyUncheckedHilited;
                    }
                    else
                    {
                        VisualState = IsSectionBodyOn ? SectionPreviewControl.VisualStateNames.HorizTopBodyChecked : SectionPreviewControl.VisualStateNames.HorizTopBodyUnchecked;
                    }
                }

                return VisualState;
            }
        }

        private ICommand m_HorizTopBodyHiliteCommand;
        public ICommand HorizTopBodyHiliteCommand
        {
            get
            {
                if (m_HorizTopBodyHiliteCommand == null)
                    m_HorizTopBodyHiliteCommand = new SimpleCommand(param => this.onHorizTopBodyHiliteChangeCommand(true));
                return m_HorizTopBodyHiliteCommand;
            }
        }

        private ICommand m_HorizTopBodyUnhiliteCommand;
        public ICommand HorizTopBodyUnhiliteCommand
        {
            get
            {
                if (m_HorizTopBodyUnhiliteCommand == null)
                    m_HorizTopBodyUnhiliteCommand = new SimpleCommand(param => this.onHorizTopBodyHiliteChangeCommand(false));
                return m_HorizTopBodyUnhiliteCommand;
            }
        }
        /// <summary>
        /// There is no SectionType check here, and the SectionType setter does not clear this flag.
        /// A hover recorded while the body was hidden therefore still applies once the top section
        /// is selected, until an Unhilite command runs.
        /// </summary>
        private void onHorizTopBodyHiliteChangeCommand(bool hilite)                
        {
            m_HorizTopBodyHilited = hilite;
            NotifyPropertyChanged("HorizTopBodyVisualState");
        }
        private bool m_HorizTopBodyHilited;

        private ICommand m_HorizTopBodyCheckCommand;
        public ICommand HorizTopBodyCheckCommand
        {
            get
            {
                if (m_HorizTopBodyCheckCommand == null)
                    m_HorizTopBodyCheckCommand = new SimpleCommand(param => toggleHorizTopBody());
                return m_HorizTopBodyCheckCommand;
            }
        }
        /// <summary>
        /// All three body check commands flip the same IsSectionBodyOn flag; its setter refreshes
        /// all three body states.
        /// </summary>
        private void toggleHorizTopBody()
        {
            IsSectionBodyOn = !IsSectionBodyOn;
        }


        #endregion HorizTopBody

        #region HorizBottomBody

        /// <summary>
        /// Same rules as the top body, but visible only when HorizontalBottomSection is selected.
        /// </summary>
        public string HorizBottomBodyVisualState
        {
            get
            {
                var VisualState = SectionPreviewControl.VisualStateNames.HorizBottomBodyHidden; // default for .VerticalSection;
                if (SectionType == ArchSectionType.HorizontalBottomSection)
                {
                    if (m_HorizBottomBodyHilited == true)
                    {
                        VisualState = IsSectionBodyOn ? SectionPreviewControl.VisualStateNames.HorizBottomBodyCheckedHilited : SectionPreviewControl.VisualStateNames.HorizBottomBodyUncheckedHilited;
                    }
                    else
                    {
                        VisualState = IsSectionBodyOn ? SectionPreviewControl.VisualStateNames.HorizBottomBodyChecked : SectionPreviewControl.VisualStateNames.HorizBottomBodyUnchecked;
                    }
                }

                return VisualState;
            }
        }

        private ICommand m_HorizBottomBodyHiliteCommand;
        public ICommand HorizBottomBodyHiliteCommand
        {
            get
            {
                if (m_HorizBottomBodyHiliteCommand == null)
                    m_HorizBottomBodyHiliteCommand = new SimpleCommand(param => this.onHorizBottomBodyHiliteChangeCommand(true));
                return m_HorizBottomBodyHiliteCommand;
            }
        }

        private ICommand m_HorizBottomBodyUnhiliteCommand;
        public ICommand HorizBottomBodyUnhiliteCommand
        {
            get
            {
                if (m_HorizBottomBodyUnhiliteCommand == null)
                    m_HorizBottomBodyUnhiliteCommand = new SimpleCommand(param => this.onHorizBottomBodyHiliteChangeCommand(false));
                return m_HorizBottomBodyUnhiliteCommand;
            }
        }
        /// <summary>
        /// As with the top body, this flag survives SectionType changes because the setter does not
        /// reset it.
        /// </summary>
        private void onHorizBottomBodyHiliteChangeCommand(bool hilite)                
        {
            m_HorizBottomBodyHilited = hilite;
            NotifyPropertyChanged("HorizBottomBodyVisualState");
        }
        private bool m_HorizBottomBodyHilited;

        private ICommand m_HorizBottomBodyCheckCommand;
        public ICommand HorizBottomBodyCheckCommand
        {
            get
            {
                if (m_HorizBottomBodyCheckCommand == null)
                    m_HorizBottomBodyCheckCommand = new SimpleCommand(param => toggleHorizBottomBody());
                return m_HorizBottomBodyCheckCommand;
            }
        }
        private void toggleHorizBottomBody()
        {
            IsSectionBodyOn = !IsSectionBodyOn;
        }

        #endregion HorizBottomBody

        #region VertBody

        /// <summary>
        /// Visible with four states when VerticalSection is selected. Unlike the horizontal bodies,
        /// when another type is selected and this body is hovered, it returns
        /// VertBodyUncheckedHilited instead of VertBodyHidden.
        /// </summary>
        public string VertBodyVisualState
        {
            get
            {
                var VisualState = SectionPreviewControl.VisualStateNames.VertBodyHidden;
                if (SectionType == ArchSectionType.VerticalSection)
                {
                    if (m_VertBodyHilited == true)
                    {
                        VisualState = IsSectionBodyOn ? SectionPreviewControl.VisualStateNames.VertBodyCheckedHilited : SectionPreviewControl.VisualStateNames.VertBodyUncheckedHilited;
                    }
                    else
                    {
                        VisualState = IsSectionBodyOn ? SectionPreviewControl.VisualStateNames.VertBodyChecked : SectionPreviewControl.VisualStateNames.VertBodyUnchecked;
                    }
                }
                else if (m_VertBodyHilited == true)
                    VisualState = SectionPreviewControl.VisualStateNames.VertBodyUncheckedHilited;

                return VisualState;
            }
        }

        private ICommand m_VertBodyHiliteCommand;
        public ICommand VertBodyHiliteCommand
        {
            get
            {
                if (m_VertBodyHiliteCommand == null)
                    m_VertBodyHiliteCommand = new SimpleCommand(param => this.onVertBodyHiliteChangeCommand(true));
                return m_VertBodyHiliteCommand;
            }
        }

        private ICommand m_VertBodyUnhiliteCommand;
        public ICommand VertBodyUnhiliteCommand
        {
            get
            {
                if (m_VertBodyUnhiliteCommand == null)
                    m_VertBodyUnhiliteCommand = new SimpleCommand(param => this.onVertBodyHiliteChangeCommand(false));
                return m_VertBodyUnhiliteCommand;
            }
        }
        /// <summary>
        /// No SectionType check, because the getter uses this flag both when the vertical section
        /// is selected and when it is not.
        /// </summary>
        private void onVertBodyHiliteChangeCommand(bool hilite)                
        {
            m_VertBodyHilited = hilite;
            NotifyPropertyChanged("VertBodyVisualState");
        }
        private bool m_VertBodyHilited;

        private ICommand m_VertBodyCheckCommand;
        public ICommand VertBodyCheckCommand
        {
            get
            {
                if (m_VertBodyCheckCommand == null)
                    m_VertBodyCheckCommand = new SimpleCommand(param => toggleVertBody());
                return m_VertBodyCheckCommand;
            }
        }
        /// <summary>
        /// Shares IsSectionBodyOn with both horizontal bodies, so toggling from any body turns the
        /// body on or off for every section type.
        /// </summary>
        private void toggleVertBody()
        {
            IsSectionBodyOn = !IsSectionBodyOn;
        }


        #endregion VertBody

        #region Levels

        /// <summary>
        /// Level markers follow only SectionType: shown for the selected section's body, hidden for
        /// the others. That is why only the SectionType setter notifies them.
        /// </summary>
        public string HorizTopBodyLevelsVisualState
        {
            get
            {
                return SectionType == ArchSectionType.HorizontalTopSection ?
                        SectionPreviewControl.VisualStateNames.HorizTopBodyLevelsShown : SectionPreviewControl.VisualStateNames.HorizTopBodyLevelsHidden;
            }
        }

        public string HorizBottomBodyLevelsVisualState
        {
            get
            {
                return SectionType == ArchSectionType.HorizontalBottomSection ?
                        SectionPreviewControl.VisualStateNames.HorizBottomBodyLevelsShown : SectionPreviewControl.VisualStateNames.HorizBottomBodyLevelsHidden;
            }
        }

        public string VertBodyLevelsVisualState
        {
            get
            {
                return SectionType == ArchSectionType.VerticalSection ?
                        SectionPreviewControl.VisualStateNames.VertBodyLevelsShown : SectionPreviewControl.VisualStateNames.VertBodyLevelsHidden;
            }
        }
        #endregion Levels

        /// <summary>
        /// The equality check makes repeated assignments, including the control's SetCurrentValue
        /// echo, free of side effects. Order matters: the last horizontal type is saved and the
        /// hover flags are cleared before any notification, so the getters read the new state. The
        /// three body hover flags are not cleared here.
        /// </summary>
        public ArchSectionType SectionType
        {
            get
            {
                return m_SectionType;
            }
            set
            {
                if (value != m_SectionType)
                {
                    m_SectionType = value;
                    if (m_SectionType != ArchSectionType.VerticalSection)
                        m_LastUsedHorizontalType = m_SectionType; // remember current horizontal plane type.

                    // Hilite states are dependent on current SectionType, so make sure we reset
                    // them when it changes.
                    m_TopArrowHilited = false;
                    m_BottomArrowHilited = false;
                    m_VertPlaneHilited = false;
                    m_HorizPlaneHilited = false;

                    // Update the visual state for all elements of the SectionPreviewControl
                    NotifyPropertyChanged("SectionType");
                    NotifyPropertyChanged("TopArrowVisualState");
                    NotifyPropertyChanged("BottomArrowVisualState");
                    NotifyPropertyChanged("VertPlaneVisualState");
                    NotifyPropertyChanged("VertBodyVisualState");
                    NotifyPropertyChanged("HorizPlaneVisualState");
                    NotifyPropertyChanged("HorizTopBodyVisualState");
                    NotifyPropertyChanged("HorizBottomBodyVisualState");
                    NotifyPropertyChanged("HorizTopBodyLevelsVisualState");
                    NotifyPropertyChanged("HorizBottomBodyLevelsVisualState");
                    NotifyPropertyChanged("VertBodyLevelsVisualState");
                }
            }
        }
        /// <summary>
        /// Used by HorizPlaneCheckCommand. Starts at HorizontalTopSection so the plane selects the
        /// top section on first use.
        /// </summary>
        private ArchSectionType m_LastUsedHorizontalType = ArchSectionType.HorizontalTopSection;
        /// <summary>
        /// Must match the control's ArchSectionType default so the two agree without an initial
        /// sync.
        /// </summary>
        private ArchSectionType m_SectionType = ArchSectionType.VerticalSection;



        /// <summary>
        /// Only the three body states read this value, so only they are re-notified along with
        /// IsSectionBodyOn itself, which the control mirrors to its dependency property.
        /// </summary>
        public bool IsSectionBodyOn
        {
            get
            {
                return m_IsSectionBodyOn;
            }
            set
            {
                if (value != m_IsSectionBodyOn)
                {
                    m_IsSectionBodyOn = value;
                    NotifyPropertyChanged("IsSectionBodyOn");
                    NotifyPropertyChanged("VertBodyVisualState");
                    NotifyPropertyChanged("HorizTopBodyVisualState");
                    NotifyPropertyChanged("HorizBottomBodyVisualState");
                }
            }
        }

        private bool m_IsSectionBodyOn;
    }
}
