/*
 * Backs the main window by exposing connection status, alarm and report history and location
 * commands as bindable properties that raise change notifications. Three handlers react to client
 * events for status changes, incoming alarms and incoming reports, and route their updates through
 * ThreadSafeInvoke. Alarms and failed reports can also raise a desktop notification through
 * PushManager. The handlers add to AlarmList and ReportList and call PushManager.ShowPush, so
 * those members need to be assigned before events arrive. Selecting tab 0 reloads the server host
 * and key from MainMonitorClient.Instance.setting.
 */
using AlarmButtonMonitorClient.Api;
using AlarmButtonMonitorClient.ClientApi;
using AlarmButtonMonitorClient.Model;
using AlarmButtonMonitorClient.Properties;
using AlarmButtonMonitorClient.View;
using CYSANIX.SimplePush;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;



namespace AlarmButtonMonitorClient.ViewModel
{
    public class MainViewModel : BaseViewModel
    {


        #region 속성

        private int selectedTabIndex;
        /// <summary>
        /// Tab index bound to the view; changing it notifies the view first and then may refresh
        /// the monitor fields.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }
            set
            {
                selectedTabIndex = value;
                OnPropertyChanged("SelectedTabIndex");

                // This runs on every assignment of 0, even when tab 0 is already selected, so any
                // edits in MonitorArdess or MonitorApiKey are replaced by the stored setting
                // values.
                if (selectedTabIndex == 0)
                {
                    MonitorArdess = MainMonitorClient.Instance.setting.ServerHost;
                    MonitorApiKey = MainMonitorClient.Instance.setting.Key;
                }
            }
        }


        private string monitorArdess;
        public string MonitorArdess
        {
            get { return monitorArdess; }
            set
            {
                monitorArdess = value;
                OnPropertyChanged("MonitorArdess");
            }
        }

        private string monitorApiKey;
        public string MonitorApiKey
        {
            get { return monitorApiKey; }
            set
            {
                monitorApiKey = value;
                OnPropertyChanged("MonitorApiKey");
            }
        }

        private string connectionStatus;
        public string ConnectionStatus
        {
            get { return connectionStatus; }
            set
            {
                connectionStatus = value;
                OnPropertyChanged("ConnectionStatus");
            }
        }

        /// <summary>
        /// Brush for the status text, chosen per status in MainClient_ConnectionStatus.
        /// </summary>
        private Brush connectionStatusColor;
        public Brush ConnectionStatusColor
        {
            get { return connectionStatusColor; }
            set
            {
                connectionStatusColor = value;
                OnPropertyChanged("ConnectionStatusColor");
            }
        }


        /// <summary>
        /// The setter swaps in a whole new collection, and MainClient_ReceiveAlarm adds to
        /// whichever instance is current at that moment.
        /// </summary>
        private ObservableCollection<AlarmHistoryItem> alarmList;
        public ObservableCollection<AlarmHistoryItem> AlarmList
        {
            get { return alarmList; }
            set
            {
                alarmList = value;
                OnPropertyChanged(nameof(AlarmList));
            }
        }


        /// <summary>
        /// Only receives reports whose IsFail flag is set; successful reports never reach this
        /// list.
        /// </summary>
        private ObservableCollection<ReportHistoryItem> reportList;
        public ObservableCollection<ReportHistoryItem> ReportList
        {
            get { return reportList; }
            set
            {
                reportList = value;
                OnPropertyChanged(nameof(ReportList));
            }
        }



        /// <summary>
        /// Row selected in the alarm list, held for the view binding.
        /// </summary>
        private AlarmHistoryItem alarmItemSelect;
        public AlarmHistoryItem AlarmItemSelect
        {
            get { return alarmItemSelect; }
            set
            {
                alarmItemSelect = value;
                OnPropertyChanged("AlarmItemSelect");
            }
        }

        private ReportHistoryItem reportItemSelect;
        public ReportHistoryItem ReportItemSelect
        {
            get { return reportItemSelect; }
            set
            {
                reportItemSelect = value;
                OnPropertyChanged("ReportItemSelect");
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Each command is built on first read and cached, so every later read returns the same
        /// instance.
        /// </summary>
        private ICommand locationOpen;
        public ICommand LocationOpen
        {
            get
            {
                if (locationOpen == null)
                {
                    locationOpen = new DelegateCommand(
                           param =>
                           {
                               var dataObject = param as AlarmHistoryItem;
                               // CanExecute allows any non-null parameter, so a parameter of
                               // another type or a location with IsEmpty set reaches here and does
                               // nothing.
                               if (dataObject != null)
                               {
                                   var location = dataObject.Location;
                                   if (!location.IsEmpty)
                                   {
                                       // Passes the Maps search URL, with the location's two
                                       // coordinates as the query, to Process.Start.
                                       Process.Start("https://www.google.com/maps/search/?api=1&query=" + location.Longitude + "," + location.Latitude + "");
                                   }
                               }
                           },
                           param =>
                           {
                               return (param == null) ? false : true;
                           });
                }

                return locationOpen;
            }
        }

        private ICommand locationCopy;
        public ICommand LocationCopy
        {
            get
            {
                if (locationCopy == null)
                {
                    locationCopy = new DelegateCommand(
                           param =>
                           {
                               var dataObject = param as AlarmHistoryItem;
                               if (dataObject != null)
                               {
                                   var location = dataObject.Location;
                                   if (!location.IsEmpty)
                                   {
                                       // The copied text is whatever the location's ToString
                                       // returns, not a URL.
                                       Clipboard.SetText(location.ToString());
                                   }
                               }
                           },
                           param =>
                           {
                               return (param == null) ? false : true;
                           });
                }

                return locationCopy;
            }
        }

        private ICommand locationCopyUrl;
        public ICommand LocationCopyUrl
        {
            get
            {
                if (locationCopyUrl == null)
                {
                    locationCopyUrl = new DelegateCommand(
                           param =>
                           {
                               var dataObject = param as AlarmHistoryItem;
                               if (dataObject != null)
                               {
                                   var location = dataObject.Location;
                                   if (!location.IsEmpty)
                                   {
                                       // Copies the same Maps search URL that LocationOpen opens,
                                       // instead of opening it.
                                       Clipboard.SetText("https://www.google.com/maps/search/?api=1&query=" + location.Longitude + "," + location.Latitude + "");
                                   }
                               }
                           },
                           param =>
                           {
                               return (param == null) ? false : true;
                           });
                }

                return locationCopyUrl;
            }
        }
        #endregion


        #region SimplePush

        /// <summary>
        /// Used by both receive handlers to show desktop notifications.
        /// </summary>
        private PushManager PushManager;

        #endregion

        #region Event
        /// <summary>
        /// Maps each ClientStatus to a resource string and a brush; Auth gets White and every other
        /// listed status Black, while an unlisted value leaves the previous text and brush in
        /// place.
        /// </summary>
        private void MainClient_ConnectionStatus(object sender, ClientStatusArgs e)
        {

            ThreadSafeInvoke(() =>
            {
                switch (e.ConnectionStatus)
                {
                    case ClientStatus.Connection:
                        {
                            ConnectionStatus = Properties.Resources.StatusConnection;
                            ConnectionStatusColor = Brushes.Black;
                            break;
                        }
                    case ClientStatus.Connected:
                        {
                            ConnectionStatus = Properties.Resources.StatusConnected;
                            ConnectionStatusColor = Brushes.Black;
                            break;
                        }
                    case ClientStatus.Disconnect:
                        {
                            ConnectionStatus = Properties.Resources.StatusDisconnect;
                            ConnectionStatusColor = Brushes.Black;
                            break;
                        }

                    case ClientStatus.Auth:
                        {
                            ConnectionStatus = Properties.Resources.StatusAuth;
                            ConnectionStatusColor = Brushes.White;
                            break;
                        }
                    case ClientStatus.ErrorConnected:
                        {
                            ConnectionStatus = Properties.Resources.StatusErrorConnected;
                            ConnectionStatusColor = Brushes.Black;
                            break;
                        }
                    case ClientStatus.ErrorAuth:
                        {
                            ConnectionStatus = Properties.Resources.StatusErrorAuth;
                            ConnectionStatusColor = Brushes.Black;
                            break;
                        }
                }

            });
        }

        /// <summary>
        /// Runs on each received alarm: builds a notification, shows it only for app alarms, and
        /// always records a copy in AlarmList.
        /// </summary>
        private void MainClient_ReceiveAlarm(object sender, AlarmHistoryItem data)
        {

            ThreadSafeInvoke(() =>
            {
                // Dispatcher.Invoke is synchronous, so the notification is built and possibly
                // shown before the list is updated below.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Action openMap = null;
                    // With an empty location openMap stays null, so the notification is built
                    // without a map action.
                    if (!data.Location.IsEmpty)
                    {
                        openMap = () =>
                        {
                            Process.Start("https://www.google.com/maps/search/?api=1&query=" + data.Location.Longitude + "," + data.Location.Latitude + "");
                        };
                    }

                    // A null, empty or whitespace name shows as "Unknown" in the notification
                    // only; the list entry below keeps the original name.
                    string content = string.IsNullOrWhiteSpace(data.Name) ? "Unknown" : data.Name;

                    var push = ItemPush.Build(openMap)
                                       .SetIcon(Properties.Resources.AlarmEmergency_Icon)
                                       .SetTitle(Properties.Resources.AlarmMessageOpen)
                                       .SetTitleColor(System.Drawing.Color.Crimson)
                                       .SetContent(content)
                                       .SetLinkTitle(Properties.Resources.AlarmMessageLinkOpen)
                                       .SetLinkColor(System.Drawing.Color.DeepSkyBlue);

                    // Alarms whose IsApp flag is false get no notification but are still added to
                    // the list.
                    if (data.IsApp)
                    {
                        PushManager.ShowPush(push);
                    }
                });

                // Adds a new item rather than the received one, carrying only DeviceID, Name and
                // Location, with Index set to -1 and every other field left at its default.
                AlarmList.Add(new AlarmHistoryItem()
                {
                    Index = -1,
                    DeviceID = data.DeviceID,
                    Name = data.Name,
                    Location = data.Location
                });


            });

        }


        /// <summary>
        /// Runs on each received report; only failed reports produce a notification and a list
        /// entry.
        /// </summary>
        private void MainClient_ReceiveReport(object sender, ReportHistoryItem data)
        {

            ThreadSafeInvoke(() =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    string message;
                    // Without a name the text becomes the ReportFail resource, a newline, then the
                    // phone number; for example a blank name and phone "010" gives ReportFail
                    // followed by "010" on the next line.
                    if (string.IsNullOrWhiteSpace(data.Name))
                    {
                        message = Properties.Resources.ReportFail + "\n" + data.Phone;
                    }
                    else
                    {
                        message = data.Name;
                    }

                    if (data.IsFail)
                    {

                        // Built with a null action and no link title, unlike the alarm
                        // notification.
                        PushManager.ShowPush(ItemPush.Build(null)
                                    .SetIcon(Properties.Resources.AlarmEmergency_Icon)
                                    .SetTitle("Report")
                                    .SetTitleColor(System.Drawing.Color.Crimson)
                                    .SetContent(message));
                    }
                });

                // Checked again outside the dispatcher block so that only failed reports are
                // stored; the received object itself is added, not a copy.
                if (data.IsFail)
                {
                    ReportList.Add(data);
                }
            });
        }
        #endregion


    }
}
