/*
 * Establishment record identified by ET_CODEETABLISSEMENT, the code that antennes and collective
 * accounts refer to. It holds label, contact, email, email password, address and creation and
 * entry dates as strings, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsEtablissement
    {
        [DataMember]
        public string ET_CODEETABLISSEMENT { get; set; }
        [DataMember]
        public string ET_LIBELLEETABLISSEMENT { get; set; }
        [DataMember]
        public string ET_CONTACT { get; set; }
        [DataMember]
        public string ET_EMAIL { get; set; }
        [DataMember]
        public string ET_MOTDEPASSEEMAIL { get; set; }
        [DataMember]
        public string ET_ADRESSEGEOGRAPHIQUE { get; set; }
        /// <summary>
        /// ET_DATECREATION and ET_DATESAISIE are not parsed or compared here.
        /// </summary>
        [DataMember]
        public string ET_DATECREATION { get; set; }
        [DataMember]
        public string ET_DATESAISIE { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
