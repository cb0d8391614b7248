/*
 * Links a user to an admin record and its privilèges string. It is a plain property bag with no
 * logic.
 */
namespace TelnoVex.BOJ
{
    public class clsAdministrateurs
    {
        public string id_admin { get; set; }
        public string privilèges { get; set; }
        public string id_utilisateur { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
