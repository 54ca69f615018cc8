namespace LocalResources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class WpfControlsRes {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WpfControlsRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LocalResources.WpfControlsRes", typeof(WpfControlsRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        public static string IndexerControl_Edit_IsVariableText {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_IsVariableText", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Tooltip_AllSelected {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Tooltip_AllSelected", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Tooltip_FormatString {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Tooltip_FormatString", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Tooltip_From {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Tooltip_From", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Tooltip_NoSelection {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Tooltip_NoSelection", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Warning_IndexOverMaximal {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Warning_IndexOverMaximal", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Warning_IndexUsedMoreTimes {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Warning_IndexUsedMoreTimes", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Warning_InValidCharUsed {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Warning_InValidCharUsed", resourceCulture);
            }
        }
        public static string IndexerControl_Edit_Warning_ValueSmallerThenPrevious {
            get {
                return ResourceManager.GetString("IndexerControl_Edit_Warning_ValueSmallerThenPrevious", resourceCulture);
            }
        }
        public static string IndexerControl_NextButton_Tooltip {
            get {
                return ResourceManager.GetString("IndexerControl_NextButton_Tooltip", resourceCulture);
            }
        }
        public static string IndexerControl_PreviousButton_Tooltip {
            get {
                return ResourceManager.GetString("IndexerControl_PreviousButton_Tooltip", resourceCulture);
            }
        }
        public static string LabelingOrientationControl_DoubleClickToSwitchTooltip {
            get {
                return ResourceManager.GetString("LabelingOrientationControl_DoubleClickToSwitchTooltip", resourceCulture);
            }
        }
        public static string LabelingOrientationControl_Horizontal_Tooltip {
            get {
                return ResourceManager.GetString("LabelingOrientationControl_Horizontal_Tooltip", resourceCulture);
            }
        }
        public static string LabelingOrientationControl_SampleText {
            get {
                return ResourceManager.GetString("LabelingOrientationControl_SampleText", resourceCulture);
            }
        }
        public static string LabelingOrientationControl_Vertical_Tooltip {
            get {
                return ResourceManager.GetString("LabelingOrientationControl_Vertical_Tooltip", resourceCulture);
            }
        }
        public static string NoSearchResult {
            get {
                return ResourceManager.GetString("NoSearchResult", resourceCulture);
            }
        }
        public static string PleaseEnterSearchTerm {
            get {
                return ResourceManager.GetString("PleaseEnterSearchTerm", resourceCulture);
            }
        }
        public static string Searching {
            get {
                return ResourceManager.GetString("Searching", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_BottomArrow {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_BottomArrow", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_BottomLevel {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_BottomLevel", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_HorizBodyFromBottom {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_HorizBodyFromBottom", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_HorizBodyFromTop {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_HorizBodyFromTop", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_HorizPlane {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_HorizPlane", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_TopArrow {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_TopArrow", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_TopLevel {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_TopLevel", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_VertBody {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_VertBody", resourceCulture);
            }
        }
        public static string SectionPreview_Tooltip_VertPlane {
            get {
                return ResourceManager.GetString("SectionPreview_Tooltip_VertPlane", resourceCulture);
            }
        }
        public static string SmartSymbolObjectSelector_DeleteButtonTooltip {
            get {
                return ResourceManager.GetString("SmartSymbolObjectSelector_DeleteButtonTooltip", resourceCulture);
            }
        }
        public static string TimeLine_IntervalTooltip {
            get {
                return ResourceManager.GetString("TimeLine_IntervalTooltip", resourceCulture);
            }
        }
        public static string ViewGenerationControl_FreeProjection {
            get {
                return ResourceManager.GetString("ViewGenerationControl_FreeProjection", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_East {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_East", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_HiddenEdges {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_HiddenEdges", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_North {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_North", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_NorthEast {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_NorthEast", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_NorthWest {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_NorthWest", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_Plan {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_Plan", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_Shadow {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_Shadow", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_South {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_South", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_SouthEast {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_SouthEast", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_SouthWest {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_SouthWest", resourceCulture);
            }
        }
        public static string ViewGenerationControl_Tooltip_West {
            get {
                return ResourceManager.GetString("ViewGenerationControl_Tooltip_West", resourceCulture);
            }
        }
    }
}
