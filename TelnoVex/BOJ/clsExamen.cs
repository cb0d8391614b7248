/*
 * Describes an exam set by a user for a session (se_codessission), a country, an exam type, a
 * niveau and a série. It holds a title, description, start and end dates, price, duration and
 * total points.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsExamen
    {
        public string id_examen { get; set; }
        public string id_utilisateur { get; set; }
        public string se_codessission { get; set; }
        public string id_pays { get; set; }
        public string id_typeexamen { get; set; }
        public string description { get; set; }
        public string titre { get; set; }
        public DateTime date_debut { get; set; }
        public string id_niveau { get; set; }
        public string id_serie { get; set; }
        public DateTime date_fin { get; set; }
        /// <summary>
        /// montant, duree and point_total are strings, so comparing or summing them needs parsing
        /// first. The two dates are non-nullable and read as DateTime.MinValue if never set.
        /// </summary>
        public string montant { get; set; }
        public string duree { get; set; }
        public string point_total { get; set; }
        public string top_actif { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
