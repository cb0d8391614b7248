/*
 * Wire form of a sujet purchase with the same fields as TelnoVex.BOJ.clsAchat_sujets, except that
 * created_at is a string and must be converted to and from DateTime when mapping. The request's
 * operation and the reply status travel with it.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsAchat_sujets
    {
        [DataMember]
        public string id_achat { get; set; }
        [DataMember]
        public string id_sujet { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string pourcentage { get; set; }
        [DataMember]
        public string quantite { get; set; }
        [DataMember]
        public string created_at { get; set; }
        /// <summary>
        /// Qualified as Common.Envoi because only TelnoVex.DTO.Common is imported, and the bare
        /// name clsObjetEnvoi would not resolve to the Envoi type from here.
        /// </summary>
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
