namespace ELMERIA
{
    /// <summary>The actions journal of one company, a row of t_actions.</summary>
    public class CAction
    {
        public int id;
        public int id_societe;
        public string texte = "";
    }
}
