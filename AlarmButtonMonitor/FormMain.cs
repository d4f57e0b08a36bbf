/*
 * Main window of the alarm button monitor. It builds a push manager, reads the shared app config
 * and creates five view-model objects, each given this form, then forwards menu, list, tab and
 * tray events to them. EventList_Add is the form's own logic: it appends colored, timestamped rows
 * to the events list. A user close only hides the window to the tray, and LastFormState carries
 * the window state across that hide so the tray menu can restore it.
 */
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.ViewModel;
using CYSANIX.ComputerProperties;
using CYSANIX.SimplePush;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static AlarmButtonMonitor.ViewModel.MainModel;

namespace AlarmButtonMonitor {
	public partial class FormMain : Form {
		public AlarmMonitor monitor;
		/// <summary>
		/// Saved in FormMain_FormClosing just before the window is minimized and hidden, and
		/// applied again by TrmenushowItem_Click.
		/// </summary>
		public FormWindowState LastFormState;

		public PushManager pushManager;
		/// <summary>
		/// The view models are readonly and assigned once in the constructor; every handler below
		/// assumes they are non-null.
		/// </summary>
		readonly ListButtons ViewModelButtons;
		readonly ListEvents ViewModelEvents;
		readonly ListAlarms ViewModelAlarms;
		readonly MapTest ViewModelMap;
		readonly ListReportStatus ViewModelReports;

		readonly AppConfig cfg;

		private IContainer components;
		public NotifyIcon trayIcon;
		public ToolStripStatusLabel toolStripStatusLabel1;
		public ToolStripStatusLabel lbButtonsCount;
		public StatusStrip statusStrip1;
		public MenuStrip menuStrip1;
		public ToolStripMenuItem toolStripMenuItem1;
		public ToolStripMenuItem menuaboutItem;
		public SplitContainer splitContainer1;
		public ListView listButtons;
		public ColumnHeader columnHeader1;
		public ColumnHeader columnHeader2;
		public ColumnHeader columnHeader3;
		public ColumnHeader columnHeader4;
		public ColumnHeader columnHeader5;
		public ColumnHeader columnHeader6;
		public ListView listEvents;
		public ColumnHeader columnHeader7;
		public ColumnHeader columnHeader8;
		public ColumnHeader columnHeader10;
		public ColumnHeader columnHeader12;
		public ToolStripMenuItem menuconfigItem;
		public ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem menuexitItem;
		public ContextMenuStrip contextButtonsList;
		public ToolStripMenuItem menubtneditItem;
		public ToolStripMenuItem menubtndellItem;
		public ToolStripStatusLabel toolStripStatusLabel6;
		public ToolStripStatusLabel lbSurgardStatus;
		public ToolStripStatusLabel toolStripStatusLabel2;
		public ToolStripStatusLabel lbAuthStat;
		public ContextMenuStrip contextTrayIcon;
		public ToolStripMenuItem trmenuconfigItem;
		public ToolStripSeparator toolStripSeparator2;
		public ToolStripMenuItem выходToolStripMenuItem;
		public ToolStripMenuItem trmenushowItem;
		public ToolStripSeparator toolStripSeparator3;
		public ToolStripMenuItem menubtncopyItem;
		public ToolStripMenuItem menubtncopybuffItem;
		public ToolStripMenuItem menubtncopyobjItem;
		public ColumnHeader columnHeader9;
		public ToolStripMenuItem отображениеToolStripMenuItem;
		public ToolStripMenuItem menushowactItem;
		public ToolStripMenuItem menushownoactItem;
		private TabControl tabControl1;
		private TabPage tabEvents;
		private TabPage tabAlarms;
		private Label label8;
		private DateTimePicker dtAlarmsDate;
		private ColumnHeader columnHeader11;
		private ColumnHeader columnHeader13;
		private ColumnHeader columnHeader14;
		private ColumnHeader columnHeader15;
		public GroupBox groupBox1;
		public ListView listAlarms;
		private ContextMenuStrip contextAlarmsList;
		public RadioButton rdOnly;
		public RadioButton rdAll;
		public Label lbAlarmObjectSelect;
		private ColumnHeader columnHeader16;
		private ToolStripMenuItem toolStripMenuItem2;
		private ToolStripMenuItem toolStripMenuItem3;
		private ToolStripMenuItem toolStripMenuItem4;
		private ToolStripMenuItem toolStripMenuItem5;
		public OpenFileDialog DialogOpenFile;
		private ToolStripMenuItem toolStripMenuItem6;
		private ToolStripMenuItem toolStripMenuItem7;
		private ToolStripStatusLabel toolStripStatusLabel3;
		public ToolStripStatusLabel lbApiStatus;
		private ToolStripMenuItem toolStripMenuItem8;
		private TabPage tabMap;
		private Label label1;
		private Button button1;
		private Button button2;
		private Label label2;
		private Label label3;
		private Label label4;
		private Label label5;
		public TextBox txtPositionLong;
		public TextBox txtPositionLat;
		public GMapControl gmap;
		public TextBox txtLong;
		public TextBox txtLat;
		public CheckBox chkSetLocationReceive;
		public CheckBox chkLocationWatch;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private RadioButton radioButton3;
		private RadioButton radioButton4;
		private RadioButton radioButton5;
		private ToolStripMenuItem toolStripMenuItem9;
		private ToolStripMenuItem toolStripMenuItem10;
		private ToolStripSeparator toolStripSeparator4;
		public ToolStripMenuItem menubtnaddItem;
		private ColumnHeader columnHeader17;
		private Button button3;
		private Label label6;
		private ImageList imageList1;
		public ToolStripMenuItem menuShowApp;
		public ToolStripMenuItem menushowPhones;
		public TextBox txtSearchObject;
		public ToolStripMenuItem menubtneditProfileItem;
		public ToolStripMenuItem menubtneditPointItem;
		private TabPage tabReports;
		public ListView listReports;
		private ColumnHeader columnHeader18;
		private ColumnHeader columnHeader19;
		private ColumnHeader columnHeader20;
		private ColumnHeader columnHeader21;
		public GroupBox groupBox2;
		public Label lbReportObjectSelect;
		private Label label7;
		private DateTimePicker dtReportDate;
		public RadioButton rdReportOnly;
		public RadioButton rdReportAll;

		public FormMain() {
			pushManager = new PushManager();

			cfg = AppConfig.Instance();

			// The view models are created only after InitializeComponent, so the controls on this
			// form already exist when each one receives the form reference.
			InitializeComponent();

			ViewModelButtons = new ListButtons(this);
			ViewModelEvents = new ListEvents(this);
			ViewModelAlarms = new ListAlarms(this);
			ViewModelMap = new ViewModel.MapTest(this);
			ViewModelReports = new ListReportStatus(this);
		}


		private void FormMain_Load(object sender, EventArgs e) {
			// Detaching tabMap removes the map tab from the tab control, so the indices tested in
			// TabControl1_SelectedIndexChanged are those of the tabs that remain.
			tabMap.Parent = null;
			trayIcon.Icon = this.Icon;
			// The tray icon is shown from the start because closing the window by the user only
			// hides it, and the icon is then the way back.
			trayIcon.Visible = true;
			radioButton3.Checked = true;
		}


		private void MenuexitItem_Click(object sender, EventArgs e) {
			Application.Exit();
		}

		/// <summary>
		/// Runs before the buttons context menu appears, letting the view model adjust the menu
		/// items first.
		/// </summary>
		private void ButtonslistContextMenuStrip_Opening(object sender, CancelEventArgs e) {
			ViewModelButtons.Menu_Open();
		}

		private void MenuaboutItem_Click(object sender, EventArgs e) {
			new FormAbout().ShowDialog();
		}

		private void MenuconfigItem_Click(object sender, EventArgs e) {
			new FormConfig().ShowDialog();
		}

		private void MenubtnaddItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_AddButton();
		}

		private void MenubtneditItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_Edit();
		}

		private void MenubtndellItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_Delete();
		}
		private void MenubtnCopyToButtonItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_Copy();
		}
		private void MenubtnCopyItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_CopyToBuffer();
		}
		private void MenubtnCopybuffItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_CopyToBuffer();
		}
		private void MenubtnCopyobjItem_Click(object sender, EventArgs e) {
			ViewModelButtons.Menu_CopyToBuffer();
		}

		/// <summary>
		/// While any event row is selected, CancleScroll is set on the events view model; clearing
		/// the selection resets it.
		/// </summary>
		private void ListEvents_SelectedIndexChanged(object sender, EventArgs e) {
			if( listEvents.SelectedItems.Count > 0 ) {
				ViewModelEvents.CancleScroll = true;
			}
			else {
				ViewModelEvents.CancleScroll = false;
			}
		}

		private void ListButtons_MouseDoubleClick(object sender, MouseEventArgs e) {
			ViewModelButtons.Menu_Edit();
		}

		/// <summary>
		/// A left click restores the window to Normal, not to LastFormState, and returns; a right
		/// click opens the tray's context menu at the cursor.
		/// </summary>
		private void TrayIcon_MouseClick(object sender, MouseEventArgs e) {
			MouseButtons button = e.Button;
			if( button == MouseButtons.Left ) {
				this.ShowInTaskbar = true;
				Show();
				WindowState = FormWindowState.Normal;
				return;
			}
			if( button == MouseButtons.Right ) {
				trayIcon.ContextMenuStrip.Show(Cursor.Position);
			}
		}

		private void TrmenushowItem_Click(object sender, EventArgs e) {
			this.ShowInTaskbar = true;
			Show();
			WindowState = LastFormState;
		}

		/// <summary>
		/// Row columns are, in order, id, date, time, message, obj and geo; geo defaults to an
		/// empty string when the caller has no location.
		/// </summary>
		public void EventList_Add(KnowEventsType type, string id, string message, string obj, string geo = "") {
			DateTime now = DateTime.Now;
			// The timestamp comes from DateTime.Now.ToString() in the current culture, split on
			// spaces. With a format of date, space, time, parts[0] is the date and parts[1] the
			// time. Any AM/PM designator becomes a third part and is dropped.
			string[] parts = now.ToString().Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			string date = parts[0];
			string time = parts[1];
			ListViewItem item = new ListViewItem(new string[] { id, date, time, message, obj, geo });
			// A type with no case here keeps the list view's default colors.
			switch( type ) {
				case KnowEventsType.Default:
					item.ForeColor = EventColor.Default;
					item.BackColor = EventColor.Default_bg;
					break;
				case KnowEventsType.System:
					item.ForeColor = EventColor.System;
					item.BackColor = EventColor.System_bg;
					break;
				case KnowEventsType.Alarm:
					item.ForeColor = EventColor.Alarm;
					item.BackColor = EventColor.Alarm_bg;
					break;
				case KnowEventsType.Error:
					item.ForeColor = EventColor.Error;
					item.BackColor = EventColor.Error_bg;
					break;
			}
			// BeginUpdate and EndUpdate bracket the add and scroll so the list redraws once.
			listEvents.BeginUpdate();
			listEvents.Items.Add(item);
			// The list jumps to the newest row unless it is both focused and capturing the mouse,
			// so a drag or click in progress inside the list is not interrupted.
			if( !listEvents.Focused || !listEvents.Capture ) {
				listEvents.EnsureVisible(listEvents.Items.Count - 1);
			}
			listEvents.EndUpdate();
		}

		private void TabControl1_SelectedIndexChanged(object sender, EventArgs e) {
			// Switching to tab index 1 reloads alarms, and to index 2 reloads reports, but only
			// when the "only" radio button on that tab is checked. With the "all" option checked,
			// the list is left as it is.
			if( tabControl1.SelectedIndex == 1 ) {
				if( rdOnly.Checked ) {
					ViewModelAlarms.LoadList();
				}
			}
			if( tabControl1.SelectedIndex == 2 ) {
				if( rdReportOnly.Checked ) {
					ViewModelReports.LoadList();
				}
			}
		}

		/// <summary>
		/// Both alarm filter radio handlers trigger the same reload.
		/// </summary>
		private void RdAll_Checked(object sender, EventArgs e) {
			ViewModelAlarms.LoadList();
		}

		private void RdOnly_Checked(object sender, EventArgs e) {
			ViewModelAlarms.LoadList();
		}


		private void FormMain_FormClosing(object sender, FormClosingEventArgs e) {
			// Only a close started by the user is cancelled and turned into minimize-and-hide.
			// Application.Exit from the exit menu reports a different reason and falls through.
			if( e.CloseReason == CloseReason.UserClosing ) {
				e.Cancel = true;
				LastFormState = WindowState;
				WindowState = FormWindowState.Minimized;
				Hide();
				return;
			}
			// On a real close, the tray icon is hidden and disposed so it does not stay in the
			// notification area after the process ends.
			trayIcon.Visible = false;
			trayIcon.Dispose();
		}



		private void ListButtons_ColumnClick( object sender, ColumnClickEventArgs e ) {
			// Sorting is handed to the buttons view model with the clicked column's event args.
			ViewModelButtons.ListObject_Sort(e);
		}
	}
}
