/*
 * Lookup entry for request types, referenced by clsDemande.id_type_demande.
 */
namespace TelnoVex.BOJ
{
    public class clsType_demande
    {
        public string id_type_demande { get; set; }
        public string libelle_type_demande { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
