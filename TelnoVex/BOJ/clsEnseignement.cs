/*
 * An enseignement entry with a libelle, a top_actif flag and a separate statut string.
 */
namespace TelnoVex.BOJ
{
    public class clsEnseignement
    {
        public string id_enseignement { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string statut { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
