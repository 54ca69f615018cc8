using System;
using System.Collections.Generic;
using System.Windows;

namespace WpfGuiHelpers
{
    /// <summary>
    /// Object descendants extractor. Includes Children elements only (without Content)
    /// </summary>
    /// <typeparam name="T">Requested element type in result collection</typeparam>
  public class AllplanLogicalDescendantsHelper<T> where T: DependencyObject
  {
      /// <summary>
      /// Extract all descendants from pElementToStartFrom
      /// </summary>
      /// <param name="pElementToStartFrom">Extracttion source object</param>
      /// <returns>List of all descendants</returns>
    public static List<T> ExtractAll(DependencyObject pElementToStartFrom)
    {
      // The list is filled depth first in logical tree order; an element with no logical children
      // yields an empty list, and the start element itself is never included.
      List<T> resultCollectionToReturn= new List<T>();
      extractChildren(resultCollectionToReturn, pElementToStartFrom);
      return resultCollectionToReturn;
    }

      /// <summary>
      /// Recursive suplimentary method
      /// </summary>
      /// <param name="resultsToAppend">Result object descendants collection</param>
      /// <param name="pElementToStartFrom">Destination object</param>
    private static void extractChildren(List<T> resultsToAppend, DependencyObject pElementToStartFrom)
    {
      foreach (var oElement in LogicalTreeHelper.GetChildren(pElementToStartFrom))
      {
          Type CurrentEllementType = oElement.GetType();
          // Exact type match only: subclasses of T are not collected, so a derived control is
          // skipped even though it is a T.
          if (typeof(T) == CurrentEllementType)
          {
              resultsToAppend.Add((T)oElement);
          }

          // Non-DependencyObject children such as strings are skipped for recursion, since
          // LogicalTreeHelper.GetChildren needs a DependencyObject.
          if ((oElement as DependencyObject) != null)
          {
              extractChildren(resultsToAppend, (DependencyObject)oElement);
          }
      }
    }
  }

}
