namespace ELMERIA
{
    /// <summary>
    /// The customer-specific fields of one company, a row of t_custom; id is the company's id.
    /// </summary>
    public class CCustom
    {
        internal const int FIELDS = 20;
        public int id;
        public string champ0 = "", champ1 = "", champ2 = "", champ3 = "", champ4 = "";
        public string champ5 = "", champ6 = "", champ7 = "", champ8 = "", champ9 = "";
        public string champ10 = "", champ11 = "", champ12 = "", champ13 = "", champ14 = "";
        public string champ15 = "", champ16 = "", champ17 = "", champ18 = "", champ19 = "";
    }
}
