/*
 * Shows a valve controller's current gain and timing parameters next to values stored in up to
 * five device archive slots, and draws a friction chart and a stiction chart comparing the two.
 * Initialize checks the definition, dims the panels behind a busy overlay, localizes the labels
 * and calls ReadControlParameters, which after a clean read goes on to UpdateList to fill the slot
 * list. A double-click on a listed slot runs GetButterflyValue, which reads that slot's four
 * archived values, pairs them with the current values parsed back from the text boxes and redraws
 * both charts. All three reads return in asynchronous callbacks and handle errors the same way: a
 * bad result with no diagnostics ends the callback as lost communication, while bad results that
 * carry diagnostics are joined into one message shown after the good values are applied.
 * LoadProgressbar and UnLoadProgressbar bracket each read, and every notification shown is
 * appended to one shared list.
 */
using System;
using System.Windows;
using System.Windows.Media;
using uFdiUIP.Core;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Delegates;
using uFdiUIP.Core.Log;
using ABB.CommonUX.Controls.Notification;
using uFdiUIP.DataTypes.Enums;
using uFdiUIP.DataTypes;
using System.Collections.Generic;
using System.Windows.Input;
using System.Collections.ObjectModel;
using IXVAVAN.ZALREVAN.UIP;

namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    public partial class ButterflyDiagnosticsControl : DataControl
    {
        #region Public members

        /// <summary>
        /// Holds the latest current/archived pairs for KP up/down and TV up/down. GetButterflyValue
        /// writes it one field at a time and then reads it to set the chart values. The constructor
        /// and Initialize each replace it with a new object.
        /// </summary>
        public ButterFlyDiagnosticsData DataPoints { get; set; }
        /// <summary>
        /// Read by OnMouseDoubleClick. Its Index picks the archive slot to load, and null or an
        /// Index of -1 means there is nothing to load.
        /// </summary>
        public HartDateTime SelectedHartDateTime { get; set; }
        /// <summary>
        /// Cleared and refilled by UpdateList with one entry per archive slot, in slot order. As an
        /// ObservableCollection, it reports each Clear and Add to any list bound to it.
        /// </summary>
        public ObservableCollection<HartDateTime> HartDateTimeItems { get; set; }
        #endregion

        #region Private members

        /// <summary>
        /// Set by Initialize from Definition. It is null when the cast fails, and in that case
        /// initialization stops.
        /// </summary>
        private ButterflyDiagnosticsControlDefinition butterflyDiagnosticsControlDefinition;
        /// <summary>
        /// Every notification built by DisplayNotificationMessage or DisplayErrorMessage is
        /// appended here just before it is shown. No code here removes entries.
        /// </summary>
        private List<Notification> notifications = new List<Notification>();
        #endregion

        /// <summary>
        ///  Constructor
        /// </summary>
        public ButterflyDiagnosticsControl()
        {
            InitializeComponent();
            // Makes this control the binding source, so XAML bindings resolve against its public
            // properties such as HartDateTimeItems and SelectedHartDateTime.
            this.DataContext = this;
            DataPoints = new ButterFlyDiagnosticsData();
            // Created here so the collection exists for bindings before UpdateList first fills it.
            HartDateTimeItems = new ObservableCollection<HartDateTime>();
        }
        #region Initialization
        /// <summary>
        ///  Initialization method
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // The 'as' cast yields null instead of throwing when Definition is another type or is
            // null, so the check below handles both cases.
            butterflyDiagnosticsControlDefinition = Definition as ButterflyDiagnosticsControlDefinition;

            if (butterflyDiagnosticsControlDefinition == null)
            {
                //Logging 
                _Log.Error(string.Format("ButterflyDiagnostics :: Initialize : Failed to typecast Control definition {0} to ButterflyDiagnostics definition. ButterflyDiagnostics Definition is Null", Definition), LogType.FileOnly);
                // Returns before the overlay, labels or any read are set up, so the control stays
                // unlocalized and never reads from the device.
                return;
            }
            // Starts all current/archived values from their defaults before any slot is loaded in
            // this session.
            DataPoints = new ButterFlyDiagnosticsData();
            // The overlay disables and dims the panels before the read starts. The indicator text
            // is set after it because LoadProgressbar only changes visibility and appearance.
            LoadProgressbar();
            Indicator.Content = Device.ResourceProvider.GetString("res_Readparameters");
            ApplyButterflyDiagnosticsControlLabels();
            // Only starts the asynchronous read. Values, the archive list and the removal of the
            // overlay all happen later in its callback.
            ReadControlParameters();

        }

        #endregion

        #region Load methods

        /// <summary>
        /// Method to apply lables of controls
        /// </summary>
        public void ApplyButterflyDiagnosticsControlLabels()
        {
            #region ButterflyDiagnostics Page Labels

            // Every label text is a resource lookup. The archive labels reuse the same keys as the
            // current-value labels, and all four time-unit labels share "res_Ms".
            btnUpdateList.Content = Device.ResourceProvider.GetString("res_UpdateList");
            lblIncreased.Content = Device.ResourceProvider.GetString("res_Increased");
            lblDecreased.Content = Device.ResourceProvider.GetString("res_Decreased");
            lbValveStiction.Content = Device.ResourceProvider.GetString("res_ValveStiction");
            lbValveFriction.Content = Device.ResourceProvider.GetString("res_ValveFriction");
            gbDeviceArchiveLists.Header = Device.ResourceProvider.GetString("res_DeviceArchiveLists");
            grpCtrlParameter.Header = Device.ResourceProvider.GetString("res_CtrlParameter");
            lblKpUp.Content = Device.ResourceProvider.GetString("res_kpup");
            lblKpDown.Content = Device.ResourceProvider.GetString("res_kpdown");
            lblTvUp.Content = Device.ResourceProvider.GetString("res_tvup");
            lblTvDown.Content = Device.ResourceProvider.GetString("res_tvdown");
            lblKpUpArchive.Content = Device.ResourceProvider.GetString("res_kpup");
            lblKpDownArchive.Content = Device.ResourceProvider.GetString("res_kpdown");
            lblTvUpArchive.Content = Device.ResourceProvider.GetString("res_tvup");
            lblTvDownArchive.Content = Device.ResourceProvider.GetString("res_tvdown");
            lblTvupunit.Content = Device.ResourceProvider.GetString("res_Ms");
            lblTvdownunit.Content = Device.ResourceProvider.GetString("res_Ms");
            grpArchivedvalues.Header = Device.ResourceProvider.GetString("res_Archivedvalues");
            lblTvupAunit.Content = Device.ResourceProvider.GetString("res_Ms");
            lblTvdownAunit.Content = Device.ResourceProvider.GetString("res_Ms");
            txtInfo.Text = Device.ResourceProvider.GetString("res_Info");
            txtInfo1.Text = Device.ResourceProvider.GetString("res_Info1");

            #endregion
        }
        #endregion

        #region Read Methods

        /// <summary>
        ///  Read method to update control parameters 
        /// </summary>
        private void ReadControlParameters()
        {
            // Four specifiers, one per controller parameter. The callback matches results back to
            // them by exact Name, so these strings must match the names used in the Find calls
            // below.
            DpiList<ReadSpecifier> read_Rspecifiers = new DpiList<ReadSpecifier>();

            read_Rspecifiers.Add(new ReadSpecifier("Controller_pidParKPup"));
            read_Rspecifiers.Add(new ReadSpecifier("Controller_pidParKPdown"));
            read_Rspecifiers.Add(new ReadSpecifier("Controller_pidParTVup"));
            read_Rspecifiers.Add(new ReadSpecifier("Controller_pidParTVdown"));

            // The delegate runs when the read completes. Everything after this call depends on the
            // results it receives.
            Controller.ReadAsync(new OperationContext { OperationMode = OperationMode.Cyclic }, read_Rspecifiers, delegate (DpiList<ReadResult> readResponse)
            {
                // If the controller or its device is gone, the callback returns without touching
                // the UI, so the overlay stays as it was.
                if (Controller == null || Controller.Device == null)
                    return;

                // A null response restores the panels and logs the failure. No values are changed.
                if (readResponse == null)
                {
                    UnLoadProgressbar();
                    _Log.Error("Friction and Stiction Flags UIP :: ReadControlParameters : ReadAsync or ReadAsync.ResultCollection is Null.", LogType.FileOnly);
                    return;
                }
                // An empty result list skips all processing, including the chained UpdateList.
                if (readResponse.Count > 0)
                {
                    // faultMSG collects the detailed failure text and becomes the "info" argument
                    // shown by the View button. faultInfo is the visible notification message: the
                    // error-response text by default, replaced on lost communication.
                    string faultMSG = string.Empty;
                    string faultInfo = Device.ResourceProvider.GetString("res_ErrorResponseMsg");
                    bool readError = false;
                    foreach (var result in readResponse)
                    {
                        // A bad result with no diagnostic info is treated as lost communication.
                        // The confirmation is shown at once and the callback returns, so later
                        // results, the text boxes and UpdateList are all skipped.
                        if (result.IsStatusBad() && result.DiagnosticInfo == null)
                        {
                            faultMSG = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                            faultInfo = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                            _Log.Error("Friction and Stiction Flags UIP - Communication Lost", LogType.FileOnly);
                            readError = true;
                            UnLoadProgressbar();
                            DisplayNotificationMessage(faultMSG, faultInfo, "ErrorConfirmation");

                            return;
                        }
                        else if (result.IsStatusBad() && result.DiagnosticInfo != null)
                        {
                            _Log.Error("Friction and Stiction Flags UIP - Read Failed for Param: " + result.Name + ", Error: "
                                + result.DiagnosticInfo.ErrorText.Text, LogType.FileOnly);

                            if (readError)
                                faultMSG = faultMSG + ";" + Device.ResourceProvider.GetString("res_param") + result.Name
                                    + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                            else
                                faultMSG = Device.ResourceProvider.GetString("res_ReadFailedMsg") + result.Name + ", "
                                    + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                            // The loop keeps going so every failure is collected.
                            // UnLoadProgressbar only sets fixed values, so calling it once per
                            // failure leaves the same state.
                            readError = true;
                            UnLoadProgressbar();
                        }
                    }

                    #region ButterflyDiagnostics 

                    // Each value is found by exact name and shown with one decimal ("F1"), so
                    // 12.345 becomes "12.3". A null value leaves that text box as it was.
                    var result0 = readResponse.Find(R => R.Name.Equals("Controller_pidParKPup"));
                    if (result0.GetValue() != null)
                    {
                        txtKpUp.Text = Convert.ToDouble(result0.GetValue()).ToString("F1");
                    }

                    var result1 = readResponse.Find(R => R.Name.Equals("Controller_pidParKPdown"));
                    if (result1.GetValue() != null)
                    {
                        txtKpDown.Text = Convert.ToDouble(result1.GetValue()).ToString("F1");
                    }

                    var result2 = readResponse.Find(R => R.Name.Equals("Controller_pidParTVup"));
                    if (result2.GetValue() != null)
                    {
                        txtTvUp.Text = Convert.ToDouble(result2.GetValue()).ToString("F1");
                    }

                    var result3 = readResponse.Find(R => R.Name.Equals("Controller_pidParTVdown"));
                    if (result3.GetValue() != null)
                    {
                        txtTvDown.Text = Convert.ToDouble(result3.GetValue()).ToString("F1");
                    }

                    // With failures, the values that did arrive stay in the text boxes, but the
                    // list is not refreshed. Without failures, UpdateList runs next, after the
                    // current values are in the text boxes that GetButterflyValue later parses.
                    if (readError)
                    {
                        DisplayNotificationMessage(faultMSG, faultInfo, "ErrorConfirmation");
                        return;
                    }
                    else
                    {
                        UpdateList();
                    }

                    #endregion


                }
            });
        }
        #endregion

        #region Miscellaneous Methods

        /// <summary>
        /// Method to Load Progressbar
        /// </summary>
        private void LoadProgressbar()
        {
            //Show progress bar
            grpProgressbar.Visibility = Visibility.Visible;
            // Disables and dims both panels to 0.2 opacity and shows the indicator and busy
            // animation, so the user cannot start another action while a read is running.
            dockPanel.IsEnabled = false;
            gbDeviceArchiveLists.IsEnabled = false;
            Indicator.Visibility = Visibility.Visible;
            BusyIndicator.Visibility = Visibility.Visible;
            dockPanel.Opacity = 0.2;
            gbDeviceArchiveLists.Opacity = 0.2;
            dockPanel.Background = Brushes.Transparent;
            gbDeviceArchiveLists.Background = Brushes.Transparent;
        }

        /// <summary>
        /// Method to UnLoad Progressbar
        /// </summary>
        private void UnLoadProgressbar()
        {
            //Hide progress bar
            grpProgressbar.Visibility = Visibility.Collapsed;
            // Undoes LoadProgressbar, with panels set back to 0.8 opacity. It only assigns fixed
            // values, so repeated or unpaired calls leave the same state.
            dockPanel.IsEnabled = true;
            gbDeviceArchiveLists.IsEnabled = true;
            Indicator.Visibility = Visibility.Collapsed;
            BusyIndicator.Visibility = Visibility.Collapsed;
            dockPanel.Opacity = 0.8;
            gbDeviceArchiveLists.Opacity = 0.8;
            dockPanel.Background = Brushes.Transparent;
            gbDeviceArchiveLists.Background = Brushes.Transparent;
        }
        /// <summary>
        ///  Method to notification messages in notification bar
        /// </summary>
        /// <param name="info"> Error text </param>
        /// <param name="msg"> String resource </param>
        /// <param name="notificationType"> Notification type </param>
        private void DisplayNotificationMessage(string info, string msg, string notificationType)
        {
            // For "Warning", "Success", "Error" and "Information", msg is a resource key that gets
            // looked up, and info is ignored. For "ErrorConfirmation", msg is shown as given and
            // info is kept for the View button. Any other type shows a notification with default
            // settings.
            try
            {
                Notification notification = new Notification();
                switch (notificationType)
                {
                    case "Warning":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Warning;
                        break;

                    case "Success":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Success;
                        break;

                    case "Error":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Alarm;
                        break;

                    case "Information":
                        notification.TimeOut = 5000;
                        notification.Message = Device.ResourceProvider.GetString(msg);
                        notification.Type = NotificationType.Notification;
                        notification.Severity = NotificationSeverity.Information;
                        break;

                    case "ErrorConfirmation":
                        // Uses the largest int timeout, while the other types use 5000, so this
                        // confirmation remains far longer than the plain notifications.
                        notification.TimeOut = Int32.MaxValue;
                        notification.Message = msg;
                        notification.Type = NotificationType.Confirmation;
                        notification.Severity = NotificationSeverity.Alarm;
                        notification.PrimaryButton = new Tuple<string, Action>
                            (Device.ResourceProvider.GetString("res_Viewbtn"), () => PrimaryButton_Click(info));
                        break;
                    default:
                        break;
                }
                // The notification is recorded in the shared list before it is shown.
                notifications.Add(notification);
                notification.Show();
            }
            catch (Exception ex)
            {
                // If building or showing the notification throws, a generic error notification is
                // shown instead. DisplayErrorMessage has its own catch, so a second failure does
                // not escape, and the panels are still restored.
                DisplayErrorMessage(Device.ResourceProvider.GetString("res_UnexpectedErrorMsg"));
                _Log.Error("ButterflyDiagnosticsControl :: DisplayNotificationMessage" + ex.StackTrace, LogType.FileOnly);
                UnLoadProgressbar();
            }
        }

        private void PrimaryButton_Click(string msg)
        {
            // Shows the detail text passed as info, with the localized error-response title and a
            // warning icon.
            MessageBox.Show(msg, Device.ResourceProvider.GetString("res_ErrorResponseMsg"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        /// <summary>
        /// Method to display Error messages on notification bar
        /// </summary>
        /// <param name="infoMsg"></param>
        private void DisplayErrorMessage(string infoMsg)
        {
            try
            {
                // Unlike DisplayNotificationMessage, the message is used as given, so callers pass
                // an already localized string.
                Notification notification = new Notification
                {
                    TimeOut = 5000,
                    Message = infoMsg,
                    Type = NotificationType.Notification,
                    Severity = NotificationSeverity.Alarm
                };
                notifications.Add(notification);
                notification.Show();
            }
            catch (Exception ex)
            {
                // This catch logs only ex.Message, through EnterBlockMessage, and then restores
                // the panels.
                _Log.EnterBlockMessage("ButterflyDiagnosticsControl :: DisplayErrorMessage" + ex.Message, LogType.FileOnly);
                UnLoadProgressbar();
            }
        }
        #endregion

        #region Events

        /// <summary>
        ///  Click event handler to update the devoice archive list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnUpdateListClick(object sender, RoutedEventArgs e)
        {
            // Re-reads the whole archive slot list. It does not re-read the current controller
            // parameters.
            UpdateList();
        }

        /// <summary>
        /// Update method to update the device archive list
        /// </summary>
        private void UpdateList()
        {
            // Shows the overlay and clears the list before the read, so old slot entries disappear
            // while the new ones are loading.
            LoadProgressbar();
            Indicator.Content = Device.ResourceProvider.GetString("res_UpdateListInProgress");
            HartDateTimeItems.Clear();

            #region Form the read specifer list

            DpiList<ReadSpecifier> read_Rspecifiers = new DpiList<ReadSpecifier>();
            // Builds ten specifiers, alternating date and time per slot. For i = 3 this adds
            // "CrtlParamArchiveDate_3" and then "CrtlParamArchiveTime_3".
            for (int i = 0; i < 5; i++)
            {
                read_Rspecifiers.Add(new ReadSpecifier("CrtlParamArchiveDate" + "_" + i.ToString()));
                read_Rspecifiers.Add(new ReadSpecifier("CrtlParamArchiveTime" + "_" + i.ToString()));
            }
            #endregion

            Controller.ReadAsync(new OperationContext { OperationMode = OperationMode.Cyclic }, read_Rspecifiers, delegate (DpiList<ReadResult> readResponse)
            {
                // Same silent return as in ReadControlParameters: the overlay is left unchanged if
                // the controller or device is gone.
                if ((Controller == null) || (Controller.Device == null))
                {
                    return;
                }

                if (readResponse == null)
                {
                    UnLoadProgressbar();
                    _Log.Error("OnUpdateListClick : ReadAsync or ReadAsync.ResultCollection is Null.", LogType.FileOnly);
                    return;
                }

                if (readResponse.Count > 0)
                {
                    bool readError = false;
                    string faultMSG = string.Empty;
                    string faultInfo = Device.ResourceProvider.GetString("res_ErrorResponseMsg");
                    // Same error collection as in ReadControlParameters, except that later
                    // failures are joined with ";\n" so each starts a new line, and the first has
                    // two spaces after res_ReadFailedMsg.
                    foreach (var result in readResponse)
                    {
                        if (result.IsStatusBad() && result.DiagnosticInfo == null)
                        {
                            faultMSG = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                            faultInfo = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                            _Log.Error("ButterflyDiagnostics UIP - Communication Lost", LogType.FileOnly);
                            UnLoadProgressbar();
                            readError = true;
                            DisplayNotificationMessage(faultMSG, faultInfo, "ErrorConfirmation");
                            return;
                        }
                        else if (result.IsStatusBad() && result.DiagnosticInfo != null)
                        {
                            _Log.Error("Butterfly Archive List Parameters - Read Failed for Param: " + result.Name + ", Error: "
                                + result.DiagnosticInfo.ErrorText.Text, LogType.FileOnly);

                            if (readError)
                                faultMSG = faultMSG + ";\n" + Device.ResourceProvider.GetString("res_param") + result.Name
                                    + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                            else
                                faultMSG = Device.ResourceProvider.GetString("res_ReadFailedMsg") + "  " + result.Name + ", "
                                    + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                            readError = true;
                            UnLoadProgressbar();
                        }
                    }

                    #region Development

                    // The try covers every conversion below. Any exception leaves the entries
                    // added so far, shows a generic error and restores the panels.
                    try
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            // Both results of slot i are found by exact name. If the time result
                            // is missing, the GetValue call on it throws, and the catch handles
                            // it.
                            var result0 = readResponse.Find(R => R.Name.Equals("CrtlParamArchiveDate" + "_" + i.ToString()));
                            var result1 = readResponse.Find(R => R.Name.Equals("CrtlParamArchiveTime" + "_" + i.ToString()));

                            // Convert.ToInt64 of a null value gives 0, which formats as
                            // "00:00:00".
                            string date = GetBufferTime(Convert.ToInt64(result1.GetValue()));
                            // Convert.ToDateTime of null gives DateTime.MinValue (year 1), so
                            // missing and default dates count as empty. Only a year after 1900
                            // adds a dated entry carrying slot index i.
                            if (Convert.ToDateTime(result0?.GetValue()).Year > 1900)
                            {
                                HartDateTimeItems.Add(new HartDateTime(i, Convert.ToDateTime(result0.GetValue()), date));
                            }
                            else
                            {
                                // Empty slots are numbered from 1 with a leading space: slot i = 2
                                // shows " EMPTY ARCHIVE 3". This constructor receives no slot
                                // index.
                                HartDateTimeItems.Add(new HartDateTime($" {"EMPTY ARCHIVE"} {i + 1}"));
                            }
                        }

                        // With failures, the list is still filled from whatever values arrived,
                        // and the confirmation replaces the success message.
                        if (readError)
                        {
                            DisplayNotificationMessage(faultMSG, faultInfo, "ErrorConfirmation");
                            return;
                        }
                        else
                        {
                            // "res_UpdateListInComplete" is a resource key that the "Success"
                            // branch looks up. The empty info argument is not used by that branch.
                            DisplayNotificationMessage("", "res_UpdateListInComplete", "Success");
                            UnLoadProgressbar();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Generic error text, panels restored, and the stack trace logged under
                        // the OnUpdateListClick name.
                        DisplayErrorMessage(Device.ResourceProvider.GetString("res_UnexpectedErrorMsg"));
                        UnLoadProgressbar();
                        _Log.Error("ButterflyDiagnosticsControl :: OnUpdateListClick" + ex.StackTrace, LogType.FileOnly);
                    }
                    #endregion


                }
            });
        }

        /// <summary>
        /// Method to Update the Time Buffer list from Buffer Value
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private string GetBufferTime(long time)
        {
            string str = string.Empty;
            // Integer-divides the raw value by 32 and treats the quotient as milliseconds. For
            // example, 3,456,000 / 32 = 108,000 ms, which gives "00:01:48". A quotient above
            // int.MaxValue makes Convert.ToInt32 throw OverflowException.
            int ms = Convert.ToInt32(time / 32);
            // "hh" prints only the hours component (0–23), so whole days are dropped. A raw value
            // of 2,880,000,000 gives 90,000,000 ms (25 h), which shows as "01:00:00".
            str = TimeSpan.FromMilliseconds(ms).ToString(@"hh\:mm\:ss");
            return str;
        }

        /// <summary>
        ///  On Double Click event handler for device archive list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // With no selection, or an entry whose Index is -1, there is nothing to read. The
            // panels are restored, even if no overlay was showing, and the method returns.
            if (SelectedHartDateTime == null || SelectedHartDateTime.Index == -1)
            {
                UnLoadProgressbar();
                return;
            }
            LoadProgressbar();
            Indicator.Content = Device.ResourceProvider.GetString("res_UpdateListInProgress");
            // The selected entry's Index is the archive slot number 0–4 that UpdateList stored.
            GetButterflyValue(SelectedHartDateTime.Index);
        }

        /// <summary>
        /// Method to get the Butterfly values for the selected date and time.
        /// </summary>
        /// <param name="index"></param>
        internal void GetButterflyValue(int index)
        {
            // Unlike the callbacks, this check restores the panels before returning, because it
            // runs after OnMouseDoubleClick has already shown the overlay.
            if (Controller == null || Controller.Device == null)
            {
                UnLoadProgressbar();
                _Log.Error("ButterflyDiagnosticsControl :: GetButterflyValue:Device object is null", LogType.FileOnly);
                return;
            }

            #region Form the read specifier collection

            // Each slot maps to four consecutive archive names starting at slot × 9 (0, 9, 18, 27,
            // 36). The callback reads them in the order KP up, KP down, TV up, TV down. An index
            // outside 0–4 adds no specifiers.
            DpiList<ReadSpecifier> diagnosticsReadRspecifiers = new DpiList<ReadSpecifier>();

            if (index == 0)
            {
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_0"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_1"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_2"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_3"));
            }
            else if (index == 1)
            {
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_9"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_10"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_11"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_12"));

            }
            else if (index == 2)
            {
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_18"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_19"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_20"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_21"));
            }
            else if (index == 3)
            {
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_27"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_28"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_29"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_30"));

            }
            else if (index == 4)
            {
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_36"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_37"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_38"));
                diagnosticsReadRspecifiers.Add(new ReadSpecifier("ControlParameterArchive_39"));

            }
            #endregion

            // The callback captures index and uses it again to pick the same four names it
            // requested.
            Controller.ReadAsync(new OperationContext { OperationMode = OperationMode.Cyclic }, diagnosticsReadRspecifiers, delegate (DpiList<ReadResult> readResponse)
            {
                // Returns silently, as in the other callbacks, leaving the overlay as it is.
                if ((Controller == null) || (Controller.Device == null))
                {
                    return;
                }

                if (readResponse == null)
                {
                    UnLoadProgressbar();
                    _Log.Error("GetButterflyValue : ReadAsync or ReadAsync.ResultCollection is Null.", LogType.FileOnly);
                    return;
                }

                if (readResponse.Count > 0)
                {
                    bool readError = false;
                    string faultMSG = string.Empty;
                    string faultInfo = Device.ResourceProvider.GetString("res_ErrorResponseMsg");
                    // Same error collection as in UpdateList, with ";\n" between failures.
                    foreach (var result in readResponse)
                    {
                        if (result.IsStatusBad() && result.DiagnosticInfo == null)
                        {
                            faultMSG = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                            faultInfo = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                            _Log.Error("ButterflyDiagnostics UIP - Communication Lost", LogType.FileOnly);
                            UnLoadProgressbar();
                            readError = true;
                            DisplayNotificationMessage(faultMSG, faultInfo, "ErrorConfirmation");
                            return;
                        }
                        else if (result.IsStatusBad() && result.DiagnosticInfo != null)
                        {
                            _Log.Error("Butterfly Archive List Parameters - Read Failed for Param: " + result.Name + ", Error: "
                                + result.DiagnosticInfo.ErrorText.Text, LogType.FileOnly);

                            if (readError)
                                faultMSG = faultMSG + ";\n" + Device.ResourceProvider.GetString("res_param") + result.Name
                                    + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                            else
                                faultMSG = Device.ResourceProvider.GetString("res_ReadFailedMsg") + "  " + result.Name + ", "
                                    + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                            readError = true;
                            UnLoadProgressbar();

                        }
                    }

                    #region Development

                    try
                    {
                        if (index == 0)
                        {
                            var result0 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_0"));
                            if (result0?.GetValue() != null)
                            {
                                // Each current value is parsed back from its "F1" text box, so
                                // 12.34 read earlier is stored as 12.3. The archived value keeps
                                // full precision, while its text box shows one decimal. Fields are
                                // set only when the result has a value, so a missing value leaves
                                // the previous slot's numbers in DataPoints.
                                DataPoints.KPUpValue = Convert.ToDouble(txtKpUp.Text);
                                DataPoints.KPUpArchivedValue = Convert.ToDouble(result0.GetValue());
                                txtKpUpArchive.Text = Convert.ToDouble(result0.GetValue()).ToString("F1");
                            }

                            var result1 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_1"));
                            if (result1?.GetValue() != null)
                            {
                                DataPoints.KPDownValue = Convert.ToDouble(txtKpDown.Text);
                                DataPoints.KPDownArchivedValue = Convert.ToDouble(result1.GetValue());
                                txtKpDownArchive.Text = Convert.ToDouble(result1.GetValue()).ToString("F1");
                            }

                            var result2 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_2"));
                            if (result2?.GetValue() != null)
                            {
                                DataPoints.TVUpValue = Convert.ToDouble(txtTvUp.Text);
                                DataPoints.TVUpArchivedValue = Convert.ToDouble(result2.GetValue());
                                txtTvUpArchive.Text = Convert.ToDouble(result2.GetValue()).ToString("F1");
                            }

                            var result3 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_3"));
                            if (result3?.GetValue() != null)
                            {
                                DataPoints.TVDownValue = Convert.ToDouble(txtTvDown.Text);
                                DataPoints.TVDownArchivedValue = Convert.ToDouble(result3.GetValue());
                                txtTvDownArchive.Text = Convert.ToDouble(result3.GetValue()).ToString("F1");
                            }
                        }
                        else if (index == 1)
                        {
                            // Slot 1 uses archive names 9–12 with the same field order and rules
                            // as slot 0.
                            var result0 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_9"));
                            if (result0?.GetValue() != null)
                            {
                                DataPoints.KPUpValue = Convert.ToDouble(txtKpUp.Text);
                                DataPoints.KPUpArchivedValue = Convert.ToDouble(result0.GetValue());
                                txtKpUpArchive.Text = Convert.ToDouble(result0.GetValue()).ToString("F1");
                            }

                            var result1 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_10"));
                            if (result1?.GetValue() != null)
                            {
                                DataPoints.KPDownValue = Convert.ToDouble(txtKpDown.Text);
                                DataPoints.KPDownArchivedValue = Convert.ToDouble(result1.GetValue());
                                txtKpDownArchive.Text = Convert.ToDouble(result1.GetValue()).ToString("F1");
                            }

                            var result2 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_11"));
                            if (result2?.GetValue() != null)
                            {
                                DataPoints.TVUpValue = Convert.ToDouble(txtTvUp.Text);
                                DataPoints.TVUpArchivedValue = Convert.ToDouble(result2.GetValue());
                                txtTvUpArchive.Text = Convert.ToDouble(result2.GetValue()).ToString("F1");
                            }

                            var result3 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_12"));
                            if (result3?.GetValue() != null)
                            {
                                DataPoints.TVDownValue = Convert.ToDouble(txtTvDown.Text);
                                DataPoints.TVDownArchivedValue = Convert.ToDouble(result3.GetValue());
                                txtTvDownArchive.Text = Convert.ToDouble(result3.GetValue()).ToString("F1");
                            }

                        }
                        else if (index == 2)
                        {
                            // Slot 2 uses archive names 18–21 in the same way.
                            var result0 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_18"));
                            if (result0?.GetValue() != null)
                            {
                                DataPoints.KPUpValue = Convert.ToDouble(txtKpUp.Text);
                                DataPoints.KPUpArchivedValue = Convert.ToDouble(result0.GetValue());
                                txtKpUpArchive.Text = Convert.ToDouble(result0.GetValue()).ToString("F1");
                            }

                            var result1 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_19"));
                            if (result1?.GetValue() != null)
                            {
                                DataPoints.KPDownValue = Convert.ToDouble(txtKpDown.Text);
                                DataPoints.KPDownArchivedValue = Convert.ToDouble(result1.GetValue());
                                txtKpDownArchive.Text = Convert.ToDouble(result1.GetValue()).ToString("F1");
                            }

                            var result2 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_20"));
                            if (result2?.GetValue() != null)
                            {
                                DataPoints.TVUpValue = Convert.ToDouble(txtTvUp.Text);
                                DataPoints.TVUpArchivedValue = Convert.ToDouble(result2.GetValue());
                                txtTvUpArchive.Text = Convert.ToDouble(result2.GetValue()).ToString("F1");
                            }

                            var result3 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_21"));
                            if (result3?.GetValue() != null)
                            {
                                DataPoints.TVDownValue = Convert.ToDouble(txtTvDown.Text);
                                DataPoints.TVDownArchivedValue = Convert.ToDouble(result3.GetValue());
                                txtTvDownArchive.Text = Convert.ToDouble(result3.GetValue()).ToString("F1");
                            }

                        }
                        else if (index == 3)
                        {
                            // Slot 3 uses archive names 27–30 in the same way.
                            var result0 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_27"));
                            if (result0?.GetValue() != null)
                            {
                                DataPoints.KPUpValue = Convert.ToDouble(txtKpUp.Text);
                                DataPoints.KPUpArchivedValue = Convert.ToDouble(result0.GetValue());
                                txtKpUpArchive.Text = Convert.ToDouble(result0.GetValue()).ToString("F1");
                            }

                            var result1 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_28"));
                            if (result1?.GetValue() != null)
                            {
                                DataPoints.KPDownValue = Convert.ToDouble(txtKpDown.Text);
                                DataPoints.KPDownArchivedValue = Convert.ToDouble(result1.GetValue());
                                txtKpDownArchive.Text = Convert.ToDouble(result1.GetValue()).ToString("F1");
                            }

                            var result2 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_29"));
                            if (result2?.GetValue() != null)
                            {
                                DataPoints.TVUpValue = Convert.ToDouble(txtTvUp.Text);
                                DataPoints.TVUpArchivedValue = Convert.ToDouble(result2.GetValue());
                                txtTvUpArchive.Text = Convert.ToDouble(result2.GetValue()).ToString("F1");
                            }

                            var result3 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_30"));
                            if (result3?.GetValue() != null)
                            {
                                DataPoints.TVDownValue = Convert.ToDouble(txtTvDown.Text);
                                DataPoints.TVDownArchivedValue = Convert.ToDouble(result3.GetValue());
                                txtTvDownArchive.Text = Convert.ToDouble(result3.GetValue()).ToString("F1");
                            }

                        }
                        else if (index == 4)
                        {
                            // Slot 4 uses archive names 36–39 in the same way.
                            var result0 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_36"));
                            if (result0?.GetValue() != null)
                            {
                                DataPoints.KPUpValue = Convert.ToDouble(txtKpUp.Text);
                                DataPoints.KPUpArchivedValue = Convert.ToDouble(result0.GetValue());
                                txtKpUpArchive.Text = Convert.ToDouble(result0.GetValue()).ToString("F1");
                            }

                            var result1 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_37"));
                            if (result1?.GetValue() != null)
                            {
                                DataPoints.KPDownValue = Convert.ToDouble(txtKpDown.Text);
                                DataPoints.KPDownArchivedValue = Convert.ToDouble(result1.GetValue());
                                txtKpDownArchive.Text = Convert.ToDouble(result1.GetValue()).ToString("F1");
                            }

                            var result2 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_38"));
                            if (result2?.GetValue() != null)
                            {
                                DataPoints.TVUpValue = Convert.ToDouble(txtTvUp.Text);
                                DataPoints.TVUpArchivedValue = Convert.ToDouble(result2.GetValue());
                                txtTvUpArchive.Text = Convert.ToDouble(result2.GetValue()).ToString("F1");
                            }

                            var result3 = readResponse.Find(R => R.Name.Equals("ControlParameterArchive_39"));
                            if (result3?.GetValue() != null)
                            {
                                DataPoints.TVDownValue = Convert.ToDouble(txtTvDown.Text);
                                DataPoints.TVDownArchivedValue = Convert.ToDouble(result3.GetValue());
                                txtTvDownArchive.Text = Convert.ToDouble(result3.GetValue()).ToString("F1");
                            }

                        }

                        // With failures, DataPoints and the archive text boxes are already
                        // updated, but neither chart is redrawn.
                        if (readError)
                        {
                            DisplayNotificationMessage(faultMSG, faultInfo, "ErrorConfirmation");
                            return;
                        }
                        else
                        {
                            // Friction chart: the left pair is KP up (current, archived) and the
                            // right pair is KP down (current, archived).
                            valveFriction.LeftUpValue = DataPoints.KPUpValue;
                            valveFriction.LeftDownValue = DataPoints.KPUpArchivedValue;
                            valveFriction.RightUpValue = DataPoints.KPDownValue;
                            valveFriction.RightDownValue = DataPoints.KPDownArchivedValue;
                            // When both archived KP values are exactly 0, all four chart values
                            // are zeroed, even the current ones. For example, current 12.3 and 8.0
                            // with archived 0 and 0 draw as four zeros.
                            if (DataPoints.KPUpArchivedValue == 0 && DataPoints.KPDownArchivedValue == 0)
                            {
                                valveFriction.LeftUpValue = 0.0;
                                valveFriction.LeftDownValue = 0.0;
                                valveFriction.RightUpValue = 0.0;
                                valveFriction.RightDownValue = 0.0;
                            }
                            // Drawn only after all four values are set, so the chart reflects the
                            // final values, including the zeroing.
                            valveFriction.DrawRectangle();

                            // Stiction chart: the left pair is TV up (current, archived) and the
                            // right pair is TV down (current, archived).
                            valveStiction.LeftUpValue = DataPoints.TVUpValue;
                            valveStiction.LeftDownValue = DataPoints.TVUpArchivedValue;
                            valveStiction.RightUpValue = DataPoints.TVDownValue;
                            valveStiction.RightDownValue = DataPoints.TVDownArchivedValue;
                            // Same zeroing rule as for friction, applied to the two archived TV
                            // values.
                            if (DataPoints.TVUpArchivedValue == 0 && DataPoints.TVDownArchivedValue == 0)
                            {
                                valveStiction.LeftUpValue = 0.0;
                                valveStiction.LeftDownValue = 0.0;
                                valveStiction.RightUpValue = 0.0;
                                valveStiction.RightDownValue = 0.0;
                            }
                            valveStiction.DrawRectangle();

                            // Success is reported only after both charts are drawn. Then the
                            // panels are unlocked.
                            DisplayNotificationMessage("", "res_UpdateListInComplete", "Success");
                            UnLoadProgressbar();
                        }
                    }

                    catch (Exception ex)
                    {
                        // Generic error notification, panels restored, and the stack trace logged
                        // under the GetButterflyValue name.
                        DisplayErrorMessage(Device.ResourceProvider.GetString("res_UnexpectedErrorMsg"));
                        UnLoadProgressbar();
                        _Log.Error("ButterflyDiagnosticsControl :: GetButterflyValue" + ex.StackTrace, LogType.FileOnly);
                    }

                    #endregion


                }
            });
        }
        #endregion
    }
}
