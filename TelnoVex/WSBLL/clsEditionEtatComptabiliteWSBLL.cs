using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    /// <summary>Donnees des etats comptables : journal, resultat, plan comptable.</summary>
    public class clsEditionEtatComptabiliteWSBLL
    {
        /// <summary>
        ///   Journal des mouvements, dans l'ordre des dates, avec le libelle du type de mouvement,
        ///   l'utilisateur et l'antenne demandee (AN_CODEANTENNE) en en-tete.
        ///   OE_PARAM : aucun (le service l'envoie vide) ; AN_CODEANTENNE de la demande ;
        ///   periode clsObjetEnvoi.DATEDEBUT / DATEFIN facultative (vide : tous les mouvements).
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatJournal(clsDonnee clsDonnee, clsEditionEtatComptabilite clsEditionEtatComptabilite, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT m.id_mouvement, m.created_at, m.libelle_mouvement, m.id_type_mouvement, tm.libelle_type_mouvement, " +
                "m.id_utilisateur, u.nom_prenom, m.montant_debit_mouvement, m.montant_credit_mouvement, an.an_codeantenne, an.an_libelleantenne " +
                "FROM mouvement m " +
                "LEFT JOIN type_mouvement tm ON tm.id_type_mouvement::text = m.id_type_mouvement::text " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur::text = m.id_utilisateur::text " +
                "LEFT JOIN antenne an ON an.an_codeantenne::text = @p0 " +
                "WHERE (CAST(@p1 AS timestamp) IS NULL OR m.created_at >= @p1) " +
                "AND (CAST(@p2 AS timestamp) IS NULL OR m.created_at < CAST(@p2 AS timestamp) + interval '1 day') " +
                "ORDER BY m.created_at, m.id_mouvement",
                clsEditionEtatComptabilite.AN_CODEANTENNE,
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatComptabilite.clsObjetEnvoi?.DATEDEBUT),
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatComptabilite.clsObjetEnvoi?.DATEFIN));
        }

        /// <summary>
        ///   Resultat de la periode : total des debits et des credits par type de mouvement,
        ///   le resultat du type (credits - debits) et celui de la periode entiere.
        ///   OE_PARAM : aucun ; periode clsObjetEnvoi.DATEDEBUT / DATEFIN de la demande.
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatResultat(clsDonnee clsDonnee, clsEditionEtatComptabilite clsEditionEtatComptabilite, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT m.id_type_mouvement, tm.libelle_type_mouvement, tm.abreviation_type_mouvement, " +
                "SUM(COALESCE(m.montant_debit_mouvement, 0)) AS total_debit, SUM(COALESCE(m.montant_credit_mouvement, 0)) AS total_credit, " +
                "SUM(COALESCE(m.montant_credit_mouvement, 0) - COALESCE(m.montant_debit_mouvement, 0)) AS resultat, " +
                "SUM(SUM(COALESCE(m.montant_credit_mouvement, 0) - COALESCE(m.montant_debit_mouvement, 0))) OVER () AS resultat_periode " +
                "FROM mouvement m " +
                "LEFT JOIN type_mouvement tm ON tm.id_type_mouvement::text = m.id_type_mouvement::text " +
                "WHERE (CAST(@p0 AS timestamp) IS NULL OR m.created_at >= @p0) " +
                "AND (CAST(@p1 AS timestamp) IS NULL OR m.created_at < CAST(@p1 AS timestamp) + interval '1 day') " +
                "GROUP BY m.id_type_mouvement, tm.libelle_type_mouvement, tm.abreviation_type_mouvement " +
                "ORDER BY m.id_type_mouvement",
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatComptabilite.clsObjetEnvoi?.DATEDEBUT),
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatComptabilite.clsObjetEnvoi?.DATEFIN));
        }

        /// <summary>Plan comptable : les comptes par numero, avec leur compte collectif. OE_PARAM : aucun.</summary>
        public DataSet pvgInsertIntoDatasetEtatPlancomptable(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT c.co_codecompte, c.co_numerocompte, c.co_libellecompte, c.cl_codecomptecollectif, " +
                "cl.cl_numerocomptecollectif, cl.cl_libellecomptecollectif " +
                "FROM compte c LEFT JOIN comptecollectif cl ON cl.cl_codecomptecollectif::text = c.cl_codecomptecollectif::text " +
                "ORDER BY c.co_numerocompte");
        }

        /// <summary>
        ///   Plan des comptes collectifs par numero, avec l'etablissement et le nombre de comptes rattaches.
        ///   OE_PARAM : aucun.
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT cl.cl_codecomptecollectif, cl.cl_numerocomptecollectif, cl.cl_libellecomptecollectif, " +
                "cl.et_codeetablissement, e.et_libelleetablissement, COUNT(c.co_codecompte) AS nombrecomptes " +
                "FROM comptecollectif cl " +
                "LEFT JOIN etablissement e ON e.et_codeetablissement::text = cl.et_codeetablissement::text " +
                "LEFT JOIN compte c ON c.cl_codecomptecollectif::text = cl.cl_codecomptecollectif::text " +
                "GROUP BY cl.cl_codecomptecollectif, cl.cl_numerocomptecollectif, cl.cl_libellecomptecollectif, cl.et_codeetablissement, e.et_libelleetablissement " +
                "ORDER BY cl.cl_numerocomptecollectif");
        }
    }
}
