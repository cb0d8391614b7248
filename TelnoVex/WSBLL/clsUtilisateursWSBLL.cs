/*
 * Reads and writes rows of the utilisateurs table through clsDonnee and runs the two sign-in
 * queries. pvgMiseajour inserts, updates or deletes a row from a clsUtilisateurs and returns the
 * id from RETURNING. The loaders return DataSets, and pvgTableLibelle maps one row back into a
 * clsUtilisateurs. Both sign-in methods start from the shared vlsRequeteConnexion select and
 * append their own WHERE clause, so id_niveau and se_codessission come back the same way whether
 * the user is found by identifiant and password or by internal id.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsUtilisateursWSBLL
    {
        // Colonnes du profil renvoyees par la connexion : le niveau de l'eleve (vide pour un autre
        // utilisateur) et le code de la session d'examen active.
        private const string vlsRequeteConnexion =
            "SELECT u.id_utilisateur, u.identifiant, u.nom_prenom, u.email, u.telephone, " +
            "(SELECT e.id_niveau FROM eleves e WHERE e.id_utilisateur_eleve = u.id_utilisateur::text ORDER BY e.id_eleve LIMIT 1) AS id_niveau, " +
            "(SELECT s.se_codessission FROM sessionexamen s WHERE s.se_actif::text = '1' ORDER BY s.se_codessission DESC LIMIT 1) AS se_codessission " +
            "FROM utilisateurs u ";

        /// <summary>
        ///   TYPEOPERATION "0" cree l'utilisateur, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant (id_utilisateur) de l'utilisateur cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsUtilisateurs clsUtilisateurs, clsObjetEnvoi clsObjetEnvoi)
        {
            // Any value other than "0" or "1", null included, reaches the default branch, which
            // deletes the row.
            switch (clsUtilisateurs.TYPEOPERATION)
            {
                case "0":
                    // The sixteen values bind to @p0..@p15 in the order listed, so a column added
                    // to the statement needs its value at the same position. A null property is
                    // sent as SQL NULL.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO utilisateurs (identifiant, nom_prenom, date_naissance, telephone, email, telephone2, id_pays, id_ville, quartier, genre, mdp, top_user, top_actif, created_at, remember_token, url_photo) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15) RETURNING id_utilisateur",
                        clsUtilisateurs.identifiant, clsUtilisateurs.nom_prenom, clsUtilisateurs.date_naissance, clsUtilisateurs.telephone, clsUtilisateurs.email,
                        clsUtilisateurs.telephone2, clsUtilisateurs.id_pays, clsUtilisateurs.id_ville, clsUtilisateurs.quartier, clsUtilisateurs.genre, clsUtilisateurs.mdp,
                        clsUtilisateurs.top_user, clsUtilisateurs.top_actif, clsUtilisateurs.created_at, clsUtilisateurs.remember_token, clsUtilisateurs.url_photo);
                case "1":
                    // Every column is overwritten, so a property left null sets its column to
                    // NULL. An id that matches no row returns an empty string.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE utilisateurs SET identifiant = @p1, nom_prenom = @p2, date_naissance = @p3, telephone = @p4, email = @p5, telephone2 = @p6, id_pays = @p7, " +
                        "id_ville = @p8, quartier = @p9, genre = @p10, mdp = @p11, top_user = @p12, top_actif = @p13, created_at = @p14, remember_token = @p15, url_photo = @p16 " +
                        "WHERE id_utilisateur = @p0 RETURNING id_utilisateur",
                        clsUtilisateurs.id_utilisateur, clsUtilisateurs.identifiant, clsUtilisateurs.nom_prenom, clsUtilisateurs.date_naissance, clsUtilisateurs.telephone,
                        clsUtilisateurs.email, clsUtilisateurs.telephone2, clsUtilisateurs.id_pays, clsUtilisateurs.id_ville, clsUtilisateurs.quartier, clsUtilisateurs.genre,
                        clsUtilisateurs.mdp, clsUtilisateurs.top_user, clsUtilisateurs.top_actif, clsUtilisateurs.created_at, clsUtilisateurs.remember_token, clsUtilisateurs.url_photo);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM utilisateurs WHERE id_utilisateur = @p0 RETURNING id_utilisateur", clsUtilisateurs.id_utilisateur);
            }
        }

        /// <summary>OE_PARAM : [0] id_utilisateur, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Uses the same filter as the other loaders: a null or empty parameter 0 returns all
            // users; otherwise id_utilisateur is compared as text. SELECT * returns every column
            // of the table.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM utilisateurs WHERE COALESCE(@p0, '') = '' OR id_utilisateur::text = @p0 ORDER BY id_utilisateur",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_utilisateur, nom_prenom FROM utilisateurs ORDER BY nom_prenom");
        }

        /// <summary>
        ///   Connexion. OE_PARAM : [0] identifiant, [1] mot de passe.
        ///   Renvoie la ligne de l'utilisateur dont l'identifiant et le mot de passe correspondent tous deux,
        ///   ou aucune ligne (couple inconnu, ou l'un des deux absent).
        /// </summary>
        public DataSet pvgLogin(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // No row can match unless both parameters are non-empty; identifiant and mdp are then
            // compared exactly as sent. If several users share the pair, each of them comes back,
            // lowest id first. The shared select adds id_niveau, taken from the eleves row with
            // the smallest id_eleve whose id_utilisateur_eleve equals this user's id as text. It
            // also adds se_codessission, taken from the sessionexamen row with the highest code
            // whose se_actif reads '1'. Each is NULL when no such row exists.
            return clsDonnee.pvgExecuterRequete(
                vlsRequeteConnexion + "WHERE COALESCE(@p0, '') <> '' AND COALESCE(@p1, '') <> '' AND u.identifiant = @p0 AND u.mdp = @p1 ORDER BY u.id_utilisateur",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>
        ///   Connexion par l'identifiant interne. OE_PARAM : [0] id_utilisateur.
        ///   Renvoie la ligne de cet utilisateur, ou aucune ligne s'il n'existe pas.
        /// </summary>
        public DataSet pvgLoginID(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // No emptiness guard is needed here: a null parameter makes the comparison NULL and an
            // empty one never equals an id's text, so both cases return no row.
            return clsDonnee.pvgExecuterRequete(
                vlsRequeteConnexion + "WHERE u.id_utilisateur::text = @p0",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   OE_PARAM : [0] id_utilisateur. Renvoie l'utilisateur lu (identifiant, mot de passe, ...),
        ///   ou un objet vide s'il n'existe pas.
        /// </summary>
        public clsUtilisateurs pvgTableLibelle(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            clsUtilisateurs vloUtilisateur = new clsUtilisateurs();
            // Tables[0] always exists, because clsDonnee.pvgExecuterRequete adds an empty table
            // when the query fills none.
            DataTable vloTable = clsDonnee.pvgExecuterRequete(
                "SELECT * FROM utilisateurs WHERE id_utilisateur::text = @p0", clsObjetEnvoi.pvgParametre(0)).Tables[0];
            // When nothing matches, the caller gets a new clsUtilisateurs whose properties keep
            // their default values.
            if (vloTable.Rows.Count == 0) return vloUtilisateur;

            DataRow vloLigne = vloTable.Rows[0];
            // ToString turns DBNull into an empty string, so a NULL column gives "" rather than
            // null for string properties.
            vloUtilisateur.id_utilisateur = vloLigne["id_utilisateur"].ToString();
            vloUtilisateur.identifiant = vloLigne["identifiant"].ToString();
            vloUtilisateur.nom_prenom = vloLigne["nom_prenom"].ToString();
            // Non-string columns are cast only when they are not NULL, because casting DBNull
            // throws; a NULL leaves the property at its default.
            if (vloLigne["date_naissance"] != System.DBNull.Value) vloUtilisateur.date_naissance = (System.DateTime)vloLigne["date_naissance"];
            vloUtilisateur.telephone = vloLigne["telephone"].ToString();
            vloUtilisateur.email = vloLigne["email"].ToString();
            vloUtilisateur.telephone2 = vloLigne["telephone2"].ToString();
            vloUtilisateur.id_pays = vloLigne["id_pays"].ToString();
            vloUtilisateur.id_ville = vloLigne["id_ville"].ToString();
            vloUtilisateur.quartier = vloLigne["quartier"].ToString();
            vloUtilisateur.genre = vloLigne["genre"].ToString();
            vloUtilisateur.mdp = vloLigne["mdp"].ToString();
            vloUtilisateur.top_user = vloLigne["top_user"].ToString();
            // The cast succeeds only if the provider returns top_actif as a 32-bit integer; any
            // other numeric type throws InvalidCastException.
            if (vloLigne["top_actif"] != System.DBNull.Value) vloUtilisateur.top_actif = (int)vloLigne["top_actif"];
            if (vloLigne["created_at"] != System.DBNull.Value) vloUtilisateur.created_at = (System.DateTime)vloLigne["created_at"];
            vloUtilisateur.remember_token = vloLigne["remember_token"].ToString();
            vloUtilisateur.url_photo = vloLigne["url_photo"].ToString();
            return vloUtilisateur;
        }
    }
}
