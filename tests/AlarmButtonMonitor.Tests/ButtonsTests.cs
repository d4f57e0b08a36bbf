/*
 * Runs the main window's button menu handlers on the shared fixture's form and checks the shared
 * manager, a fresh ButtonsRepository and the list views. Dialogs invokes each job on the form's
 * thread while a helper thread answers the windows it opens and records message box texts. Tests
 * share one data folder and the AlarmMonitor singleton, so each uses its own phone numbers; the
 * ten-button test runs in a new AppDomain on an empty folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Buttons.Database;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Services;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using AlarmButtonMonitor.ViewModel;
using Xunit;
using static AlarmButtonMonitor.Tests.ProgramTests;

namespace AlarmButtonMonitor.Tests
{
    // The buttons list's menu jobs as the main window runs them; its dialogs and message boxes are answered in turn
    [Collection("Program")]
    public class ButtonsTests
    {
        private readonly ProgramFixture program;
        private readonly ListButtons buttons;
        private readonly ButtonsManager manager = AlarmMonitor.Instance.MButtons;

        public ButtonsTests(ProgramFixture fixture)
        {
            program = fixture;
            // The fixture's folder is the program's own, so fresh ButtonsRepository instances read
            // what the program writes.
            PathHelper.PathData = fixture.Folder;
            buttons = ButtonsView(fixture.Form);
        }

        /// <summary>
        /// The form's private ViewModelButtons, read by reflection, so tests call the same handlers
        /// the menus do.
        /// </summary>
        private static ListButtons ButtonsView(FormMain form) => (ListButtons)typeof(FormMain).GetField("ViewModelButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // Runs a job; each step gets the next window on top, in turn, on another thread. Gives the texts of the message boxes shown.
        private List<string> Dialogs(Action job, params Action<Form>[] steps)
        {
            var texts = new List<string>();
            // The job stays on the form's thread inside its modal dialogs until they close, so the
            // answers must come from another thread.
            var helper = new Thread(() =>
            {
                Form last = null;
                foreach (var step in steps)
                {
                    Form form = null;
                    // Takes the topmost visible form that is not the one just answered; if none
                    // comes in time, the remaining steps are dropped.
                    if (!WaitFor(() => (form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible)) != null && form != last))
                        return;
                    // Message boxes are recognised by a private msgbox_text field, read before the
                    // step answers.
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                        texts.Add((string)text.GetValue(form));
                    step(form);
                    last = form;
                }
            }) { IsBackground = true };
            helper.Start();
            program.Form.Invoke(job);
            // At most 5 s; as a background thread, a helper stuck waiting for a window does not
            // keep the process alive.
            helper.Join(5000);
            return texts;
        }

        // A phone button added and selected in the main window's list
        private ItemButton Selected(string phone, string name = "")
        {
            var button = new ItemButton { IsMobileApp = false, Phone1 = phone, Name = name };
            Assert.True(manager.AddPhone(button));
            Select(program.Form.listButtons, button);
            return button;
        }

        private bool Listed(ItemEvent e)
        {
            // Matches text columns 3 and 4 of the events list; the ItemEvent only supplies the
            // expected texts.
            return WaitFor(() => program.Form.listEvents.Items.Cast<ListViewItem>().Any(i => i.SubItems[3].Text == e.Description && i.SubItems[4].Text == e.ObjectName));
        }

        /// <summary>
        /// Posts to the form's thread with BeginInvoke, so the helper goes on waiting for the next
        /// window.
        /// </summary>
        private static Action<Form> Ui(Action<Form> action) => f => f.BeginInvoke((Action)(() => action(f)));

        /// <summary>
        /// Setting DialogResult closes a modal form with that result.
        /// </summary>
        private static readonly Action<Form> Ok = Ui(f => f.DialogResult = DialogResult.OK), Close = Ui(f => f.Close());

        private static Action<Form> AddPhone(string phone) => Ui(f =>
        {
            ((FormPhoneAdd)f).txtButtonPhone.Text = phone;
            ((FormPhoneAdd)f).btnAdd.PerformClick();
        });

        [Fact]
        public void PhoneIsAddedThenRefusedAsDuplicateAndAtLimit()
        {
            var config = AppConfig.Instance();
            config.ModemEnable = true;
            // One over the present count: with 5 phones the limit is 6, so this add is the last
            // one allowed.
            config.PhoneLimit = manager.CounPhones + 1;

            Assert.Equal(new[] { "Номер телефона успешно добавлен в список" }, Dialogs(buttons.Menu_AddPhone, AddPhone("79001112233"), Ok));
            Assert.NotNull(new ButtonsRepository().GetPhone("79001112233"));

            // Raised so the next tries reach the duplicate and digit checks instead of the limit.
            config.PhoneLimit++;
            // The add dialog stays open after each refusal: first the duplicate, then 11
            // characters with a letter, then Close.
            Assert.Equal(new[] { "Этот номер телефона уже зарегистрирован", "Номер телефона должен состоять из 11 цифр" },
                Dialogs(buttons.Menu_AddPhone, AddPhone("79001112233"), Ok, AddPhone("7900111223a"), Ok, Close));

            // Now equal to the count, so the menu refuses before opening the add dialog.
            config.PhoneLimit--;
            Assert.Equal(new[] { MsgStrings.msg_txt_phadd_max_limit }, Dialogs(buttons.Menu_AddPhone, Ok));
        }
    
        [Fact]
        public void EditIsSavedAfterBadNumberIsRefused()
        {
            Selected("79002223344");
            Action<Form> save(string number) => Ui(f =>
            {
                var edit = (FormButtonEdit)f;
                edit.chkBtnSending.Checked = true;
                edit.txtObjNum.Text = number;
                edit.txtObjName.Text = "Склад";
                edit.txtPhone1.Text = "79002223355";
                edit.btnSave.PerformClick();
            });

            // The number with a letter is refused and the dialog is left open; the second save
            // passes.
            Assert.Equal(new[] { "Error en el numero de cuenta.", MsgStrings.msg_txt_btnedit_ok },
                Dialogs(buttons.Menu_Edit, save("12a"), Ok, save("1234"), Ok, Close));

            // Found by the new phone, so the phone change was saved too.
            var saved = new ButtonsRepository().GetPhone("79002223355");
            Assert.Equal("1234", saved.Number);
            Assert.Equal("Склад", saved.Name);
            Assert.True(Listed(ItemEvent.PhoneEdit("79002223355", "Склад")));
            Assert.True(WaitFor(() => ListHas(program.Form.listButtons, "79002223355")));
        }

        [Fact]
        public void DeleteIsConfirmed()
        {
            Selected("79003334455", "Касса");

            Dialogs(buttons.Menu_Delete, Ui(f => f.DialogResult = DialogResult.Yes));

            Assert.Null(manager.GetPhone("79003334455"));
            Assert.Null(new ButtonsRepository().GetPhone("79003334455"));
            Assert.True(Listed(ItemEvent.ButtonDeleteNow("79003334455", "Касса")));
        }

        [Fact]
        public void EditAndDeleteReachOnlyTheirOwnRow()
        {
            // Row 1's edited name, then row 10's phone before and after row 1 is deleted; equal
            // phones show row 10 was untouched.
            Assert.Equal(new[] { "Первая", "79030000010", "79030000010" }, (string[])InNewDomain(EditAndDeleteTheFirstOfTen));
        }

        // Another program on an empty data folder: buttons 1 to 10, row 10 listed before row 1
        private static void EditAndDeleteTheFirstOfTen()
        {
            var form = new ProgramFixture().Form;
            var list = form.listButtons;
            var manager = AlarmMonitor.Instance.MButtons;
            // Phones 79030000001 to 79030000010: each ends with the index in two digits.
            for (int i = 1; i <= 10; i++)
                manager.AddPhone(new ItemButton { IsMobileApp = false, Phone1 = "790300000" + i.ToString("D2") });
            ListViewItem row(string index) => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == index);
            WaitFor(() => row("10") != null);
            var view = ButtonsView(form);
            // Each click on column 0 flips the order from an unknown start, so it keeps clicking
            // until the list is descending.
            while (list.Sorting != SortOrder.Descending)
                list.Invoke((Action)(() => view.ListObject_Sort(new ColumnClickEventArgs(0))));

            var first = manager.GetButton(1);
            first.Name = "Первая";
            manager.UpdateButton(first);
            WaitFor(() => row("1").SubItems[4].Text == "Первая");
            string edited = row("1").SubItems[4].Text, other = row("10").SubItems[1].Text;
            manager.DeleteButton(1);
            WaitFor(() => row("1") == null);
            // Handed back through the domain's "result" slot.
            AppDomain.CurrentDomain.SetData("result", new[] { edited, other, row("10")?.SubItems[1].Text });
        }

        [Fact]
        public void DataIsCopiedToAnotherButton()
        {
            var target = Selected("79004445566");
            var source = Selected("79005556677", "Офис");
            // Changed after adding, with no save; the copy is still expected to carry it.
            source.City = "Тверь";
            // On the helper thread: waits for the select list to fill, then posts choosing the
            // target's row and clicking select.
            Action<Form> pick = f =>
            {
                var select = (FormButtonSelect)f;
                WaitFor(() => select.listButtons.Items.Count > 0);
                Ui(_ =>
                {
                    select.listButtons.Items.Cast<ListViewItem>().First(i => i.Text == target.Index.ToString()).Selected = true;
                    select.btnSelect.PerformClick();
                })(f);
            };

            Dialogs(buttons.Menu_Copy, pick, Ok);

            var copied = new ButtonsRepository().GetPhone("79004445566");
            Assert.Equal("Офис", copied.Name);
            Assert.Equal("Тверь", copied.City);
        }
    
        [Fact]
        public void ListIsSortedFilteredAndSearched()
        {
            Selected("79006667788", "Яблоко");
            Selected("79007778899", "Арбуз");
            var form = program.Form;
            string[] column(int index) => form.listButtons.Items.Cast<ListViewItem>().Select(i => i.SubItems[index].Text).ToArray();

            // The first click on the name column sorts ascending, the second descending.
            form.Invoke((Action)(() => buttons.ListObject_Sort(new ColumnClickEventArgs(4))));
            Assert.Equal(column(4).OrderBy(n => n), column(4));
            form.Invoke((Action)(() => buttons.ListObject_Sort(new ColumnClickEventArgs(4))));
            Assert.Equal(column(4).OrderByDescending(n => n), column(4));

            // Lower-case text is expected to match the capitalised name.
            form.Invoke((Action)(() => form.txtSearchObject.Text = "арбуз"));
            Assert.True(WaitFor(() => column(4).SequenceEqual(new[] { "Арбуз" })));

            // With menushowPhones off no phone button is expected, so no column 1 starts with
            // 7900; it is turned back on below.
            form.Invoke((Action)(() => { form.txtSearchObject.Text = ""; form.menushowPhones.Checked = false; }));
            Assert.True(WaitFor(() => !column(1).Any(n => n.StartsWith("7900"))));
            form.Invoke((Action)(() => form.menushowPhones.Checked = true));
        }

        [Fact]
        public void SearchesAndResetInARowEndWithTheLastOnesRows()
        {
            Selected("79001212121", "Вишня");
            Selected("79001313131", "Слива");
            var form = program.Form;
            var reset = (Button)typeof(FormMain).GetField("button3", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            string[] names() => (string[])form.Invoke((Func<string[]>)(() => form.listButtons.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text).ToArray()));

            // Twenty rounds of five searches 0 to 6 ms apart (round % 7), then a reset and a last
            // search; each round must end with only that search's row, not an earlier one
            // finishing late.
            for (int round = 0; round < 20; round++)
            {
                foreach (string text in new[] { "в", "ви", "вишня", "с", "сл" })
                {
                    form.Invoke((Action)(() => form.txtSearchObject.Text = text));
                    Thread.Sleep(round % 7);
                }
                form.Invoke((Action)(() => reset.PerformClick()));
                form.Invoke((Action)(() => form.txtSearchObject.Text = "слива"));
                Assert.True(WaitFor(() => names().SequenceEqual(new[] { "Слива" })));
            }
            // Checked again half a second on, after any late result would have landed.
            Thread.Sleep(500);
            Assert.Equal(new[] { "Слива" }, names());
            form.Invoke((Action)(() => form.txtSearchObject.Text = ""));
        }

        [Fact]
        public void ScheduleIsSavedAndMissedSlotGivesFail()
        {
            var missed = Selected("79008889900", "Склад");
            missed.PointReport = true;
            // Ticks every checkbox on the time point form and saves; the days are then stored as
            // "1,2,3,4,5,6,0".
            Action<Form> plan = Ui(f =>
            {
                foreach (var box in f.Controls.OfType<CheckBox>())
                    box.Checked = true;
                ((GUI.FormTimePoint)f).btnSave.PerformClick();
            });

            Assert.Equal(new[] { "Ponto de conferência salvo!" }, Dialogs(buttons.Menu_EditPoint, plan, Ok, Close));
            var saved = new ButtonsRepository().GetPointTimeBtnId(missed.Index);
            Assert.True(saved.IsControl);
            Assert.Equal("1,2,3,4,5,6,0", saved.Days);

            // the last slot ended a minute ago: one button reported in it, the other did not; a third schedule lost its button
            var reported = new ItemButton { IsMobileApp = false, Phone1 = "79009990011", PointReport = true };
            manager.AddPhone(reported);
            // The start of the previous minute: at 14:30:45 TotalMinutes 870.75 is cast to 870,
            // minus one gives 869, that is 14:29.
            var slot = DateTime.Today.AddMinutes((int)DateTime.Now.TimeOfDay.TotalMinutes - 1);
            manager.GetPointTime(missed.Index).TimeToCheck = slot;
            // Its LastReport equals the slot, so it reported in time; the missed button's schedule
            // has none.
            manager.AddPointTime(new PointTime { ButtonID = reported.Index, IsControl = true, Days = saved.Days, TimeToCheck = slot, LastReport = slot });
            manager.AddPointTime(new PointTime { ButtonID = 99999, IsControl = true, Days = saved.Days, TimeToCheck = slot });

            // Runs the check's private FetchQueue once and waits for it instead of waiting for the
            // check to run on its own; Wait rethrows if the run faults.
            var check = Factory.Resolve<PointTimeCheck>();
            ((Task)typeof(PointTimeCheck).GetMethod("FetchQueue", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(check, null)).Wait();

            Assert.True(Listed(ItemEvent.PointFail("79008889900", "Склад")));
            Assert.Contains(AlarmMonitor.Instance.reportStatusManager.Reports, r => r.Phone == "79008889900" && r.IsFail);
            Assert.DoesNotContain(AlarmMonitor.Instance.reportStatusManager.Reports, r => r.Phone == "79009990011");
        }
    
        [Fact]
        public void InfoIsCopiedToClipboard()
        {
            var button = Selected("79001010101", "Клип");
            string text = null;

            Assert.Equal(new[] { "Данные успешно скопированы" }, Dialogs(buttons.Menu_CopyToBuffer, Ok));
            // Read on the form's thread, since clipboard calls need an STA thread.
            program.Form.Invoke((Action)(() => text = Clipboard.GetText()));
            Assert.Equal(button.GetTextData(), text);
        }
    }
}
