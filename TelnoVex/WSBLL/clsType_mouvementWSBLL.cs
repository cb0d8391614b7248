/*
 * Maintains the type_mouvement table of movement types, each with a label and an abbreviation.
 * pvgMiseajour picks the INSERT, UPDATE or DELETE for TYPEOPERATION, runs it through
 * clsDonnee.pvgExecuterRequeteValeur and returns id_type_mouvement from RETURNING. The read
 * methods hand their SQL and any optional filter from clsObjetEnvoi to
 * clsDonnee.pvgExecuterRequete and return its DataSet.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsType_mouvementWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le type de mouvement, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du type cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_mouvement clsType_mouvement, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only "0" and "1" are tested. Any other code, null too, falls through to deleting the
            // row named by id_type_mouvement.
            switch (clsType_mouvement.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO type_mouvement (libelle_type_mouvement, abreviation_type_mouvement) VALUES (@p0, @p1) RETURNING id_type_mouvement",
                        clsType_mouvement.libelle_type_mouvement, clsType_mouvement.abreviation_type_mouvement);
                case "1":
                    // The key is passed first to fill @p0 in the WHERE clause, then the label and
                    // abbreviation as @p1 and @p2.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE type_mouvement SET libelle_type_mouvement = @p1, abreviation_type_mouvement = @p2 WHERE id_type_mouvement = @p0 RETURNING id_type_mouvement",
                        clsType_mouvement.id_type_mouvement, clsType_mouvement.libelle_type_mouvement, clsType_mouvement.abreviation_type_mouvement);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM type_mouvement WHERE id_type_mouvement = @p0 RETURNING id_type_mouvement", clsType_mouvement.id_type_mouvement);
            }
        }

        /// <summary>OE_PARAM : [0] id_type_mouvement, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The id is matched in its text form, so "2" selects id 2.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_type_mouvement, libelle_type_mouvement, abreviation_type_mouvement FROM type_mouvement " +
                "WHERE COALESCE(@p0, '') = '' OR id_type_mouvement::text = @p0 ORDER BY id_type_mouvement",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Lists every type by label, without the abbreviation.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_type_mouvement, libelle_type_mouvement FROM type_mouvement ORDER BY libelle_type_mouvement");
        }
    }
}
