/*
 * Diploma entry for a user: year obtained, title, a file reference in fichier_diplome and a
 * creation time, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsDiplomes
    {
        [DataMember]
        public string id_diplome { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        /// <summary>
        /// annee_obtention is text and is not checked as a number here.
        /// </summary>
        [DataMember]
        public string annee_obtention { get; set; }
        [DataMember]
        public string intitule_diplome { get; set; }
        [DataMember]
        public string fichier_diplome { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
