/*
 * Experience lookup entry with id, label and top_actif as strings, referenced by id_experience on
 * teacher records, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsExperiences
    {
        [DataMember]
        public string id_experience { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
