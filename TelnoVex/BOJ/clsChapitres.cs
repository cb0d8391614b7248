/*
 * Describes a chapitre by its libelle, tied to one niveau and one matiere. Its top_actif flag is
 * held as a string.
 */
namespace TelnoVex.BOJ
{
    public class clsChapitres
    {
        public string id_chapitre { get; set; }
        public string id_niveau { get; set; }
        public string id_matiere { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
