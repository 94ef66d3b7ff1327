/*
 * Asks for a non-zero integer licence number: Valider stores it in m_Code and closes, while
 * Annuler or Escape leaves 0 there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELMERIA
{
    /// <summary>
    /// Entry of a licence number (FormCompany's licence gate). m_Code holds the number typed,
    /// 0 when the user cancels.
    /// </summary>
    public class InputCodeForm : Form
    {
        public int m_Code = 0;

        private Label labelCode;
        private TextBox textBoxCode;
        private Button buttonOK;
        private Button buttonCancel;

        public InputCodeForm()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            int Code;
            // Non-numeric text and 0 are refused and the dialog stays open, since 0 in m_Code
            // means cancelled.
            if (!int.TryParse(textBoxCode.Text.Trim(), out Code) || Code == 0)
            {
                MessageBox.Show("No de licence incorrect");
                return;
            }
            m_Code = Code;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            m_Code = 0;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelCode = new Label();
            this.textBoxCode = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelCode.Location = new Point(12, 15);
            this.labelCode.Size = new Size(260, 20);
            this.labelCode.Text = "No de licence :";
            this.textBoxCode.Location = new Point(12, 40);
            this.textBoxCode.Size = new Size(260, 22);
            this.textBoxCode.Name = "textBoxCode";
            this.buttonOK.Location = new Point(12, 75);
            this.buttonOK.Size = new Size(125, 30);
            this.buttonOK.Text = "Valider";
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(147, 75);
            this.buttonCancel.Size = new Size(125, 30);
            this.buttonCancel.Text = "Annuler";
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(284, 117);
            this.Controls.Add(this.labelCode);
            this.Controls.Add(this.textBoxCode);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputCodeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Licence";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
