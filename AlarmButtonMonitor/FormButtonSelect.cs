using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlarmButtonMonitor
{
    /// <summary>
    /// Окно выбора кнопки, в которую копируются данные.
    /// </summary>
    public class FormButtonSelect : Form
    {
        private ViewModel.ButtonSelect VMSelect;

        /// <summary>
        /// Индекс выбранной кнопки
        /// </summary>
        public int SelectIndex { get; private set; } = -1;

        public TextBox txtSearch;
        public ListView listButtons;
        public Button btnSelect;

        public FormButtonSelect(int index)
        {
            InitializeComponent();

            // Created after InitializeComponent so the view model gets a form whose controls
            // already exist.
            VMSelect = new ViewModel.ButtonSelect(this, index);
        }

        private void FormButtonSelect_Load(object sender, EventArgs e)
        {
            VMSelect.ListLoadObjects();
        }

        private void TxtSearch_TextChanged(object sender, EventArgs e)
        {
            VMSelect.ListSearchObjects(txtSearch.Text);
        }

        private void ListButtons_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            VMSelect.ListObject_Sort(e);
        }

        private void BtnSelect_Click(object sender, EventArgs e)
        {
            // Also runs on a list double-click. SelectIndex is set before DialogResult, because
            // setting DialogResult closes a modal form.
            SelectIndex = VMSelect.SelectItemIndex();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.txtSearch = new TextBox();
            this.listButtons = new ListView();
            this.btnSelect = new Button();
            this.SuspendLayout();
            this.txtSearch.Location = new Point(12, 12);
            this.txtSearch.Size = new Size(200, 20);
            this.txtSearch.TextChanged += new EventHandler(this.TxtSearch_TextChanged);
            this.listButtons.Columns.Add("№", 45);
            this.listButtons.Columns.Add("ID", 110);
            this.listButtons.Columns.Add("Номер", 70);
            this.listButtons.Columns.Add("Имя", 200);
            this.listButtons.FullRowSelect = true;
            this.listButtons.HideSelection = false;
            this.listButtons.Location = new Point(12, 38);
            this.listButtons.MultiSelect = false;
            this.listButtons.Size = new Size(450, 260);
            this.listButtons.View = View.Details;
            this.listButtons.ColumnClick += new ColumnClickEventHandler(this.ListButtons_ColumnClick);
            this.listButtons.DoubleClick += new EventHandler(this.BtnSelect_Click);
            this.btnSelect.Location = new Point(372, 305);
            this.btnSelect.Size = new Size(90, 23);
            this.btnSelect.Text = "Выбрать";
            this.btnSelect.Click += new EventHandler(this.BtnSelect_Click);
            this.AcceptButton = this.btnSelect;
            this.ClientSize = new Size(474, 338);
            this.Controls.Add(this.txtSearch);
            this.Controls.Add(this.listButtons);
            this.Controls.Add(this.btnSelect);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormButtonSelect";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Копировать данные в кнопку";
            this.Load += new EventHandler(this.FormButtonSelect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
