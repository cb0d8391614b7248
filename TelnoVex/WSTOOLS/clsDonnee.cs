using System;
using System.Configuration;
using System.Data;
using Npgsql;
using NpgsqlTypes;

namespace TelnoVex.WSTOOLS
{
    /// --------------------------------------------------------------------------
    /// <summary>
    ///   Connexion a la base de donnees : une transaction par appel de service.
    ///   La chaine de connexion est le parametre "TelnoVex" de App.config.
    /// </summary>
    /// --------------------------------------------------------------------------
    public class clsDonnee
    {
        private NpgsqlConnection _connection;
        private NpgsqlTransaction _transaction;

        public string vogCleCryptage { get; set; }
        public string vogUtilisateur { get; set; }

        /// <summary>Ouvre la connexion si elle ne l'est pas deja.</summary>
        public void pvgConnectionBase()
        {
            if (_connection == null)
                _connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["TelnoVex"].ConnectionString);
            if (_connection.State != ConnectionState.Open)
                _connection.Open();
        }

        /// <summary>Ferme la connexion.</summary>
        public void pvgDeConnectionBase()
        {
            if (_connection != null)
            {
                _connection.Dispose();
                _connection = null;
            }
        }

        /// <summary>Ouvre la connexion et la transaction de l'appel.</summary>
        public void pvgDemarrerTransaction()
        {
            pvgConnectionBase();
            _transaction = _connection.BeginTransaction();
        }

        /// <summary>Annule (vppAnnuler = true) ou valide la transaction, puis ferme la connexion.</summary>
        public void pvgTerminerTransaction(bool vppAnnuler)
        {
            if (_transaction != null)
            {
                if (!_transaction.IsCompleted)
                {
                    if (vppAnnuler) _transaction.Rollback();
                    else _transaction.Commit();
                }
                _transaction.Dispose();
                _transaction = null;
            }
            pvgDeConnectionBase();
        }

        /// <summary>
        ///   Execute une requete parametree (@p0, @p1, ... dans l'ordre de vppValeurs) sur la connexion
        ///   et la transaction ouvertes, et renvoie les lignes lues dans un DataSet.
        ///   Une chaine est envoyee sans type : le serveur la convertit selon la colonne visee.
        /// </summary>
        public DataSet pvgExecuterRequete(string vppRequete, params object[] vppValeurs)
        {
            pvgConnectionBase();
            using (NpgsqlCommand vloCommande = new NpgsqlCommand(vppRequete, _connection, _transaction))
            {
                for (int i = 0; i < vppValeurs.Length; i++)
                {
                    object vloValeur = vppValeurs[i] ?? DBNull.Value;
                    NpgsqlParameter vloParametre = new NpgsqlParameter("p" + i, vloValeur);
                    if (vloValeur is string) vloParametre.NpgsqlDbType = NpgsqlDbType.Unknown;
                    vloCommande.Parameters.Add(vloParametre);
                }
                DataSet vloDataSet = new DataSet();
                using (NpgsqlDataAdapter vloAdapter = new NpgsqlDataAdapter(vloCommande))
                    vloAdapter.Fill(vloDataSet);
                if (vloDataSet.Tables.Count == 0) vloDataSet.Tables.Add(new DataTable());
                return vloDataSet;
            }
        }

        /// <summary>Valeur d'une chaine facultative : null (NULL en base) si elle est vide.</summary>
        public static object pvgValeurFacultative(string vppValeur)
        {
            return string.IsNullOrEmpty(vppValeur) ? null : vppValeur;
        }

        /// <summary>
        ///   Nombre decimal ecrit avec une virgule (fr-FR, comme les listes le rendent) ou avec un point :
        ///   envoye avec un point, que le serveur lit ; null (NULL en base) s'il est vide.
        /// </summary>
        public static object pvgValeurDecimale(string vppValeur)
        {
            return pvgValeurFacultative(vppValeur?.Replace(',', '.'));
        }

        /// <summary>Execute la requete et renvoie la premiere valeur lue, ou "" s'il n'y en a pas.</summary>
        public string pvgExecuterRequeteValeur(string vppRequete, params object[] vppValeurs)
        {
            DataTable vloTable = pvgExecuterRequete(vppRequete, vppValeurs).Tables[0];
            return vloTable.Rows.Count > 0 ? vloTable.Rows[0][0].ToString() : "";
        }
    }
}
