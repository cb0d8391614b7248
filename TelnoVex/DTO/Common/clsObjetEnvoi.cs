using System.Runtime.Serialization;

namespace TelnoVex.DTO.Common.Envoi
{
    /// <summary>
    ///   Type d'operation demande par le client ("0" creation, "1" modification, "2" suppression,
    ///   "3" document), et la periode demandee d'un etat (DATEDEBUT, DATEFIN). Dans un espace de noms a part pour ne pas masquer TelnoVex.BOJ.clsObjetEnvoi
    ///   dans les services, qui importent les deux espaces.
    /// </summary>
    [DataContract]
    public class clsObjetEnvoi
    {
        [DataMember]
        public string TYPEOPERATION { get; set; }
        [DataMember]
        public string DATEDEBUT { get; set; }
        [DataMember]
        public string DATEFIN { get; set; }
    }
}
