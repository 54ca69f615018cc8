// Stand-ins for namespaces of the host's other managed assemblies that
// ObvoNia/Interface/Dialogs/DormerioGridControlData.cs imports without using a type from them.
namespace ObvoNia.Utility.UserControls { }
namespace ObvoNia.DormerioEnumsCLI { }
namespace ObvoNia.BelteTixCLI { }
namespace ObvoNia.AttributeEnums { }
namespace ObvoNia.WPFExtensionMethods { }
namespace Dormerio.Editor.Dialog.NativeCall { }
namespace Dormerio.Editor.Reports { }
namespace Dormerio.Editor.Annotation.Symbol { }
