/*
 * Bundles the rows of one student registration in a single contract: student, parent, exam
 * enrolment, CinetPay transaction and test, along with a top-level transaction_id.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsElevesInscription
    {
        /// <summary>
        /// This transaction_id is separate from clsCinetpay_transactions.transaction_id, and
        /// nothing here keeps the two equal.
        /// </summary>
        [DataMember]
        public string transaction_id { get; set; }
        [DataMember]
        public clsEleves clsEleves { get; set; }
        [DataMember]
        public clsParents clsParents { get; set; }
        [DataMember]
        public clsExamen_eleve clsExamen_eleve { get; set; }
        [DataMember]
        public clsCinetpay_transactions clsCinetpay_transactions { get; set; }
        [DataMember]
        public clsTesteleve clsTesteleve { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
