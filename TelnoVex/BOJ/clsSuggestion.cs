/*
 * A user's suggestion, holding its text and date and tied to the user id.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsSuggestion
    {
        public string id_suggestion { get; set; }
        public DateTime date_suggestion { get; set; }
        public string id_utilisateur { get; set; }
        public string libelle_suggestion { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
