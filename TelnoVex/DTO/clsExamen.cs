/*
 * Exam definition carrying an id_utilisateur and tied to a session, country, exam type, level and
 * series. It holds title, description, start and end dates, fee, duration, total points, a
 * top_actif flag and creation time. Every value is a string, and clsObjetEnvoi and clsResultat are
 * serialized with it.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsExamen
    {
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string se_codessission { get; set; }
        [DataMember]
        public string se_libellessession { get; set; }
        [DataMember]
        public string id_pays { get; set; }
        [DataMember]
        public string id_typeexamen { get; set; }
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string titre { get; set; }
        [DataMember]
        public string date_debut { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string id_serie { get; set; }
        [DataMember]
        public string date_fin { get; set; }
        /// <summary>
        /// montant, duree and point_total are text, so any arithmetic on them needs parsing by the
        /// caller, and a malformed value only fails there.
        /// </summary>
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string duree { get; set; }
        [DataMember]
        public string point_total { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
