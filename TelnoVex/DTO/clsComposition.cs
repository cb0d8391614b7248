/*
 * One composition against id_sujet_eleve, with start, end and composition-end times, raw mark,
 * mark out of 20, mention, time taken and the two flags top_compo and top_resultat. All of these
 * are strings.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsComposition
    {
        [DataMember]
        public string id_composition { get; set; }
        [DataMember]
        public string id_sujet_eleve { get; set; }
        [DataMember]
        public string date_debut { get; set; }
        [DataMember]
        public string date_fin { get; set; }
        [DataMember]
        public string date_fin_compo { get; set; }
        /// <summary>
        /// note_obtenue and note_sur_20 are stored separately, and nothing in this type derives one
        /// from the other.
        /// </summary>
        [DataMember]
        public string note_obtenue { get; set; }
        [DataMember]
        public string note_sur_20 { get; set; }
        [DataMember]
        public string mention { get; set; }
        [DataMember]
        public string temps_mis { get; set; }
        [DataMember]
        public string top_compo { get; set; }
        [DataMember]
        public string top_resultat { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
