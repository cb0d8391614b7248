/*
 * Enrols a user in an exam (id_examen), with a top_compo flag string and a creation time.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsExamen_eleve
    {
        public string id_examen_eleve { get; set; }
        public string id_examen { get; set; }
        public string id_utilisateur { get; set; }
        public string top_compo { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
