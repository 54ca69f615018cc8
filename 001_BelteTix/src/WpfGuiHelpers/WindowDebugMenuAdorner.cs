using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using BelteTix;

namespace WpfGuiHelpers
{
  /// <summary>
  /// Adorner that shows a yellow badge with the dialog number and load time at the top right of an
  /// element, and opens a debug dialog from its small button.
  /// </summary>
  public sealed class WindowDebugMenuAdorner : Adorner
  {
      /// <summary>
      /// Setting IsShown on a FrameworkElement adds the badge when that element loads.
      /// </summary>
      public static DependencyProperty IsShownProperty;
        
      /// <summary>
        /// Yellow menu button
        /// </summary>
      private Button m_YellowButton;

        /// <summary>
        /// Yellow panel with the label and the menu button (YellowButton)
        /// </summary>
      private Grid m_YellowMenuPanel;

      /// <summary>
      /// Yellow panel label
      /// </summary>
      private Label m_YellowLabel;

        /// <summary>
        /// Owner window
        /// </summary>
      private CNemMaskeWpfWindow m_ContainerWindow;

        /// <summary>
        /// Yellow menu panel width
        /// </summary>
      private static int m_YellowMenuPanelSize = 65;

        /// <summary>
        /// Menu button width
        /// </summary>
      private static int m_MenuButtonSize = 8;

        /// <summary>
        /// Adorned element
        /// </summary>
      private System.Windows.FrameworkElement m_AdornedElement;

      /// <summary>
      /// Since we cannot attach Adorner to it's containment element with xaml, we need to do it implicitly
      /// </summary>
      /// <param name="obj"></param>
      /// <returns></returns>
      public static bool GetIsShown(DependencyObject obj)
      {
          return (bool)obj.GetValue(IsShownProperty);
      }

      /// <summary>
      /// Since we cannot attach Adorner to it's containment element with xaml, we need to do it implicitly
      /// </summary>
      /// <param name="obj"></param>
      /// <param name="value"></param>
      public static void SetIsShown(DependencyObject obj, bool value)
      {
          obj.SetValue(IsShownProperty, value);
      }

      /// <summary>
      /// Attached property delc and callback for the containment element
      /// </summary>
      static WindowDebugMenuAdorner()
      {
          UIPropertyMetadata pUIPropertyMetadataIsShownChanged = new UIPropertyMetadata(OnIsShownChanged);
          IsShownProperty = DependencyProperty.RegisterAttached("IsShown", typeof(bool), typeof(WindowDebugMenuAdorner), pUIPropertyMetadataIsShownChanged);
      }
      /// <summary>
      /// Adorner Ctor
      /// </summary>
      /// <param name="adornedElement">Adorned element instance</param>
      public WindowDebugMenuAdorner(FrameworkElement adornedElement) : base(adornedElement)
      {
          m_YellowMenuPanel = new Grid();
          m_YellowMenuPanel.Width = m_YellowMenuPanelSize;
          m_YellowLabel = new Label();
          m_YellowLabel.Background = Brushes.Yellow;
          m_YellowLabel.Focusable = false;
          m_YellowLabel.IsTabStop = false;
          m_YellowLabel.FontSize = 9;
          // The negative top margin moves the 9 point text up into the 15 pixel high strip set in
          // ArrangeOverride.
          m_YellowLabel.Margin = new Thickness(0, -5, 0, 0);
          m_YellowMenuPanel.Children.Add(m_YellowLabel);

          m_YellowButton = new Button();
          m_YellowButton.Click += OnMenuButtonClicked;
          m_YellowButton.Width = m_MenuButtonSize;
          m_YellowButton.Height = m_MenuButtonSize;
          m_YellowButton.Background = Brushes.Yellow;
          m_YellowButton.Focusable = false;
          m_YellowButton.IsTabStop = false;
          m_YellowButton.HorizontalAlignment = HorizontalAlignment.Right;
          m_YellowButton.VerticalAlignment = VerticalAlignment.Top;

          m_YellowMenuPanel.Children.Add(m_YellowButton);

          CNemMaskeWpfWindow pWindow = DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(adornedElement);

          if (pWindow != null)
          {
              // UpdateYellowLabelContent reads this tooltip text back, so its format and the
              // "Dialog " prefix must stay in step with it.
              m_YellowMenuPanel.ToolTip = string.Format("Dialog {0}/{1}", pWindow.NemMaskenTb, pWindow.NemMaskenFolge);
          }

          AddVisualChild(m_YellowMenuPanel);

          m_AdornedElement = adornedElement;
      }

      /// <summary>
      /// attaches adorner on sender -> FrameworkElement.Loaded method
      /// </summary>
      /// <param name="d"></param>
      /// <param name="e"></param>
      private static void OnIsShownChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
          if (d is FrameworkElement)
          {
              FrameworkElement pTarget = d as FrameworkElement;
              if (pTarget != null)
              {
                  // Only elements are handled; other DependencyObjects are ignored without error.
                  // Each change adds one more Loaded handler.
                  pTarget.Loaded += OnAdornedElementLoaded;
              }
          }
      }

      /// <summary>
      /// Adds the debug adorner when the element is loaded
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private static void OnAdornedElementLoaded(object sender, RoutedEventArgs e)
      {
          if (sender is FrameworkElement)
          {
              FrameworkElement pTarget = sender as FrameworkElement;
              // Get the adorner layer of the element that gets value of IsShownProperty property marked as true in style
              AdornerLayer pLayer = AdornerLayer.GetAdornerLayer(pTarget);
              if (pLayer != null)
              {
                  Adorner[] aExisting = pLayer.GetAdorners(pTarget);
                  if (aExisting != null)
                  {
                      foreach (Adorner pOld in aExisting)
                      {
                          if (pOld is WindowDebugMenuAdorner)
                          {
                              pLayer.Remove(pOld);
                          }
                      }
                  }
                  WindowDebugMenuAdorner pDebugAdorner = new WindowDebugMenuAdorner(pTarget);
                  // The owner window is stored after construction; it is the Owner of the debug
                  // dialog and the window passed to it.
                  pDebugAdorner.m_ContainerWindow = DormerioLogicalTreeHelper.FindNemMaskeWindowAncestor(pTarget);
                  pDebugAdorner.UpdateYellowLabelContent();
                  pLayer.Add(pDebugAdorner);
              }
          }
      }

      /// <summary>
      /// Opens the debug menu dialog for the owner window
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnMenuButtonClicked(object sender, RoutedEventArgs e)
      {
          // The debug dialog is created by type name at run time; if it cannot be created, the
          // click does nothing.
          LooselyCoupledCaller o = new LooselyCoupledCaller("ObvoNia_WPFDialogs", "DormerioWpfDialogs.WpfDebugMenuDialog");
          object pObject = o.GetInstanceCreated();
          if (pObject != null)
          {
              if (pObject is DormerioDialog)
              {
                  DormerioDialog pDlg = pObject as DormerioDialog;
                  pDlg.Owner = m_ContainerWindow;
                  // The target window is written by reflection into the property named
                  // "WindowToDebug", so that name must match the dialog class.
                  ReflectionHelper.Write(pDlg, "WindowToDebug", m_ContainerWindow);
                  pDlg.ShowDialog();
              }
          }

          GC.KeepAlive(this);
      }

      /// <summary>
      /// Shows the dialog number and the whole dialog time in the yellow label
      /// </summary>
      private void UpdateYellowLabelContent()
      {
          if (!this.IsVisible)
          {
              // delayed execution of the updating (when this adorner is visible)
              Action a = new Action( UpdateYellowLabelContent );
              // Retries at Render priority until the adorner is visible, so the label shows the
              // timing measured by then. It keeps re-queuing for as long as the adorner stays
              // invisible.
              Dispatcher.BeginInvoke(DispatcherPriority.Render, a);
          }
          else
          {
              foreach (PerfCountHelper.PerfCountSection oSect in PerfCountHelper.instance().ExistingSections)
              { 
                  // Matches the timing section by exact name; with no such section the label stays
                  // empty.
                  if(oSect.Name == "Whole dialog time")
                  {
                      // The tooltip is set in the constructor; if no owner window was
                      // found it is null and gives an empty dialog part.
                      string strDialogPart = Convert.ToString(m_YellowMenuPanel.ToolTip);
                      strDialogPart = strDialogPart.Replace("Dialog ", string.Empty);
                      // Example: tooltip "Dialog 12/3" and 250.7 ms give "12/3, 250ms"; the cast
                      // truncates.
                      m_YellowLabel.Content = string.Format("{0}, {1}ms", strDialogPart, (int)oSect.Duration);
                      break;
                  }               
              }

          }
      }

        /// <summary>
        /// Overrides FrameworkElement.ArrangeOverride
        /// </summary>
        /// <param name="finalSize">The element size</param>
        /// <returns></returns>
      protected sealed override Size ArrangeOverride(Size finalSize)
      {
          // A 65 wide, 15 high strip anchored at the top right of the adorned element.
          Rect r = new Rect(finalSize.Width - m_YellowMenuPanelSize, 0d, m_YellowMenuPanelSize, 15);
          m_YellowMenuPanel.Arrange(r);

          GC.KeepAlive(this);

          return finalSize;
      }

        /// <summary>
        /// Overrides DependencyObject.GetVisualChildren
        /// </summary>
        /// <param name="index">Children extractor's iterator</param>
        /// <returns>Adorner's children element</returns>
      protected sealed override Visual GetVisualChild(int index)
      {
          // Returns the panel for any index; this is valid only because VisualChildrenCount is at
          // most 1.
          return m_YellowMenuPanel;
      }

      /// <summary>
      /// Check's for children exist: have to be one
      /// </summary>
      protected override int VisualChildrenCount
      {
          get { return m_YellowButton == null ? 0 : 1; }
      }
  }
}
