/*
 * Edits one t_ventes row of a company as one label and one input per shown column. Set must come
 * first to give the company and the YODA access; ModeModif then loads the whole table, picks or
 * creates the row and builds the inputs. Saving turns each input back into its column's type
 * through ToValue, which CashTools also uses for imported values, and writes the table through
 * UpdateTable1. A subclass chooses which columns are shown and their labels by overriding
 * ColumnLabel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using YodaLib;

namespace ELMERIA
{
    /// <summary>
    /// Edits one sale of a company (a t_ventes row): a new one (ModeModif(-1)) or an existing one
    /// (ModeModif(id)). Every column but the id and the company is shown under its name; a new
    /// sale starts with 0 in number columns and today in date columns. The row is written back
    /// through the data adapter (LibSQL.UpdateTable1).
    /// </summary>
    public class F_EditSale : Form
    {
        /// <summary>
        /// The same query loads the table in ModeModif and writes it back on save, so the update
        /// works on the table it loaded.
        /// </summary>
        const string SQL_VENTES = "select * from t_ventes";

        protected LibSQL_YODA m_GP = null;
        protected CCompany m_Company = null;
        /// <summary>
        /// Null when nothing is loaded or loading failed; saving then only closes the form.
        /// </summary>
        DataTable m_Table = null;
        DataRow m_Row = null;
        bool m_New = false;
        /// <summary>
        /// Each shown column and its input, filled by BuildFields and read back on save.
        /// </summary>
        readonly Dictionary<DataColumn, Control> m_Boxes = new Dictionary<DataColumn, Control>();

        private Panel panelFields;
        private RButton buttonSave, buttonCancel;

        public F_EditSale()
        {
            InitializeComponent();
        }

        public void Set(CCompany Company, LibSQL_YODA GP)
        {
            m_Company = Company;
            m_GP = GP;
            Text = "Vente - " + Company.Nom;
        }

        /// <summary>ID -1: a new sale for the company; otherwise the sale with that id.</summary>
        public void ModeModif(int ID)
        {
            m_Table = new DataTable();
            if (m_GP.LoadTable1(SQL_VENTES, m_Table) > 0)
            {
                MessageBox.Show(m_GP.ErrorMsg);
                m_Table = null;
                return;
            }
            m_New = ID == -1;
            m_Row = null;
            if (m_New)
            {
                m_Row = m_Table.NewRow();
                foreach (DataColumn C in m_Table.Columns)
                {
                    // Column 0 is taken as the row id, here and in the search below, and stays
                    // empty on a new row.
                    if (C.Ordinal == 0) continue;
                    // New-row defaults: today in dates, 0 of the column's own type in numbers
                    // (e.g. 0m for decimal); other columns stay DBNull.
                    if (C.DataType == typeof(DateTime)) m_Row[C] = DateTime.Today;
                    else if (IsNumber(C.DataType)) m_Row[C] = Convert.ChangeType(0, C.DataType);
                }
                // The company id is converted to the column's type, e.g. an int into a short or
                // double column.
                if (m_Table.Columns.Contains("id_societe")) m_Row["id_societe"] = Convert.ChangeType(m_Company.id, m_Table.Columns["id_societe"].DataType);
            }
            else
            {
                // Rows with a null id are skipped; the first row whose id equals ID is edited.
                foreach (DataRow R in m_Table.Rows)
                    if (!(R[0] is DBNull) && Convert.ToInt32(R[0]) == ID) { m_Row = R; break; }
                if (m_Row == null)
                {
                    MessageBox.Show("Vente " + ID + " introuvable");
                    m_Table = null;
                    return;
                }
            }
            // Inputs are built only once a row is ready; after a failure the panel keeps what it
            // showed.
            BuildFields();
        }

        /// <summary>The label of a column, null for a column not shown.</summary>
        protected virtual string ColumnLabel(DataColumn C)
        {
            return C.ColumnName;
        }

        /// <summary>
        /// Integer types are parsed as long in ToValue, the others through decimal.
        /// </summary>
        internal static bool IsNumber(Type T)
        {
            return T == typeof(int) || T == typeof(long) || T == typeof(short) || T == typeof(byte) || T == typeof(uint)
                || T == typeof(decimal) || T == typeof(double) || T == typeof(float);
        }

        void BuildFields()
        {
            panelFields.Controls.Clear();
            m_Boxes.Clear();
            int Y = 6;
            foreach (DataColumn C in m_Table.Columns)
            {
                // The id and company columns never get an input, so saving never changes them.
                if (C.Ordinal == 0 || string.Equals(C.ColumnName, "id_societe", StringComparison.OrdinalIgnoreCase)) continue;
                string Caption = ColumnLabel(C);
                // A null label hides the column: it gets no input and keeps its value on save.
                if (Caption == null) continue;
                Label L = new Label();
                L.Location = new Point(6, Y + 3);
                L.Size = new Size(130, 20);
                L.Text = Caption;
                Control Box;
                object Value = m_Row[C];
                if (C.DataType == typeof(DateTime))
                {
                    DateTimePicker P = new DateTimePicker();
                    P.Format = DateTimePickerFormat.Short;
                    // A DBNull date leaves the picker on its default value, which saving then
                    // writes as a date.
                    if (Value is DateTime) P.Value = (DateTime)Value;
                    Box = P;
                }
                else
                {
                    Box = new TextBox();
                    // Shown in the current culture, the one ToValue parses with, so a value shown
                    // this way reads back unchanged.
                    Box.Text = Value is DBNull ? "" : Convert.ToString(Value, CultureInfo.CurrentCulture);
                }
                Box.Location = new Point(140, Y);
                Box.Size = new Size(300, 22);
                Box.Name = C.ColumnName;
                panelFields.Controls.Add(L);
                panelFields.Controls.Add(Box);
                m_Boxes[C] = Box;
                // 28 pixels per field; the panel scrolls when the fields pass its height.
                Y += 28;
            }
        }

        /// <summary>The text as a value of the column's type; false when it is not one.</summary>
        internal static bool ToValue(string S, Type T, out object Value)
        {
            // Value starts as DBNull, so an empty entry for a non-text column gives a null value
            // and true.
            Value = DBNull.Value;
            S = S.Trim();
            // Text columns keep the trimmed text, even "", never DBNull.
            if (T == typeof(string)) { Value = S; return true; }
            if (S == "") return true;
            try
            {
                // Integers go through long.Parse, so "1.5" fails, and "300" for a byte column
                // fails in ChangeType; both give false.
                if (IsNumber(T) && T != typeof(decimal) && T != typeof(double) && T != typeof(float))
                    Value = Convert.ChangeType(long.Parse(S, CultureInfo.CurrentCulture), T);
                else if (IsNumber(T))
                {
                    // The local decimal separator, or else '.' or ','.
                    decimal D;
                    // Under an en-US culture "3,5" fails the first parse (Float allows no group
                    // separators) and becomes "3.5", i.e. 3.5.
                    if (!decimal.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out D))
                        D = decimal.Parse(S.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                    Value = Convert.ChangeType(D, T);
                }
                else Value = Convert.ChangeType(S, T, CultureInfo.CurrentCulture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (m_Table == null) { Close(); return; }
            foreach (KeyValuePair<DataColumn, Control> P in m_Boxes)
            {
                object Value;
                // Only the date part is kept; the time of day is dropped.
                if (P.Value is DateTimePicker) Value = ((DateTimePicker)P.Value).Value.Date;
                else if (!ToValue(P.Value.Text, P.Key.DataType, out Value))
                {
                    MessageBox.Show("Valeur incorrecte pour " + P.Key.ColumnName + " : " + P.Value.Text);
                    // The first bad value stops the save; values already copied into m_Row stay
                    // changed in memory.
                    return;
                }
                m_Row[P.Key] = Value;
            }
            // A new row is added once; after a failed write, a second save finds it attached and
            // does not add it again.
            if (m_New && m_Row.RowState == DataRowState.Detached) m_Table.Rows.Add(m_Row);
            int Ret = m_GP.Open();
            // The table is written only when Open returns 0 or 2; any result above 0 shows
            // GP.Error and keeps the form open.
            if (Ret == 0 || Ret == 2) Ret = m_GP.UpdateTable1(SQL_VENTES, m_Table);
            if (Ret > 0) m_GP.Error();
            m_GP.Close();
            if (Ret > 0) return;
            // OK is set only after a successful write.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.panelFields = new Panel();
            this.buttonSave = new RButton();
            this.buttonCancel = new RButton();
            this.SuspendLayout();
            this.panelFields.Location = new Point(6, 6);
            this.panelFields.Size = new Size(460, 300);
            this.panelFields.AutoScroll = true;
            this.panelFields.Name = "panelFields";
            this.buttonSave.Location = new Point(146, 314);
            this.buttonSave.Size = new Size(150, 34);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Text = "Enregistrer";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            this.buttonCancel.Location = new Point(306, 314);
            this.buttonCancel.Size = new Size(150, 34);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Text = "Annuler";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.ClientSize = new Size(472, 356);
            this.Controls.Add(this.panelFields);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "F_EditSale";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Vente";
            this.ResumeLayout(false);
        }
    }
}
