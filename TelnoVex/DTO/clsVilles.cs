/*
 * Serializable data contract for a city: its own id, the id_pays it belongs to, a name and an
 * active flag, all strings, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsVilles
    {
        [DataMember]
        public string id_ville { get; set; }
        [DataMember]
        public string id_pays { get; set; }
        [DataMember]
        public string nom_ville { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
