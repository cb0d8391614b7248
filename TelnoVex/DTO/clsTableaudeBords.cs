/*
 * Carries a set of TOTAL counts and a SOLDECOMPTE value through DataContractSerializer as strings,
 * so callers must parse each one before doing arithmetic. There is no clsObjetEnvoi member, only
 * clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTableaudeBords
    {
        /// <summary>
        /// Each TOTAL member is filled on its own. Nothing here checks that related counts, such as
        /// TOTALCOPIESACORRIGER and TOTALCOPIESCORRIGEES, agree with each other.
        /// </summary>
        [DataMember]
        public string TOTALENSEIGNANT { get; set; }
        [DataMember]
        public string TOTALELEVE { get; set; }
        [DataMember]
        public string TOTALEXAMENENCOURS { get; set; }
        [DataMember]
        public string TOTALEXAMENTERMINE { get; set; }
        [DataMember]
        public string TOTALTESTPUBLIES { get; set; }
        [DataMember]
        public string TOTALTESTVENDUS { get; set; }
        [DataMember]
        public string TOTALTESTSUJETPUBLIES { get; set; }
        [DataMember]
        public string TOTALCOPIESACORRIGER { get; set; }
        [DataMember]
        public string TOTALCOPIESCORRIGEES { get; set; }
        [DataMember]
        public string SOLDECOMPTE { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
