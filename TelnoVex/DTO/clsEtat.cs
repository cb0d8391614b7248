/*
 * Each entry holds an index, group, report name and label, ET_AFFICHER, folder, accounting schema
 * type code, report type, OD_APERCU and ET_AFFICHERCOLNOMETATPORTRAIRE, all as strings. It carries
 * a clsResultat and no clsObjetEnvoi.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    /// <summary>Un etat (rapport) de la liste des etats imprimables.</summary>
    [DataContract]
    public class clsEtat
    {
        [DataMember]
        public string ET_INDEX { get; set; }
        [DataMember]
        public string ET_NOMGROUPE { get; set; }
        [DataMember]
        public string ET_NOMETAT { get; set; }
        [DataMember]
        public string ET_LIBELLEETAT { get; set; }
        [DataMember]
        public string ET_AFFICHER { get; set; }
        /// <summary>
        /// ET_DOSSIER and ET_NOMETAT have the same names as the members on the edition request
        /// types.
        /// </summary>
        [DataMember]
        public string ET_DOSSIER { get; set; }
        [DataMember]
        public string TS_CODETYPESCHEMACOMPTABLE { get; set; }
        [DataMember]
        public string ET_TYPEETAT { get; set; }
        [DataMember]
        public string OD_APERCU { get; set; }
        [DataMember]
        public string ET_AFFICHERCOLNOMETATPORTRAIRE { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
