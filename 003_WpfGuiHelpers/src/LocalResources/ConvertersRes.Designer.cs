namespace LocalResources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ConvertersRes {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConvertersRes() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LocalResources.ConvertersRes", typeof(ConvertersRes).Assembly);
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
        
        public static string ABOUTExpander {
            get {
                return ResourceManager.GetString("ABOUTExpander", resourceCulture);
            }
        }
        
        public static string AboutText {
            get {
                return ResourceManager.GetString("AboutText", resourceCulture);
            }
        }
        
        public static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        public static string AO {
            get {
                return ResourceManager.GetString("AO", resourceCulture);
            }
        }
        
        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }
        
        public static string BackgroundPixelImage {
            get {
                return ResourceManager.GetString("BackgroundPixelImage", resourceCulture);
            }
        }
        
        public static string Blur {
            get {
                return ResourceManager.GetString("Blur", resourceCulture);
            }
        }
        
        public static string Brightness {
            get {
                return ResourceManager.GetString("Brightness", resourceCulture);
            }
        }
        
        public static string Bump {
            get {
                return ResourceManager.GetString("Bump", resourceCulture);
            }
        }
        
        public static string CameraPathMovie {
            get {
                return ResourceManager.GetString("CameraPathMovie", resourceCulture);
            }
        }
        
        public static string Cartoon {
            get {
                return ResourceManager.GetString("Cartoon", resourceCulture);
            }
        }
        
        public static string COLORFILEExpander {
            get {
                return ResourceManager.GetString("COLORFILEExpander", resourceCulture);
            }
        }
        
        public static string ColorSaturationCorrection {
            get {
                return ResourceManager.GetString("ColorSaturationCorrection", resourceCulture);
            }
        }
        
        public static string Cone {
            get {
                return ResourceManager.GetString("Cone", resourceCulture);
            }
        }
        
        public static string ConstrainProportions {
            get {
                return ResourceManager.GetString("ConstrainProportions", resourceCulture);
            }
        }
        
        public static string Contrast {
            get {
                return ResourceManager.GetString("Contrast", resourceCulture);
            }
        }
        
        public static string EdgeDetection {
            get {
                return ResourceManager.GetString("EdgeDetection", resourceCulture);
            }
        }
        
        public static string EliminateAE {
            get {
                return ResourceManager.GetString("EliminateAE", resourceCulture);
            }
        }
        
        public static string ExistingEdges {
            get {
                return ResourceManager.GetString("ExistingEdges", resourceCulture);
            }
        }
        
        public static string ExportHdr {
            get {
                return ResourceManager.GetString("ExportHdr", resourceCulture);
            }
        }
        
        public static string ExportImage {
            get {
                return ResourceManager.GetString("ExportImage", resourceCulture);
            }
        }
        
        public static string ExposureCompensation {
            get {
                return ResourceManager.GetString("ExposureCompensation", resourceCulture);
            }
        }
        
        public static string ExteriorFlyAround {
            get {
                return ResourceManager.GetString("ExteriorFlyAround", resourceCulture);
            }
        }
        
        public static string ExteriorVisualization {
            get {
                return ResourceManager.GetString("ExteriorVisualization", resourceCulture);
            }
        }
        
        public static string FINALRENDERExpander {
            get {
                return ResourceManager.GetString("FINALRENDERExpander", resourceCulture);
            }
        }
        
        public static string Flat {
            get {
                return ResourceManager.GetString("Flat", resourceCulture);
            }
        }
        
        public static string FromActiveFrame {
            get {
                return ResourceManager.GetString("FromActiveFrame", resourceCulture);
            }
        }
        
        public static string GammaCorrection {
            get {
                return ResourceManager.GetString("GammaCorrection", resourceCulture);
            }
        }
        
        public static string GO {
            get {
                return ResourceManager.GetString("GO", resourceCulture);
            }
        }
        
        public static string Gouard {
            get {
                return ResourceManager.GetString("Gouard", resourceCulture);
            }
        }
        
        public static string Grayscale {
            get {
                return ResourceManager.GetString("Grayscale", resourceCulture);
            }
        }
        
        public static string Hard {
            get {
                return ResourceManager.GetString("Hard", resourceCulture);
            }
        }
        
        public static string HardwareRenders {
            get {
                return ResourceManager.GetString("HardwareRenders", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        public static string HiddenMode {
            get {
                return ResourceManager.GetString("HiddenMode", resourceCulture);
            }
        }
        
        public static string IndirectIllumination {
            get {
                return ResourceManager.GetString("IndirectIllumination", resourceCulture);
            }
        }
        
        public static string InteriorVisualization {
            get {
                return ResourceManager.GetString("InteriorVisualization", resourceCulture);
            }
        }
        
        public static string InteriorVRMovie {
            get {
                return ResourceManager.GetString("InteriorVRMovie", resourceCulture);
            }
        }
        
        public static string Inverse {
            get {
                return ResourceManager.GetString("Inverse", resourceCulture);
            }
        }
        
        public static string IrradianceCache {
            get {
                return ResourceManager.GetString("IrradianceCache", resourceCulture);
            }
        }
        
        public static string LaplacianEdgeDetection {
            get {
                return ResourceManager.GetString("LaplacianEdgeDetection", resourceCulture);
            }
        }
        
        public static string Lights {
            get {
                return ResourceManager.GetString("Lights", resourceCulture);
            }
        }
        
        public static string MovieSizePaletteTitle {
            get {
                return ResourceManager.GetString("MovieSizePaletteTitle", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string Off {
            get {
                return ResourceManager.GetString("Off", resourceCulture);
            }
        }
        
        public static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        public static string OutputQuality {
            get {
                return ResourceManager.GetString("OutputQuality", resourceCulture);
            }
        }
        
        public static string PARAMETERSExpander {
            get {
                return ResourceManager.GetString("PARAMETERSExpander", resourceCulture);
            }
        }
        
        public static string PictureExportQualityHigh {
            get {
                return ResourceManager.GetString("PictureExportQualityHigh", resourceCulture);
            }
        }
        
        public static string PictureExportQualityLow {
            get {
                return ResourceManager.GetString("PictureExportQualityLow", resourceCulture);
            }
        }
        
        public static string PictureExportQualityMedium {
            get {
                return ResourceManager.GetString("PictureExportQualityMedium", resourceCulture);
            }
        }
        
        public static string PictureExportQualityMin {
            get {
                return ResourceManager.GetString("PictureExportQualityMin", resourceCulture);
            }
        }
        
        public static string PictureExportQualityVeryHigh {
            get {
                return ResourceManager.GetString("PictureExportQualityVeryHigh", resourceCulture);
            }
        }
        
        public static string Phong {
            get {
                return ResourceManager.GetString("Phong", resourceCulture);
            }
        }
        
        public static string PhotonMapQuality {
            get {
                return ResourceManager.GetString("PhotonMapQuality", resourceCulture);
            }
        }
        
        public static string PictureQuality {
            get {
                return ResourceManager.GetString("PictureQuality", resourceCulture);
            }
        }
        
        public static string Point {
            get {
                return ResourceManager.GetString("Point", resourceCulture);
            }
        }
        
        public static string PostProcess {
            get {
                return ResourceManager.GetString("PostProcess", resourceCulture);
            }
        }
        
        public static string POSTPROCESSExpander {
            get {
                return ResourceManager.GetString("POSTPROCESSExpander", resourceCulture);
            }
        }
        
        public static string PreDefined {
            get {
                return ResourceManager.GetString("PreDefined", resourceCulture);
            }
        }
        
        public static string Preset {
            get {
                return ResourceManager.GetString("Preset", resourceCulture);
            }
        }
        
        public static string Proportion {
            get {
                return ResourceManager.GetString("Proportion", resourceCulture);
            }
        }
        
        public static string QualityPresetSelection {
            get {
                return ResourceManager.GetString("QualityPresetSelection", resourceCulture);
            }
        }
        
        public static string Reflection {
            get {
                return ResourceManager.GetString("Reflection", resourceCulture);
            }
        }
        
        public static string ReflectionMapTypeCube {
            get {
                return ResourceManager.GetString("ReflectionMapTypeCube", resourceCulture);
            }
        }
        
        public static string ReflectionMapTypeFlat {
            get {
                return ResourceManager.GetString("ReflectionMapTypeFlat", resourceCulture);
            }
        }
        
        public static string ReflectionMapTypeSphere {
            get {
                return ResourceManager.GetString("ReflectionMapTypeSphere", resourceCulture);
            }
        }
        
        public static string RenderFinalImage {
            get {
                return ResourceManager.GetString("RenderFinalImage", resourceCulture);
            }
        }
        
        public static string RenderName {
            get {
                return ResourceManager.GetString("RenderName", resourceCulture);
            }
        }
        
        public static string RenderPaletteTitle {
            get {
                return ResourceManager.GetString("RenderPaletteTitle", resourceCulture);
            }
        }
        
        public static string RenderParametersFavoritesFilter {
            get {
                return ResourceManager.GetString("RenderParametersFavoritesFilter", resourceCulture);
            }
        }
        
        public static string RenderParametersTitle {
            get {
                return ResourceManager.GetString("RenderParametersTitle", resourceCulture);
            }
        }
        
        public static string RenderQualityHigh {
            get {
                return ResourceManager.GetString("RenderQualityHigh", resourceCulture);
            }
        }
        
        public static string RenderQualityLow {
            get {
                return ResourceManager.GetString("RenderQualityLow", resourceCulture);
            }
        }
        
        public static string RenderQualityMedium {
            get {
                return ResourceManager.GetString("RenderQualityMedium", resourceCulture);
            }
        }
        
        public static string RenderQualityNone {
            get {
                return ResourceManager.GetString("RenderQualityNone", resourceCulture);
            }
        }
        
        public static string RenderQualityVeryHigh {
            get {
                return ResourceManager.GetString("RenderQualityVeryHigh", resourceCulture);
            }
        }
        
        public static string RenderType {
            get {
                return ResourceManager.GetString("RenderType", resourceCulture);
            }
        }
        
        public static string ROBEdgeDetection {
            get {
                return ResourceManager.GetString("ROBEdgeDetection", resourceCulture);
            }
        }
        
        public static string SaveExport {
            get {
                return ResourceManager.GetString("SaveExport", resourceCulture);
            }
        }
        
        public static string Sephia {
            get {
                return ResourceManager.GetString("Sephia", resourceCulture);
            }
        }
        
        public static string SETTINGSExpander {
            get {
                return ResourceManager.GetString("SETTINGSExpander", resourceCulture);
            }
        }
        
        public static string Shaded {
            get {
                return ResourceManager.GetString("Shaded", resourceCulture);
            }
        }
        
        public static string ShadingMode {
            get {
                return ResourceManager.GetString("ShadingMode", resourceCulture);
            }
        }
        
        public static string ShadowEdgeSoftness {
            get {
                return ResourceManager.GetString("ShadowEdgeSoftness", resourceCulture);
            }
        }
        
        public static string ShadowQuality {
            get {
                return ResourceManager.GetString("ShadowQuality", resourceCulture);
            }
        }
        
        public static string ShowHiddenEdges {
            get {
                return ResourceManager.GetString("ShowHiddenEdges", resourceCulture);
            }
        }
        
        public static string ShowPalette {
            get {
                return ResourceManager.GetString("ShowPalette", resourceCulture);
            }
        }
        
        public static string Size {
            get {
                return ResourceManager.GetString("Size", resourceCulture);
            }
        }
        
        public static string SIZEExpander {
            get {
                return ResourceManager.GetString("SIZEExpander", resourceCulture);
            }
        }
        
        public static string Sketch {
            get {
                return ResourceManager.GetString("Sketch", resourceCulture);
            }
        }
        
        public static string Soft {
            get {
                return ResourceManager.GetString("Soft", resourceCulture);
            }
        }
        
        public static string Spot {
            get {
                return ResourceManager.GetString("Spot", resourceCulture);
            }
        }
        
        public static string SunStudy {
            get {
                return ResourceManager.GetString("SunStudy", resourceCulture);
            }
        }
        
        public static string Surfaces {
            get {
                return ResourceManager.GetString("Surfaces", resourceCulture);
            }
        }
        
        public static string Textures {
            get {
                return ResourceManager.GetString("Textures", resourceCulture);
            }
        }
        
        public static string Transparency {
            get {
                return ResourceManager.GetString("Transparency", resourceCulture);
            }
        }
        
        public static string Visualization {
            get {
                return ResourceManager.GetString("Visualization", resourceCulture);
            }
        }
        
        public static string Width {
            get {
                return ResourceManager.GetString("Width", resourceCulture);
            }
        }
        
        public static string Wire {
            get {
                return ResourceManager.GetString("Wire", resourceCulture);
            }
        }
        
        public static string xRay {
            get {
                return ResourceManager.GetString("xRay", resourceCulture);
            }
        }
    }
}
