/*
 * Holds one purchase of a sujet by a user. Amount, percentage and quantity are strings, so any
 * arithmetic on them needs parsing first.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsAchat_sujets
    {
        public string id_achat { get; set; }
        public string id_sujet { get; set; }
        public string id_utilisateur { get; set; }
        public string montant { get; set; }
        public string pourcentage { get; set; }
        public string quantite { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
