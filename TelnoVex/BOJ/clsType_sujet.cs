/*
 * A sujet type with a libelle. Its amount, percentage and top_actif are held as strings.
 */
namespace TelnoVex.BOJ
{
    public class clsType_sujet
    {
        public string id_typesujet { get; set; }
        public string libelle { get; set; }
        public string montant { get; set; }
        public string pourcentage { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
