/*
 * An exercise title within a sujet (id_sujet), with a creation time. It is a separate type from
 * clsExercice.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsExercices
    {
        public string id_exercice { get; set; }
        public string titre_exercice { get; set; }
        public string id_sujet { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
