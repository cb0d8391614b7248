/*
 * Holds a user account: login identifier, name, birth date, two phones, email, country, city and
 * district. It also holds gender, password, user type, active flag, remember token and photo URL.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsUtilisateurs
    {
        public string id_utilisateur { get; set; }
        public string identifiant { get; set; }
        public string nom_prenom { get; set; }
        public DateTime date_naissance { get; set; }
        public string telephone { get; set; }
        public string email { get; set; }
        public string telephone2 { get; set; }
        public string id_pays { get; set; }
        public string id_ville { get; set; }
        public string quartier { get; set; }
        public string genre { get; set; }
        public string mdp { get; set; }
        public string top_user { get; set; }
        /// <summary>
        /// top_actif is an int while top_user is a string, so the two flags are read and compared
        /// in different ways.
        /// </summary>
        public int top_actif { get; set; }
        public DateTime created_at { get; set; }
        public string remember_token { get; set; }
        public string url_photo { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
