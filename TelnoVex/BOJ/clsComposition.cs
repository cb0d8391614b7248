/*
 * Records one sitting of a sujet by a student through id_sujet_eleve. It holds start and end
 * times, raw score, score over 20, mention, time taken, and flags for composition and result.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsComposition
    {
        public string id_composition { get; set; }
        public string id_sujet_eleve { get; set; }
        public DateTime date_debut { get; set; }
        public DateTime date_fin { get; set; }
        public DateTime date_fin_compo { get; set; }
        /// <summary>
        /// Scores and time taken are strings, and nothing here derives note_sur_20 from
        /// note_obtenue.
        /// </summary>
        public string note_obtenue { get; set; }
        public string note_sur_20 { get; set; }
        public string mention { get; set; }
        public string temps_mis { get; set; }
        public string top_compo { get; set; }
        public string top_resultat { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
