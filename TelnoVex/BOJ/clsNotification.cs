/*
 * A message from one user to another, with sender and receiver ids, text and date. The receiver
 * field is spelled id_utilisateur_recever.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsNotification
    {
        public string id_notification { get; set; }
        public string id_utilisateur_sender { get; set; }
        public string id_utilisateur_recever { get; set; }
        public string message_notification { get; set; }
        public DateTime date_notification { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
