/*
 * A leçon inside a chapitre (id_chapitre), with a libelle and a top_actif flag string.
 */
namespace TelnoVex.BOJ
{
    public class clsLecons
    {
        public string id_lecon { get; set; }
        public string id_chapitre { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
