namespace ELMERIA
{
    /// <summary>The contact values a document model's §…§ marks are replaced with.</summary>
    public class CDocData
    {
        public string Nom, Prenom, Tel1, Tel2, Mail, Listes, Nombre, Autre, Secteur;

        public CDocData(string nom, string prenom, string tel1, string tel2, string mail, string listes, string nombre)
            : this(nom, prenom, tel1, tel2, mail, listes, nombre, null, null)
        {
        }

        public CDocData(object nom, object prenom, object tel1, object tel2, object mail, object listes, object nombre, object autre, object secteur)
        {
            Nom = Text(nom); Prenom = Text(prenom); Tel1 = Text(tel1); Tel2 = Text(tel2);
            Mail = Text(mail); Listes = Text(listes); Nombre = Text(nombre); Autre = Text(autre);
            Secteur = Text(secteur);
        }

        /// <summary>A grid cell or field as text: "" for null and DBNull.</summary>
        static string Text(object o)
        {
            return (o == null || o is System.DBNull) ? "" : o.ToString();
        }
    }
}
