/*
 * Drives a member follow-up cycle on text statuses. GetActionFromStatus turns a status, a
 * reference date and a sector code into the next action label, and GetStatusFromAction turns an
 * action label back into the status it leads to. The cycle runs from Prospect through invitation,
 * invoice and three reminders to Radié, with the stages due 2, 4, 6 and 8 days after the date, and
 * a paid member is invited again after 350 days. ColoredCell and CColorColumn turn the leading
 * digit of a grid cell's status text into a colour slot. CColorColumn keeps a ten-colour palette
 * that loadColor can replace from configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace YODA
{
    public  class CWorkFlow
    {
        /// <summary>
        /// Read at each use, so every delay in a long-running session is measured against the
        /// current clock.
        /// </summary>
        private static DateTime m_Now { get { return DateTime.Now; } }
        /// <summary>
        /// All thresholds are in days, measured from the same sDate and compared with a strict
        /// greater-than, so each stage comes due later than the one before it.
        /// </summary>
        private const int DELAI_IMPAYE1 = 2;
        private const int DELAI_IMPAYE2 = 4;
        private const int DELAI_IMPAYE3 = 6;
        private const int DELAI_IMPAYE4 = 8;
        /// <summary>
        /// A paid status turns into a new invitation once more than 350 days have passed.
        /// </summary>
        private const int DELAI_ANNUEL  = 350;

        /// <summary>
        /// Whole days from sDate to now, truncated toward zero: 2.9 days gives 2. An unparseable
        /// date gives int.MinValue, so a date up to a day ahead also gives 0, and one further
        /// ahead gives a negative result.
        /// </summary>
        static private int GetDelay(string sDate)
        {
            int nResult = 0;
            try
            {
                DateTime d = Convert.ToDateTime(sDate);
                nResult = (int)(m_Now - d).TotalDays;
            }
            catch
            {
                nResult = int.MinValue;
            }
            return nResult;
        }
        /// <summary>
        /// Return Action to be taken from manual status change
        /// </summary>
        /// <param name="Status"></param>
        /// <returns></returns>
        static public int ActionFromManualStatusChange(string Status)
        {
            // Only "7.Payé" yields 1; every other status, including null, yields 0.
            int nResult = 0;
            switch (Status)
            {
                case "7.Payé":  nResult = 1; break;
               
            }
            return nResult;
        }
        /// <summary>
        /// Return Action to be taken from state machine
        /// </summary>
        /// <returns></returns>
        static public string GetActionFromStatus(string str, string sDate, string secteur)
        {
            int nDelay = 0;
            // sDate must not be null; an empty or one-character date means nothing is due.
            if (sDate.Length < 2) return "Pas d'action";
            nDelay = GetDelay(sDate);// Delay between Date Facturé et now ()
            // int.MinValue is the parse-failure mark from GetDelay.
            if (nDelay == int.MinValue) return "Status: Date incorrecte";
            // Status labels are matched exactly, including the number prefix and accents. An
            // unknown label gives an empty action, as "0.Inconnu" does.
            switch (str)
            {
                case "0.Inconnu": str = ""; break;
                case "1.Prospect": str = "Mail Invitation"; break ;
                case "2.Invité": str = "Print Facture"; break;
                // Example: "3.Facturé" with a date 3 days ago and secteur "4" gives 3 > 2, so the
                // result is "Mail Relance1cot BSM". At exactly 2 days the result is "RAS".
                case "3.Facturé": if (nDelay > DELAI_IMPAYE1)
                                  {// si La date de facturation est dépassée dû
                                        // Sector codes "0" and "1" share the VDI label, "4" takes
                                        // BSM, and any other code, null included, falls to
                                        // SELTARIX. The same split repeats in each reminder stage.
                                        switch(secteur)
                                        {
                                            case "0": str = "Mail Relance1cot VDI"; 
                                                      break;
                                            case "1": str = "Mail Relance1cot VDI"; 
                                                      break;
                                            case "4": str = "Mail Relance1cot BSM"; 
                                                      break;
                                            default : str = "Mail Relance1cot SELTARIX"; 
                                                      break;
                                        }
                                   }
                                  else
                                      str = "RAS";
                                  break;
                // The second reminder waits until more than 4 days after the invoice date.
                case "4.Relancé1" : if (nDelay > DELAI_IMPAYE2)  // Date relance 2 dépassée
                                  {// si La date de facturation est dépassée dû
                                        switch (secteur)
                                        {
                                            case "0": str = "Mail Relance2cot VDI"; 
                                                      break;
                                            case "1": str = "Mail Relance2cot VDI"; 
                                                      break;
                                            case "4": str = "Mail Relance2cot BSM"; 
                                                      break;
                                            default : str = "Mail Relance2cot SELTARIX"; 
                                                      break;
                                        }
                                  }
                                  else
                                      str = "RAS";
                                  break;
                case "5.Relancé2" : if (nDelay >DELAI_IMPAYE3)// Date relance 3 dépassée
                                  {// si La date de facturation est dépassée dû
                                        switch (secteur)
                                        {
                                            case "0": str = "Mail Relance3cot VDI"; 
                                                      break;
                                            case "1": str = "Mail Relance3cot VDI"; 
                                                      break;
                                            case "4": str = "Mail Relance3cot BSM"; 
                                                      break;
                                            default : str = "Mail Relance3cot SELTARIX"; 
                                                      break;
                                        }
                                  }
                                  else
                                      str = "RAS";
                                  break;
                // Past 8 days, the third reminder leads to the Radié mail rather than to another
                // reminder.
                case "6.Relancé3" : if (nDelay > DELAI_IMPAYE4)// Date radiation dépassée
                                  {// preparer le mail de credit department
                                        switch (secteur)
                                        {
                                            case "0": str = "Mail Radié VDI"; 
                                                      break;
                                            case "1": str = "Mail Radié VDI"; 
                                                      break;
                                            case "4": str = "Mail Radié BSM"; 
                                                      break;
                                            default : str = "Mail Radié SELTARIX"; 
                                                      break;
                                        }
                                  }
                                  else
                                      str = "RAS";
                                  break;
                case "7.Payé" :
                                  // Example: a paid date 351 days ago gives "Invité", while 350
                                  // days gives "RAS".
                                  if (nDelay > DELAI_ANNUEL) str = "Invité"; else str = "RAS";
                                  break;
                // "8.STAGIAIRE" is never due for an action.
                case "8.STAGIAIRE": str = "RAS"; break;
                default: str = ""; break;
            }
           return str;
        }
        static public string GetStatusFromAction(string action)
        {
            string str = "";
            // Plain labels without a sector suffix map to the same status as the suffixed ones, so
            // both forms are accepted.
            switch (action)
            {
                case "Mail Invitation" : str = "2.Invité"; break;
                case "Print Facture" : str = "3.Facturé"; break;
                case "Mail Relance1cot BSM": str = "4.Relancé1"; break;
                case "Mail Relance1cot VDI": str = "4.Relancé1"; break;
                case "Mail Relance1cot SELTARIX": str = "4.Relancé1"; break;
                case "Mail Relance1": str = "4.Relancé1"; break;
                case "Mail Relance2cot BSM": str = "5.Relancé2"; break;
                case "Mail Relance2cot VDI": str = "5.Relancé2"; break;
                case "Mail Relance2cot SELTARIX": str = "5.Relancé2"; break;
                case "Mail Relance2": str = "5.Relancé2"; break;
                case "Mail Relance3cot BSM": str = "6.Relancé3"; break;
                case "Mail Relance3cot VDI": str = "6.Relancé3"; break;
                case "Mail Relance3cot SELTARIX": str = "6.Relancé3"; break;
                case "Mail Relance3": str = "6.Relancé3"; break;
                case "Mail Radié BSM": str = "9.Radié"; break;
                case "Mail Radié VDI": str = "9.Radié"; break;
                case "Mail Radié SELTARIX": str = "9.Radié"; break;
                case "Mail Radié": str = "9.Radié"; break;
                // Pass only action labels. Any other input, including "RAS" and the empty action,
                // shows a message box and returns "ERRR".
                default: MessageBox.Show("Action inconnue : "+action); str = "ERRR";  break;
            }
            return str;
        }
       /// <summary>
       /// Return 1 to 10 from the first digit of a text cell, 0 otherwise
       /// </summary>
       /// <param name="DGV"></param>
       /// <param name="x"></param>
       /// <param name="y"></param>
       /// <returns></returns>
        static public int ColoredCell(DataGridView DGV,int x,int y)
        {
            // Throws when x or y is outside the grid. A null Value, or one that is neither a
            // string nor a UInt32, gives 0.
            DataGridViewCell cell = DGV.Rows[y].Cells[x];
            if (cell != null)
            {
                if (cell.Value is string)
                {
                    string str = (string)cell.Value;
                    if (str.Length == 0) return 0;
                    // Shifted by one compared with CColorColumn.GetColorNum: '3' gives 4 here but
                    // 3 there.
                    switch (str[0])
                    {
                        case '0' : return 1;
                        case '1': return 2;
                        case '2': return 3;
                        case '3': return 4;
                        case '4': return 5;
                        case '5': return 6;
                        case '6': return 7;
                        case '7': return 8;
                        case '8': return 9;
                        case '9': return 10;
                        default : return 0;
                    }
                }
                else if (cell.Value is UInt32)
                {
                    // A UInt32 value is passed through unchanged rather than shifted.
                    return (int)(UInt32)cell.Value;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Holds the ten background colours of one status column, indexed by the leading digit of a
    /// cell's text.
    /// </summary>
    class CColorColumn
    {
        private string m_Name = "";
        private int m_Num = 0;
        /// <summary>
        /// Default palette, replaced slot by slot by SetColors. Slot 0 is never returned by
        /// GetCellColor or GetTextColor, which give white for index 0.
        /// </summary>
        private Color[] m_Colors = new Color[]{ Color.Azure,  
                                                Color.Aqua, 
                                                Color.LightSkyBlue, 
                                                Color.LightSeaGreen, 
                                                Color.Plum, 
                                                Color.MediumOrchid, 
                                                Color.Orchid, 
                                                Color.Yellow, 
                                                Color.MistyRose, 
                                                Color.Orange, 
        };
        /// <summary>
        /// Colour strings gathered by loadColor before SetColors parses them.
        /// </summary>
        private List<string> Colors = new List<string>();
        public CColorColumn(string Name, int Num)
        {
            m_Name = Name;
            m_Num = Num;
        }
        public void loadColor()
        {
           string d ="0xffffff";
            string sVal = d;
            // Ten values are read in slot order, keys "0" to "9" under m_Name, so each value's
            // position in the list equals its palette slot.
            sVal = YodaLib.CConfig.GetValue(m_Name, "0", "0xffffff"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "1", "0xd0edff"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "2", "0xb0b0ff"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "3", "0x9090ff"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "4", "0x8050ff"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "5", "0x9030ef"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "6", "0xA010d0"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "7", "0xB000c0"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "8", "0x00FF00"); Colors.Add(sVal);
            sVal = YodaLib.CConfig.GetValue(m_Name, "9", "0xF0FF00"); Colors.Add(sVal);
            SetColors(Colors);
        }
        public void SetColors(List<string> Cols)
        {
            int n = 0;
            if (Cols != null)
            {
                foreach (string str in Cols)
                {
                    try
                    {
                        // The index is taken and n advanced before FromHtml runs, so an
                        // unparseable string leaves its slot at the old colour while later strings
                        // still land in their own slots. Example: a bad third string keeps slot 2
                        // unchanged, and the fourth string still goes to slot 3.
                        m_Colors[n++] = ColorTranslator.FromHtml(str);
                    }
                    catch
                    {
                        MessageBox.Show("Couleur de " + m_Name + "incorrecte : " + str);
                    }
                }
            }
        }
        static private int GetColorNum(string str)
        {
            // Empty text and any non-digit first character give 0, the same as a leading '0'.
            if (str.Length == 0) return 0;
            switch (str[0])
            {
                case '0': return 0;
                case '1': return 1;
                case '2': return 2;
                case '3': return 3;
                case '4': return 4;
                case '5': return 5;
                case '6': return 6;
                case '7': return 7;
                case '8': return 8;
                case '9': return 9;
            }
            return 0;
        }
        static public int GetCellColoredNum(DataGridView DGV, int x, int y)
        {
            DataGridViewCell cell = DGV.Rows[y].Cells[x];
            if (cell != null)
            {
                if (cell.Value is string)
                {
                    return GetColorNum((string)cell.Value);
                }
                else if (cell.Value is UInt32)
                {
                    // A UInt32 value is used as the slot directly, so GetCellColor needs it to be
                    // below 10, the palette length.
                    return (int)(UInt32)cell.Value;
                }
            }
            return 0;
        }
        public Color GetCellColor(DataGridView DGV, int x, int y)
        {
            int nColorIndex = 0;
            nColorIndex = GetCellColoredNum(DGV, x, y);
            // Index 0, whether from a leading '0' or from empty or non-digit text, gives white
            // instead of the slot 0 colour.
            if (nColorIndex != 0)
            {
                Color c = m_Colors[nColorIndex];
                return c;
            }
            else return Color.White;
        }
        public Color GetTextColor(string txt)
        {
            int nColorIndex = 0;
            // Same rule as GetCellColor, applied to text that does not come from a grid.
            nColorIndex = GetColorNum(txt);
            if (nColorIndex != 0)
            {
                Color c = m_Colors[nColorIndex];
                return c;
            }
            else return Color.White;
        }
    }

}
