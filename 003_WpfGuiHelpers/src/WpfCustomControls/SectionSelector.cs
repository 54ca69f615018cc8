/*
 * Keeps a ComboBox of sections in step with an ObservableCollection of SectionDescription items
 * and runs each section's command when the user picks it. SetChoices merges a new list into the
 * bound collection in place, and SetCurrentChoice updates the selected and enabled flags from
 * outside. SetControls binds the collection and subscribes to SelectionChanged, so
 * ExistingSections should be filled before it is called. Two flags make the handler ignore
 * selection events raised while the collection is being rebuilt or initialised, and events raised
 * by the commands it runs.
 */
using Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using WpfGuiHelpers;

using static WpfCustomControls.Constants;

namespace WpfCustomControls {
    public class SectionSelector {
        private WpfPopupWnd m_Toolbar;
        private ComboBox m_SectionsComboBox;
        /// <summary>
        /// Set while the handler or SetChoices is working, so SelectionChanged events raised in
        /// that span are ignored.
        /// </summary>
        private bool m_IsInsideSectionComboChange = false;
        /// <summary>
        /// Set between SectionsComboBox_StartInitialization and
        /// SectionsComboBox_FinishInitialization, so the handler ignores events raised in between.
        /// </summary>
        private bool m_IsInsideSectionsComboInitialization = false;

        public SectionSelector(WpfPopupWnd parentToolbar) {
            m_Toolbar = parentToolbar;
            IsInitialized = false;
        }

        /// <summary>
        /// IsInitialized becomes true even when the combo box or the collection is null and nothing
        /// was bound.
        /// </summary>
        public void SetControls(ComboBox sectionsComboBox) {
            m_SectionsComboBox = sectionsComboBox;
            if (m_SectionsComboBox != null && (ExistingSections != null)) {
                m_SectionsComboBox.ItemsSource = ExistingSections;
                // Falls back to 0, the same value as SectionOffId, when no section is flagged
                // IsSelected.
                int defaultSelectedSectionId = 0;
                SectionDescription defaultSelectedSection = ExistingSections.FirstOrDefault(section => section.IsSelected);
                if (defaultSelectedSection != null)
                    defaultSelectedSectionId = defaultSelectedSection.SectionId;
                // SetCurrentValue changes the value without replacing any binding on
                // SelectedValue. The handler is attached only after this, so the initial selection
                // does not run an ActivationCommand.
                m_SectionsComboBox.SetCurrentValue(ComboBox.SelectedValueProperty, defaultSelectedSectionId);

                m_SectionsComboBox.SelectionChanged += SectionsComboBox_SelectionChanged;
            }
            IsInitialized = true;
        }

        public bool IsInitialized { get; set; }

        public ObservableCollection<SectionDescription> ExistingSections { get; set; }

        public void SectionsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (m_IsInsideSectionComboChange) return;
            if (m_IsInsideSectionsComboInitialization) return;
            try {
                m_IsInsideSectionComboChange = true;

                // Nothing added but something removed means the selection was cleared, for example
                // by forceNoSelectionToCombo setting SelectedIndex to -1.
                if ((e.AddedItems == null || e.AddedItems.Count == 0) && (e.RemovedItems != null && e.RemovedItems.Count > 0)) {
                    // Ops, last section was removed
                    if (NoSelectionCommand != null) {
                        NoSelectionCommand.Execute(null);
                    }
                }
                else if (e.AddedItems != null && e.AddedItems.Count > 0) {
                    // Only the first added item counts, and items that are not SectionDescription
                    // are ignored.
                    SectionDescription selectedSection = e.AddedItems[0] as SectionDescription;
                    if (selectedSection != null) {
                        if (selectedSection.ActivationCommand != null) {
                            selectedSection.ActivationCommand.Execute(selectedSection);
                            // The camera-change flag is reset after each activation, so it applies
                            // only to the activation it was set for.
                            selectedSection.Activation_WithCameraChange = false;
                        }
                    }
                }
            }
            finally {
                m_IsInsideSectionComboChange = false;
            }
        }

        public void SectionsComboBox_StartInitialization() {
            m_IsInsideSectionsComboInitialization = true;
        }

        public void SectionsComboBox_FinishInitialization() {
            m_IsInsideSectionsComboInitialization = false;
        }

        public ICommand NoSelectionCommand {
            get;
            set;
        }

        /// <summary>
        /// Items that Equals an entry in the new list keep their object identity and are updated in
        /// place, so the bound ComboBox keeps them instead of losing them.
        /// </summary>
        public void SetChoices(List<SectionDescription> newExistingSections) {
            if (ExistingSections == null) ExistingSections = new ObservableCollection<SectionDescription>();

            // This flag is not reset inside a finally block, so it stays set if the merge throws.
            m_IsInsideSectionComboChange = true;

            bool isNewSectionToAdd;
            // Each pass removes at most one stale item and then restarts. Removing an item while
            // the foreach is still running would invalidate the enumerator.
            do {
                isNewSectionToAdd = false;
                foreach (SectionDescription oldSection in ExistingSections) {
                    // Matching uses SectionDescription.Equals, so two sections with the same id,
                    // TB number and separator flag count as one even if their names differ.
                    int nrOldExistingInNew = newExistingSections.Count(newSection => newSection.Equals(oldSection));
                    if (nrOldExistingInNew == 0) {
                        ExistingSections.Remove(oldSection);
                        isNewSectionToAdd = true;
                        break;
                    }
                }
            } while (isNewSectionToAdd);

            foreach (SectionDescription newSection in newExistingSections) {
                SectionDescription oldExistingSection = ExistingSections.FirstOrDefault(oldSection => oldSection.Equals(newSection));
                if (oldExistingSection == null) {
                    ExistingSections.Add(newSection);
                    // Add appends, so the new item is the last element.
                    oldExistingSection = ExistingSections[ExistingSections.Count - 1];
                }
                else
                    oldExistingSection.CopyFrom(newSection);
                // Separators get an empty tooltip. The select-by-interactor entry (id -1) gets its
                // own tooltip, and every other section gets the generic one.
                oldExistingSection.ToolTip = oldExistingSection.IsSeparator ? string.Empty : (SectionDescription.SectionSelectByInteractorId == oldExistingSection.SectionId) ? Resources.Toolbar_SectionComboItemIconTooltip : Resources.Toolbar_SectionItemTooltip;
            }

            // Bring "Separator" to the end
            if (ExistingSections.Count != 1) {
                // The separator is moved to the end first and the id -1 entry after it. For
                // example, [A, Sep, B, X(-1)] becomes [A, B, X, Sep] and then [A, B, Sep, X].
                if (ExistingSections.FirstOrDefault(section => section.IsSeparator) is SectionDescription sectionSeparator) {
                    int oldSeparatorIndex = ExistingSections.IndexOf(sectionSeparator);
                    ExistingSections.Move(oldSeparatorIndex, ExistingSections.Count - 1);
                }
                // Bring "All Sections" to the end
                if (ExistingSections.FirstOrDefault(section => (section.SectionId == -1 && !section.IsSeparator)) is SectionDescription sectionAllSection) {
                    int oldSeparatorIndex = ExistingSections.IndexOf(sectionAllSection);
                    ExistingSections.Move(oldSeparatorIndex, ExistingSections.Count - 1);
                }
            }

            m_IsInsideSectionComboChange = false;
        }

        /// <summary>
        /// Setting SelectedIndex to -1 on a combo box that has a selection raises SelectionChanged
        /// with only removed items. That makes the handler run NoSelectionCommand unless one of the
        /// guard flags is set.
        /// </summary>
        protected virtual void forceNoSelectionToCombo() {
            if (m_SectionsComboBox != null)
                m_SectionsComboBox.SelectedIndex = -1;
        }

        /// <summary>
        /// When the current id is -1, the -1 entry is selected whatever its TB number. Otherwise a
        /// section must match both the id and the TB number.
        /// </summary>
        public void SetCurrentChoice(int currentArchSectionID, int currentArchSectionTBNumber) {
            if (ExistingSections != null) {
                try {
                    foreach (SectionDescription section in ExistingSections) {
                        bool isNewSelected = false;
                        if (section.IsSeparator) {
                            isNewSelected = false;
                        }
                        else if (section.SectionId == SectionDescription.SectionSelectByInteractorId && currentArchSectionID == SectionDescription.SectionSelectByInteractorId) {
                            isNewSelected = true;
                        }
                        else {
                            isNewSelected = section.SectionId == currentArchSectionID && section.SectionTbNr == currentArchSectionTBNumber && !section.IsSeparator;
                        }
                        section.IsSelected = isNewSelected;

                        bool isEnabled = true;
                        // In select-by-interactor mode, sections with a positive id are disabled.
                        // For example, with current id -1, a section with id 3 is disabled, while
                        // ids 0 and -1 stay enabled.
                        if (currentArchSectionID == SectionDescription.SectionSelectByInteractorId && (section.SectionId > 0)) {
                            isEnabled = false;
                        }
                        section.IsEnabled = isEnabled;
                    }

                    SectionDescription selectedSection = ExistingSections.Where(section => section.IsSelected).FirstOrDefault();
                    if (selectedSection == null) {
                        // With no match, the combo box selection is cleared explicitly, because a
                        // stale selection would otherwise stay visible.
                        forceNoSelectionToCombo();
                    }
                }
                catch (InvalidOperationException) {
                    // An InvalidOperationException makes the whole pass start again from the first
                    // section with the same arguments.
                    SetCurrentChoice(currentArchSectionID, currentArchSectionTBNumber);
                }

            }
        }

        /// <summary>
        /// Equals compares only SectionId, SectionTbNr and IsSeparator, not the name, so SetChoices
        /// treats a renamed section as the same item.
        /// </summary>
        public class SectionDescription : ObservableBase {
            public static readonly int SectionSelectByInteractorId = -1;
            public static readonly int SectionOffId = 0;
            public static readonly int SectionSeparatorId = -111;
            /// <summary>
            /// Whitespace appended to the select-by-interactor name.
            /// </summary>
            public static readonly string ResetButtonPlaceholderAffix = "       ";

            private int m_SectionId;
            private int m_SectionTBNr;
            private string m_SectionName;
            private bool m_IsSelected;
            private bool m_IsEnabled;

            /// <summary>
            /// SectionId is set before SectionName, so for ids -1 and -111 a non-null sectionName
            /// replaces the generated name, while a null one keeps it.
            /// </summary>
            public SectionDescription(int sectionId, int sectionTbNr, string sectionName) {
                SectionId = sectionId;
                SectionTbNr = sectionTbNr;
                SectionName = sectionName;
                IsSeparator = false;
                Activation_WithCameraChange = false;
                m_IsEnabled = true;
            }

            public int SectionId {
                get {
                    return m_SectionId;
                }
                // Unlike IsSelected and IsEnabled, this raises the change notification even when
                // the value does not change.
                set {
                    m_SectionId = value;
                    if (value == SectionSelectByInteractorId)
                        SectionName = Resources.Toolbar_SectionSelectByInteractor + ResetButtonPlaceholderAffix;
                    else if (value == SectionSeparatorId)
                        SectionName = "--- Separator ---";
                    NotifyPropertyChanged();
                }
            }

            public int SectionTbNr {
                get {
                    return m_SectionTBNr;
                }
                set {
                    m_SectionTBNr = value;
                    NotifyPropertyChanged();
                }
            }

            public string SectionName {
                get {
                    return this.m_SectionName;
                }
                // A null value is ignored and keeps the previous name, but the change notification
                // is still raised.
                set {
                    if (value != null)
                        m_SectionName = value;
                    NotifyPropertyChanged();
                }
            }

            public ICommand ActivationCommand {
                get;
                set;
            }

            public bool Activation_WithCameraChange {
                get;
                set;
            }

            public bool IsSeparator {
                get;
                set;
            }

            public bool IsSelected {
                get {
                    return this.m_IsSelected;
                }
                set {
                    if (m_IsSelected != value) {
                        m_IsSelected = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            public bool IsEnabled {
                get {
                    return m_IsEnabled;
                }
                set {
                    if (m_IsEnabled != value) {
                        m_IsEnabled = value;
                        NotifyPropertyChanged();
                    }
                }
            }

            public object ToolTip {
                get;
                set;
            }


            public override bool Equals(object other) {
                bool isEqual = false;
                if (other != null && other is SectionDescription) {
                    SectionDescription otherSection = other as SectionDescription;
                    isEqual = (SectionId == otherSection.SectionId && SectionTbNr == otherSection.SectionTbNr && IsSeparator == otherSection.IsSeparator);
                }
                return isEqual;
            }


            public override int GetHashCode() {
                return base.GetHashCode();
            }

            public override string ToString() {
                return SectionName;
            }

            /// <summary>
            /// SectionId is copied before SectionName, so the generated name for a special id is
            /// replaced by the other section's name. IsSelected, ToolTip and
            /// Activation_WithCameraChange are not copied.
            /// </summary>
            public void CopyFrom(SectionDescription otherSection) {
                this.SectionId = otherSection.SectionId;
                this.SectionTbNr = otherSection.m_SectionTBNr;
                this.SectionName = otherSection.SectionName;
                this.IsSeparator = otherSection.IsSeparator;
                this.IsEnabled = otherSection.IsEnabled;
                this.ActivationCommand = otherSection.ActivationCommand;
            }
        }


    }
}
