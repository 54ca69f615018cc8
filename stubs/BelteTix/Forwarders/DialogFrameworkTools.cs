// Stand-in for the host's dialog-framework tool functions (the C++/CLI module class DialogFrameworkTools.Module1
// of the host's DialogFramework layer), which NativeCallForwarders/TGForDialogClasses.cs imports with
// `using static`: the unit, currency and format settings of the running host and the copying between its
// BUTTONTEXT struct and a ControlProperty. No host runs here, so the settings are the host's defaults
// (millimetres, degrees, decimal fractions, the currency of the document as "EUR" at rate 1) and the opaque
// BUTTONTEXT carries nothing to copy.
using System;
using System.Runtime.InteropServices;

namespace DialogFrameworkTools
{
    internal static unsafe class Module1
    {
        private static readonly char* s_ActualCurrencyCode = (char*)Marshal.StringToHGlobalUni("EUR");

        internal static void SetPropertyOfControlFromButtonText(BUTTONTEXT* butText, int ablaufNr, int bereichNr, BelteTix.ControlProperty cSettings)
        {
        }

        internal static void SetButtonTextFromPropertyOfControl(BelteTix.ControlProperty cSettings, BUTTONTEXT* butText)
        {
        }

        internal static void SetButtonTextFromString(BUTTONTEXT* butText, char* text, int length)
        {
        }

        // Factor from the host's internal length (mm) to the length unit in use.
        internal static double GetAktuelleLaengeneinheit() => 1.0;

        // 0 degrees, 1 degrees:minutes:seconds, 2 radians.
        internal static int GetAktuelleWinkeleinheit() => 0;

        // 0 feet as whole numbers only.
        internal static int kgfeed() => 0;

        // Host configuration value by id (CGD_FRACT 103: 1 decimal).
        internal static int cgieiwc_C_(int id) => id == 103 ? 1 : 0;

        internal static double getAktuellWaehrungsKurs() => 1.0;

        internal static char* getAktuellWaehrungsCode() => s_ActualCurrencyCode;

        // Currency codes by the host's currency index (16 US dollar … 20 Turkish lira); 1, the default
        // currency, is the actual one.
        internal static string getWaehrungsCode(int iCurrency)
        {
            switch (iCurrency)
            {
                case 16: return "USD";
                case 17: return "EUR";
                case 18: return "GBP";
                case 19: return "CHF";
                case 20: return "TRY";
                default: return new string(s_ActualCurrencyCode);
            }
        }

        internal static double rtstwg_C_(int iCurrency) => 1.0;

        // The host rewrites the printf format for the attribute within size characters and returns its
        // precision; the format stays as it is here and the precision is read from it ("%.2f" gives 2).
        internal static int setNemFormat(char* format, int attributNr, ulong size) => global::Module1.FormatPrecision(new string(format), 0);

        internal static void FreeChar(char* text)
        {
            global::Module1.DeleteArray(text);
        }
    }
}
