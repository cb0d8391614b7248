using System;
using System.Data;
using System.Globalization;
using System.Reflection;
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
                pvpLireDate(clsEditionEtatArticlePrestation.clsObjetEnvoi, "DATEDEBUT"),
                pvpLireDate(clsEditionEtatArticlePrestation.clsObjetEnvoi, "DATEFIN"));
        }

        /// <summary>
        ///   Date DATEDEBUT ou DATEFIN de la demande (jj/mm/aaaa), ou null si elle n'est pas donnee.
        ///   Lue par son nom : TelnoVex.DTO.Common.Envoi.clsObjetEnvoi ne la declare pas encore.
        /// </summary>
        private static object pvpLireDate(DTO.Common.Envoi.clsObjetEnvoi vppObjetEnvoi, string vppNom)
        {
            PropertyInfo vloPropriete = vppObjetEnvoi?.GetType().GetProperty(vppNom);
            string vlsValeur = vloPropriete?.GetValue(vppObjetEnvoi) as string;
            if (string.IsNullOrEmpty(vlsValeur)) return null;
            return DateTime.Parse(vlsValeur, new CultureInfo("fr-FR"));
        }
    }
}
