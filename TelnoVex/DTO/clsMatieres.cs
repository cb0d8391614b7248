/*
 * Carries a matiere record through DataContractSerializer. It holds three top_ fields (primaire,
 * secondaire, superieur), top_actif, id_utilisateur, and the Ep_Duree and EPpoints values, all as
 * strings.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>
    /// No member sets an Order, so DataContractSerializer writes them in alphabetical order, not
    /// declaration order. Ep_Duree and EPpoints therefore do not appear where they are declared.
    /// </summary>
    [DataContract]
    public class clsMatieres
    {
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string top_primaire { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public string top_secondaire { get; set; }
        [DataMember]
        public string top_superieur { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string Ep_Duree { get; set; }
        [DataMember]
        public string EPpoints { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
