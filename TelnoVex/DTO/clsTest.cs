/*
 * Carries a test keyed by ts_codeTest through DataContractSerializer. It holds the niveau, matiere
 * and serie ids with their labels, plus an id_test_eleve member. Every member is a string, so
 * ts_points, ts_prix, ts_duree and ts_datePublication must be parsed by callers.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTest
    {
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string id_test_eleve { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string libelleNiveau { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string libelleMatiere { get; set; }
        [DataMember]
        public string id_serie { get; set; }
        [DataMember]
        public string libelleSerie { get; set; }
        [DataMember]
        public string ts_libelleTest { get; set; }
        [DataMember]
        public string ts_points { get; set; }
        /// <summary>
        /// ts_prix is text, so a value such as "1500" must be converted before any arithmetic.
        /// Nothing here rejects negative or non-numeric input.
        /// </summary>
        [DataMember]
        public string ts_prix { get; set; }
        [DataMember]
        public string ts_nbrequestin { get; set; }
        [DataMember]
        public string ts_duree { get; set; }
        [DataMember]
        public string ts_statutTest { get; set; }
        [DataMember]
        public string ts_descriptionTest { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string ts_datePublication { get; set; }
        /// <summary>
        /// ts_ordreAffichage is a string, so ordering on it as text puts "10" before "9".
        /// </summary>
        [DataMember]
        public string ts_ordreAffichage { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
