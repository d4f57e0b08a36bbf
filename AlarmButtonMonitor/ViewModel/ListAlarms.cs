/*
 * Keeps the form's alarm ListView in step with the alarm manager. It shows either every alarm or
 * only those whose device ID matches the button selected in the buttons list. A full rebuild
 * copies the alarms to an array, filters them and builds rows, then clears and refills the list
 * through SynchronizedInvoke. New alarms raised by the manager's AlarmNew event are appended one
 * at a time through ThreadSafeInvoke. Each row's first column holds the alarm index, which the
 * menu actions parse back to fetch the selected alarm and open or copy its map location.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Events;
using CYSANIX.DataAssistant;

namespace AlarmButtonMonitor.ViewModel
{
    public class ListAlarms : MainModel
    {
        /// <summary>
        /// When true, adding or reloading rows leaves the scroll position alone instead of
        /// scrolling to the last row.
        /// </summary>
        public bool CancleScroll { get; set; }
        private AlarmManager alarms { get; set; }
        private ButtonsManager buttons { get; set; }

        public ListAlarms(FormMain frm) : base(frm)
        {
            alarms = Monitor.MAlarms;
            buttons = Monitor.MButtons;
            // The handler is attached before the first LoadList(-1). With index -1 in
            // single-button mode, that load shows the selector label and leaves the list empty.
            alarms.AlarmNew += NewItem;

            //Primera carga en el hilo de la ventana, que aún no tiene su handle
            LoadList(-1);
        }

        /// <summary>
        /// Agregar un nuevo item
        /// </summary>
        /// <param name="e"></param>
        private void AddItem(ItemAlarm e)
        {
            ItemButton button = null;
            if (formMain.rdOnly.Checked)
            {
                // In single-button mode a new alarm is dropped when no button is selected (index 0
                // or below) or when its DeviceID differs from the button's ID, which is ButtonID
                // for app buttons and Phone1 otherwise. If GetButton returns null, the alarm is
                // still added.
                int index = SelectButtonIndex();
                if (index <= 0) return;

                button = buttons.GetButton(index);
                if (button != null && !e.DeviceID.Equals(button.IsMobileApp ? button.ButtonID : button.Phone1)) return;
            }

            string Object = ObjectName(e.DeviceID);

            // The columns are index, time, a "-" placeholder, device name and location;
            // SelectAlarmIndex parses the first column back.
            var line = new ListViewItem(new string[] { e.Index.ToString(), e.Time.ToString(), "-", Object, e.Location.ToString() });
            formMain.listAlarms.BeginUpdate();
            formMain.listAlarms.Items.Add(line);
            if (!CancleScroll)
            {
                formMain.listAlarms.EnsureVisible(formMain.listAlarms.Items.Count - 1);
            }
            formMain.listAlarms.EndUpdate();
        }

        /// <summary>
        /// Nombre del botón de la alarma: botón de la app o teléfono
        /// </summary>
        /// <param name="DeviceID"></param>
        /// <returns></returns>
        private string ObjectName(string DeviceID)
        {
            var ButtonDetail = buttons.GetButton(DeviceID) ?? buttons.GetPhone(DeviceID);
            // Button IDs are looked up before phone numbers. A known button named Lobby with ID
            // 123 shows "Lobby (123)", and an unknown ID shows "? 123".
            return ButtonDetail != null ? string.Format(ButtonDetail.Name + " ({0})", DeviceID) : "? " + DeviceID;
        }

        /// <summary>
        /// Establecer la visibilidad del combo
        /// </summary>
        /// <param name="visible"></param>
        private void SelectVisible(bool visible)
        {
            SynchronizedInvoke(formMain, () => formMain.lbAlarmObjectSelect.Visible = visible);
        }

        /// <summary>
        /// Cargar la lista asincronamente
        /// </summary>
        public void LoadList()
        {
            // The selected index is read on the calling thread and passed to the background task.
            int index = SelectButtonIndex();
            Task.Factory.StartNew(() => LoadList(index));
        }

        private void LoadList(int ButtonIndex = -1)
        {
            //Button
            ItemButton button = null;
            bool only = formMain.rdOnly.Checked;
            if (only)
            {
                // An index of 0 or below counts as no selection, so the selector label is shown
                // instead of loading one button's alarms.
                if (ButtonIndex > 0)
                {
                    button = buttons.GetButton(ButtonIndex);
                    SelectVisible(false);
                }
                else
                {
                    SelectVisible(true);
                }
            }
            else
            {
                SelectVisible(false);
            }

            //Obtener Alarmas
            var itemAlarms = alarms.Alarms.ToArray();
            List<ListViewItem> lines = new List<ListViewItem>();

            //Loop all
            for (int i = 0; i < itemAlarms.Length; i++)
            {
                //Item
                var item = itemAlarms[i];

                //Verificar si las alarmas corresponden con el botón
                if (only)
                {
                    // In single-button mode with no button found, break ends the loop at the first
                    // alarm, so the list ends up cleared and empty.
                    if (button == null) break;
                    if (!item.DeviceID.Equals(button.IsMobileApp ? button.ButtonID : button.Phone1)) continue;
                }

                //Get Record detail button
                string Object = ObjectName(item.DeviceID);

                //Gen item
                var line = new ListViewItem(new string[] { item.Index.ToString(), item.Time.ToString(), "-", Object, item.Location.ToString() });
                lines.Add(line);
            }

            //Cargar datos en la lista Alarmas
            SynchronizedInvoke(formMain.listAlarms, () =>
           {
               this.formMain.listAlarms.BeginUpdate();

               //Clean
               this.formMain.listAlarms.Items.Clear();

               //Add
               formMain.listAlarms.Items.AddRange(lines.ToArray());

               // The count check avoids calling EnsureVisible with -1 when no rows were loaded.
               if (!CancleScroll && formMain.listAlarms.Items.Count > 0)
               {
                   formMain.listAlarms.EnsureVisible(formMain.listAlarms.Items.Count - 1);
               }

               formMain.listAlarms.EndUpdate();
           });
        }

        /// <summary>
        /// Obtener el index del botón
        /// </summary>
        /// <returns></returns>
        public int SelectButtonIndex()
        {
            try
            {
                // Returns the integer in the first column of the single selected row. No
                // selection, several selected rows, non-numeric text or any exception all give -1.
                if (formMain.listButtons.SelectedItems.Count == 1)
                {
                    return int.TryParse(formMain.listButtons.SelectedItems[0].SubItems[0].Text, out int index) ? index : -1;
                }
            }
            catch
            {
            }
            return -1;
        }

        /// <summary>
        /// Uses the same rule as SelectButtonIndex, applied to the alarm list.
        /// </summary>
        public int SelectAlarmIndex()
        {
            try
            {
                if (formMain.listAlarms.SelectedItems.Count == 1)
                {
                    return int.TryParse(formMain.listAlarms.SelectedItems[0].SubItems[0].Text, out int index) ? index : -1;
                }
            }
            catch
            {
            }
            return -1;
        }

        public ItemAlarm GetSelectAlarm()
        {
            var index = this.SelectAlarmIndex();
            // An index of 0 or below returns null without calling alarms.Get.
            if (index > 0)
            {
                return alarms.Get(index);
            }

            return null;
        }


        /// <summary>
        /// Abrir mapa con la ubicación de la alarma
        /// </summary>
        public void Menu_OpenMap()
        {
            var alarm = this.GetSelectAlarm();
            if (alarm != null)
            {
                GeoLocation location = alarm.Location;
                if (!location.IsEmpty)
                {
                    // Longitude comes before latitude in the query string. Nothing opens for a
                    // missing alarm or an empty location.
                    string url = "https://www.latlong.net/c/?long=" + location.Longitude + "&lat=" + location.Latitude;
                    Process.Start(url);
                }
            }
        }

        /// <summary>
        /// Copiar Lat/Lon en el portapapeles
        /// </summary>
        public void Menu_CopyLocation()
        {
            var alarm = this.GetSelectAlarm();
            if (alarm != null)
            {
                GeoLocation location = alarm.Location;
                if (!location.IsEmpty)
                {
                    // The copied text format comes from GeoLocation.ToString.
                    Clipboard.SetText(location.ToString());
                }
            }
        }

        /// <summary>
        /// Copiar URL del mapa en el portapapeles
        /// </summary>
        public void Menu_CopyUrlMap()
        {
            var alarm = this.GetSelectAlarm();
            if (alarm != null)
            {
                GeoLocation location = alarm.Location;
                if (!location.IsEmpty)
                {
                    // Builds the same URL that Menu_OpenMap opens.
                    Clipboard.SetText("https://www.latlong.net/c/?long=" + location.Longitude + "&lat=" + location.Latitude);
                }
            }
        }

        private void NewItem(ItemAlarm e)
        {
            // AlarmNew handlers hand AddItem to the base class's ThreadSafeInvoke instead of
            // touching the controls directly in the raiser's context.
            this.ThreadSafeInvoke(() => AddItem(e));
        }
    }
}
