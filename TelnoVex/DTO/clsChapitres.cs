/*
 * Chapter record tied to a level and a subject through id_niveau and id_matiere, with a label, a
 * top_actif flag and the usual clsObjetEnvoi and clsResultat members.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsChapitres
    {
        [DataMember]
        public string id_chapitre { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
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
