/*
 * Student record linking a student's user id to a parent's user id, with teaching, level and
 * school. A nested clsUtilisateurs is serialized along with it.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsEleves
    {
        [DataMember]
        public string id_eleve { get; set; }
        [DataMember]
        public string id_utilisateur_eleve { get; set; }
        [DataMember]
        public string id_utilisateur_parent { get; set; }
        [DataMember]
        public string id_enseignement { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string etablissement { get; set; }
        /// <summary>
        /// clsUtilisateurs starts null, so code that reads it must handle a missing value.
        /// </summary>
        [DataMember]
        public clsUtilisateurs clsUtilisateurs { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
