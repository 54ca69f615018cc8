/*
 * Recursively walks an exception and its inner exceptions, optionally printing each one to the
 * console indented four spaces per nesting level. The distinct exception types are gathered in one
 * list that is passed down the chain, so the outermost call can warn when any XamlParseException
 * occurred.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows;

class ExceptionHelper
{
    public static void IterateExceptions(Exception ex, bool writeToConsole, bool msgForXamlParseEx, List<Type> exTypes, int level)
    {
        if (ex != null)
        {
            // A null list is replaced so the level-0 check below still works, but a caller that
            // passed null never sees the collected types.
            if(exTypes==null)
            {
                exTypes = new List<Type>();
            }

            if (writeToConsole)
            {
                Console.WriteLine(new String(' ', level * 4) + ex.GetType() + " - msg: " + ex.Message);
            }

            if (ex.GetType() == typeof(XamlParseException) && writeToConsole)
            {
                var xamlParseException = (XamlParseException)ex;
                if(xamlParseException.BaseUri!=null)
                {
                    Console.WriteLine(new String(' ', level * 4) + " - URI: " + xamlParseException.BaseUri.ToString());
                }
            }

            if (exTypes != null && !exTypes.Contains(ex.GetType()))
            {
                exTypes.Add(ex.GetType());
            }

            if (ex.InnerException != null)
            {
                IterateExceptions(ex.InnerException, writeToConsole, msgForXamlParseEx, exTypes, level + 1);
            }

            // This runs after the recursion has returned, so the list already holds every inner
            // type, and only level 0 shows the box, at most once.
            if(level==0 && msgForXamlParseEx && exTypes.Contains(typeof(XamlParseException)))
            {
                MessageBox.Show("Check language settings.");
            }
        }
    }
}
