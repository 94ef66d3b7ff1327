using System;
using System.IO;
using System.Xml.Serialization;

namespace ELMERIA
{
    /// <summary>One company, a row of t_societes. Public fields: callers pass them by ref.</summary>
    public class CCompany
    {
        public int id;
        public string Groupe;
        public string Nom;
        public string Website;
        public string activite;
        public string ca;
        public string effectif;
        public string status;
        public DateTime dernierRV;
        public DateTime prochainRV;
        public string adresse;
        public string cp;
        public string ville;
        public string pays;
        public string documents;

        public CCompany()
        {
            Init();
        }

        /// <summary>A blank company: id 0, empty texts, both meeting dates now.</summary>
        public void Init()
        {
            id = 0;
            Groupe = Nom = Website = activite = ca = effectif = status = "";
            adresse = cp = ville = pays = documents = "";
            dernierRV = prochainRV = DateTime.Now;
        }

        /// <summary>The company as XML.</summary>
        public string Serialize()
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(CCompany)).Serialize(writer, this);
            return writer.ToString();
        }

        /// <summary>A new company read from the XML that Serialize wrote.</summary>
        public CCompany Deserialize(string xml)
        {
            return (CCompany)new XmlSerializer(typeof(CCompany)).Deserialize(new StringReader(xml));
        }
    }
}
