/*
 * Carries one testquestionreponse record keyed by rt_codeReponseTest through
 * DataContractSerializer. rt_statut and rt_points are strings, and isChecked is a bool that
 * defaults to false.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTestquestionreponse
    {
        [DataMember]
        public string rt_codeReponseTest { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string tq_codequestion { get; set; }
        [DataMember]
        public string tq_libelleQuestion { get; set; }
        [DataMember]
        public string rt_libelleReponseTest { get; set; }
        [DataMember]
        public string rt_statut { get; set; }
        [DataMember]
        public string rt_points { get; set; }
        /// <summary>
        /// isChecked is a DataMember, so a value set on one side is serialized with the rest of the
        /// object.
        /// </summary>
        [DataMember]
        public bool isChecked { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
