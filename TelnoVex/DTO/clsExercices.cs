/*
 * Exercise listing row that joins an exercise id and title to id_sujet, an exam type with its
 * label, an exam title, libelleMatiere and id_examen, with a media reference, a creation time and
 * the shared clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsExercices
    {
        [DataMember]
        public string id_exercice { get; set; }
        [DataMember]
        public string titre_exercice { get; set; }
        [DataMember]
        public string id_sujet { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public string id_typeexamen { get; set; }
        [DataMember]
        public string libelle_typeexamen { get; set; }
        [DataMember]
        public string titre { get; set; }
        [DataMember]
        public string libelleMatiere { get; set; }
        /// <summary>
        /// ex_media is a plain string, and nothing here checks its form.
        /// </summary>
        [DataMember]
        public string ex_media { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
