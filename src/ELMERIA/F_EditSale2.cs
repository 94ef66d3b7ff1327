using System.Data;

namespace ELMERIA
{
    /// <summary>
    /// Sale editor of the second sales layout (CConfig.Ventes == 2): the columns are those of the
    /// company record's sales grid in that layout, by position: 2 "Produit", 3 "Date",
    /// 6 "Quantité"; columns 4, 5 and 8 are not shown.
    /// </summary>
    public class F_EditSale2 : F_EditSale
    {
        protected override string ColumnLabel(DataColumn C)
        {
            switch (C.Ordinal)
            {
                case 2: return "Produit";
                case 3: return "Date";
                case 6: return "Quantité";
                case 4:
                case 5:
                case 8: return null;
            }
            return C.ColumnName;
        }
    }
}
