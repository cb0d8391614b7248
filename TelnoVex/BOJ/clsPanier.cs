/*
 * A basket line holding a user, a sujet, an int quantity, an int top_panier flag and a creation
 * time.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsPanier
    {
        public string id_panier { get; set; }
        public string id_utilisateur { get; set; }
        public string id_sujet { get; set; }
        public int quantite { get; set; }
        public int top_panier { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
