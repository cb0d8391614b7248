/*
 * Links a student's user id to a parent's user id, along with the student's enseignement and
 * niveau.
 */
namespace TelnoVex.BOJ
{
    public class clsEleves
    {
        public string id_eleve { get; set; }
        public string id_utilisateur_eleve { get; set; }
        public string id_utilisateur_parent { get; set; }
        public string id_enseignement { get; set; }
        public string id_niveau { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
