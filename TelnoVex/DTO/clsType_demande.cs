/*
 * Carries one id_type_demande and its libelle through DataContractSerializer, plus clsObjetEnvoi
 * and clsResultat. Both strings stay null until a caller sets them.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsType_demande
    {
        [DataMember]
        public string id_type_demande { get; set; }
        [DataMember]
        public string libelle_type_demande { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
