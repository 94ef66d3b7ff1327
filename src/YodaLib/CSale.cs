namespace ELMERIA
{
    /// <summary>
    /// One line of the bank statement, a row of t_bank (credits) or t_expenses (debits).
    /// date is "yyyy/MM/dd"; vente is "0" (not matched), "99" or a comma list of t_ventes ids.
    /// </summary>
    public class CSale
    {
        public int id;
        public string date = "";
        public string company = "";
        public decimal montant;
        public string vente = "0";
        public string upflow = "";
        public string payzen = "";
        public string facture = "";
        public string statut = "";
    }
}
