/*
 * Maintains the panier table through parameterised PostgreSQL statements run by clsDonnee.
 * pvgMiseajour picks an insert, update or delete from TYPEOPERATION and returns the id_panier
 * produced by RETURNING. The two loaders read rows into a DataSet: one can return all rows or a
 * single row by id, the other returns only id and quantite.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsPanierWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le panier, "1" modifie la ligne, "2" la supprime (cle : id_panier).
        ///   Renvoie id_panier de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPanier clsPanier, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsPanier.TYPEOPERATION)
            {
                case "0":
                    // id_panier is not supplied, so the database assigns it; the RETURNING clause
                    // is how the new key reaches the caller.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO panier (id_utilisateur, id_sujet, quantite, top_panier, created_at) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING id_panier",
                        clsPanier.id_utilisateur, clsPanier.id_sujet, clsPanier.quantite, clsPanier.top_panier, clsPanier.created_at);
                case "1":
                    // id_panier goes first because the WHERE uses @p0 while the columns use @p1 to
                    // @p5; an id that matches no row updates nothing.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE panier SET id_utilisateur = @p1, id_sujet = @p2, quantite = @p3, top_panier = @p4, created_at = @p5 " +
                        "WHERE id_panier = @p0 RETURNING id_panier",
                        clsPanier.id_panier, clsPanier.id_utilisateur, clsPanier.id_sujet, clsPanier.quantite, clsPanier.top_panier, clsPanier.created_at);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM panier WHERE id_panier = @p0 RETURNING id_panier",
                        clsPanier.id_panier);
                default:
                    // Any other TYPEOPERATION, including null, runs no statement at all.
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_panier ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty or null parameter disables the filter; otherwise the id is compared as
            // text, so "12" matches id_panier 12 but "012" does not.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM panier WHERE COALESCE(@p0, '') = '' OR id_panier::text = @p0 ORDER BY id_panier",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_panier, quantite FROM panier ORDER BY id_panier");
        }
    }
}
