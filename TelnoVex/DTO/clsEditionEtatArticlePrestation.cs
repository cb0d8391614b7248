using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>Demande d'edition de l'etat des articles et prestations vendus sur une periode, et adresse du fichier produit.</summary>
    [DataContract]
    public class clsEditionEtatArticlePrestation
    {
        [DataMember]
        public string AG_CODEAGENT { get; set; }
        [DataMember]
        public string ET_DOSSIER { get; set; }
        [DataMember]
        public string ET_NOMETAT { get; set; }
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
