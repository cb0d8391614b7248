/*
 * Wire form of an administrator record, carrying the operation request and the reply status
 * alongside its fields.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsAdministrateurs
    {
        [DataMember]
        public string id_admin { get; set; }
        /// <summary>
        /// The serialized member name keeps the accented è, so clients must send it with that exact
        /// spelling.
        /// </summary>
        [DataMember]
        public string privilèges { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
