using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsQuestionspropositionreponseeleveWSBLL
    {
        /// <summary>
        ///   Choix de l'eleve parmi les propositions d'une question, pour sa reponse id_qr.
        ///   TYPEOPERATION "0" enregistre le choix (eleve et question repris de la reponse s'ils ne sont pas donnes),
        ///   "1" modifie son statut, "2" supprime le choix (pr_index) de la reponse id_qr ; avec id_qr "0", supprime tous les
        ///   choix de l'eleve (id_utilisateur) pour la question (id_question),
        ///   "3" supprime tous les choix de la reponse id_qr avant leur nouvel enregistrement.
        ///   Renvoie la proposition choisie creee ou touchee ("2" avec id_qr "0" : la question ; "3" : la reponse).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsQuestionspropositionreponseeleve clsQuestionspropositionreponseeleve, clsObjetEnvoi clsObjetEnvoi)
        {
            clsQuestionspropositionreponseeleve vloChoix = clsQuestionspropositionreponseeleve;
            switch (vloChoix.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO questionspropositionreponseeleve (id_qr, pr_index, re_statut, id_utilisateur, id_question) " +
                        "SELECT v.id_qr, v.pr_index, v.re_statut, COALESCE(v.id_utilisateur, qr.id_utilisateur), COALESCE(v.id_question, qr.id_question) " +
                        "FROM (SELECT @p0::integer AS id_qr, @p1::integer AS pr_index, @p2::text AS re_statut, @p3::integer AS id_utilisateur, " +
                        "@p4::integer AS id_question) v LEFT JOIN questions_reponses qr ON qr.id_qr = v.id_qr RETURNING pr_index",
                        vloChoix.id_qr, vloChoix.pr_index, vloChoix.re_statut, clsDonnee.pvgValeurFacultative(vloChoix.id_utilisateur), clsDonnee.pvgValeurFacultative(vloChoix.id_question));
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE questionspropositionreponseeleve SET re_statut = @p2 WHERE id_qr = @p0 AND pr_index = @p1 RETURNING pr_index",
                        vloChoix.id_qr, vloChoix.pr_index, vloChoix.re_statut);
                case "3":
                    clsDonnee.pvgExecuterRequete("DELETE FROM questionspropositionreponseeleve WHERE id_qr::text = @p0", vloChoix.id_qr);
                    return vloChoix.id_qr;
                default:
                    if (string.IsNullOrEmpty(vloChoix.id_qr) || vloChoix.id_qr == "0")
                    {
                        clsDonnee.pvgExecuterRequete(
                            "DELETE FROM questionspropositionreponseeleve WHERE id_utilisateur::text = @p0 AND id_question::text = @p1",
                            vloChoix.id_utilisateur, vloChoix.id_question);
                        return vloChoix.id_question;
                    }
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM questionspropositionreponseeleve WHERE id_qr = @p0 AND pr_index = @p1 RETURNING pr_index",
                        vloChoix.id_qr, vloChoix.pr_index);
            }
        }

        /// <summary>OE_PARAM : [0] id_qr, [1] id_utilisateur, [2] id_question ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM questionspropositionreponseeleve WHERE (COALESCE(@p0, '') = '' OR id_qr::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_utilisateur::text = @p1) AND (COALESCE(@p2, '') = '' OR id_question::text = @p2) " +
                "ORDER BY id_qr, pr_index",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_qr, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT pr_index, re_statut FROM questionspropositionreponseeleve WHERE COALESCE(@p0, '') = '' OR id_qr::text = @p0 " +
                "ORDER BY pr_index",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
