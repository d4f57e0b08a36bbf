using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Events;
using AlarmButtonMonitor.Setting;
using AlarmButtonMonitor.Utils;
using AlarmButtonMonitor.ViewModel;
using Xunit;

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
            PathHelper.PathData = fixture.Folder;
            buttons = (ListButtons)typeof(FormMain).GetField("ViewModelButtons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fixture.Form);
        }

        private static bool WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(50);
            return done();
        }

        // Runs a job; each step gets the next window on top, in turn, on another thread. Gives the texts of the message boxes shown.
        private List<string> Dialogs(Action job, params Action<Form>[] steps)
        {
            var texts = new List<string>();
            var helper = new Thread(() =>
            {
                Form last = null;
                foreach (var step in steps)
                {
                    Form form = null;
                    WaitFor(() => (form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible)) != null && form != last);
                    var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                        texts.Add((string)text.GetValue(form));
                    step(form);
                    last = form;
                }
            }) { IsBackground = true };
            helper.Start();
            program.Form.Invoke(job);
            helper.Join(5000);
            return texts;
        }

        // A phone button added and selected in the main window's list
        private ItemButton Selected(string phone, string name = "")
        {
            var button = new ItemButton { IsMobileApp = false, Phone1 = phone, Name = name };
            Assert.True(manager.AddPhone(button));
            var list = program.Form.listButtons;
            ListViewItem item = null;
            Assert.True(WaitFor(() => (item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == button.Index.ToString())) != null));
            list.Invoke((Action)(() => item.Selected = true));
            return button;
        }

        private bool Listed(ItemEvent e)
        {
            return WaitFor(() => program.Form.listEvents.Items.Cast<ListViewItem>().Any(i => i.SubItems[3].Text == e.Description && i.SubItems[4].Text == e.ObjectName));
        }

        private static Action<Form> Ui(Action<Form> action) => f => f.BeginInvoke((Action)(() => action(f)));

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
            config.PhoneLimit = manager.CounPhones + 1;

            Assert.Equal(new[] { "Номер телефона успешно добавлен в список" }, Dialogs(buttons.Menu_AddPhone, AddPhone("79001112233"), Ok));
            Assert.NotNull(new ButtonsRepository().GetPhone("79001112233"));

            config.PhoneLimit++;
            Assert.Equal(new[] { "Этот номер телефона уже зарегистрирован", "Номер телефона должен состоять из 11 цифр" },
                Dialogs(buttons.Menu_AddPhone, AddPhone("79001112233"), Ok, AddPhone("7900"), Ok, Close));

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
                edit.btnSave.PerformClick();
            });

            Assert.Equal(new[] { "Error en el numero de cuenta.", MsgStrings.msg_txt_btnedit_ok },
                Dialogs(buttons.Menu_Edit, save("12a"), Ok, save("1234"), Ok, Close));

            var saved = new ButtonsRepository().GetPhone("79002223344");
            Assert.Equal("1234", saved.Number);
            Assert.Equal("Склад", saved.Name);
            Assert.True(Listed(ItemEvent.PhoneEdit("79002223344", "Склад")));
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
        public void DataIsCopiedToAnotherButton()
        {
            var target = Selected("79004445566");
            var source = Selected("79005556677", "Офис");
            source.City = "Тверь";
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
    }
}
