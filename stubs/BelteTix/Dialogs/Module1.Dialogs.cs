// Stand-ins for the CAD host's dialog item template and action record (ALLWIN_DlgItemTemplate, 312 bytes, and
// ALLWIN_TransferActionData, 104 bytes, in the host's C++ layer): only the fields that the mask dialog code reads
// and writes. Also the Win32 event and mutex functions the mask dialog uses to hand actions to the host's thread,
// and the host namespaces that the mask dialog's file names in usings without using a type of them.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 312)]
public unsafe partial struct ALLWIN_DlgItemTemplate
{
    public AllWIN_TypeItem TypeItem;
    public int AblaufNr;
    public int BereichNr;
    public int Internal;
    public int TextId;
    public int x;
    public int y;
    public int cx;
    public int cy;
    public int Disabled;
    public int Hidden;
    public int Value;
    public int MinValue;
    public int MaxValue;
    public int TabPage;
    public fixed char Text[120];
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Size = 104)]
public unsafe partial struct ALLWIN_TransferActionData
{
    public AllWIN_ActionType ActionType;
    public int AblaufNr;
    public int BereichNr;
    public int Internal;
    public double Value;
    public fixed char Text[36];
}

internal partial class Module1
{
    [DllImport("kernel32.dll")]
    internal static extern unsafe void* CreateEventW(void* attributes, int manualReset, int initialState, char* name);
    [DllImport("kernel32.dll")]
    internal static extern unsafe void* CreateMutexW(void* attributes, int initialOwner, char* name);
}

namespace WpfControls { }
namespace Dormebex.UtilityUserInfo { }
namespace ObvoNia.Dialog.WpfStyles { }
