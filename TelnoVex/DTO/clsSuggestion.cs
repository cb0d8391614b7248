/*
 * Carries one suggestion by an id_utilisateur through DataContractSerializer. date_suggestion is a
 * string, so its format is whatever the producer writes and readers must parse it.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsSuggestion
    {
        [DataMember]
        public string id_suggestion { get; set; }
        [DataMember]
        public string date_suggestion { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string libelle_suggestion { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
