/*
 * Serializable data contract for a question type: id and label as strings, with a clsResultat but
 * no clsObjetEnvoi member.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTypequestion
    {
        [DataMember]
        public string id_typequestion { get; set; }
        [DataMember]
        public string libelle_typequestion { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
