/*
 * A subject with a libelle, a top_actif flag, and flags for primaire, secondaire and supérieur,
 * all held as strings.
 */
namespace TelnoVex.BOJ
{
    public class clsMatieres
    {
        public string id_matiere { get; set; }
        public string top_primaire { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string top_secondaire { get; set; }
        public string top_superieur { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
