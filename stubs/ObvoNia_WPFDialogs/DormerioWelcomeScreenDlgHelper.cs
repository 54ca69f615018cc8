// Stand-in for the host's welcome screen (ObvoNia_WPFDialogs assembly): a plain window that shows the load
// progress and the information lines that 001's Module1 welcome-screen functions hand it. It has no connect
// link and keeps nothing in the registry, so those two settings are ignored.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace DormerioWpfDialogs
{
    public class DormerioWelcomeScreenDlgHelper
    {
        private static Window s_Window;
        private static TextBlock s_Info;
        private static ProgressBar s_Progress;
        private static IntPtr s_Parent;

        public void SetEnableConnectLink(bool enable)
        {
        }

        public void ShowWelcomeScreenOnInit(int middleX, int middleY, bool devState, int welcomeScreenMode, string customerGroup)
        {
            CreateWelcomeScreen(middleX, middleY, customerGroup);
            s_Window.Show();
        }

        public void CreateWelcomeScreen(int middleX, int middleY, string customerGroup)
        {
            s_Info = new TextBlock { Text = customerGroup };
            s_Progress = new ProgressBar { Height = 12 };
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(s_Info);
            panel.Children.Add(s_Progress);
            s_Window = new Window { Width = 400, Height = 120, WindowStyle = WindowStyle.None, Content = panel };
            s_Window.Left = middleX - s_Window.Width / 2;
            s_Window.Top = middleY - s_Window.Height / 2;
            if (s_Parent != IntPtr.Zero)
            {
                new WindowInteropHelper(s_Window).Owner = s_Parent;
            }
        }

        public void ShowWelcomeScreenModal() => s_Window?.ShowDialog();

        public void SetWelcomeScreenParent(IntPtr parent) => s_Parent = parent;

        public void ChangeToModal()
        {
            s_Window?.Hide();
            ShowWelcomeScreenModal();
        }

        public void WelcomeScreenHide() => s_Window?.Hide();

        public void WelcomeScreenShow() => s_Window?.Show();

        public void SetDormerioLoadProgress(int loadedPercent, string loadInfo) => SetProgressInfoStep(loadedPercent, loadInfo);

        public void SetProgressInfo(string progressInfo)
        {
            if (s_Info != null)
            {
                s_Info.Text = progressInfo;
            }
        }

        public void SetProgressInfoStep(int percent, string progressInfo)
        {
            SetProgressInfo(progressInfo);
            if (s_Progress != null)
            {
                s_Progress.Value = percent;
            }
        }

        public void SetRegistryPath(string sectionPath, string keyName)
        {
        }

        public void AddWelcomeScreenInfo(string info, int eventID, int infoType) => SetProgressInfo(info);

        public void CloseWelcomeScreen()
        {
            s_Window?.Close();
            s_Window = null;
        }
    }
}
