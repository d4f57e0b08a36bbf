/*
 * Binds the window to a MainViewModel, keeps a tray icon visible and turns the close button into a
 * prompt to exit, minimize to the tray or stay open. A left click on the tray icon brings a hidden
 * window back. Saving the monitor address and API key is gated behind a random four-digit code
 * that the user must type back.
 */
using AlarmButtonMonitorClient.Properties;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;

namespace AlarmButtonMonitorClient
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        #region Variables

        private NotifyIcon m_notifyIcon = new NotifyIcon();


        private ViewModel.MainViewModel m_viewModel;

        #endregion

        #region Constructors

        public MainWindow()
        {
            m_viewModel = new ViewModel.MainViewModel();
            // The view model is assigned before InitializeComponent, so bindings created while the
            // XAML loads already see it.
            DataContext = m_viewModel;
            InitializeComponent();
            m_notifyIcon.Icon = Resources.Icon;
            m_notifyIcon.Text = Title;
            m_notifyIcon.BalloonTipText = Title;
            m_notifyIcon.Visible = true;
            m_notifyIcon.MouseClick+= NotifyIconOnMouseClick;
        }

        #endregion

        #region Methods

        private async void MainWindow_OnClosing(object e, CancelEventArgs o)
        {
            // Close is cancelled before the first await because the handler returns to WPF there.
            // Any result other than Yes or minimize leaves the window open.
            o.Cancel = true;

            var result = await this.ShowMessageAsync("", "", MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary,
                new MetroDialogSettings() {NegativeButtonText = "No", AffirmativeButtonText = "Yes", FirstAuxiliaryButtonText= "Minimize to tray", ColorScheme = MetroDialogOptions.ColorScheme});

            switch (result)
            {
                case MessageDialogResult.Affirmative:
                    try
                    {
                        //system tray 
                        if (m_notifyIcon != null)
                        {
                            //hide notifyicon
                            m_notifyIcon.Visible = false;

                            m_notifyIcon.Dispose();
                        }
                    }
                    catch
                    {
                    }

                    // Ends the process directly instead of calling Close, which would raise this
                    // handler and prompt again.
                    Environment.Exit(0);

                    break;
                case MessageDialogResult.FirstAuxiliary:
                    //minimize to systray
                    WindowState = WindowState.Minimized;

                    // Hidden and removed from the taskbar, the window can only be restored through
                    // the tray icon's left click.
                    ShowInTaskbar = false;
                    Hide();
                    break;
            }
        }

        private void NotifyIconOnMouseClick(object e, MouseEventArgs o)
        {
            if (o.Button == MouseButtons.Left)
            {
                ShowInTaskbar = true;
                Show();
                // Restored after Show because the window was left minimized when it was hidden.
                WindowState = WindowState.Normal;
            }
        }

        private async void BtnStart_Click(object e, RoutedEventArgs o)
        {
            var random = new Random(DateTime.Now.Millisecond);

            // The upper bound is exclusive, so codes run from 1000 to 9998.
            var code = random.Next(1000, 9999);

            var result = await this.ShowInputAsync("Message", $"{"Enter Code"}{code}");

            // A cancelled or blank input returns without saving or showing a message.
            if (string.IsNullOrWhiteSpace(result))
            {
                return;
            }

            // Exact string match: for code 4821, input " 4821" fails.
            if (!result.Equals(code.ToString()))
            {
                await this.ShowMessageAsync("", "");
                return;
            }

            MainMonitorClient.Instance.SaveSetting(m_viewModel.MonitorArdess, m_viewModel.MonitorApiKey);

            await this.ShowMessageAsync("", "");
        }

        #endregion
    }
}
