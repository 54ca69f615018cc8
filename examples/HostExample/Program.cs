using System;
using System.IO;
using BelteTix;
using NorvoTra;

/// <summary>
/// Does what the CAD host's native half does for one mask dialog, through the module functions it calls.
/// </summary>
internal static unsafe class Program
{
    [STAThread]
    private static int Main()
    {
        Module1.DialogFramework_InitFramework(null);

        string xaml = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MaskDialog.xaml");
        var window = (CNemMaskeWpfWindow)new CLooseFileLoader(xaml).Load();
        // The host marks a dialog loaded from XAML, so its controls go onto the XAML's own canvas.
        window.SetIsCreatedFromXaml(true);

        ALLWIN_DlgItemTemplate edit = Template(AllWIN_TypeItem.T_REAL, 1, 10, 10, "12.5");
        ALLWIN_DlgItemTemplate button = Template(AllWIN_TypeItem.ALLWIN_LABEL, 2, 10, 50, "OK");
        Module1.AddDialogItemTemplate(null, &edit);
        Module1.AddDialogItemTemplate(null, &button);
        Module1.CompleteDialogItems(null);

        // Each action the user takes is printed; the wait answers 0 once the dialog is closed.
        ALLWIN_TransferActionData action;
        while (Module1.WaitForNextDialogAction(null, &action) == 1)
        {
            Console.WriteLine("{0} on item {1}, value {2}", action.ActionType, action.AblaufNr, action.Value);
        }
        return 0;
    }

    private static ALLWIN_DlgItemTemplate Template(AllWIN_TypeItem type, int ablaufNr, int x, int y, string text)
    {
        var item = new ALLWIN_DlgItemTemplate { TypeItem = type, AblaufNr = ablaufNr, x = x, y = y, cx = 120 };
        for (int i = 0; i < text.Length; i++)
        {
            item.Text[i] = text[i];
        }
        return item;
    }
}
