/*
 * An exam type with a label. Its amount, percentage and top_actif are held as strings.
 */
namespace TelnoVex.BOJ
{
    public class clsType_examen
    {
        public string id_typeexamen { get; set; }
        public string libelle_typeexamen { get; set; }
        public string montant { get; set; }
        public string pourcentage { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
