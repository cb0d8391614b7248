/*
 * Carries one notification with an id_utilisateur_sender and an id_utilisateur_recever through
 * DataContractSerializer. date_notification is a string, so its format is fixed by the producer
 * and readers must parse it.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsNotification
    {
        [DataMember]
        public string id_notification { get; set; }
        [DataMember]
        public string id_utilisateur_sender { get; set; }
        [DataMember]
        public string id_utilisateur_recever { get; set; }
        [DataMember]
        public string message_notification { get; set; }
        [DataMember]
        public string date_notification { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
