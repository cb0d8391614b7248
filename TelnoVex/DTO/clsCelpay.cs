/*
 * Balance record for a user, identified by id_celpay. solde holds the balance as a string, with
 * creation and update timestamps and the usual clsObjetEnvoi and clsResultat members.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsCelpay
    {
        [DataMember]
        public string id_celpay { get; set; }
        [DataMember]
        public string solde { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public string updated_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
