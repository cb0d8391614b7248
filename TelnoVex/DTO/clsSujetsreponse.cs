/*
 * Carries one sujetsreponse record keyed by Re_Idreponse through DataContractSerializer. It holds
 * id_sujet, id_utilisateur, a separate id_utilisateurCorrecteur, Re_media, Re_date, Re_Note and
 * id_mention.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsSujetsreponse
    {
        [DataMember]
        public string Re_Idreponse { get; set; }
        [DataMember]
        public string id_sujet { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string Re_media { get; set; }
        [DataMember]
        public string id_utilisateurCorrecteur { get; set; }
        [DataMember]
        public string Re_date { get; set; }
        /// <summary>
        /// Re_Note and id_mention are independent strings; nothing here derives one from the other.
        /// </summary>
        [DataMember]
        public string Re_Note { get; set; }
        [DataMember]
        public string id_mention { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
