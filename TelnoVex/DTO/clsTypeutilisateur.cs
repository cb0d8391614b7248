/*
 * Serializable data contract for a user type: a code and a label, both strings, plus clsResultat;
 * unlike most sibling contracts it has no clsObjetEnvoi.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTypeutilisateur
    {
        [DataMember]
        public string Tu_codeTypeutilisateur { get; set; }
        [DataMember]
        public string Tu_LibelleTypeUtilisateur { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
