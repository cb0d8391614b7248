using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsNiveauxWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le niveau, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du niveau cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsNiveaux clsNiveaux, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsNiveaux.TYPEOPERATION)
            {
                case "0":
                    // id_enseignement n'est pas exige a la creation : une chaine vide donne un niveau sans type d'enseignement
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO niveaux (id_enseignement, libelle, top_actif, abreviation) " +
                        "VALUES (NULLIF(@p0, '')::integer, @p1, @p2, @p3) RETURNING id_niveau",
                        clsNiveaux.id_enseignement ?? "", clsNiveaux.libelle, clsNiveaux.top_actif, clsNiveaux.abreviation);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE niveaux SET id_enseignement = @p1, libelle = @p2, top_actif = @p3, abreviation = @p4 " +
                        "WHERE id_niveau = @p0 RETURNING id_niveau",
                        clsNiveaux.id_niveau, clsNiveaux.id_enseignement, clsNiveaux.libelle, clsNiveaux.top_actif, clsNiveaux.abreviation);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM niveaux WHERE id_niveau = @p0 RETURNING id_niveau", clsNiveaux.id_niveau);
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsNiveaux.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_niveau, [1] id_enseignement ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_niveau, id_enseignement, libelle, top_actif, abreviation FROM niveaux " +
                "WHERE (COALESCE(@p0, '') = '' OR id_niveau::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_enseignement::text = @p1) ORDER BY id_niveau",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_enseignement, facultatif (vide : tous les niveaux).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_niveau, libelle FROM niveaux " +
                "WHERE COALESCE(@p0, '') = '' OR id_enseignement::text = @p0 ORDER BY libelle",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Niveaux pour lesquels il existe un examen du type donne (table examen : id_niveau, id_typeexamen).
        ///   OE_PARAM : [0] id_typeexamen, facultatif (vide : niveaux de tous les examens).
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboNiveauSelonTypeExamen(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT DISTINCT n.id_niveau, n.libelle FROM niveaux n " +
                "JOIN examen e ON e.id_niveau = n.id_niveau " +
                "WHERE COALESCE(@p0, '') = '' OR e.id_typeexamen::text = @p0 ORDER BY n.libelle",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
