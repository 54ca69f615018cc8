/*
 * Looks up a string by key in the given ResourceManager and returns it, or returns a placeholder
 * quoting the key when the manager is null or has no such string.
 */
using System.Resources;

namespace WpfGuiHelpers
{
    //=============================================================================
    public class Localization
    {
        //=====================================================================================
        public static string GetLocalizedText(ResourceManager resManager, string key)
        {
            if (resManager != null)
            {
                string result_0 = resManager.GetString(key);
                if (result_0 != null)
                {
                    return result_0;
                }
            }

            // For example, key Title gives: Localized text not found: "Title".
            return "Localized text not found: \"" + key + "\"";
        }
    }
}
