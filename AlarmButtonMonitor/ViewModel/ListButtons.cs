using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.GUI;
using AlarmButtonMonitor.Setting;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using CYSANIX.DataAssistant.ListTools;

namespace AlarmButtonMonitor.ViewModel
{ 
    /// <summary>
    /// View model for the buttons list. Rows are built on worker threads and applied on the UI
    /// thread, and manager events add, refresh or remove single rows.
    /// </summary>
    public class ListButtons : ViewModel.MainModel
    {
        private Buttons.ButtonsManager BMButtons;
        private Thread LoadObject_thread;

        private Thread GetLoadObject_thread()
        {
            return LoadObject_thread;
        }
        private void SetLoadObject_thread(Thread value)
        {
            LoadObject_thread = value;
        }

        /// <summary>
        ///  Индекс сортированной колонки
        /// </summary>
        private int vsort;
        /// <summary>
        /// Column index passed to every ListViewItemComparer. Only ListObject_Sort changes it.
        /// </summary>
        public int SortColumn
        {
            get { return vsort; }
            set { vsort = value; }
        }

        public ListButtons(FormMain frm) : base(frm)
        {
            BMButtons = Monitor.MButtons;
            // The handlers are attached before the first load, so changes made during it still
            // reach the list. Nothing detaches them, so the manager keeps this instance reachable.
            BMButtons.ButtonAdd += OnButtonAdd;
            BMButtons.ButtonEdite += OnButtonEdite;
            BMButtons.ButtonDelete += OnButtonDelete;

            // The first load starts from the constructor on its own thread.
            ListLoadObjects();
        }


        /// <summary>
        /// Обработчик вызова добавлени объектв
        /// </summary>
        /// <param name="e">Объект кнопки</param>
        private void ButtonsManager_ButtonAdd(ItemButton e)
        {
            //Отображаем в списке
            ListObjectItem_Add(e);

            //Счетчик 
            formMain.lbButtonsCount.Text = BMButtons.Buttons.Count.ToString();

        }
        /// <summary>
        /// Обработчик вызова редактирование объекта
        /// </summary>
        /// <param name="e">Объект кнопки</param>
        private void ButtonsManager_ButtonEdite(ItemButton e)
        {
            ListObjectItem_Refresh(e);
        }
        /// <summary>
        /// Обработчик вызова удаления объекта
        /// </summary>
        /// <param name="e">Объект кнопки</param>
        private void ButtonsManager_ButtonDelete(ItemButton e)
        {
            //Отображаем в списке
            ListObjectItem_Delete(e);

          //  Оберажаем счетчик объектов
            formMain.lbButtonsCount.Text = BMButtons.Buttons.Count.ToString();
        
        }

        /// <summary>
        /// Загружаем кнопки из базы в списку
        /// </summary>
        public void ListLoadObjects()
        {
            // Предыдущая загрузка не прерывается: её строки не попадут в список после этой
            SetLoadObject_thread(new Thread(ReloadlistButtons_thread));
            // Each call starts another foreground thread without stopping the one before. Only the
            // thread stored last may publish its rows, and a running pass keeps the process alive
            // until it ends.
            GetLoadObject_thread().Start();
        }

        /// <summary>
        /// Поиск по имени
        /// </summary>
        /// <param name="value">Имя или часть имени</param>
        public void ListSearchObjects(String value)
        {
            // value must not be null, since ToLower runs on the calling thread before the worker
            // starts.
            SetLoadObject_thread(new Thread(() => Search_thread(value.ToLower())));
            GetLoadObject_thread().Start();
        }

        /// <summary>
        /// Определяет выбранный объять
        /// </summary>
        /// <returns></returns>
        public int SelectItemIndex()
        {
            try
            {
                if (formMain.listButtons.SelectedItems.Count == 1)
                {
                    int index;
                    // The first column is parsed back to the button Index. The result is -1 when
                    // zero or several rows are selected, when the text is not an integer, or when
                    // anything throws.
                    return int.TryParse(formMain.listButtons.SelectedItems[0].SubItems[0].Text, out index) ? index : -1;
                }
            }
            catch
            {

            }
         

            return -1;
        }


        /// <summary>
        /// Выполняет поиск и загрузку кнопок по заданному параметру
        /// </summary>
        /// <param name="e">Имя или часть имени для поиска</param>
        private void Search_thread(String e)
        {
            // Список для отображения [Визуальный список]
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            // The worker keeps a reference to itself so the UI callback can tell whether a newer
            // load has since replaced it.
            Thread current = Thread.CurrentThread;

            //Если список пуст или не указан элемент для поиска загружаем все
            if (BMButtons.Buttons.Count <= 0 || e.Length <= 0)
            {
                //Загружаем список объектов
                ListLoadObjects();
                // The fallback starts a fresh full load from this worker, so this thread returns
                // without touching the list. The full load still applies ItemActiveVisible and
                // ItemSearch against the search box text.
                return;
            }

            // The term arrives lower-cased and is upper-cased again here. Number is compared
            // without folding, so it matches only its exact characters.
            e = e.ToUpperInvariant();

            //Получаем все объекты из свойго менеджера
            ItemButton[] buttons = BMButtons.Buttons.ToArray();

            // Проводим поиск
            for (int i = 0, loopTo = buttons.Length - 1; i <= loopTo; i++)
            {

                ItemButton itembutton = buttons[i];

                // Проверяем параметры отображения
                if (ItemActiveVisible(itembutton) == false)
                {
                    continue;
                }

                // This path matches only ButtonID, Name, Number and Adds. ItemSearch, used by the
                // full reload and by single adds, checks more fields, so the two can give
                // different rows for the same text.
                if (itembutton.ButtonID.ToUpperInvariant().Contains(e) == true
                    || itembutton.Name.ToUpperInvariant().Contains(e) == true
                    || itembutton.Number.Contains(e) == true
                    || itembutton.Adds.ToUpperInvariant().Contains(e) == true)
                {
                    ListViewItem item = new ListViewItem(new[] { itembutton.Index.ToString(), itembutton.IsMobileApp ? itembutton.ButtonID : itembutton.Phone1, itembutton.Number, itembutton.GetCurrentZone(), itembutton.Name, itembutton.City, itembutton.Adds });

                    // Если кнопка отключена выставляем цвет
                    if (!itembutton.Enabled)
                        item.ForeColor = Color.Gray;
                       else
                        item.ForeColor = Color.Black;

                    listViewItems.Add(item);
                }
            }

            // Отображаем данные, если загрузку не сменила более новая
            MainModel.SynchronizedInvoke(formMain.listButtons, () =>
            {
                // This runs on the UI thread, so it compares against the thread stored most
                // recently. A search that fell back to ListLoadObjects has already been replaced
                // by the thread it started, so its own rows are dropped here.
                if (GetLoadObject_thread() != current) return;
                // The selected Index is read before Clear, because clearing the items drops the
                // selection.
                int index = SelectItemIndex();
                formMain.listButtons.BeginUpdate();
                ////Очищаем список перед использованием
                formMain.listButtons.Items.Clear();

                // Помещаем объекты в колонку
                foreach (ListViewItem itmes in listViewItems)
                {
                    formMain.listButtons.Items.Add(itmes);
                }

                // Делаем сортировку
                formMain.listButtons.ListViewItemSorter = new ListViewItemComparer(SortColumn, this.formMain.listButtons.Sorting);
                formMain.listButtons.Sort();
                formMain.listButtons.EndUpdate();

                // Восстанавливаем выделение
                if (index > 0)
                {
                    try
                    {
                        // The search is an exact, non-prefix match on column 0 only. Index 1 finds
                        // the row "1", never "12".
                        ListViewItem selected = formMain.listButtons.FindItemWithText(index.ToString(), false, 0, false);
                        if (selected != null)
                        {
                            formMain.listButtons.Items[selected.Index].Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }
            });


        }

        public void ReloadlistButtons_thread()
        {
            // Список для отображения [Визуальный список]
            List<ListViewItem> listViewItems = new List<ListViewItem>();
            Thread current = Thread.CurrentThread;

            // A snapshot is taken so the loop walks a fixed set while the manager keeps changing.
            ItemButton[] buttons = BMButtons.Buttons.ToArray();

            for (int i = 0, loopTo = buttons.Length - 1; i <= loopTo; i++)
            {

                ItemButton item = buttons[i];

                // Проверяем параметры отображения и поиска
                if (ItemActiveVisible(item) == false)
                {
                    continue;
                }

                if (ItemSearch(item) == false)
                {
                    continue;
                }

                // Column 0 holds Index as text. SelectItemIndex and every FindItemWithText call
                // depend on it to map a row back to its button, so the column order must match the
                // refresh code.
                ListViewItem record = new ListViewItem(new[] { item.Index.ToString(), item.IsMobileApp ? item.ButtonID : item.Phone1, item.Number, item.GetCurrentZone(), item.Name, item.City, item.Adds });
                if (item.Enabled == true)
                {
                    record.ForeColor = Color.Black;
                }
                else
                {
                    record.ForeColor = Color.Gray;
                }

                listViewItems.Add(record);
            }

            MainModel.SynchronizedInvoke(formMain.listButtons, () =>
            {
                // Отображаем данные, если загрузку не сменила более новая
                if (GetLoadObject_thread() != current) return;
                int index = SelectItemIndex();
                formMain.listButtons.BeginUpdate();

                ////Очищаем список перед использованием
                formMain.listButtons.Items.Clear();

                // Помещаем объекты в колонку
                formMain.listButtons.Items.AddRange(listViewItems.ToArray());

                // Делаем сортировку
                formMain.listButtons.ListViewItemSorter = new ListViewItemComparer(SortColumn, this.formMain.listButtons.Sorting);
                formMain.listButtons.Sort();

                formMain.listButtons.EndUpdate();

                // Восстанавливаем выделение
                if (index > 0)
                {
                    try
                    {
                        ListViewItem selected = formMain.listButtons.FindItemWithText(index.ToString(), false, 0, false);
                        if (selected != null)
                        {
                            formMain.listButtons.Items[selected.Index].Selected = true;
                        }
                    }
                    catch
                    {
                    }
                }

                // Меняем отображение счетчика объектов
                formMain.lbButtonsCount.Text = BMButtons.Buttons.Count.ToString();
            });
        }

        /// <summary>
        /// Проверка удоввлетворения параметров для вывода объекта
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ItemActiveVisible(ItemButton e)
        {

            // A row is shown only if both filters pass: the type filter (app or phone) and the
            // state filter (enabled or disabled). A disabled phone needs both menushowPhones and
            // menushownoactItem checked.
            if (e.IsMobileApp == true)
            {
                if (formMain.menuShowApp.Checked == false)
                   
                {
                    return false;
                }
            }
            else
            {
                if (formMain.menushowPhones.Checked == false)
                {
                    return false;
                }
            }

            if (e.Enabled == true)
            {
                if (formMain.menushowactItem.Checked == false)
                {
                    return false;
                }
            }
            else
            {
                if (formMain.menushownoactItem.Checked == false)
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Выполняет поиск совпадений по колонкам
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ItemSearch(ItemButton e)
        {
            // A null button or a blank search box counts as a match, so nothing is hidden by
            // search.
            if (e == null)
            {
                return true;
            }

           if (string.IsNullOrWhiteSpace(formMain.txtSearchObject.Text) )
            {
                return true;
            }

            // ID
            if (ItemSearchIsContains(e.ButtonID) == true)
            {
                return true;
            }

            // Телефон
            if (ItemSearchIsContains(e.Phone1) == true)
            {
                return true;
            }

            // Имя
            if (ItemSearchIsContains(e.Name) == true)
            {
                return true;
            }

            // Город
            if (ItemSearchIsContains(e.City) == true)
            {
                return true;
            }

            // Доп поле
            if (ItemSearchIsContains(e.Adds) == true)
            {
                return true;
            }

            // Второй телефон
            if (ItemSearchIsContains(e.Phone2) == true)
            {
                return true;
            }

            // номер
            if (ItemSearchIsContains(e.Number) == true)
            {
                return true;
            }

            // Зона
            return ItemSearchIsContains(e.Zone);

        }
        /// <summary>
        /// Проверка на совпадение
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool ItemSearchIsContains(string e)
        {
            // Blank fields never match. Both sides are upper-cased with invariant rules, so
            // "Москва" contains "моск".
            if (string.IsNullOrWhiteSpace(e) == false )
            {
                if (e.ToUpperInvariant().Contains(formMain.txtSearchObject.Text.ToUpperInvariant()) == true)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Выполняет соритровку объектов
        /// </summary>
        /// <param name="e"></param>
        public void ListObject_Sort(System.Windows.Forms.ColumnClickEventArgs e)
        {

            // A click on the current sort column, or a column of -1, only flips the direction. Any
            // other column becomes the sort column and always starts ascending.
            if (e.Column == SortColumn || e.Column == -1)
            {
                // Change sort order.
                if (formMain.listButtons.Sorting == SortOrder.Ascending)
                {
                    formMain.listButtons.Sorting = SortOrder.Descending;
                }
                else
                {
                    formMain.listButtons.Sorting = SortOrder.Ascending;
                }
            }
            else
            {
                // Start sorting by this column.
                SortColumn = e.Column;
                formMain.listButtons.Sorting = SortOrder.Ascending;
            }

            formMain.listButtons.BeginUpdate();

            // Set the ListViewItemSorter property to a new ListViewItemComparer object.
            this.formMain.listButtons.ListViewItemSorter = new ListViewItemComparer(e.Column, this.formMain.listButtons.Sorting);

            // Call the sort method to manually sort.
            formMain.listButtons.Sort();
            formMain.listButtons.EndUpdate();
        }

        /// <summary>
        /// Добавляет объект в списко визуального отображения
        /// </summary>
        /// <param name="item">объект для внесения</param>
        public void ListObjectItem_Add(ItemButton item)
        {
            ListViewItem item1;

            // Проверяем параметры отображения и поиска
            if (ItemActiveVisible(item) == false || ItemSearch(item) == false)
            {
                return;
            }


            this.formMain.listButtons.BeginUpdate();
            if (item.Enabled == true)
            {
                item1 = new ListViewItem(new[] { item.Index.ToString(), item.IsMobileApp ? item.ButtonID : item.Phone1, item.Number, item.GetCurrentZone(), item.Name, item.City, item.Adds });
                item1.ForeColor = Color.Black;

            }
            else
            {
                item1 = new ListViewItem(new[] { item.Index.ToString(), item.IsMobileApp ? item.ButtonID : item.Phone1, item.Number, item.GetCurrentZone(), item.Name, item.City, item.Adds });
                item1.ForeColor = Color.Gray;
            }


            formMain.listButtons.Items.Add(item1);

            // Set the ListViewItemSorter property to a new ListViewItemComparer object.
            this.formMain.listButtons.ListViewItemSorter = new ListViewItemComparer(this.SortColumn, this.formMain.listButtons.Sorting);

            // Call the sort method to manually sort.
            formMain.listButtons.Sort();
            formMain.listButtons.EndUpdate();

        }

        /// <summary>
        /// Обновление записи в визуальном списке
        /// </summary>
        /// <param name="item">Объект для обновления</param>
        public void ListObjectItem_Refresh(ItemButton item)
        {
            this.formMain.listButtons.BeginUpdate();

            try
            {
                // Оределяем индекс выбранной записи
                // мы получаем его из той же записи визуального списка
                ListViewItem item_index = formMain.listButtons.FindItemWithText(item.Index.ToString(), false, 0, false);

                if (item_index != null)
                {
                    // Only the enabled and disabled filters are checked again here. The app and
                    // phone filters of ItemActiveVisible and the search text are not applied to a
                    // row that is already shown.
                    if ((item.Enabled == true && formMain.menushowactItem.Checked == true) || (item.Enabled == false && formMain.menushownoactItem.Checked == true))
                    {
                        //Красим записи
                        if (item.Enabled == true)
                        {
                            formMain.listButtons.Items[item_index.Index].ForeColor = Color.Black;
                        }
                        else
                        {
                            formMain.listButtons.Items[item_index.Index].ForeColor = Color.Gray;
                        }

                        //  Отображаем обновленные данные
                        formMain.listButtons.Items[item_index.Index].SubItems[1].Text = item.IsMobileApp ? item.ButtonID : item.Phone1;
                        // Subitem positions follow the array used when rows are built: 1 is
                        // ButtonID for apps or Phone1, 2 Number, 3 current zone, 4 Name, 5 City, 6
                        // Adds. Column 0 is left as it is because it is the lookup key.
                        formMain.listButtons.Items[item_index.Index].SubItems[2].Text = item.Number;
                        formMain.listButtons.Items[item_index.Index].SubItems[3].Text = item.GetCurrentZone();
                        formMain.listButtons.Items[item_index.Index].SubItems[4].Text = item.Name;
                        formMain.listButtons.Items[item_index.Index].SubItems[5].Text = item.City;
                        formMain.listButtons.Items[item_index.Index].SubItems[6].Text = item.Adds;
                    }
                    else
                    {
                        // Данные не прошли параметров отображения
                        //Удаляем его с списка и выход

                        ListObjectItem_Delete(item);
                        // ListObjectItem_Delete opens and closes its own update pair. This call
                        // closes the one opened at the top of this method, so every exit stays
                        // balanced.
                        formMain.listButtons.EndUpdate();
                        return;
                    }
                }
                else
                {
                    // Не найден на списке - добавим его
                    ListObjectItem_Add(item);
                }
            }
            catch
            {
            }

            // Set the ListViewItemSorter property to a new ListViewItemComparer object.
            this.formMain.listButtons.ListViewItemSorter = new ListViewItemComparer(this.SortColumn, this.formMain.listButtons.Sorting);

            // Call the sort method to manually sort.
            formMain.listButtons.Sort();
            formMain.listButtons.EndUpdate();

        }
        /// <summary>
        /// Удаление объект из визуального списка
        /// </summary>
        /// <param name="item"></param>
        public void ListObjectItem_Delete(ItemButton item)
        {
            this.formMain.listButtons.BeginUpdate();

            try
            {
                // Оределяем индекс выбранной записи
                // мы получаем его из той же записи визуального списка
                ListViewItem item_index = formMain.listButtons.FindItemWithText(item.Index.ToString(), false, 0, false);

                if (item_index != null)
                {
                    this.formMain.listButtons.Items.Remove(item_index);
                }
            }
            catch
            {
            }

            formMain.listButtons.EndUpdate();
        }

        /// <summary>
        /// Событие рода меню 
        /// </summary>
        public void Menu_Open
            ()
        {
            //Определяем 
            ItemButton item = BMButtons.GetButton(SelectItemIndex());

            // Authorisation controls adding and any action on mobile apps. Phones stay editable
            // without it.
            bool is_auth = Monitor.Client.Status_auth;
            // Телефоны доступны всегда, мобильные устройства - только при авторизации
            bool is_active = item != null && (item.IsMobileApp == false || is_auth);
            // Add Item  - прийдет список кнопок то можно будет добавить
            formMain.menubtnaddItem.Enabled = is_auth;
            // Copy Item  - Есть активный объект в визуальном списке
            formMain.menubtncopyItem.Enabled = is_active;
            // Edit Item  - Есть активный объект в визуальном списке
            formMain.menubtneditItem.Enabled = is_active;
            // Dell Item  - Есть активный объект в визуальном списке
            formMain.menubtndellItem.Enabled = is_active;
            //Edit Set Point - Можно отредактировать тип включен только для кнопок
            formMain.menubtneditPointItem.Enabled = item != null && item.IsMobileApp != true && item.PointReport == true;

        }


        /// <summary>
        /// Событие меню открытия окна добавления кнопки
        /// </summary>
        public void Menu_AddButton()
        {

            // Проверяем лимит
            if (AppConfig.Instance().DeviceLimit <= BMButtons.CounApp)
            {
                // Adding is blocked once the app count is at or above DeviceLimit. With a limit of
                // 10 and 10 apps already present, this branch is taken.
                MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, MsgStrings.msg_txt_btnadd_max_limit);
                return;
            }

            //Открываем окно добавления
            FormButtonAdd ct = new FormButtonAdd();
                ct.ShowDialog();
               // A form shown with ShowDialog is not disposed when it closes, so it is disposed
               // here.
               ct.Dispose();
        }


        /// <summary>
        /// Событие меню открытия окна добавления телефонного номера
        /// </summary>
        public void Menu_AddPhone()
        {
            AppConfig Admin = AppConfig.Instance();

            // Определяем доступен ли вообще этот инструмент
            if (Admin.ModemEnable == false & Admin.Modem2Enable == false)
            {

                // Shown only when neither modem is enabled. Both flags are evaluated because the
                // operator is the non-short-circuit &.
                MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, MsgStrings.msg_txt_no_connect);
                return;
            }

            // The same rule applies to phones through PhoneLimit and CounPhones.
            if  (AppConfig.Instance().PhoneLimit <= BMButtons.CounPhones)
            {

                MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, MsgStrings.msg_txt_phadd_max_limit);
                return;
            }


            FormPhoneAdd ct = new FormPhoneAdd();
            ct.ShowDialog();
            ct.Dispose();
        }

        /// <summary>
        /// Событие меню открытия окна редактирования кнопки
        /// </summary>
        public void Menu_Edit()
        {
            ItemButton item = BMButtons.GetButton(SelectItemIndex());
            if (item == null) return;

            //Для мобильного устройства требуется авторизация
            if (item.IsMobileApp == true && Monitor.Client.Status_auth == false) return;

            // The edit form receives the Index, not the item itself.
            FormButtonEdit ct = new FormButtonEdit(item.Index);
            ct.ShowDialog();
            ct.Dispose();
        }

        /// <summary>
        ///  Событие меню открытия окна настроек точек
        /// </summary>
        public void Menu_EditPoint()
        {
            ItemButton item = BMButtons.GetButton(SelectItemIndex());
            if (item == null) return;

            //Если выбрано мобильное устройство
            if (item.IsMobileApp == true) return;

            if (item.PointReport != true) return;

            FormTimePoint ct = new FormTimePoint(item.Index);
            ct.ShowDialog();
        }

        /// <summary>
        /// Событие удаления активного объекта
        /// </summary>
        public void Menu_Delete()
        {
            int index = SelectItemIndex();

            // Index 0 or less means no usable selection, and the method does nothing.
            if (index <= 0)
            {
                return;
            }
            ItemButton item = BMButtons.GetButton(index);

            if (item == null)
            {
                return;
            }

            if (item.IsMobileApp != true)
            {
                // Запрос на подтверждение
                if (MainModel.msg_BOX_QUESTIONS_YN("Внимание", "Удалить телефон с устройства ?", MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Phones are removed only locally, and the event is logged under Phone1.
                    BMButtons.DeleteButton(item.Index);
                    Monitor.MEvents.Add(Events.ItemEvent.ButtonDeleteNow(item.Phone1, item.Name));
                }
                return;
            }

            // мы работаем с мобилками - требуется связь
            if (Monitor.Client.Status_auth == false)
            {
                MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, MsgStrings.msg_txt_no_connect);
                return;
            }

            // Запрос на подтверждение
            if (MainModel.msg_BOX_QUESTIONS_YN("Внимание", "Удалить объект вместо с ID = " + item.ButtonID + " на удаленном устроистве?", MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // Удаляем запист с реестра
                BMButtons.DeleteButton(item.Index);

                //Отправляем запрос на удаление и занесения его в историю событый
                Monitor.Send_ButtonDelete(item.ButtonID);
                // Apps need authorisation and are also removed on the remote side by ButtonID. The
                // local item reference stays usable for logging after DeleteButton.
                Monitor.MEvents.Add(Events.ItemEvent.ButtonDeleteNow(item.ButtonID, item.Name));

            }
        }

        /// <summary>
        /// Событие копирования объекта
        /// </summary>
        public void Menu_Copy()
        {
            // Получаем доступ к активному объекту
            int intIndex = SelectItemIndex();
            if (intIndex <= 0) return;

            ItemButton sitem = BMButtons.GetButton(intIndex);

            // Проверяем активный ли объект в списке
            if (sitem == null) return;

            // Запращиваем новые данные у оператора
            FormButtonSelect frm = new FormButtonSelect(intIndex);
            frm.ShowDialog();

            // Емли операция отменена то делаем выход
            if (frm.DialogResult != DialogResult.OK) return;

            // Проверяем если номер выбранного не равен созданымя объекту то делаем поиск
            if(frm.SelectIndex > 0)
            {
                // Получаем новый объект из менеджера
                ItemButton new_item_person = BMButtons.GetButton(frm.SelectIndex);
                // The target chosen in the dialog may no longer exist; in that case nothing is
                // copied and no message is shown.
                if ( new_item_person != null)
                {
                    // Вносим новые данные в объект
                    new_item_person.Number = sitem.Number;
                    // Only the descriptive fields are copied. ButtonID, the phones and Enabled of
                    // the target stay as they were.
                    new_item_person.Zone = sitem.Zone;
                    new_item_person.Name = sitem.Name;
                    new_item_person.City = sitem.City;
                    new_item_person.Adds = sitem.Adds;
                    BMButtons.UpdateButton(new_item_person);

                    MainModel.msg_BOX_INF(MsgStrings.msg_title_btnadd_ok, "Данные успешно скопированы");
                }
            }

        }

        /// <summary>
        /// Событие копирования объекта в буфер обмена
        /// </summary>
        public void Menu_CopyToBuffer()
        {
            // Получаем доступ к активному объекту
            int intIndex = SelectItemIndex();
            ItemButton sitem = BMButtons.GetButton(intIndex);

            // Проверяем активный ли объект в списке
            if (sitem == null) return;


            // The clipboard is filled only for a positive index, even when GetButton returned an
            // item.
            if (intIndex>0  )
            {

                // Помещаем данные в буфер обмена
                Clipboard.SetText(sitem.GetTextData());

                // Инофрмируем об успячно выполенном задании
                MainModel.msg_BOX_INF(MsgStrings.msg_title_btnadd_ok, "Данные успешно скопированы");
            }
        }

        /// <summary>
        /// Потокобезопасный вызов добавления объекта
        /// </summary>
        /// <param name="e"></param>
        private void OnButtonAdd(ItemButton e)
        {
            // Manager events go through ThreadSafeInvoke before the handlers touch the list and
            // the counter.
            ThreadSafeInvoke(() => ButtonsManager_ButtonAdd(e));
        }
        /// <summary>
        /// Потокобезопасный вызов редактирования объекта
        /// </summary>
        /// <param name="e"></param>
        private void OnButtonEdite(ItemButton e)
        {
            ThreadSafeInvoke(() => ButtonsManager_ButtonEdite(e));
        }
        /// <summary>
        /// Потокобезопасный вызов удаления объекта
        /// </summary>
        /// <param name="e"></param>
        private void OnButtonDelete(ItemButton e)
        {
            ThreadSafeInvoke(() => ButtonsManager_ButtonDelete(e));
        }
    }
}
