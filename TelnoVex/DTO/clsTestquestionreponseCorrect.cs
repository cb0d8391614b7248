/*
 * Holds the same rt_ and code fields as clsTestquestionreponse, minus tq_libelleQuestion and
 * isChecked. It carries neither clsObjetEnvoi nor clsResultat, so it holds only these six strings.
 */
using System.Runtime.Serialization;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTestquestionreponseCorrect
    {
        [DataMember]
        public string rt_codeReponseTest { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string tq_codequestion { get; set; }
        [DataMember]
        public string rt_libelleReponseTest { get; set; }
        [DataMember]
        public string rt_statut { get; set; }
        [DataMember]
        public string rt_points { get; set; }
    }
}
