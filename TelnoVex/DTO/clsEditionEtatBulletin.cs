/*
 * The caller names the report and its folder in ET_NOMETAT and ET_DOSSIER, and can scope it by
 * exam, session, user or test code. Formula names and values go in two arrays, and URL_ETAT comes
 * back filled.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>Demande d'edition d'un bulletin, d'un resultat de test ou d'un releve de compte, et adresse du fichier produit.</summary>
    [DataContract]
    public class clsEditionEtatBulletin
    {
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string se_codessission { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string ET_DOSSIER { get; set; }
        [DataMember]
        public string ET_NOMETAT { get; set; }
        /// <summary>
        /// vappNomFormule and vappValeurFormule are separate arrays, and the class does not check
        /// that their lengths match or that either is non-null.
        /// </summary>
        [DataMember]
        public string[] vappNomFormule { get; set; }
        [DataMember]
        public string[] vappValeurFormule { get; set; }
        [DataMember]
        public string URL_ETAT { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
