/*
 * Carries a parent record through DataContractSerializer and can nest a whole clsUtilisateurs
 * object. Its own id_utilisateur_parent, profession and nbre_enfants are strings, and the nested
 * object is null unless set.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsParents
    {
        [DataMember]
        public string id_parent { get; set; }
        [DataMember]
        public string id_utilisateur_parent { get; set; }
        [DataMember]
        public string profession { get; set; }
        [DataMember]
        public string nbre_enfants { get; set; }
        [DataMember]
        public clsUtilisateurs clsUtilisateurs { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
