/*
 * Declares the attached properties that set up the filtering of one window message: a target
 * window class name, a message id and a wParam. Only a change of EatenMessageId triggers any work.
 * That change callback, and the window and thread-message handlers, all forward to the static
 * Implementation instance, which holds the logic.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace WpfGuiHelpers.Behaviors
{
  /// <summary>
  /// This behavior is here to filter out an annoying Windows-generated WM_SYSCOMMAND 84033, which causes window to minimize
  /// </summary>
  public sealed class FilterWindowMessageBehavior
  {
    #region attached properties accessors
    /// <summary>
    /// Stored without a change callback, so setting this value alone starts nothing.
    /// </summary>
    public static readonly DependencyProperty DestWndClassNameProperty = DependencyProperty.RegisterAttached( "DestWndClassName",
                                                                          typeof( string ),
                                                                          typeof( FilterWindowMessageBehavior ),
                                                                          new PropertyMetadata() );

    public static string GetDestWndClassName(DependencyObject obj)
    {
      return (string)obj.GetValue(DestWndClassNameProperty);
    }

    public static void SetDestWndClassName(DependencyObject obj, string value)
    {
      obj.SetValue(DestWndClassNameProperty, value);
    }

    /// <summary>
    /// Defaults to 0 and has no change callback of its own.
    /// </summary>
    public static readonly DependencyProperty EatenMessageWParamProperty = DependencyProperty.RegisterAttached( "EatenMessageWParam",
                                                                           typeof( int ),
                                                                           typeof( FilterWindowMessageBehavior ),
                                                                           new PropertyMetadata( 0 ) );

    public static int GetEatenMessageWParam(DependencyObject obj)
    {
      return (int)obj.GetValue(EatenMessageWParamProperty);
    }

    public static void SetEatenMessageWParam(DependencyObject obj, int value)
    {
      obj.SetValue(EatenMessageWParamProperty, value);

    }

    /// <summary>
    /// The only one of the three properties with a change callback; its changes are what reach
    /// Implementation.
    /// </summary>
    public static readonly DependencyProperty EatenMessageIdProperty = DependencyProperty.RegisterAttached( "EatenMessageId",
                                                                       typeof( int ),
                                                                       typeof( FilterWindowMessageBehavior ),
                                                                       new FrameworkPropertyMetadata( 0, new PropertyChangedCallback(onEatenMessageIdChanged ) ) );

    public static int GetEatenMessageId(DependencyObject obj)
    {
      return (int)obj.GetValue(EatenMessageIdProperty);
    }

    public static void SetEatenMessageId(DependencyObject obj, int value)
    {
      obj.SetValue(EatenMessageIdProperty, value);
    }

    private static void onEatenMessageIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      Implementation.OnEatenMessageIdChanged(d, e);
    }

    #endregion

    #region event-triggered private methods
    private static void window_SourceInitialized(object sender, EventArgs e)
    {
      Implementation.OnWindowSourceInitialized(sender, e);
    }

    private static void window_Closed(object sender, EventArgs e)
    {
      Implementation.OnWindowClosed(sender,e);
    }

    /// <summary>
    /// The signature matches ComponentDispatcher.ThreadFilterMessage. Because msg and handled are
    /// passed by ref, a handled flag set by Implementation reaches the dispatcher and stops further
    /// processing of the message.
    /// </summary>
    private static void ComponentDispatcher_ThreadFilterMessage(ref MSG msg, ref bool handled)
    {
      Implementation.OnThreadFilterMessage(ref msg, ref handled);
    }
    #endregion

    /// <summary>
    /// Not readonly, so any code in the assembly may assign another instance; each forwarding
    /// method reads the field at call time.
    /// </summary>
    internal static FilterWindowMessageBehaviorImpl Implementation = new FilterWindowMessageBehaviorImpl();
  }
}
