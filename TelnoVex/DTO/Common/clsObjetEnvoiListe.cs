using System.Runtime.Serialization;

namespace TelnoVex.DTO.Common
{
    /// <summary>Requete d'une lecture : le type d'operation et les parametres.</summary>
    [DataContract]
    public class clsObjetEnvoiListe
    {
        [DataMember]
        public Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public string[] OE_PARAM { get; set; }
    }
}
