/*
 * A fixed dialog with three buttons. Each click handler stores its code in m_Choice and then
 * closes the form, so the caller reads m_Choice once the dialog has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// The choice of F_Alarms' "Requête" (companies to remind, status 3.Facturé or 4.Relancé1):
    /// m_Choice = 1 for sector 4, 2 for outside sector 4, 0 when abandoned.
    /// </summary>
    public class F_RequeteBeldatia : Form
    {
        /// <summary>
        /// Closing with the title-bar cross runs no handler, so the value stays 0 and reads the
        /// same as Abandonner.
        /// </summary>
        public int m_Choice = 0;

        private Label labelQuestion;
        private RButton buttonSecteur4;
        private RButton buttonHorsSecteur4;
        private RButton buttonCancel;

        public F_RequeteBeldatia()
        {
            InitializeComponent();
            CConfig.ChangeAppearance(this);
        }

        private void buttonSecteur4_Click(object sender, EventArgs e)
        {
            m_Choice = 1;
            Close();
        }

        private void buttonHorsSecteur4_Click(object sender, EventArgs e)
        {
            m_Choice = 2;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            m_Choice = 0;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelQuestion = new Label();
            this.buttonSecteur4 = new RButton();
            this.buttonHorsSecteur4 = new RButton();
            this.buttonCancel = new RButton();
            this.SuspendLayout();
            this.labelQuestion.Location = new Point(12, 12);
            this.labelQuestion.Size = new Size(380, 36);
            this.labelQuestion.Text = "Sociétés à relancer (statut 3.Facturé ou 4.Relancé1) :";
            this.buttonSecteur4.Location = new Point(12, 55);
            this.buttonSecteur4.Name = "buttonSecteur4";
            this.buttonSecteur4.Size = new Size(120, 44);
            this.buttonSecteur4.Text = "Secteur 4";
            this.buttonSecteur4.Click += new EventHandler(this.buttonSecteur4_Click);
            this.buttonHorsSecteur4.Location = new Point(142, 55);
            this.buttonHorsSecteur4.Name = "buttonHorsSecteur4";
            this.buttonHorsSecteur4.Size = new Size(120, 44);
            this.buttonHorsSecteur4.Text = "Hors secteur 4";
            this.buttonHorsSecteur4.Click += new EventHandler(this.buttonHorsSecteur4_Click);
            this.buttonCancel.Location = new Point(272, 55);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(120, 44);
            this.buttonCancel.Text = "Abandonner";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.ClientSize = new Size(404, 111);
            this.Controls.AddRange(new Control[] { this.labelQuestion, this.buttonSecteur4, this.buttonHorsSecteur4, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "F_RequeteBeldatia";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Requête";
            this.ResumeLayout(false);
        }
    }
}
