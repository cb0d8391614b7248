/*
 * Exposes three service operations over users: one that validates and applies create, change or
 * delete requests through clsUtilisateursWSBLL, and two that run searches and turn the returned
 * DataSet rows into clsUtilisateurs DTOs. Each operation follows the same order: it reads the OE_D
 * and OE_X settings onto the shared clsDonnee, switches the thread to fr-FR, checks every input
 * object, then opens a transaction and calls the business layer once per object. The outcome of
 * each call is read from one clsObjetRetour, whose OR_BOOLEEN flag is used again in the finally
 * block to end the transaction. Errors are never thrown to the caller; they come back as DTOs
 * whose clsResultat carries SL_CODEMESSAGE, SL_RESULTAT ("TRUE"/"FALSE") and SL_MESSAGE.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

using TelnoVex.BOJ;

using TelnoVex.WSBLL;

using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using System.Threading;

using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;
using clsResultat = TelnoVex.DTO.Common.clsResultat;
using clsObjetEnvoiListe = TelnoVex.DTO.Common.clsObjetEnvoiListe;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices: ICalnoNiaServices
    {
        #region "Utilisateurs"

        /// <summary>
		/// Cette Méthode permet de réaliser une mise à jour sur les Utilisateurs.
		/// </summary>
		/// <param name="Objets">Paramètres correspondants à un ou plusieurs Utilisateurs à mettre à jour.</param>
		/// <returns>Valeur correspondant au résultat de la mise à jour.</returns>
		public TelnoVex.DTO.clsUtilisateurs pvgMajUtilisateurs(List<clsUtilisateurs> Objets)
        {
            // One return object is reused for every business call, so OR_BOOLEEN always holds the
            // status of the most recent call, and that value decides what the finally block passes
            // to pvgTerminerTransaction.
            clsObjetRetour OE_OBJETRETOUR = new clsObjetRetour();
            clsObjetEnvoi OE_OBJETENVOI = new clsObjetEnvoi();

            // Results pile up here, but the method only returns element 0, so a caller sending
            // several users sees just one outcome.
            List<clsUtilisateurs> OR_lstObjRetour = new List<clsUtilisateurs>();

            // AppSettings returns null for a missing key, and that null is then copied onto
            // clsDonnee unchanged.
            OE_OBJETENVOI.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE_OBJETENVOI.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // These values must be on clsDonnee before the transaction starts, because every
            // business-layer call below receives clsDonnee rather than this OE_OBJETENVOI.
            clsDonnee.vogCleCryptage = OE_OBJETENVOI.OE_D;
            clsDonnee.vogUtilisateur = OE_OBJETENVOI.OE_X;

            //Il s'agit d'utiliser la culture française
            CultureInfo Ci = new CultureInfo("fr-FR");
            // The fr-FR culture governs the DateTime.Parse and int.Parse calls in the second loop,
            // so dates are read day first: "03/04/1990" becomes 3 April 1990, not 4 March.
            Thread.CurrentThread.CurrentCulture = Ci;

            // The first pass only checks input and writes nothing, so if any object fails, no
            // object in the list is saved. The first missing field found ends the whole call with
            // a single GNE0001 result naming that field.
            foreach (clsUtilisateurs objet in Objets)
            {
                // This null check has to come first, because every later condition reads
                // objet.clsObjetEnvoi.TYPEOPERATION.
                if (objet.clsObjetEnvoi == null)
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }
                // TYPEOPERATION is compared as the strings "0", "1" and "2". Any other non-empty
                // value gets past every field check below and is passed on to the business layer
                // as is.
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }



                // id_utilisateur is needed only for "1" and "2": a "0" request with an empty id
                // passes, while a "2" request needs nothing but this id.
                if (string.IsNullOrEmpty(objet.id_utilisateur) && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_utilisateur";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                // From here on, each field is required only when TYPEOPERATION is "0" or "1". The
                // checks run in this fixed order, so a request missing both email and telephone is
                // reported as missing email.
                if (string.IsNullOrEmpty(objet.identifiant) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "identifiant ou top_secondaire ou top_superieur";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.nom_prenom) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "nom_prenom";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                // Being non-empty is not enough for date_naissance: the second loop parses it with
                // DateTime.Parse, and text that does not parse throws there, inside the try.
                if (string.IsNullOrEmpty(objet.date_naissance) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "date_naissance";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.email) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "email";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.telephone) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "telephone";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.telephone2) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "telephone2";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.id_pays) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_pays";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.id_ville) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_ville";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.quartier) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "quartier";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.genre) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "genre";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                // mdp is required for "0" and "1" and is passed to the business layer unchanged.
                if (string.IsNullOrEmpty(objet.mdp) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "mdp";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                if (string.IsNullOrEmpty(objet.top_user) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "top_user";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                // top_actif must also hold an integer, because the mapping below calls int.Parse
                // on it.
                if (string.IsNullOrEmpty(objet.top_actif) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "top_actif";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                // created_at is parsed as a date in the same way as date_naissance, using the
                // fr-FR culture.
                if (string.IsNullOrEmpty(objet.created_at) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "created_at";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

                // remember_token is the last required field. url_photo is never checked and may be
                // empty or null.
                if (string.IsNullOrEmpty(objet.remember_token) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "remember_token";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour[0];
                }

            }

            // Anything thrown from here on, including parse failures, is turned into a FALSE
            // result instead of being raised to the WCF caller.
            try
            {
                //TRANSACTION
                clsDonnee.pvgDemarrerTransaction();

                // The second pass maps each DTO field by field onto the business object and sends
                // it to pvgMiseajour inside the single transaction opened above.
                foreach (clsUtilisateurs objet in Objets)
                {
                    // A fresh OE_OBJETENVOI is built for each object, so the OE_D/OE_X values set
                    // earlier reach the business layer only through clsDonnee.
                    OE_OBJETENVOI = new clsObjetEnvoi();
                    clsUtilisateursWSBLL ObjetWSBLL = new clsUtilisateursWSBLL();
                    TelnoVex.BOJ.clsUtilisateurs ObjetBOJ = new TelnoVex.BOJ.clsUtilisateurs();

                    ObjetBOJ.id_utilisateur = objet.id_utilisateur;
                    ObjetBOJ.identifiant = objet.identifiant;
                    ObjetBOJ.nom_prenom = objet.nom_prenom;
                    // Parsing uses the thread culture set above. For example, "31/12/1990" parses
                    // under fr-FR, while "12/31/1990" throws a FormatException that the general
                    // catch reports.
                    if (!string.IsNullOrEmpty(objet.date_naissance)) ObjetBOJ.date_naissance = DateTime.Parse(objet.date_naissance);
                    ObjetBOJ.telephone = objet.telephone;
                    ObjetBOJ.email = objet.email;
                    ObjetBOJ.telephone2 = objet.telephone2;
                    ObjetBOJ.id_pays = objet.id_pays;
                    ObjetBOJ.id_ville = objet.id_ville;
                    ObjetBOJ.quartier = objet.quartier;
                    ObjetBOJ.genre = objet.genre;
                    ObjetBOJ.mdp = objet.mdp;
                    ObjetBOJ.top_user = objet.top_user;
                    // Example: "1" becomes 1, while "oui" throws a FormatException and ends the
                    // whole batch through the general catch.
                    if (!string.IsNullOrEmpty(objet.top_actif)) ObjetBOJ.top_actif = int.Parse(objet.top_actif);
                    if (!string.IsNullOrEmpty(objet.created_at)) ObjetBOJ.created_at = DateTime.Parse(objet.created_at);
                    ObjetBOJ.remember_token = objet.remember_token;
                    ObjetBOJ.url_photo = objet.url_photo;
                    // The operation code travels on the business object itself, so the business
                    // layer chooses insert, update or delete from this value.
                    ObjetBOJ.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;

                    // The value returned by pvgMiseajour is handed to SetValue, and the outcome is
                    // then read back from OR_BOOLEEN on the next line.
                    OE_OBJETRETOUR.SetValue(true, ObjetWSBLL.pvgMiseajour(clsDonnee, ObjetBOJ, OE_OBJETENVOI), "Opération effectuée avec succès !!!");
                    // A success entry is added only when the status is true. A false status adds
                    // nothing and the loop goes on, so the next object's status overwrites it
                    // before the transaction ends.
                    if (OE_OBJETRETOUR.OR_BOOLEEN)
                    {
                        clsUtilisateurs Resultat = new clsUtilisateurs();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Resultat.clsResultat.SL_RESULTAT = "TRUE";
                        Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        OR_lstObjRetour.Add(Resultat);
                    }

                }

            }
            catch (SqlException ex)
            {
                // SQL errors are caught separately, but they are handled the same way as the
                // general case below.
                clsUtilisateurs Resultat = new clsUtilisateurs();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                // The error is inserted at index 0 so it is the element returned. Example: two
                // saves succeed and the third throws, giving [error, ok, ok], and the caller gets
                // the error.
                OR_lstObjRetour.Insert(0, Resultat);
                // Forcing false here makes the finally block pass true, the negated status, to
                // pvgTerminerTransaction, the same value it gets after any failed call.
                OE_OBJETRETOUR.OR_BOOLEEN = false;

            }
            catch (Exception ex)
            {
                clsUtilisateurs Resultat = new clsUtilisateurs();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                OR_lstObjRetour.Insert(0, Resultat);
                // The general catch covers parse errors and business-layer exceptions. The finally
                // then ends the transaction with the negated status whether the loop finished or
                // was cut short.
                OE_OBJETRETOUR.OR_BOOLEEN = false;
            }
            finally
            {
                //TRANSACTION
                clsDonnee.pvgTerminerTransaction(!OE_OBJETRETOUR.OR_BOOLEEN);

            }
            // The list is still empty when Objets was empty, or when no call returned a true
            // status; in that case a GNE0001 result naming "Objets" is built and returned.
            return OR_lstObjRetour.Count > 0 ? OR_lstObjRetour[0] : new TelnoVex.DTO.clsUtilisateurs { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };

        }


        /// <summary>
		/// Cette Méthode permet de charger un ou plusieurs Utilisateur
		/// </summary>
		/// <param name="Objets">Paramètres correspondants à un ou plusieurs criteres de recherche à rechercher.</param>
		/// <returns>liste des Utilisateur résultantes de la recherche.</returns>
		public List<clsUtilisateurs> pvgListeUtilisateurs(List<clsObjetEnvoiListe> Objets)
        {
            // As in the update method, this shared status object decides what the finally block
            // passes when the transaction ends.
            clsObjetRetour OE_OBJETRETOUR = new clsObjetRetour();
            clsObjetEnvoi OE_OBJETENVOI = new clsObjetEnvoi();
            // Unlike the update method, the whole list is returned: rows from every search
            // criterion, plus any not-found or error entries, in the order they were produced.
            List<clsUtilisateurs> OR_lstObjRetour = new List<clsUtilisateurs>();

            // The same settings are copied onto clsDonnee here, before any business call, as in
            // the update method.
            OE_OBJETENVOI.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE_OBJETENVOI.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE_OBJETENVOI.OE_D;
            clsDonnee.vogUtilisateur = OE_OBJETENVOI.OE_X;

            //Il s'agit d'utiliser la culture française
            CultureInfo Ci = new CultureInfo("fr-FR");
            // The fr-FR culture is set here as well, so any culture-dependent formatting of row
            // values in this call also follows it.
            Thread.CurrentThread.CurrentCulture = Ci;

            // Only the envelope and TYPEOPERATION are checked. The TYPEOPERATION value is not used
            // again in this method, and the first failing criterion returns a one-element list.
            foreach (clsObjetEnvoiListe objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour;
                }



            }
            // The search runs inside the same start/end transaction pattern as the update, with
            // one business call per criterion.
            try
            {
                //TRANSACTION
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    OE_OBJETENVOI = new clsObjetEnvoi();
                    clsUtilisateursWSBLL ObjetWSBLL = new clsUtilisateursWSBLL();


                    // Only OE_PARAM is forwarded, so the search filter is whatever the caller put
                    // in that parameter.
                    OE_OBJETENVOI.OE_PARAM = objet.OE_PARAM;

                    // The loaded data is read back below through OR_DATASET, after OR_BOOLEEN has
                    // been checked.
                    OE_OBJETRETOUR.SetValue(true, ObjetWSBLL.pvgChargerDansDataSet(clsDonnee, OE_OBJETENVOI), "Opération effectuée avec succès !!!");

                    if (OE_OBJETRETOUR.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. If there is no
                        // table, the exception is caught below and turned into a FALSE entry.
                        if (OE_OBJETRETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in OE_OBJETRETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                clsUtilisateurs Resultat = new clsUtilisateurs();
                                Resultat.clsResultat = new clsResultat();

                                // Each column is turned into a string with ToString, so a DBNull
                                // value becomes an empty string. mdp is not copied into the
                                // result.
                                Resultat.id_utilisateur = row["id_utilisateur"].ToString();
                                Resultat.identifiant = row["identifiant"].ToString();
                                Resultat.nom_prenom = row["nom_prenom"].ToString();
                                // The raw date text is reformatted with pvgFormaterDate.
                                // created_at below goes through the same helper.
                                Resultat.date_naissance = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(row["date_naissance"].ToString());
                                Resultat.telephone = row["telephone"].ToString();
                                Resultat.email = row["email"].ToString();
                                Resultat.telephone2 = row["telephone2"].ToString();
                                Resultat.id_pays = row["id_pays"].ToString();
                                Resultat.id_ville = row["id_ville"].ToString();
                                Resultat.quartier = row["quartier"].ToString();
                                Resultat.genre = row["genre"].ToString();
                                Resultat.top_user = row["top_user"].ToString();
                                Resultat.top_actif = row["top_actif"].ToString();
                                Resultat.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(row["created_at"].ToString());
                                Resultat.remember_token = row["remember_token"].ToString();
                                Resultat.url_photo = row["url_photo"].ToString();


                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                OR_lstObjRetour.Add(Resultat);
                            }
                        }
                        else
                        {
                            // Not-found entries are added per criterion, so a request with two
                            // criteria can return rows for the first followed by a GNE0280 entry
                            // for the second.
                            clsUtilisateurs Resultat = new clsUtilisateurs();
                            Resultat.clsResultat = new clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            OR_lstObjRetour.Add(Resultat);

                        }
                    }
                    else
                    {
                        // A false status is also reported as GNE0280 "not found", so it looks the
                        // same to the caller as an empty table.
                        clsUtilisateurs Resultat = new clsUtilisateurs();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        OR_lstObjRetour.Add(Resultat);

                    }

                }


            }
            catch (SqlException ex)
            {
                // Errors here are appended after any rows already collected, and OR_BOOLEEN is
                // left as the last call set it, so the finally block works from that last status.
                clsUtilisateurs Resultat = new clsUtilisateurs();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                OR_lstObjRetour.Add(Resultat);
            }
            catch (Exception ex)
            {
                clsUtilisateurs Resultat = new clsUtilisateurs();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                OR_lstObjRetour.Add(Resultat);
            }
            finally
            {
                //TRANSACTION
                clsDonnee.pvgTerminerTransaction(!OE_OBJETRETOUR.OR_BOOLEEN);

            }
            // An empty Objets list passes validation, skips the loop and comes back as an empty
            // list with no result entry.
            return OR_lstObjRetour;

        }


        /// <summary>
		/// Cette Méthode permet de charger un ou plusieurs Utilisateurs pour les combo box
		/// </summary>
		/// <param name="Objets">Paramètres correspondants à un ou plusieurs criteres de recherche à rechercher.</param>
		/// <returns>liste des Utilisateurs résultantes de la recherche.</returns>
		public List<clsUtilisateurs> pvgListeUtilisateursCombo(List<clsObjetEnvoiListe> Objets)
        {
            // The combo variant has the same shape as the full listing; only the business call and
            // the mapped columns differ.
            clsObjetRetour OE_OBJETRETOUR = new clsObjetRetour();
            clsObjetEnvoi OE_OBJETENVOI = new clsObjetEnvoi();
            List<clsUtilisateurs> OR_lstObjRetour = new List<clsUtilisateurs>();

            // The same configuration values are copied onto clsDonnee before the transaction, as
            // in the other two methods.
            OE_OBJETENVOI.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE_OBJETENVOI.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE_OBJETENVOI.OE_D;
            clsDonnee.vogUtilisateur = OE_OBJETENVOI.OE_X;

            //Il s'agit d'utiliser la culture française
            CultureInfo Ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = Ci;

            // The validation matches the full listing: the first criterion missing its envelope or
            // TYPEOPERATION returns a single GNE0001 entry, and no transaction is opened.
            foreach (clsObjetEnvoiListe objet in Objets)
            {
                
                
                if (objet.clsObjetEnvoi == null)
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsUtilisateurs Resultat = new clsUtilisateurs();
                    Resultat.clsResultat = new clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    OR_lstObjRetour.Add(Resultat);
                    return OR_lstObjRetour;
                }
            }
            try
            {
                //TRANSACTION
                clsDonnee.pvgDemarrerTransaction();

                // Each criterion is loaded on its own, and its rows or its not-found marker are
                // added in request order.
                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    OE_OBJETENVOI = new clsObjetEnvoi();
                    clsUtilisateursWSBLL ObjetWSBLL = new clsUtilisateursWSBLL();
                    OE_OBJETENVOI.OE_PARAM = objet.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo is used here instead of
                    // pvgChargerDansDataSet, and the rows are again read from OR_DATASET table 0.
                    OE_OBJETRETOUR.SetValue(true, ObjetWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, OE_OBJETENVOI), "Opération effectuée avec succès !!!");
                    if (OE_OBJETRETOUR.OR_BOOLEEN)
                    {
                        if (OE_OBJETRETOUR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in OE_OBJETRETOUR.OR_DATASET.Tables[0].Rows)
                            {
                                clsUtilisateurs Resultat = new clsUtilisateurs();
                                Resultat.clsResultat = new clsResultat();

                                // Only id_utilisateur and nom_prenom are filled in; every other
                                // DTO field stays at its default.
                                Resultat.id_utilisateur = row["id_utilisateur"].ToString();
                                Resultat.nom_prenom = row["nom_prenom"].ToString();

                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                OR_lstObjRetour.Add(Resultat);
                            }
                        }
                        else
                        {
                            // An empty table gives the same GNE0280 entry as in the full listing.
                            clsUtilisateurs Resultat = new clsUtilisateurs();
                            Resultat.clsResultat = new clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            OR_lstObjRetour.Add(Resultat);

                        }
                    }
                    else
                    {
                        // A false status is reported with the same not-found code, so callers
                        // cannot tell it apart from an empty result.
                        clsUtilisateurs Resultat = new clsUtilisateurs();
                        Resultat.clsResultat = new clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        OR_lstObjRetour.Add(Resultat);

                    }

                }


            }
            catch (SqlException ex)
            {
                // As in the full listing, errors are appended at the end rather than inserted
                // first, and the status flag is not reset here.
                clsUtilisateurs Resultat = new clsUtilisateurs();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                OR_lstObjRetour.Add(Resultat);
            }
            catch (Exception ex)
            {
                clsUtilisateurs Resultat = new clsUtilisateurs();
                Resultat.clsResultat = new clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
                // The general catch appends its FALSE entry after any rows already collected, and
                // the finally still ends the transaction using the last status.
                OR_lstObjRetour.Add(Resultat);
            }
            finally
            {
                //TRANSACTION
                clsDonnee.pvgTerminerTransaction(!OE_OBJETRETOUR.OR_BOOLEEN);

            }
            // The caller receives every entry gathered. A combo list with a failure contains both
            // the rows loaded before the error and the final FALSE entry.
            return OR_lstObjRetour;

        }
        #endregion
    }                            
}
