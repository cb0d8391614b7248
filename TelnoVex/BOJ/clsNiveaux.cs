/*
 * A niveau within an enseignement (id_enseignement), with a libelle, an abreviation and a
 * top_actif flag string.
 */
namespace TelnoVex.BOJ
{
    public class clsNiveaux
    {
        public string id_niveau { get; set; }
        public string id_enseignement { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string abreviation { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
