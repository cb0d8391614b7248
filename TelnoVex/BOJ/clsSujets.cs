/*
 * Describes a sujet entered by a user. It holds type, exam link, niveau, série, matière, chapitre
 * and leçon, along with title, description, text, duration, total points, a media string and a
 * coefficient.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsSujets
    {
        public string id_sujet { get; set; }
        public string id_utilisateur { get; set; }
        public string id_typesujet { get; set; }
        public string id_examen { get; set; }
        public string description { get; set; }
        public string titre { get; set; }
        public string texte_sujet { get; set; }
        public string id_niveau { get; set; }
        public string id_serie { get; set; }
        public string id_matiere { get; set; }
        public string id_chapitre { get; set; }
        public string id_lecon { get; set; }
        public string duree { get; set; }
        public string point_total { get; set; }
        /// <summary>
        /// date_mel, created_at, SU_PUBLICATION and SU_CLOTURE are non-nullable, so each reads as
        /// DateTime.MinValue if never set. An unset closing date therefore cannot be told apart
        /// from a real one by a null check.
        /// </summary>
        public DateTime date_mel { get; set; }
        public string top_actif { get; set; }
        public DateTime created_at { get; set; }
        public DateTime SU_PUBLICATION { get; set; }
        public DateTime SU_CLOTURE { get; set; }
        public string su_media { get; set; }
        public string Re_Coefficient { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
