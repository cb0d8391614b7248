/*
 * Saves a batch of parent records, each paired with a user account, through a web service method
 * in a partial class. The method first checks the required fields of the whole input list against
 * each item's TYPEOPERATION codes. It returns a single error object on the first gap, before any
 * database work. It then opens one transaction on the shared clsDonnee and, for each item, calls
 * the user and parent business layers in an order that depends on whether the user's code is "2"
 * (deletion). After each successful pair it reads back the user's identifiant and mdp through
 * pvgTableLibelle, and the finally block ends the transaction for the whole batch. Only the first
 * entry of the collected results is returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using clsParents = TelnoVex.DTO.clsParents;
using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;
using clsResultat = TelnoVex.DTO.Common.clsResultat;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Returns one clsParents whose clsResultat carries the status. Callers only ever receive
        /// listes1[0], so with several items the response is the first item that fully succeeded,
        /// or an exception message placed ahead of it. An empty list passes validation, runs an
        /// empty transaction and falls through to the Objets error object at the end.
        /// </summary>
        public clsParents pvgMajParents(List<clsParents> Objets)
        {
            // Despite its name, this holds the return object of each business-layer call. It is
            // reused for every call in the batch, so after the loop it reflects only the outcome
            // of the last SetValue made, and the finally block relies on that.
            clsObjetRetour clsOEnvoi = new clsObjetRetour();
            // The two configuration settings are read on every call and copied into clsDonnee just
            // below, which is how they reach the business layer; the clsObjetEnvoi instances
            // passed to the calls later are new objects without them.
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is class state, not a local, so these values and the transaction started
            // later apply to every business-layer call that receives it in this method.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // Collects results. Validation failures are added and returned at once, the save loop
            // appends one entry per item whose steps all report success, and caught exceptions
            // insert theirs at index 0.
            var listes1 = new List<clsParents>();
            // Setting fr-FR on the current thread makes the later DateTime.Parse, Int32.Parse and
            // Double.Parse calls use French formats, so dates are read day first and a comma is
            // the decimal separator. Changing this changes how every incoming string is
            // interpreted. The setting stays on the thread after the method returns.
            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            // This is the first pass: every item is validated before any write, so one bad item
            // anywhere in the list stops the whole batch. Each failure returns a new object with
            // code GNE0001, SL_RESULTAT FALSE and the missing field named in SL_MESSAGE.
            foreach (clsParents clsO in Objets)
            {
                // Both nested objects must be present because the checks below and the save loop
                // dereference them. A missing clsObjetEnvoi is reported before a missing
                // clsUtilisateurs.
                if (clsO.clsObjetEnvoi == null)
                {
                    clsParents clsTampon = new clsParents();
                    clsTampon.clsResultat = new clsResultat();
                    clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                    clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    // listes1 is still empty during this pass until this Add, so index 0 is always
                    // the error object just built.
                    listes1.Add(clsTampon);
                    return listes1[0];
                }
                else if (clsO.clsUtilisateurs == null)
                {
                    clsParents clsTampon = new clsParents();
                    clsTampon.clsResultat = new clsResultat();
                    clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                    clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsUtilisateurs";
                    listes1.Add(clsTampon);
                    return listes1[0];
                }
                else
                {
                    // verification des données obligatoires
                    //verif clsparents
                    if (string.IsNullOrEmpty(clsO.clsObjetEnvoi.TYPEOPERATION))
                    {
                        // The parent checks form one else-if chain, so only the first missing
                        // field is reported. An empty parent TYPEOPERATION is rejected whatever
                        // else is filled in.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.id_parent) && (clsO.clsObjetEnvoi.TYPEOPERATION == "1" || clsO.clsObjetEnvoi.TYPEOPERATION == "2"))
                    {
                        // id_parent is demanded only when the parent code is "1" or "2".
                        // id_utilisateur_parent, profession and nbre_enfants are demanded only for
                        // "0" or "1". With "2", only TYPEOPERATION and id_parent are checked, and
                        // any other non-empty code passes every check after the first.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_parent";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.id_utilisateur_parent) && (clsO.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // Although this is required for "0" and "1", the non-deletion save path
                        // replaces the value with the id returned by the user save.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_parent ou top_secondaire ou top_superieur";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.profession) && (clsO.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! profession";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.nbre_enfants) && (clsO.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // nbre_enfants is only checked for being non-empty here. It is parsed as
                        // an integer later, inside the try, so a non-numeric value comes back as
                        // an exception message rather than GNE0001.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nbre_enfants";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    // verif clsUtilisateurs


                    if (string.IsNullOrEmpty(clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION))
                    {
                        // The user checks use the nested
                        // clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION, which is separate from the
                        // parent's code and never compared with it. The save loop branches on this
                        // user code, while each business-layer call receives its own object's
                        // code.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.id_utilisateur) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "2"))
                    {
                        // id_utilisateur is required only for user codes "1" and "2"; with "0" it
                        // may be empty.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.identifiant) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // From here to the end of the chain, each user field is required only when
                        // the user code is "0" or "1", and the first empty one in this order is
                        // the one reported.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! identifiant";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.nom_prenom) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_prenom";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.date_naissance) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // date_naissance is only tested for being non-empty. The save loop parses
                        // it with the fr-FR culture, so a value in another order can be misread or
                        // can throw inside the try.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_naissance";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.email) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! email";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.telephone) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.telephone2) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone2";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.id_pays) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.id_ville) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_ville";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.quartier) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! quartier";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.genre) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! genre";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.mdp) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! mdp";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.top_user) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // top_user must be non-empty to pass, even though the save loop overwrites
                        // it with "4".
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_user";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.top_actif) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // top_actif is parsed with Int32.Parse in the save loop, so a non-numeric
                        // value surfaces there as an exception.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.created_at) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        // created_at is parsed with DateTime.Parse in the save loop under the same
                        // fr-FR culture as date_naissance.
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                    else if (string.IsNullOrEmpty(clsO.clsUtilisateurs.remember_token) && (clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsParents clsTampon = new clsParents();
                        clsTampon.clsResultat = new clsResultat();
                        clsTampon.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsTampon.clsResultat.SL_RESULTAT = "FALSE";
                        clsTampon.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! remember_token";
                        listes1.Add(clsTampon);
                        return listes1[0];
                    }
                }

            }
            // This is set only by the catch blocks. In the finally it is combined with the last
            // OR_BOOLEEN to decide between rollback and commit.
            bool vlpEchec = false;
            try
            {
                // One transaction covers every item, so committing or rolling back applies to the
                // batch as a whole. The call sits inside the try, so the finally still ends the
                // transaction if a later step throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsParents clsO in Objets)
                {
                    // A new object is used for each item. The configuration values set earlier
                    // reach the business layer only through clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsUtilisateursWSBLL clsUtilisateursWSBLL = new clsUtilisateursWSBLL();
                    // Maps the string-typed DTO into the typed user object. Empty date and number
                    // strings are skipped and leave those properties as the new object holds them;
                    // a non-empty unparsable string throws into the catch.
                    TelnoVex.BOJ.clsUtilisateurs clsUtilisateurs = new TelnoVex.BOJ.clsUtilisateurs();
                    clsUtilisateurs.id_utilisateur = clsO.clsUtilisateurs.id_utilisateur;
                    clsUtilisateurs.identifiant = clsO.clsUtilisateurs.identifiant;
                    clsUtilisateurs.nom_prenom = clsO.clsUtilisateurs.nom_prenom;
                    if (!string.IsNullOrEmpty(clsO.clsUtilisateurs.date_naissance))
                        clsUtilisateurs.date_naissance = DateTime.Parse(clsO.clsUtilisateurs.date_naissance);
                    clsUtilisateurs.telephone = clsO.clsUtilisateurs.telephone;
                    clsUtilisateurs.email = clsO.clsUtilisateurs.email;
                    clsUtilisateurs.telephone2 = clsO.clsUtilisateurs.telephone2;
                    clsUtilisateurs.id_pays = clsO.clsUtilisateurs.id_pays;
                    clsUtilisateurs.id_ville = clsO.clsUtilisateurs.id_ville;
                    clsUtilisateurs.quartier = clsO.clsUtilisateurs.quartier;
                    clsUtilisateurs.genre = clsO.clsUtilisateurs.genre;
                    clsUtilisateurs.mdp = clsO.clsUtilisateurs.mdp;
                    // top_user is always sent as "4", whatever the caller supplied.
                    clsUtilisateurs.top_user = "4";
                    if (!string.IsNullOrEmpty(clsO.clsUtilisateurs.top_actif))
                        clsUtilisateurs.top_actif = Int32.Parse(clsO.clsUtilisateurs.top_actif);
                    if (!string.IsNullOrEmpty(clsO.clsUtilisateurs.created_at))
                        clsUtilisateurs.created_at = DateTime.Parse(clsO.clsUtilisateurs.created_at);
                    clsUtilisateurs.remember_token = clsO.clsUtilisateurs.remember_token;
                    clsUtilisateurs.url_photo = clsO.clsUtilisateurs.url_photo;
                    // The user's code, not the parent's, decides which of the two branches below
                    // runs.
                    clsUtilisateurs.TYPEOPERATION = clsO.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION;
                    // operation ne concerne pas la suppression du parent 
                    if (clsUtilisateurs.TYPEOPERATION != "2")
                    {
                        // Non-deletion path: the user is saved first because the parent row takes
                        // the id that this call returns. The returned value is passed into
                        // clsOEnvoi, whose OR_BOOLEEN gates the parent save.
                        clsOEnvoi.SetValue(true, clsUtilisateursWSBLL.pvgMiseajour(clsDonnee, clsUtilisateurs, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                        if (clsOEnvoi.OR_BOOLEEN)
                        {

                            clsObjetEnvoi = new clsObjetEnvoi();
                            clsParentsWSBLL clsParentWSBLL = new clsParentsWSBLL();
                            TelnoVex.BOJ.clsParents clsParents = new TelnoVex.BOJ.clsParents();
                            clsParents.id_parent = clsO.id_parent;
                            // OR_STRING from the user save becomes the parent's
                            // id_utilisateur_parent. It is also written back into the input item
                            // so the read-back below uses the same id.
                            clsParents.id_utilisateur_parent = clsOEnvoi.OR_STRING;
                            clsO.id_utilisateur_parent = clsOEnvoi.OR_STRING;
                            clsParents.profession = clsO.profession;
                            // An empty count becomes 0. Validation requires nbre_enfants for codes
                            // "0" and "1", so an empty value only reaches this line with other
                            // parent codes.
                            if (!string.IsNullOrEmpty(clsO.nbre_enfants))
                                clsParents.nbre_enfants = Int32.Parse(clsO.nbre_enfants);
                            else
                                clsParents.nbre_enfants = 0;
                            // The parent is saved with its own code, which may differ from the
                            // user code that chose this branch.
                            clsParents.TYPEOPERATION = clsO.clsObjetEnvoi.TYPEOPERATION;
                            clsOEnvoi.SetValue(true, clsParentWSBLL.pvgMiseajour(clsDonnee, clsParents, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                            if (clsOEnvoi.OR_BOOLEEN)
                            {
                                clsParents clsParent_S = new clsParents();
                                clsParent_S.clsResultat = new clsResultat();
                                // Round-tripping through Double.Parse normalises the id text, so
                                // for example "0042" becomes "42". A non-numeric id throws into
                                // the catch and the batch rolls back.
                                clsParent_S.id_utilisateur_parent = (Double.Parse(clsO.id_utilisateur_parent)).ToString();
                                // recuperation de l'identifiant et du mot de passe
                                clsParent_S.clsUtilisateurs = new clsUtilisateurs();
                                TelnoVex.BOJ.clsUtilisateurs clsUtilisateurs1 = new TelnoVex.BOJ.clsUtilisateurs();
                                TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi1 = new TelnoVex.BOJ.clsObjetEnvoi();
                                // The normalised id is the only parameter sent to pvgTableLibelle.
                                // Its returned identifiant and mdp are copied into the response
                                // for the caller.
                                clsObjetEnvoi1.OE_PARAM = new string[] { clsParent_S.id_utilisateur_parent };
                                clsUtilisateurs1 = clsUtilisateursWSBLL.pvgTableLibelle(clsDonnee, clsObjetEnvoi1);

                                clsParent_S.clsUtilisateurs.identifiant = clsUtilisateurs1.identifiant;
                                clsParent_S.clsUtilisateurs.mdp = clsUtilisateurs1.mdp;
                                clsParent_S.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsParent_S.clsResultat.SL_RESULTAT = "TRUE";
                                clsParent_S.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                // An entry is added only when both saves report success. If either
                                // reports false, no entry is added, the loop moves on to the next
                                // item, and that false stays in clsOEnvoi unless a later call
                                // overwrites it.
                                listes1.Add(clsParent_S);
                            }

                        }
                    }
                    // operation concerne la suppression du parent
                    else if (clsUtilisateurs.TYPEOPERATION == "2")
                    {
                        // Deletion path: the parent is processed first and the user second. The
                        // user call runs only if the parent step reports success.
                        clsObjetEnvoi = new clsObjetEnvoi();
                        clsParentsWSBLL clsParentWSBLL = new clsParentsWSBLL();
                        TelnoVex.BOJ.clsParents clsParents = new TelnoVex.BOJ.clsParents();
                        clsParents.id_parent = clsO.id_parent;
                        // Unlike the other path, id_utilisateur_parent is taken from the input as
                        // given, since no user save has produced a new id here.
                        clsParents.id_utilisateur_parent = clsO.id_utilisateur_parent;
                        clsParents.profession = clsO.profession;
                        if (!string.IsNullOrEmpty(clsO.nbre_enfants))
                            clsParents.nbre_enfants = Int32.Parse(clsO.nbre_enfants);
                        else
                            clsParents.nbre_enfants = 0;
                        clsParents.TYPEOPERATION = clsO.clsObjetEnvoi.TYPEOPERATION;
                        clsOEnvoi.SetValue(true, clsParentWSBLL.pvgMiseajour(clsDonnee, clsParents, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                        if (clsOEnvoi.OR_BOOLEEN)
                        {
                            // The same user object is reused and still carries TYPEOPERATION "2"
                            // from the mapping above.
                            clsOEnvoi.SetValue(true, clsUtilisateursWSBLL.pvgMiseajour(clsDonnee, clsUtilisateurs, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                            if (clsOEnvoi.OR_BOOLEEN)
                            {
                                clsParents clsParent_S = new clsParents();
                                clsParent_S.clsResultat = new clsResultat();
                                // When the input has no id_utilisateur_parent, the user's own
                                // id_utilisateur is used instead; validation requires that field
                                // for user code "2". Otherwise the value is normalised through
                                // Double.Parse as in the other path.
                                clsParent_S.id_utilisateur_parent = string.IsNullOrEmpty(clsO.id_utilisateur_parent) ? clsO.clsUtilisateurs.id_utilisateur : (Double.Parse(clsO.id_utilisateur_parent)).ToString();
                                // recuperation de l'identifiant et du mot de passe
                                clsParent_S.clsUtilisateurs = new clsUtilisateurs();
                                TelnoVex.BOJ.clsUtilisateurs clsUtilisateurs1 = new TelnoVex.BOJ.clsUtilisateurs();
                                TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi1 = new TelnoVex.BOJ.clsObjetEnvoi();
                                clsObjetEnvoi1.OE_PARAM = new string[] { clsParent_S.id_utilisateur_parent };
                                // The read-back runs here as well, after both deletion calls, and
                                // its identifiant and mdp are returned the same way.
                                clsUtilisateurs1 = clsUtilisateursWSBLL.pvgTableLibelle(clsDonnee, clsObjetEnvoi1);

                                clsParent_S.clsUtilisateurs.identifiant = clsUtilisateurs1.identifiant;
                                clsParent_S.clsUtilisateurs.mdp = clsUtilisateurs1.mdp;
                                clsParent_S.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsParent_S.clsResultat.SL_RESULTAT = "TRUE";
                                clsParent_S.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listes1.Add(clsParent_S);
                            }

                        }
                    }


                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // An exception stops the loop at the failing item. The message is inserted at
                // index 0 so that it becomes the returned result ahead of any successes already
                // collected. SL_CODEMESSAGE is left unset here.
                vlpEchec = true;
                clsParents clsParent_S = new clsParents();
                clsParent_S.clsResultat = new clsResultat();
                clsParent_S.clsResultat.SL_RESULTAT = "FALSE";
                clsParent_S.clsResultat.SL_MESSAGE = ex.Message;
                listes1.Insert(0, clsParent_S);

            }
            catch (Exception ex)
            {
                // This catch covers every non-SQL failure, including parse errors from the mapping
                // steps, and handles it exactly like the SQL case.
                vlpEchec = true;
                clsParents clsParent_S = new clsParents();
                clsParent_S.clsResultat = new clsResultat();
                clsParent_S.clsResultat.SL_RESULTAT = "FALSE";
                clsParent_S.clsResultat.SL_MESSAGE = ex.Message;
                listes1.Insert(0, clsParent_S);
            }
            finally
            {
                // Rollback si Echec ou commit Si Sucсés
                clsDonnee.pvgTerminerTransaction(vlpEchec || !clsOEnvoi.OR_BOOLEEN);
            }
            // Returns the first collected entry. The Objets fallback is reached only when nothing
            // was added: for an empty list, or when every item's steps reported false without
            // throwing.
            return listes1.Count > 0 ? listes1[0] : new clsParents { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
    }
}
