/*
 * Lookup of identity document types, referenced by clsEnseignants.id_typepiece.
 */
namespace TelnoVex.BOJ
{
    public class clsType_piece
    {
        public string id_typepiece { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
