/*
 * Lists one diploma of a user. It holds the title, the year obtained as a string, the
 * fichier_diplome string and a creation time.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsDiplomes
    {
        public string id_diplome { get; set; }
        public string id_utilisateur { get; set; }
        public string annee_obtention { get; set; }
        public string intitule_diplome { get; set; }
        public string fichier_diplome { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
