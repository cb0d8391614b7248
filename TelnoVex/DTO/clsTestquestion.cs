/*
 * Carries one testquestion through DataContractSerializer along with two nested lists: one of
 * clsTestquestionreponse and one of clsTestquestionreponseCorrect. It also has two bool display
 * members, while the rest are strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTestquestion
    {
        [DataMember]
        public string tq_codequestion { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string ts_libelleTest { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string libelleMatiere { get; set; }
        [DataMember]
        public string tq_libelleQuestion { get; set; }
        [DataMember]
        public string tq_codequestionPrincipale { get; set; }
        [DataMember]
        public string tq_points { get; set; }
        [DataMember]
        public string id_typequestion { get; set; }
        [DataMember]
        public string tq_statutreponse { get; set; }
        [DataMember]
        public string tq_datePublication { get; set; }
        [DataMember]
        public string tq_ordreAffichage { get; set; }
        /// <summary>
        /// Both lists are null until assigned and are independent of each other. Nothing keeps
        /// their entries in step or matches their tq_codequestion to this object's.
        /// </summary>
        [DataMember]
        public List<clsTestquestionreponse> clsTestquestionreponses { get; set; }
        [DataMember]
        public List<clsTestquestionreponseCorrect> clsTestquestionreponseCorrects { get; set; }
        /// <summary>
        /// AffichageQuestion and AffichageReponse are real bools, unlike the string members. They
        /// default to false and serialize as true or false even when never set.
        /// </summary>
        [DataMember]
        public bool AffichageQuestion { get; set; }
        [DataMember]
        public bool AffichageReponse { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
