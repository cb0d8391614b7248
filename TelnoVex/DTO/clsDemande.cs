/*
 * Request made by a user, with its id, date, type id and label, all as strings. id_type_demande
 * and libelle_demande are independent fields, so nothing here keeps the label in step with the
 * type.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsDemande
    {
        [DataMember]
        public string id_demande { get; set; }
        [DataMember]
        public string date_demande { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string id_type_demande { get; set; }
        [DataMember]
        public string libelle_demande { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
