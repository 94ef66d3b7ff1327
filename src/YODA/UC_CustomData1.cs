using System;
using System.Windows.Forms;
using ELMERIA;
using YodaLib;

namespace YODA
{
    /// <summary>
    /// Customer tab "SELTARIX": the custom fields, with the anniversary date (champ15, a short
    /// date text) in a date picker. FormContact copies the picker's date into the company's last
    /// meeting date when saving, and the company panel asks for a reload after it moves the date.
    /// </summary>
    public class UC_CustomData1 : UC_CustomData
    {
        public DateTimePicker dateTimePickerAnniversary;
        private string m_AnniversaryText = null;

        protected override Control NewField(int N)
        {
            if (N != 15) return base.NewField(N);
            dateTimePickerAnniversary = new DateTimePicker();
            dateTimePickerAnniversary.Format = DateTimePickerFormat.Short;
            dateTimePickerAnniversary.ShowCheckBox = true;
            dateTimePickerAnniversary.Checked = false;
            dateTimePickerAnniversary.ValueChanged += new EventHandler(this.Changed);
            return dateTimePickerAnniversary;
        }

        /// <summary>Unchecked picker = no anniversary date.</summary>
        protected override void SetField(int N, string Value)
        {
            if (N != 15) { base.SetField(N, Value); return; }
            m_AnniversaryText = Value;
            DateTime Date;
            bool OK = DateTime.TryParse(Value, out Date);
            if (OK) dateTimePickerAnniversary.Value = Date;
            dateTimePickerAnniversary.Checked = OK;
        }

        /// <summary>A text that is not a date is kept as it is while the picker stays unchecked.</summary>
        protected override string GetField(int N)
        {
            if (N != 15) return base.GetField(N);
            if (dateTimePickerAnniversary.Checked) return dateTimePickerAnniversary.Value.ToShortDateString();
            DateTime Date;
            if (m_AnniversaryText != null && !DateTime.TryParse(m_AnniversaryText, out Date)) return m_AnniversaryText;
            return "";
        }

        /// <summary>Reloads the anniversary date from the base after the company panel changed it.</summary>
        public void UpdateAniversaryDate()
        {
            if (m_GP == null || m_Custom == null) return;
            int Ret = m_GP.Open();
            if (Ret != 0 && Ret != 2) return;
            CCustom Custom = m_GP.GetCustom(m_Id);
            m_GP.Close();
            if (Custom == null) return;
            m_Custom.champ15 = Custom.champ15;
            m_Loading = true;
            SetField(15, Custom.champ15);
            m_Loading = false;
        }
    }
}
