using System;

namespace WpfGuiHelpers
{
    public sealed partial class LocalizeExtension
    {
        /// <summary>
        /// The text of the pool id, or the Hint when the id is empty, 0 or has no text. A
        /// SelectedLine above 0 picks that line (one-based) of a multi-line text. Accelerator '&'
        /// markers become access keys through CheckAndPreserveUnderscores.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            uint textId;
            string text = null;
            if (uint.TryParse(Id, out textId) && (textId != 0))
            {
                text = GetDormerioText(textId);
            }

            if (string.IsNullOrEmpty(text))
            {
                return Hint ?? string.Empty;
            }

            if (SelectedLine > 0)
            {
                string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
                text = (SelectedLine <= lines.Length) ? lines[SelectedLine - 1] : string.Empty;
            }

            return CheckAndPreserveUnderscores(text);
        }

        /// <summary>
        /// The pool text of the id as it stands, or an empty string when the pool has none.
        /// </summary>
        public static string GetDormerioText(uint textId)
        {
            return HostTextPool.GetText(textId) ?? string.Empty;
        }
    }

    public sealed partial class ProvideToolTipExtension
    {
        /// <summary>
        /// Gives the placeholder that marks a tooltip to be filled in at run time; ToolTipHint is
        /// for the designer only.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return PlaceHolderString;
        }
    }

    /// <summary>
    /// Recognises the markers that SerializeLocalizedContentVisitor writes into control texts,
    /// e.g. "[UseXamlElementSyntax|Localize Id="5" Hint="OK" ...]".
    /// </summary>
    public static class LocalizationMarkup
    {
        static readonly System.Text.RegularExpressions.Regex m_MarkerRegex
            = new System.Text.RegularExpressions.Regex(@"\[UseXaml(Element|Property)Syntax\|Localize\s.*\]");

        /// <summary>
        /// Whether the control's text already holds a localization marker.
        /// </summary>
        public static bool ContainsLocalizationMarkers(System.Windows.DependencyObject control, string text)
        {
            return !string.IsNullOrEmpty(text) && m_MarkerRegex.IsMatch(text);
        }
    }
}
