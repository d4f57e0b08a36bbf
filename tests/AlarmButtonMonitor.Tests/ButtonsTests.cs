using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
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

        // Runs a job; each step gets the next window on top, in turn. Gives the texts of the message boxes shown.
        private static List<string> Dialogs(Action job, params Action<Form>[] steps)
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
                    form.BeginInvoke((Action)(() => step(form)));
                    last = form;
                }
            }) { IsBackground = true };
            helper.Start();
            job();
            helper.Join(5000);
            return texts;
        }

        private static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;

        private static Action<Form> AddPhone(string phone) => f =>
        {
            ((FormPhoneAdd)f).txtButtonPhone.Text = phone;
            ((FormPhoneAdd)f).btnAdd.PerformClick();
        };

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
                Dialogs(buttons.Menu_AddPhone, AddPhone("79001112233"), Ok, AddPhone("7900"), Ok, f => f.Close()));

            config.PhoneLimit--;
            Assert.Equal(new[] { MsgStrings.msg_txt_phadd_max_limit }, Dialogs(buttons.Menu_AddPhone, Ok));
        }
    }
}
