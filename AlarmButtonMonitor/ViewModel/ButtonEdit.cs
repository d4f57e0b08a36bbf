/*
 * Edits one stored button, picked by its index, through a form. Data_LoadButton copies the
 * button's fields into the form's controls and sets PhoneFlag for modem buttons. Button_Save runs
 * Data_ButtonValidation, writes the edited values back to the manager and logs an event. PhoneFlag
 * is only set during loading, so loading must run before saving for the phone checks to apply.
 */
using System;
using System.Windows.Forms;
using AlarmButtonMonitor.Buttons;
using AlarmButtonMonitor.Events;
using CYSANIX.DataAssistant.Validate;

namespace AlarmButtonMonitor.ViewModel
{
    public class ButtonEdit : MainModel
    {
        private FormButtonEdit ui_form;

        /// <summary>
        /// The index is used to look the button up and to keep this button out of its own duplicate
        /// checks.
        /// </summary>
        public int ItemIndex { get; private set; }

        /// <summary>
        /// This stays false until Data_LoadButton finds a non-mobile button, and then it turns on
        /// the phone validation.
        /// </summary>
        public bool PhoneFlag { get; private set; }

        private ButtonsManager buttonsManager;

        public ButtonEdit(FormButtonEdit frm, int index) : base(frm)
        {
            this.ui_form = frm;
            this.ItemIndex = index;
            // The manager is taken from Monitor once, so every load, save and duplicate search
            // uses the same instance.
            this.buttonsManager = this.Monitor.MButtons;
        }

        public void Data_LoadButton()
        {
            var item = this.buttonsManager.GetButton(ItemIndex);

            // If no button has this index, the form closes before any field is filled.
            if (item == null)
            {
                this.ui_form.Close();
                return;
            }
            // Mobile-app buttons keep their ID shown and lock point reporting. Modem buttons hide
            // the ID and second phone and make the first phone editable.
            if (item.IsMobileApp == true)
            {
                this.ui_form.chkPointReport.Enabled = false;
                this.ui_form.label8.Enabled = false;
            }
            else
            {
                this.ui_form.label1.Visible = false;
                this.ui_form.label4.Visible = false;
                this.ui_form.txtButtonID.Visible = false;
                this.ui_form.txtPhone1.ReadOnly = false;
                this.ui_form.txtPhone2.Visible = false;
                this.ui_form.label3.Text = "";
                PhoneFlag = true;
                this.ui_form.chkPointReport.Enabled = true;
                this.ui_form.label8.Enabled = true;
            }
            // All fields are copied in both cases, including fields the branch above hid.
            this.ui_form.txtButtonID.Text = item.ButtonID;
            this.ui_form.txtPhone1.Text = item.Phone1;
            this.ui_form.txtPhone2.Text = item.Phone2;
            this.ui_form.chkBtnEnabled.Checked = item.Enabled;
            this.ui_form.chkBtnSending.Checked = item.SendEvents;
            this.ui_form.txtObjNum.Text = item.Number;
            this.ui_form.txtObjZone.Text = item.Zone;
            this.ui_form.txtObjName.Text = item.Name;
            this.ui_form.txtObjCity.Text = item.City;
            this.ui_form.txtObjAdds.Text = item.Adds;
            this.ui_form.chkPointReport.Checked = item.PointReport;
        }

        public void Button_Save()
        {
            if (this.Data_ButtonValidation() == true)
            {
                // The button is fetched again by index, so it is caught if it was removed while
                // the form was open.
                ItemButton item = this.buttonsManager.GetButton(this.ItemIndex);
                if (item == null)
                {
                    msg_BOX_ERROR
                    (
                        MsgStrings.msg_title_error,
                        MsgStrings.msg_txt_btnedit_err
                    );
                    return;
                }
                // ButtonID and Phone2 are never written back, and Phone1 is written back only for
                // modem buttons.
                if (item.IsMobileApp == false) // Buttons from MODEM
                {
                    item.Phone1 = this.ui_form.txtPhone1.Text;
                }
                // Every successful save sets FirstCheck, whatever was edited.
                item.FirstCheck = true;
                item.Enabled = this.ui_form.chkBtnEnabled.Checked;
                item.SendEvents = this.ui_form.chkBtnSending.Checked;
                item.PointReport = this.ui_form.chkPointReport.Checked;
                item.Number = this.ui_form.txtObjNum.Text;
                item.Zone = this.ui_form.txtObjZone.Text;
                item.Name = this.ui_form.txtObjName.Text;
                item.City = this.ui_form.txtObjCity.Text;
                item.Adds = this.ui_form.txtObjAdds.Text;
                if (this.buttonsManager.UpdateButton(item))
                {
                    // The logged event names the ButtonID for mobile-app buttons and Phone1 for
                    // modem buttons.
                    this.Monitor.MEvents.Add
                    (
                        (item.IsMobileApp == true) ?
                        ItemEvent.ButtonEdit(item.ButtonID, item.Name) :
                        ItemEvent.PhoneEdit(item.Phone1, item.Name)
                    );
                    msg_BOX_INF
                    (
                        MsgStrings.msg_title_btnedit_ok,
                        MsgStrings.msg_txt_btnedit_ok
                    );
                }
                else
                {
                    msg_BOX_EXC
                    (
                        MsgStrings.msg_title_error,
                        MsgStrings.msg_txt_btnedit_err
                    );
                    return;
                }
            }
        }

        /// <summary>
        /// The checks run in order and stop at the first one that fails. A question answered No
        /// also counts as a failure.
        /// </summary>
        public bool Data_ButtonValidation()
        {
            if (PhoneFlag)
            {
                //Button From MODEM
                if (string.IsNullOrWhiteSpace(this.ui_form.txtPhone1.Text) ||
                    this.ui_form.txtPhone1.Text.Length != 11)
                {
                    MainModel.msg_BOX_ERROR("Error:", "El numero del celular debe tener 11 caracteres numéricos.");
                    return false;
                }
                // A match here is another modem button with the same Phone1. Index != ItemIndex
                // lets a button keep its own number.
                if (this.buttonsManager.Buttons.Find(e => e.IsMobileApp == false && e.Phone1.Equals(this.ui_form.txtPhone1.Text) && e.Index != this.ItemIndex) != null)
                {
                    MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, "Numero telefónico ya asignado.");
                    return false;
                }
            }
            // When sending is off, the account and zone fields are not checked at all.
            if (this.ui_form.chkBtnSending.Checked == false)
            {
                return true;
            }
            if (string.IsNullOrWhiteSpace(this.ui_form.txtObjNum.Text))
            {
                MainModel.msg_BOX_EXC(MsgStrings.msg_title_error, "Numero de cuenta requerido.");
                return false;
            }
            // The account number must fall within 1 to 999999 according to ValidateInterval.
            if (StringIsNum.ValidateInterval(this.ui_form.txtObjNum.Text, 1, 999999) == false)
            {
                MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, "Error en el numero de cuenta.");
                return false;
            }
            // A duplicate account number does not block the save. It asks for confirmation, and
            // only No rejects the save.
            if (this.buttonsManager.Buttons.Find(e => e.Number.Equals(this.ui_form.txtObjNum.Text) && e.Index != this.ItemIndex) != null)
            {
                if (MainModel.msg_BOX_QUESTIONS_YN("SISTEMA", "Desea guardar los cambios?", MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return false;
                }
            }
            // The zone is optional, so an empty zone skips the range and duplicate checks.
            if (string.IsNullOrWhiteSpace(this.ui_form.txtObjZone.Text) == false)
            {
                if (StringIsNum.ValidateInterval(this.ui_form.txtObjZone.Text, 1, 999) == false)
                {
                    MainModel.msg_BOX_ERROR(MsgStrings.msg_title_error, "Error en el numero de zona.");
                    return false;
                }
                // The same account and zone on another button asks for confirmation, and the
                // answer becomes the result.
                if (this.buttonsManager.Buttons.Find(e => e.Number.Equals(this.ui_form.txtObjNum.Text) && e.Zone.Equals(this.ui_form.txtObjZone.Text) && e.Index != this.ItemIndex) != null)
                {
                    if (MainModel.msg_BOX_QUESTIONS_YN("SISTEMA", "¿Está seguro que desea volver a cargar el boton del sistema?", MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
