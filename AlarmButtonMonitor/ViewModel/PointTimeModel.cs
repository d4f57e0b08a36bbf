using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Buttons.Database;
using AppNetConfiguration;
using View = AlarmButtonMonitor.GUI.FormTimePoint;

namespace AlarmButtonMonitor.ViewModel
{
    /// <summary>
    /// Model for the time point form view
    /// </summary>
    public class PointTimeModel : MainModel
    {
        private View form;
        private ItemButton buttonSelected;
        private PointTime currentPoint;

        private ButtonsManager buttonsManager;

        /// <summary>
        /// Interval in minutes. It stays -1 until LoadData, and edits change only this copy until
        /// Save succeeds.
        /// </summary>
        private int minutes_interval = -1;

        public PointTimeModel(View frm) : base(frm)
        {
            this.form = frm;
            this.buttonsManager = this.Monitor.MButtons;
        }

        /// <summary>
        /// Loads the data to be displayed
        /// </summary>
        /// <param name="index">The row to load from the parent control.</param>
        public void LoadData(int index)
        {
            // The index is matched against ItemButton.Index, not against a row position.
            this.buttonSelected = this.buttonsManager.Buttons.FirstOrDefault(e => e.Index == index);

            int button_ind = this.buttonSelected.Index;

            this.currentPoint = this.buttonsManager.GetPointTime(button_ind);

            this.minutes_interval = this.currentPoint.Interval;

            UpdateView();
        }

        /// <summary>
        /// Update the GUI components
        /// </summary>
        public void UpdateView()
        {
            //show the button info
            this.form.lbName.Text = this.buttonSelected.Name;
            this.form.lbNum.Text = this.buttonSelected.Number;
            this.form.lbPhone.Text = this.buttonSelected.Phone1;
            this.form.lbZone.Text = this.buttonSelected.Zone;

            // A point that has never reported shows "Nunca".
            this.form.lbLastTime.Text = this.currentPoint.LastReport.HasValue ? this.currentPoint.LastReport.ToString() : "Nunca";
            this.form.chkControl.Checked = this.currentPoint.IsControl;

            //display hours of check
            TimeSpan start = TimeSpan.FromMinutes(this.currentPoint.TimeStart);
            TimeSpan end = TimeSpan.FromMinutes(this.currentPoint.TimeStop);

            //an end at 00:00 is shown as 24:00
            this.form.numStart.Value = start.Hours;
            // A TimeStop of 1440 also gives Hours 0, since 1440 min is one whole day, so it shows
            // 24 too.
            this.form.numEnd.Value = (end.Hours == 0 ? 24 : end.Hours);

            //days of check
            IEnumerable<int> days = this.currentPoint.GetDayArray();

            //select on check
            this.form.chkD1.Checked = days.Contains(1);
            this.form.chkD2.Checked = days.Contains(2);
            this.form.chkD3.Checked = days.Contains(3);
            this.form.chkD4.Checked = days.Contains(4);
            this.form.chkD5.Checked = days.Contains(5);
            this.form.chkD6.Checked = days.Contains(6);
            // chkD7 maps to day 0, and chkD1 to chkD6 map to 1 to 6. _updatePointTime uses the
            // same mapping.
            this.form.chkD7.Checked = days.Contains(0);

            //choose all On / Off
            CheckAll_Update();

            //rb interval
            NumInterval_Update();

            //hours of check and the intervals they allow
            TimeRange_Update();
        }

        /// <summary>
        /// Update interval controls
        /// </summary>
        private void NumInterval_Update()
        {
            // An interval other than 30, 60 or 120 leaves all three buttons unchecked.
            this.form.rbShort.Checked = this.minutes_interval == 30;
            this.form.rbLong.Checked = this.minutes_interval == 60;
            this.form.rbVeryLong.Checked = this.minutes_interval == 120;
        }

        /// <summary>
        /// Update the controls that depend on the hours of check
        /// </summary>
        internal void TimeRange_Update()
        {
            // For example, hours 22 to 6 give 1320 and 360. The end becomes 1800, a span of 480,
            // and 480 % 120 = 0, so 2 h fits. Hours 9 to 12 give a span of 180, and 180 % 120 =
            // 60, so 2 h is disabled.
            int start = (int)TimeSpan.FromHours((int)this.form.numStart.Value).TotalMinutes;
            int end = (int)TimeSpan.FromHours((int)this.form.numEnd.Value).TotalMinutes;

            //an end before the start is on the next day
            if (end < start)
                end += (int)TimeSpan.FromDays(1).TotalMinutes;

            //the 2 hours interval must fit in the hours of check
            bool fitsVeryLong = (end - start) % 120 == 0;
            this.form.rbVeryLong.Enabled = fitsVeryLong;

            // A selected 120 falls back to 60, which always fits, because whole-hour spans are
            // multiples of 60.
            if (this.minutes_interval == 120 && !fitsVeryLong)
            {
                this.minutes_interval = 60;

                NumInterval_Update();
            }

            // Only 0 to 24 counts as all day. 0 to 0 leaves end at 0, not 1440.
            this.form.chkAllTime.Checked = (start == 0 && end == 1440);
        }

        /// <summary>
        /// Set the hours of check to the whole day
        /// </summary>
        internal void AllTime_Set()
        {
            this.form.numStart.Value = 0;
            this.form.numEnd.Value = 24;

            TimeRange_Update();
        }

        /// <summary>
        /// Check the box "Choose all Ok"
        /// </summary>
        public void CheckAll_Update()
        {
            this.form.chkDAll.Checked =
                this.form.chkD1.Checked &&
                this.form.chkD2.Checked &&
                this.form.chkD3.Checked &&
                this.form.chkD4.Checked &&
                this.form.chkD5.Checked &&
                this.form.chkD6.Checked &&
                this.form.chkD7.Checked;
        }

        /// <summary>
        /// Check all day or uncheck
        /// </summary>
        public void CheckAll_Edit()
        {
            this.form.chkD1.Checked = this.form.chkDAll.Checked;
            this.form.chkD2.Checked = this.form.chkDAll.Checked;
            this.form.chkD3.Checked = this.form.chkDAll.Checked;
            this.form.chkD4.Checked = this.form.chkDAll.Checked;
            this.form.chkD5.Checked = this.form.chkDAll.Checked;
            this.form.chkD6.Checked = this.form.chkDAll.Checked;
            this.form.chkD7.Checked = this.form.chkDAll.Checked;
        }

        /// <summary>
        /// Set interval to 30 minutes
        /// </summary>
        public void NumInterval_SetShort()
        {
            this.minutes_interval = 30;

            NumInterval_Update();
        }

        /// <summary>
        /// Set interval to 1 hour
        /// </summary>
        public void NumInterval_SetLong()
        {
            this.minutes_interval = 60;

            NumInterval_Update();
        }

        /// <summary>
        /// Set interval to 2 hours
        /// </summary>
        public void NumInterval_SetVeryLong()
        {
            this.minutes_interval = 120;

            NumInterval_Update();
        }

        /// <summary>
        /// Manual Interval
        /// </summary>
        public void NumInterval_SetManual()
        {
            this.form.rbShort.Checked = false;
            this.form.rbLong.Checked = false;
        }

        /// <summary>
        /// All controls of form values ​​on the creation of a PointTime
        /// </summary>
        /// <returns></returns>
        private PointTime _updatePointTime()
        {
            //days of point
            List<int> days = new List<int>();

            // Days are saved comma-separated in the order 1 to 6, then 0. With all days checked
            // this gives "1,2,3,4,5,6,0".
            if (this.form.chkD1.Checked)
                days.Add(1);
            if (this.form.chkD2.Checked)
                days.Add(2);
            if (this.form.chkD3.Checked)
                days.Add(3);
            if (this.form.chkD4.Checked)
                days.Add(4);
            if (this.form.chkD5.Checked)
                days.Add(5);
            if (this.form.chkD6.Checked)
                days.Add(6);
            if (this.form.chkD7.Checked)
                days.Add(0);

            //update values of point
            PointTime pt = new PointTime()
            {
                Index = this.currentPoint.Index,
                ButtonID = this.currentPoint.ButtonID,
                IsControl = this.form.chkControl.Checked,
                TimeStart = (int)TimeSpan.FromHours((int)form.numStart.Value).TotalMinutes,
                TimeStop = (int)TimeSpan.FromHours((int)form.numEnd.Value).TotalMinutes,
                Interval = this.minutes_interval,
                Days = String.Join(",", days),
                TimeToCheck = this.currentPoint.TimeToCheck,
                LastReport = this.currentPoint.LastReport,
            };

            return pt;
        }


        /// <summary>
        /// Save changes in a point of button
        /// </summary>
        internal void Save()
        {
            PointTime newPoint = _updatePointTime();

            // Equal start and stop are rejected. 0 and 24 give 0 and 1440, so a whole day is still
            // allowed.
            if (newPoint.TimeStart == newPoint.TimeStop)
            {
                MainModel.msg_BOX_EXC("Error", "Os horários de inicio e término devem ser diferentes");
                return;
            }

            //a stop before the start is on the next day
            if (newPoint.TimeStop < newPoint.TimeStart)
                newPoint.TimeStop += (int)TimeSpan.FromDays(1).TotalMinutes;

            // The span must be a whole multiple of the interval. For example, 9 to 12 with 120
            // gives 180 % 120 = 60, which is rejected.
            if ((newPoint.TimeStop - newPoint.TimeStart) % newPoint.Interval != 0)
            {
                MainModel.msg_BOX_EXC("Error", "O horário de conferência não pode ser inferior ao intervalo solicitado");
                return;
            }

            //save the changes
            if (this.buttonsManager.EditPointTime(newPoint))
            {
                //update data point
                Utils.CopyObjectData(newPoint, this.currentPoint);

                MainModel.msg_BOX_INF("Modelo Ponto de Conferência", "Ponto de conferência salvo!");
            }
            else
            {
                MainModel.msg_BOX_ERROR("Erro", "Não foi possível salvar o ponto de conferência");
            }
        }
    }
}
