/*
 * Keeps a static list of controls that want to know when their dialog closes, and notifies them
 * when OnWindowClosed is called. RequestNotificationsForChildControl registers a FrameworkElement
 * that implements the nested interface. OnWindowClosed, which callers must invoke themselves,
 * walks each registered control up to its root. It tells controls rooted in the closed window true
 * and controls with no window root false, removing both. Controls rooted in another window stay
 * registered.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;

namespace WpfGuiHelpers
{
	public class DialogLifeCycleMonitor
	{
		public interface IDialogLifeCycleMonitorClient
		{
			void DialogClosed(bool parentDialogCouldBeIdentified);
		}

		static DialogLifeCycleMonitor()
		{
			m_ControlsToNotify = new List<FrameworkElement>();
		}

		/// <summary>
		/// Climbs from the element, trying the visual parent first, then the logical parent, then
		/// the templated parent, and returns the last element reached as the root.
		/// </summary>
		static DependencyObject getTopMostParent(DependencyObject elementToStartFrom)
		{
			DependencyObject parentToTraverse = null, newParent = elementToStartFrom;
			while (newParent != null)
			{
				parentToTraverse = newParent;
				newParent = VisualTreeHelper.GetParent(newParent);
				if (newParent == null)
				{
					newParent = LogicalTreeHelper.GetParent(parentToTraverse);
					if (newParent != null)
						parentToTraverse = newParent;
				}
				if (newParent == null)
				{
					if (parentToTraverse is FrameworkElement)
						newParent = (parentToTraverse as FrameworkElement).TemplatedParent;
					else if (parentToTraverse is FrameworkContentElement)
						newParent = (parentToTraverse as FrameworkContentElement).TemplatedParent;

					if (newParent != null)
						parentToTraverse = newParent;
				}
			}

			return parentToTraverse;
		}

		public static void OnWindowClosed(Window windowClosed)
		{
			var ctrlsOfClosedWindow = new List<FrameworkElement>();
			var ctrlsOfOtherWindows = new List<FrameworkElement>();

			// Matching is kept apart from removal, because removing from m_ControlsToNotify while
			// enumerating it would throw.
			foreach (var ctrl in m_ControlsToNotify)
			{
				var rootParent = getTopMostParent(ctrl);
				if (rootParent == windowClosed)
					ctrlsOfClosedWindow.Add(ctrl);
				else if (rootParent == null || !(rootParent is Window))
					ctrlsOfOtherWindows.Add(ctrl);
			}

			foreach (FrameworkElement ctrl in ctrlsOfClosedWindow)
			{
				if (ctrl is IDialogLifeCycleMonitorClient)
					(ctrl as IDialogLifeCycleMonitorClient).DialogClosed(true);

				m_ControlsToNotify.Remove(ctrl);
			}

			// Controls detached from any window are told their dialog could not be identified and
			// are then dropped.
			ctrlsOfOtherWindows.ForEach(el => { if (el is IDialogLifeCycleMonitorClient) (el as IDialogLifeCycleMonitorClient).DialogClosed(false); m_ControlsToNotify.Remove(el); });
		}

		/// <summary>
		/// Null throws ArgumentException; registering the same control twice adds it twice, so it
		/// is notified once per registration.
		/// </summary>
		public static void RequestNotificationsForChildControl(FrameworkElement childControlToNotify)
		{
			if (childControlToNotify == null)
				throw new ArgumentException("Specify a control implementing IDialogLifeCycleMonitorClient, please");

			if (childControlToNotify is IDialogLifeCycleMonitorClient)
				m_ControlsToNotify.Add(childControlToNotify);
			else
				throw new ArgumentException(String.Format("{0} does not implement IDialogLifeCycleMonitorClient", childControlToNotify.GetType().Name));
		}

		/// <summary>
		/// Shared static registry created by the static constructor and used by every caller.
		/// </summary>
		static List<FrameworkElement> m_ControlsToNotify;
	}
}
