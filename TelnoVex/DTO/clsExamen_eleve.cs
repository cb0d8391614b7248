/*
 * Enrolment of a user in an exam, pairing id_examen with id_utilisateur under its own
 * id_examen_eleve, with a top_compo flag, a creation time and the shared clsObjetEnvoi and
 * clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsExamen_eleve
    {
        [DataMember]
        public string id_examen_eleve { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string top_compo { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
