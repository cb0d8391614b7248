/*
 * A parent profile tied to a user id, with a profession and an int count of children.
 */
namespace TelnoVex.BOJ
{
    public class clsParents
    {
        public string id_parent { get; set; }
        public string id_utilisateur_parent { get; set; }
        public string profession { get; set; }
        public int nbre_enfants { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
