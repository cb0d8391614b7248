/*
 * Same shape as the other edition requests, scoped by antenne, agent, actor, account and billing
 * codes. ET_DOSSIER and ET_NOMETAT pick the report, and URL_ETAT receives the location of the
 * produced file.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>Demande d'edition d'un etat de caisse (facture, fiche de suivi, autres etats) et adresse du fichier produit.</summary>
    [DataContract]
    public class clsEditionEtatCaisse
    {
        [DataMember]
        public string AN_CODEANTENNE { get; set; }
        [DataMember]
        public string AG_CODEAGENT { get; set; }
        [DataMember]
        public string AC_CODEACTEUR { get; set; }
        [DataMember]
        public string CO_CODECOMPTE { get; set; }
        [DataMember]
        public string FA_CODEFACTURATION { get; set; }
        [DataMember]
        public string ET_DOSSIER { get; set; }
        [DataMember]
        public string ET_NOMETAT { get; set; }
        /// <summary>
        /// The two formula arrays are independent members, and nothing here checks that they have
        /// equal length or are non-null.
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
