using System;

namespace ELMERIA
{
    /// <summary>One sale, a row of t_ventes. reel is the amount paid: 0 = open, = montant when paid.</summary>
    public class CVente
    {
        public int id;
        public int societe;
        public string type = "";
        public DateTime date = DateTime.Now;
        public double montant;
        public double reel;
        public int quantite;
        public string commentaire = "";
        public string facture = "";
    }
}
