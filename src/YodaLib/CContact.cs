using System;
using System.IO;
using System.Xml.Serialization;

namespace ELMERIA
{
    /// <summary>One contact, a row of t_contacts. Public fields: callers pass them by ref.</summary>
    public class CContact
    {
        public int id;
        public string nom;
        public string prenom;
        public string poste;
        public string mail;
        public string tel1;
        public string tel2;
        public string listes;
        public int id_societe;

        public CContact()
        {
            Init();
        }

        /// <summary>A blank contact: ids 0, empty texts.</summary>
        public void Init()
        {
            id = id_societe = 0;
            nom = prenom = poste = mail = tel1 = tel2 = listes = "";
        }

        /// <summary>The contact as XML.</summary>
        public string Serialize()
        {
            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(CContact)).Serialize(writer, this);
            return writer.ToString();
        }

        /// <summary>A new contact read from the XML that Serialize wrote.</summary>
        public CContact Deserialize(string xml)
        {
            return (CContact)new XmlSerializer(typeof(CContact)).Deserialize(new StringReader(xml));
        }
    }
}
