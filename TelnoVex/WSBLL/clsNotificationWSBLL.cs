/*
 * Stores messages between users in the notification table, each with a sender, a receiver, a text
 * and a date. pvgMiseajour inserts, updates or deletes one row by TYPEOPERATION and returns its
 * id_notification. One loader returns rows by id, and the list loader returns id and message,
 * newest first.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsNotificationWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la notification, "1" modifie la ligne, "2" la supprime (cle : id_notification).
        ///   Renvoie id_notification de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsNotification clsNotification, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsNotification.TYPEOPERATION)
            {
                case "0":
                    // date_notification comes from the caller; the insert does not set a date of
                    // its own.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO notification (id_utilisateur_sender, id_utilisateur_recever, message_notification, date_notification) " +
                        "VALUES (@p0, @p1, @p2, @p3) RETURNING id_notification",
                        clsNotification.id_utilisateur_sender, clsNotification.id_utilisateur_recever, clsNotification.message_notification, clsNotification.date_notification);
                case "1":
                    // Sender, receiver, message and date are all overwritten, so an edit must send
                    // the current values of the fields it keeps.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE notification SET id_utilisateur_sender = @p1, id_utilisateur_recever = @p2, message_notification = @p3, date_notification = @p4 " +
                        "WHERE id_notification = @p0 RETURNING id_notification",
                        clsNotification.id_notification, clsNotification.id_utilisateur_sender, clsNotification.id_utilisateur_recever, clsNotification.message_notification, clsNotification.date_notification);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM notification WHERE id_notification = @p0 RETURNING id_notification",
                        clsNotification.id_notification);
                default:
                    // Unknown codes, null included, return an empty string and run no statement.
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_notification ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty or null parameter returns every notification for every user; there is no
            // filter by sender or receiver here.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM notification WHERE COALESCE(@p0, '') = '' OR id_notification::text = @p0 ORDER BY id_notification",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The message text is the displayed label, and rows come newest first rather than in
            // alphabetical order.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_notification, message_notification FROM notification ORDER BY date_notification DESC");
        }
    }
}
