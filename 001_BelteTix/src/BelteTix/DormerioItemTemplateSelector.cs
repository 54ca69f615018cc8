using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Reflection;

namespace BelteTix
{
  // Template selector class that returns a DataTemplate by an asked item type. 
  // A DataTemplate can be retrieved only by its Key, so the following dictionary is declared ...
  public sealed class DormerioItemTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// Loaded once by the static constructor below. Stays null if the resource root is not a
    /// ResourceDictionary, and then every template lookup returns null.
    /// </summary>
    private static ResourceDictionary m_ItemDataTemplatesDictionary;

    // ********************************************************************************
    // Static c'tor reading the whole file containing Dormerio item data templates from 
    // assembly resources and storing it in an internal ResourceDictionary object.
    // ********************************************************************************
    static DormerioItemTemplateSelector()
    {
      // GetManifestResourceStream returns null for a resource name that is not embedded, and
      // XamlReader.Load throws on a null stream, so this key must match the embedded file.
      m_ItemDataTemplatesDictionary =
        XamlReader.Load(
          Assembly.GetExecutingAssembly().
            GetManifestResourceStream("res.DormerioItemsControlDataTemplates.xaml")) as ResourceDictionary;
    }
    // ***********************************************************

    // ***********************************************************
    // Method for retrieving an Dormerio item DataTemplate ...
    // ***********************************************************
    public sealed override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      // An item not derived from DormerioItemsControlItemBase gets no template, and WPF then falls
      // back to its default presentation.
      DormerioItemsControlItemBase appsItem = item as DormerioItemsControlItemBase;
      if(appsItem == null)
        return null;

      // The separator check comes first, so an item marked as a separator keeps the separator look
      // whatever its own GetDataTemplateName returns.
      string dataTemplateName;
      // if an item decides to be a separator, the order is important ...
      if (appsItem.SeparatorType == DormerioItemsControlItemBase.SeparatorTypeEnum.SingleLine)
        dataTemplateName = "dormerioItemsControlSingleSeparator";
      else if (appsItem.SeparatorType == DormerioItemsControlItemBase.SeparatorTypeEnum.DoubleLine)
        dataTemplateName = "dormerioItemsControlSingleSeparator";
      else
        dataTemplateName = appsItem.GetDataTemplateName();


      // Null if the key is missing from the resource file.
      DataTemplate dataTemplate = retrieveDataTemplate(dataTemplateName);

      GC.KeepAlive(this);
      return dataTemplate;
    }
    // ***********************************************************
    // Method for retrieving an DormerioComboBox data template ...
    // ***********************************************************
    public static DataTemplate GetComboUpperDataTemplate(IComboBoxWithSpecialUpperTemplate pComboBoxToExamine)
    {
      if (pComboBoxToExamine == null)
        return null;

      // The combo box supplies the resource key. A key that is not in the file gives null.
      return retrieveDataTemplate(pComboBoxToExamine.GetSpecialUpperTemplateName());
    }
    // ***********************************************************

    // ***********************************************************
    // The methods above finish at this point ...
    // Here is the helper method doing the particular part of finding a DataTemplate by its Key ...
    // ***********************************************************
    private static DataTemplate retrieveDataTemplate(string resDictKey)
    {
      // A key whose entry exists but is not a DataTemplate also ends as null through the cast
      // below.
      if (m_ItemDataTemplatesDictionary == null || !m_ItemDataTemplatesDictionary.Contains(resDictKey))
        return null;

      return m_ItemDataTemplatesDictionary[resDictKey] as DataTemplate;
    }
    // ***********************************************************
  }
}
