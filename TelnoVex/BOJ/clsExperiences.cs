/*
 * An experience lookup entry with a libelle and a top_actif flag. clsEnseignants.id_experience
 * refers to it.
 */
namespace TelnoVex.BOJ
{
    public class clsExperiences
    {
        public string id_experience { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
