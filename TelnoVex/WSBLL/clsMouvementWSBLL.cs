using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsMouvementWSBLL
    {
        /// <summary>
        ///   Enregistre un mouvement (TYPEOPERATION "0") sur le compte de id_utilisateur : un montant au
        ///   debit et/ou au credit, avec son type, son libelle, l'utilisateur credite et l'utilisateur
        ///   debite, l'examen et la transaction CinetPay concernes.
        ///   Un mouvement ne se modifie ni ne se supprime : toute autre valeur est refusee.
        ///   Renvoie l'identifiant du mouvement enregistre.
        /// </summary>
        public string pvgMouvement(clsDonnee clsDonnee, clsMouvement clsMouvement, clsObjetEnvoi clsObjetEnvoi)
        {
            if (clsMouvement.TYPEOPERATION != "0")
                throw new Exception("TYPEOPERATION non prise en charge pour un mouvement : " + clsMouvement.TYPEOPERATION);
            return clsDonnee.pvgExecuterRequeteValeur(
                "INSERT INTO mouvement (id_type_mouvement, libelle_mouvement, id_utilisateur, id_utilisateurcredit, id_utilisateurdebit, id_examen, " +
                "montant_debit_mouvement, montant_credit_mouvement, id_cinetrans) " +
                "VALUES (@p0, @p1, @p2, NULLIF(@p3, '')::integer, NULLIF(@p4, '')::integer, NULLIF(@p5, '')::integer, @p6, @p7, NULLIF(@p8, '')::integer) " +
                "RETURNING id_mouvement",
                clsMouvement.id_type_mouvement, clsMouvement.libelle_mouvement, clsMouvement.id_utilisateur, clsMouvement.id_utilisateurCredit,
                clsMouvement.id_utilisateurDebit, clsMouvement.id_examen, clsMouvement.montant_debit_mouvement, clsMouvement.montant_credit_mouvement,
                clsMouvement.id_cinetrans);
        }

        /// <summary>
        ///   Solde du compte d'un utilisateur : somme des credits moins somme des debits de ses mouvements
        ///   (0 s'il n'en a aucun). Une ligne, colonne SOLDE.
        ///   OE_PARAM : [0] id_utilisateur (obligatoire), [1] TYPEOPERATION (transmis par l'appelant, sans effet).
        /// </summary>
        public DataSet pvgChargerDansDataSetSoldeCompte(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT COALESCE(SUM(COALESCE(montant_credit_mouvement, 0) - COALESCE(montant_debit_mouvement, 0)), 0) AS solde " +
                "FROM mouvement WHERE id_utilisateur::text = @p0",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
