/*
 * Carries one temoignage by an id_utilisateur through DataContractSerializer. date_temoignage and
 * libelle_temoignage are strings, so date parsing and any length limit are left to callers.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTemoignage
    {
        [DataMember]
        public string id_temoignage { get; set; }
        [DataMember]
        public string date_temoignage { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string libelle_temoignage { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
