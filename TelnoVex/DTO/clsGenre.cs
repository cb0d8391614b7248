/*
 * Code and label pair for a genre, both strings, with the shared clsObjetEnvoi and clsResultat
 * members.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsGenre
    {
        [DataMember]
        public string CodeGenre { get; set; }
        [DataMember]
        public string LibelleGenre { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
