using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsSeriesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la serie, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de la serie creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSeries clsSeries, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsSeries.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO series (libelle, top_seconde, top_premiere, top_terminale, top_actif) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING id_serie",
                        clsSeries.libelle, clsSeries.top_seconde, clsSeries.top_premiere, clsSeries.top_terminale, clsSeries.top_actif);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE series SET libelle = @p1, top_seconde = @p2, top_premiere = @p3, top_terminale = @p4, top_actif = @p5 " +
                        "WHERE id_serie = @p0 RETURNING id_serie",
                        clsSeries.id_serie, clsSeries.libelle, clsSeries.top_seconde, clsSeries.top_premiere, clsSeries.top_terminale, clsSeries.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM series WHERE id_serie = @p0 RETURNING id_serie", clsSeries.id_serie);
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsSeries.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_serie, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_serie, libelle, top_seconde, top_premiere, top_terminale, top_actif FROM series " +
                "WHERE COALESCE(@p0, '') = '' OR id_serie::text = @p0 ORDER BY id_serie",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete("SELECT id_serie, libelle FROM series ORDER BY libelle");
        }

        /// <summary>
        ///   Series pour lesquelles il existe un examen du type donne (table examen : id_serie, id_typeexamen).
        ///   OE_PARAM : [0] id_typeexamen, facultatif (vide : series de tous les examens).
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboSelonTypeExamen(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT DISTINCT s.id_serie, s.libelle FROM series s " +
                "JOIN examen e ON e.id_serie = s.id_serie " +
                "WHERE COALESCE(@p0, '') = '' OR e.id_typeexamen::text = @p0 ORDER BY s.libelle",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Series pour lesquelles il existe un examen du niveau donne (table examen : id_serie, id_niveau).
        ///   OE_PARAM : [0] id_niveau, facultatif (vide : series de tous les examens).
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboSelonNiveau(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT DISTINCT s.id_serie, s.libelle FROM series s " +
                "JOIN examen e ON e.id_serie = s.id_serie " +
                "WHERE COALESCE(@p0, '') = '' OR e.id_niveau::text = @p0 ORDER BY s.libelle",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
