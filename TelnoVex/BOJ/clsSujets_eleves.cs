/*
 * Assigns a sujet to a user with a top_compo flag string. clsComposition refers to this record by
 * id_sujet_eleve.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsSujets_eleves
    {
        public string id_sujet_eleve { get; set; }
        public string id_sujet { get; set; }
        public string id_utilisateur { get; set; }
        public string top_compo { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
