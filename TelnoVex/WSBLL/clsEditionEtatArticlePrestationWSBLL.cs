using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    /// <summary>Donnees de l'etat des articles et prestations vendus.</summary>
    public class clsEditionEtatArticlePrestationWSBLL
    {
        /// <summary>
        ///   Articles (sujets) mis au panier sur la periode : quantite totale et nombre de clients par sujet.
        ///   OE_PARAM : aucun ; periode clsObjetEnvoi.DATEDEBUT / DATEFIN de la demande (vide : sans borne).
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatArticlePrestation(clsDonnee clsDonnee, clsEditionEtatArticlePrestation clsEditionEtatArticlePrestation, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT p.id_sujet, s.titre, SUM(COALESCE(p.quantite, 0)) AS quantite, COUNT(DISTINCT p.id_utilisateur) AS nombreclients " +
                "FROM panier p LEFT JOIN sujets s ON s.id_sujet::text = p.id_sujet::text " +
                "WHERE (CAST(@p0 AS timestamp) IS NULL OR p.created_at >= @p0) " +
                "AND (CAST(@p1 AS timestamp) IS NULL OR p.created_at < CAST(@p1 AS timestamp) + interval '1 day') " +
                "GROUP BY p.id_sujet, s.titre " +
                "ORDER BY s.titre, p.id_sujet",
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatArticlePrestation.clsObjetEnvoi?.DATEDEBUT),
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatArticlePrestation.clsObjetEnvoi?.DATEFIN));
        }
    }
}
