/*
 * Serializable data contract for one user account, exchanged whole between layers: identity,
 * contact, location, mdp, flags and a session code, together with clsObjetEnvoi and clsResultat
 * members. Every field, dates and ids included, is a string, so DataContract serialization carries
 * them as text and any parsing or formatting falls to the code that reads them. Only members
 * marked DataMember are serialized.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsUtilisateurs
    {
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string identifiant { get; set; }
        [DataMember]
        public string nom_prenom { get; set; }
        /// <summary>
        /// Held as text; this contract fixes no date format.
        /// </summary>
        [DataMember]
        public string date_naissance { get; set; }
        [DataMember]
        public string telephone { get; set; }
        [DataMember]
        public string email { get; set; }
        [DataMember]
        public string telephone2 { get; set; }
        [DataMember]
        public string id_pays { get; set; }
        [DataMember]
        public string id_ville { get; set; }
        [DataMember]
        public string quartier { get; set; }
        [DataMember]
        public string genre { get; set; }
        [DataMember]
        public string mdp { get; set; }
        [DataMember]
        public string top_user { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public string remember_token { get; set; }
        [DataMember]
        public string url_photo { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string se_codessission { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
