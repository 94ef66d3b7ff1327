using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// Customer tab of the company record (FormContact): the company's t_custom row (CCustom,
    /// keyed by the company id) in labelled fields. A label is the ini's [CUSTOM] LABELn, or the
    /// name the program gives that field elsewhere. UC_CustomData1..6 are the six customers' tabs.
    /// </summary>
    public class UC_CustomData : UserControl
    {
        /// <summary>Edits since the last load or save.</summary>
        public int m_Modif = 0;

        protected LibSQL_YODA m_GP = null;
        protected CCustom m_Custom = null;
        protected int m_Id = 0;
        protected bool m_Loading = false;

        /// <summary>The CCustom fields shown, champ0 to champ16 by number.</summary>
        protected static readonly int[] FIELDS = { 0, 1, 2, 4, 5, 11, 12, 13, 15, 16 };
        private static readonly Dictionary<int, string> LABELS = new Dictionary<int, string>
        {
            { 0, "No Devis" }, { 1, "No Facture" }, { 2, "Adresse Chantier" }, { 4, "Resp de chantier" },
            { 5, "Cotisation" }, { 15, "Anniversaire" }, { 16, "PE" }
        };
        private readonly Dictionary<int, Control> m_Boxes = new Dictionary<int, Control>();

        public UC_CustomData()
        {
            InitializeComponent();
        }

        /// <summary>Reads the company's custom row (a new empty one when it has none). 0 = done.</summary>
        public int SetData(LibSQL_YODA GP, CCompany Company)
        {
            m_GP = GP;
            m_Id = Company.id;
            int Ret = m_GP.Open();
            if (Ret != 0 && Ret != 2) return Ret;
            m_Custom = m_GP.GetCustom(m_Id);
            m_GP.Close();
            if (m_Custom == null)
            {
                m_Custom = new CCustom();
                m_Custom.id = m_Id;
            }
            return 0;
        }

        public void DataToForm()
        {
            if (m_Custom == null) return;
            m_Loading = true;
            foreach (int N in FIELDS)
                SetField(N, GetChamp(m_Custom, N));
            m_Loading = false;
            m_Modif = 0;
        }

        /// <summary>Writes the fields into the company's custom row. 0 = done.</summary>
        public int SaveData(CCompany Company)
        {
            if (m_GP == null || m_Custom == null) return 0;
            foreach (int N in FIELDS)
                SetChamp(m_Custom, N, GetField(N));
            m_Custom.id = Company.id;
            int Ret = m_GP.Open();
            if (Ret != 0 && Ret != 2) return Ret;
            // A company with no custom row yet gets one.
            Ret = m_GP.GetCustom(m_Custom.id) == null ? m_GP.InsertCustom(m_Custom) : m_GP.UpdateCustom(m_Custom);
            m_GP.Close();
            if (Ret == 0) m_Modif = 0;
            return Ret;
        }

        protected virtual void SetField(int N, string Value)
        {
            m_Boxes[N].Text = Value ?? "";
        }

        protected virtual string GetField(int N)
        {
            return m_Boxes[N].Text;
        }

        /// <summary>The control that shows field N: a text box unless a customer tab says otherwise.</summary>
        protected virtual Control NewField(int N)
        {
            return new TextBox();
        }

        protected void Changed(object sender, EventArgs e)
        {
            if (!m_Loading) m_Modif++;
        }

        static string GetChamp(CCustom C, int N)
        {
            switch (N)
            {
                case 0: return C.champ0;
                case 1: return C.champ1;
                case 2: return C.champ2;
                case 4: return C.champ4;
                case 5: return C.champ5;
                case 11: return C.champ11;
                case 12: return C.champ12;
                case 13: return C.champ13;
                case 15: return C.champ15;
                case 16: return C.champ16;
            }
            return null;
        }

        static void SetChamp(CCustom C, int N, string Value)
        {
            switch (N)
            {
                case 0: C.champ0 = Value; break;
                case 1: C.champ1 = Value; break;
                case 2: C.champ2 = Value; break;
                case 4: C.champ4 = Value; break;
                case 5: C.champ5 = Value; break;
                case 11: C.champ11 = Value; break;
                case 12: C.champ12 = Value; break;
                case 13: C.champ13 = Value; break;
                case 15: C.champ15 = Value; break;
                case 16: C.champ16 = Value; break;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            int Rows = (FIELDS.Length + 1) / 2;
            for (int i = 0; i < FIELDS.Length; i++)
            {
                int N = FIELDS[i];
                int X = 10 + (i / Rows) * 480;
                int Y = 6 + (i % Rows) * 28;
                string Text1 = CConfig.GetValue("CUSTOM", "LABEL" + N, null);
                if (string.IsNullOrEmpty(Text1)) Text1 = LABELS.ContainsKey(N) ? LABELS[N] : "Champ " + N;
                Label L = new Label();
                L.Location = new Point(X, Y + 3);
                L.Size = new Size(150, 20);
                L.Text = Text1;
                Control Box = NewField(N);
                Box.Location = new Point(X + 155, Y);
                Box.Size = new Size(300, 22);
                Box.Name = "champ" + N;
                Box.TextChanged += new EventHandler(this.Changed);
                m_Boxes[N] = Box;
                this.Controls.Add(L);
                this.Controls.Add(Box);
            }
            this.Name = "UC_CustomData";
            this.Size = new Size(965, 154);
            this.ResumeLayout(false);
        }
    }

    /// <summary>Customer tab "Adp Belvera".</summary>
    public class UC_CustomData2 : UC_CustomData { }

    /// <summary>Customer tab "PRIRORIO".</summary>
    public class UC_CustomData3 : UC_CustomData { }

    /// <summary>Customer tab "Détails".</summary>
    public class UC_CustomData4 : UC_CustomData { }

    /// <summary>Customer tab "SYDEREN".</summary>
    public class UC_CustomData5 : UC_CustomData { }

    /// <summary>Customer tab "Hopital".</summary>
    public class UC_CustomData6 : UC_CustomData { }
}
