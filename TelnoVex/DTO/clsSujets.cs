/*
 * Carries a sujet through DataContractSerializer in one flat shape that mixes its own members with
 * fields named after other records. These include question fields (id_question, libelle,
 * type_question), exam and session labels, matiere flags, a response block (Re_Idreponse, Re_Note,
 * Re_media, Re_mediaCorrection) and nom_prenom. Every member is a string, so dates, durations and
 * points all need parsing by callers. Which members are filled depends on the code that builds the
 * instance; unset ones stay null.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsSujets
    {
        [DataMember]
        public string id_sujet { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string id_typesujet { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string titre { get; set; }
        [DataMember]
        public string texte_sujet { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string id_serie { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string id_chapitre { get; set; }
        [DataMember]
        public string id_lecon { get; set; }
        /// <summary>
        /// duree, point_total, Ep_Duree and EPpoints are all strings. Nothing here relates the
        /// sujet's own duree and point_total to Ep_Duree and EPpoints.
        /// </summary>
        [DataMember]
        public string duree { get; set; }
        [DataMember]
        public string point_total { get; set; }
        [DataMember]
        public string date_mel { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public string created_at { get; set; }
        /// <summary>
        /// SU_PUBLICATION and SU_CLOTURE are strings, as are date_mel, date_debut and date_fin.
        /// Comparing them as text only orders them correctly if producers use a sortable format.
        /// </summary>
        [DataMember]
        public string SU_PUBLICATION { get; set; }
        [DataMember]
        public string SU_CLOTURE { get; set; }
        /// <summary>
        /// su_media, su_mediaCorrection and media are three separate strings, and none is derived
        /// from another.
        /// </summary>
        [DataMember]
        public string su_media { get; set; }
        [DataMember]
        public string su_mediaCorrection { get; set; }
        [DataMember]
        public string media { get; set; }
        [DataMember]
        public string Re_Coefficient { get; set; }
        [DataMember]
        public string id_typeexamen { get; set; }
        [DataMember]
        public string libelleMatiere { get; set; }
        [DataMember]
        public string id_question { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string type_question { get; set; }
        [DataMember]
        public string titreEXAMEN { get; set; }
        [DataMember]
        public string se_codessission { get; set; }
        [DataMember]
        public string se_libellessession { get; set; }
        [DataMember]
        public string libelle_typeexamen { get; set; }
        [DataMember]
        public string top_primaire { get; set; }
        [DataMember]
        public string top_secondaire { get; set; }
        [DataMember]
        public string top_superieur { get; set; }
        [DataMember]
        public string Ep_Duree { get; set; }
        [DataMember]
        public string EPpoints { get; set; }
        [DataMember]
        public string date_debut { get; set; }
        [DataMember]
        public string date_fin { get; set; }
        /// <summary>
        /// Re_Idreponse, Re_Note and Re_media share their names with members of clsSujetsreponse,
        /// while Re_mediaCorrection has no counterpart there.
        /// </summary>
        [DataMember]
        public string Re_Idreponse { get; set; }
        [DataMember]
        public string Re_Note { get; set; }
        [DataMember]
        public string Re_media { get; set; }
        [DataMember]
        public string Re_mediaCorrection { get; set; }
        [DataMember]
        public string nom_prenom { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
