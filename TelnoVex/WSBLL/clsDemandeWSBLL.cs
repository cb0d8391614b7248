/*
 * Reads and writes the demande table through clsDonnee, one statement per call. pvgMiseajour turns
 * TYPEOPERATION into INSERT, UPDATE or DELETE on id_demande and returns the key from RETURNING.
 * The loaders return DataSets of all rows, of one id, or of id and label pairs.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsDemandeWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la demande, "1" modifie la ligne, "2" la supprime (cle : id_demande).
        ///   Renvoie id_demande de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsDemande clsDemande, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsDemande.TYPEOPERATION)
            {
                // id_demande is generated by the database, so the entity's value is not used here.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO demande (date_demande, id_utilisateur, id_type_demande, libelle_demande) " +
                        "VALUES (@p0, @p1, @p2, @p3) RETURNING id_demande",
                        clsDemande.date_demande, clsDemande.id_utilisateur, clsDemande.id_type_demande, clsDemande.libelle_demande);
                // @p0 is the key and @p1 to @p4 are the new values. All four columns are rewritten
                // on each call, so the entity must carry the full row, not just the changed
                // fields.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE demande SET date_demande = @p1, id_utilisateur = @p2, id_type_demande = @p3, libelle_demande = @p4 " +
                        "WHERE id_demande = @p0 RETURNING id_demande",
                        clsDemande.id_demande, clsDemande.date_demande, clsDemande.id_utilisateur, clsDemande.id_type_demande, clsDemande.libelle_demande);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM demande WHERE id_demande = @p0 RETURNING id_demande",
                        clsDemande.id_demande);
                // Unknown or null codes return an empty string without touching the table.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_demande ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter 0 loads every request. Any other value is compared with
            // id_demande as text.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM demande WHERE COALESCE(@p0, '') = '' OR id_demande::text = @p0 ORDER BY id_demande",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows are ordered by libelle_demande, so two requests with the same label come back
            // in no set order between them.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_demande, libelle_demande FROM demande ORDER BY libelle_demande");
        }
    }
}
