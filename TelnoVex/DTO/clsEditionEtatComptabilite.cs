/*
 * Accounting report request scoped by antenne and agent code. It carries the report folder and
 * name, the two formula arrays and URL_ETAT, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>Demande d'edition d'un etat comptable (journal, resultat, plan comptable) et adresse du fichier produit.</summary>
    [DataContract]
    public class clsEditionEtatComptabilite
    {
        [DataMember]
        public string AN_CODEANTENNE { get; set; }
        [DataMember]
        public string AG_CODEAGENT { get; set; }
        [DataMember]
        public string ET_DOSSIER { get; set; }
        [DataMember]
        public string ET_NOMETAT { get; set; }
        /// <summary>
        /// Formula names and values are two arrays, and this type does no length check on them.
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
