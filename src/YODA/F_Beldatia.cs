/*
 * Counts companies in t_societes with status "7.Payé", optionally only those whose dernierRV is
 * before the picked date and those in the chosen activity, and shows the count in label1. Set must
 * provide the database object before the form loads.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;

namespace YODA
{
    public partial class F_Beldatia : Form
    {
        private LibSQL_YODA m_GP = null;

        public F_Beldatia()
        {
            InitializeComponent();
        }
        public void Set(LibSQL_YODA Lib)
        {
            m_GP = Lib;
        }

        public string m_Requete = "SELECT * from t_societes";
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void RefreshAll()
        {
            int count=-1;
            DateTime dt_date = dateTimePicker1.Value;
            m_Requete = "SELECT COUNT(*) FROM t_societes";
            m_Requete += " WHERE (status = '"+"7.Payé" + "')";
            if(checkBoxDate.Checked) 
                m_Requete += " AND (dernierRV <  #"+dt_date.Year.ToString()+"-"+dt_date.Month.ToString()+"-"+dt_date.Day.ToString()+"#)";
            if(comboBox1.Text.Length>0)
                m_Requete += " AND (activite = '"+comboBox1.Text.Replace("'", "''")+"')";

            if (m_GP.Open() != 0) m_GP.Error();
            Object value = m_GP.GetValue(m_Requete, true);
            m_GP.Close();
            if (value == null) label1.Text = "?";
            else
            {
                // The cast expects GetValue to return a boxed int.
                count = (int)value;
                label1.Text = count.ToString()+" adhérents Payés";
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            RefreshAll();
        }

        private void BeldatiaForm_Load(object sender, EventArgs e)
        {
            m_GP.Open();
            m_GP.FillComboBox2(comboBox1,"SELECT DISTINCT activite FROM t_societes ORDER BY activite", true);
            m_GP.Close();
            RefreshAll();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }
        
    }
}
