/*
 * A user's testimonial, holding its text and date and tied to the user id.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsTemoignage
    {
        public string id_temoignage { get; set; }
        public DateTime date_temoignage { get; set; }
        public string id_utilisateur { get; set; }
        public string libelle_temoignage { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
