/*
 * Validates and saves a batch of student records, each carrying an embedded user account, through
 * a service method. pvgMajEleves first walks the whole list checking required fields, and which
 * fields are required depends on the TYPEOPERATION of the student and, separately, of its user.
 * The first missing field ends the call before anything is written. Otherwise it opens a
 * transaction on the shared clsDonnee and writes each user and student record through
 * clsUtilisateursWSBLL and clsElevesWSBLL. It then reads back the user's identifiant and mdp for
 * the reply. Exceptions become a FALSE result, the transaction is ended in finally, and the caller
 * receives only the first entry of the result list.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System.Configuration;
using TelnoVex.DTO.Common;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using Newtonsoft.Json;
using System.Globalization;
using System.Threading;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using TelnoVex.DTO;
using System.Net.Http.Headers;
using System.Web.Configuration;
using clsEleves = TelnoVex.DTO.clsEleves;
using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /**
         * @param List<clsEleves>
         * @return clsEleves
         */
        public clsEleves pvgMajEleves(List<clsEleves> Objets)
        {
            // Shared by every item and every BLL call below: each SetValue overwrites it, so after
            // the loop OR_BOOLEEN reflects only the most recent write, and that value is what the
            // finally block reads.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();

            // Only used to carry the two app settings onto clsDonnee; the variable is replaced by
            // a fresh empty clsObjetEnvoi before each BLL call.
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            // Stored on the shared clsDonnee before any transaction or BLL call, since every later
            // call receives this.clsDonnee rather than this clsObjetEnvoi. A missing app setting
            // yields null here.
            this.clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Collects one result per item; success entries are appended and exception entries are
            // inserted at the front, but the method only ever returns element 0.
            List<clsEleves> ListesObjetsRetours = new List<clsEleves>();

            // Defini le format a utilise sur en francais
            CultureInfo usCulture = new CultureInfo("fr-FR");
            // The culture is set on the current thread and not restored before returning. It
            // governs the later DateTime.Parse, int.Parse and double.Parse calls, so a
            // date_naissance of "05/03/2010" is read day-first as 5 March 2010.
            Thread.CurrentThread.CurrentCulture = usCulture;

            #region parcours des objets pour tester les champs à enregistrer

            // Validation pass over the whole list before any write, so a single invalid item
            // anywhere in the batch means nothing is saved. Checks run in a fixed order and the
            // first failure returns at once with GNE0001, FALSE and a message naming the field;
            // later items and fields are not reported.
            foreach (clsEleves Objet in Objets)
            {
                // The two null checks must come first because every following check dereferences
                // Objet.clsObjetEnvoi or Objet.clsUtilisateurs.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }

                if (Objet.clsUtilisateurs == null)
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsUtilisateurs";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }

                // The student's own TYPEOPERATION is required in every case; the next checks use
                // it to decide which student fields are mandatory.
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }

                // id_eleve is required only when the student TYPEOPERATION is "1" or "2"; with "0"
                // it may be empty.
                if (string.IsNullOrEmpty(Objet.id_eleve) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_eleve";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                // Required for student TYPEOPERATION "0" or "1" only. For "0" the value is still
                // checked here, even though the write step later replaces
                // Objet.id_utilisateur_eleve with the id returned by the user write.
                if (string.IsNullOrEmpty(Objet.id_utilisateur_eleve) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_utilisateur_eleve ou top_secondaire ou top_superieur";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                // id_enseignement and id_niveau follow the same rule: mandatory for "0" or "1",
                // optional for "2" or any other value.
                if (string.IsNullOrEmpty(Objet.id_enseignement) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_enseignement";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.id_niveau) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_niveau";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }

                // From here the checks key on the user's TYPEOPERATION, which is independent of
                // the student's. A student with "2" may carry a user with "0", and each is
                // validated by its own value.
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }

                // id_utilisateur is needed for user TYPEOPERATION "1" or "2". For example, a user
                // with "2" and only id_utilisateur filled passes every user check, because all
                // remaining ones apply to "0" or "1" only.
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.id_utilisateur) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_utilisateur";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                // Each remaining user check tests only for null or empty text, not for format; a
                // malformed value passes here and fails later at parse time inside the try block.
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.identifiant) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "identifiant";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.nom_prenom) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "nom_prenom";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                // date_naissance is only checked for presence here. DateTime.Parse under fr-FR
                // happens in the write loop, where a bad value throws and is reported through the
                // generic catch.
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.date_naissance) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "date_naissance";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.email) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "email";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.telephone) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "telephone";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.telephone2) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "telephone2";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.id_pays) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_pays";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.id_ville) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_ville";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.quartier) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "quartier";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.genre) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "genre";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.mdp) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "mdp";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                // top_user is only checked for presence; the value actually written is always "2",
                // set in the write loop regardless of what was sent.
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.top_user) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "top_user";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                // top_actif must later parse as an int and created_at as a date; text such as
                // "oui" passes this presence check and then throws in the write loop.
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.top_actif) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "top_actif";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.created_at) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "created_at";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
                if (string.IsNullOrEmpty(Objet.clsUtilisateurs.remember_token) && (Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEleves ObjetRetour = new clsEleves();
                    ObjetRetour.clsResultat = new clsResultat();
                    ObjetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    ObjetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "remember_token";
                    ListesObjetsRetours.Add(ObjetRetour);
                    return ListesObjetsRetours[0];
                }
            }

            #endregion

            // Set by either catch block so the finally call ends the transaction with true even if
            // OR_BOOLEEN was left true by the last successful write.
            bool vlpEchec = false;
            // One transaction spans the whole batch: it is started once before the loop and ended
            // once in finally, so every item's writes go through the same clsDonnee transaction.
            try
            {
                //Demarrage de la transaction a chaque debut d'enregistrement
                this.clsDonnee.pvgDemarrerTransaction();

                #region parcourt des objets pr enregistrement

                // Write pass. When a BLL call reports OR_BOOLEEN false, the item adds nothing to
                // the result list and the loop moves on to the next item without throwing.
                foreach (clsEleves Objet in Objets)
                {
                    // A fresh, empty clsObjetEnvoi is passed to the BLL calls; the configuration
                    // values read earlier already sit on clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsUtilisateursWSBLL clsUtilisateursWSBLL = new clsUtilisateursWSBLL();

                    // Copies the string-based DTO into the typed BOJ object; date and integer
                    // fields are parsed only when non-empty, so an empty value leaves the BOJ
                    // field unassigned.
                    TelnoVex.BOJ.clsUtilisateurs clsUtilisateurs = new TelnoVex.BOJ.clsUtilisateurs();

                    clsUtilisateurs.id_utilisateur = Objet.clsUtilisateurs.id_utilisateur;
                    clsUtilisateurs.identifiant = Objet.clsUtilisateurs.identifiant;
                    clsUtilisateurs.nom_prenom = Objet.clsUtilisateurs.nom_prenom;
                    // Parsed with the fr-FR thread culture set above; a value that does not match
                    // throws FormatException, which the generic catch turns into a FALSE result.
                    if (!string.IsNullOrEmpty(Objet.clsUtilisateurs.date_naissance)) clsUtilisateurs.date_naissance = DateTime.Parse(Objet.clsUtilisateurs.date_naissance);
                    clsUtilisateurs.telephone = Objet.clsUtilisateurs.telephone;
                    clsUtilisateurs.email = Objet.clsUtilisateurs.email;
                    clsUtilisateurs.telephone2 = Objet.clsUtilisateurs.telephone2;
                    clsUtilisateurs.id_pays = Objet.clsUtilisateurs.id_pays;
                    clsUtilisateurs.id_ville = Objet.clsUtilisateurs.id_ville;
                    clsUtilisateurs.quartier = Objet.clsUtilisateurs.quartier;
                    clsUtilisateurs.genre = Objet.clsUtilisateurs.genre;
                    clsUtilisateurs.mdp = Objet.clsUtilisateurs.mdp;
                    // Forced for every written user, overriding the top_user sent by the caller.
                    clsUtilisateurs.top_user = "2";
                    if (!string.IsNullOrEmpty(Objet.clsUtilisateurs.top_actif)) clsUtilisateurs.top_actif = int.Parse(Objet.clsUtilisateurs.top_actif);
                    if (!string.IsNullOrEmpty(Objet.clsUtilisateurs.created_at)) clsUtilisateurs.created_at = DateTime.Parse(Objet.clsUtilisateurs.created_at);
                    clsUtilisateurs.remember_token = Objet.clsUtilisateurs.remember_token;
                    clsUtilisateurs.url_photo = Objet.clsUtilisateurs.url_photo;

                    // The user's TYPEOPERATION is copied onto the BOJ and decides the order of the
                    // two writes below.
                    clsUtilisateurs.TYPEOPERATION = Objet.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION;

                    // For any user TYPEOPERATION other than "2", the user is written first because
                    // the student write needs the id it returns. For "2" the else branch writes
                    // the student first and the user second.
                    if (clsUtilisateurs.TYPEOPERATION != "2")
                    {
                        // The user write's return value goes into clsObjetRetour; OR_BOOLEEN is
                        // read right after to decide whether to continue to the student write.
                        clsObjetRetour.SetValue(true, clsUtilisateursWSBLL.pvgMiseajour(this.clsDonnee, clsUtilisateurs, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                        if (clsObjetRetour.OR_BOOLEEN == true)
                        {
                            clsObjetEnvoi = new clsObjetEnvoi();
                            clsElevesWSBLL clsElevesWSBLL = new clsElevesWSBLL();
                            TelnoVex.BOJ.clsEleves clsEleves = new TelnoVex.BOJ.clsEleves();

                            clsEleves.id_eleve = Objet.id_eleve;
                            clsEleves.id_niveau = Objet.id_niveau;
                            clsEleves.id_utilisateur_parent = Objet.id_utilisateur_parent;
                            // The student is linked to the id returned by the user write
                            // (OR_STRING), not to the id sent by the caller. Objet is updated too,
                            // so the reply built below uses the same id.
                            clsEleves.id_utilisateur_eleve = clsObjetRetour.OR_STRING;
                            Objet.id_utilisateur_eleve = clsObjetRetour.OR_STRING;
                            clsEleves.id_enseignement = Objet.id_enseignement;
                            clsEleves.id_eleve = Objet.id_eleve;
                            clsEleves.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                            // The student write reuses the same clsObjetRetour, replacing the user
                            // write's result; only this second result decides whether a reply
                            // entry is added.
                            clsObjetRetour.SetValue(true, clsElevesWSBLL.pvgMiseajour(this.clsDonnee, clsEleves, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                            if (clsObjetRetour.OR_BOOLEEN == true)
                            {
                                clsEleves ObjetRetour = new clsEleves();
                                ObjetRetour.clsResultat = new clsResultat();
                                // double.Parse then ToString normalises the returned id, e.g.
                                // "0042" becomes "42". A null or non-numeric OR_STRING throws here
                                // and is caught below.
                                ObjetRetour.id_utilisateur_eleve = double.Parse(Objet.id_utilisateur_eleve).ToString();

                                ObjetRetour.clsUtilisateurs = new clsUtilisateurs();

                                TelnoVex.BOJ.clsUtilisateurs utl = new TelnoVex.BOJ.clsUtilisateurs();
                                clsObjetEnvoi clsenvoi = new clsObjetEnvoi();
                                // The normalised id is the single parameter for pvgTableLibelle,
                                // which returns the user record; only identifiant and mdp are
                                // copied into the reply.
                                clsenvoi.OE_PARAM = new string[] { ObjetRetour.id_utilisateur_eleve };

                                utl = clsUtilisateursWSBLL.pvgTableLibelle(this.clsDonnee, clsenvoi);

                                ObjetRetour.clsUtilisateurs.identifiant = utl.identifiant;
                                ObjetRetour.clsUtilisateurs.mdp = utl.mdp;

                                // Only this path sets SUCCESS; the exception entries set no
                                // SL_CODEMESSAGE at all.
                                ObjetRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                ObjetRetour.clsResultat.SL_RESULTAT = "TRUE";
                                ObjetRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                ListesObjetsRetours.Add(ObjetRetour);
                            }
                        }
                    }
                    else
                    {
                        // User TYPEOPERATION "2": the student row is written first with the
                        // caller's own id_utilisateur_eleve, because no user write has produced an
                        // id yet.
                        clsObjetEnvoi = new clsObjetEnvoi();
                        clsElevesWSBLL clsElevesWSBLL = new clsElevesWSBLL();
                        TelnoVex.BOJ.clsEleves clsEleves = new TelnoVex.BOJ.clsEleves();

                        clsEleves.id_eleve = Objet.id_eleve;
                        clsEleves.id_niveau = Objet.id_niveau;
                        clsEleves.id_utilisateur_eleve = Objet.id_utilisateur_eleve;
                        clsEleves.id_utilisateur_parent = Objet.id_utilisateur_parent;
                        clsEleves.id_enseignement = Objet.id_enseignement;
                        clsEleves.id_eleve = Objet.id_eleve;
                        clsEleves.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                        // If the student write reports false, the user write is skipped and
                        // nothing is added for this item.
                        clsObjetRetour.SetValue(true, clsElevesWSBLL.pvgMiseajour(this.clsDonnee, clsEleves, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                        if (clsObjetRetour.OR_BOOLEEN == true)
                        {
                            // The user write runs only after the student write succeeded and
                            // overwrites clsObjetRetour, so its outcome alone decides the reply
                            // and the value seen in finally.
                            clsObjetRetour.SetValue(true, clsUtilisateursWSBLL.pvgMiseajour(this.clsDonnee, clsUtilisateurs, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                            if (clsObjetRetour.OR_BOOLEEN == true)
                            {
                                clsEleves ObjetRetour = new clsEleves();
                                ObjetRetour.clsResultat = new clsResultat();
                                // Here id_utilisateur_eleve comes from the caller and is not
                                // required when the student TYPEOPERATION is "2", so it may be
                                // empty. In that case the reply's id is left unset and that unset
                                // value is what goes to pvgTableLibelle.
                                if (!string.IsNullOrEmpty(Objet.id_utilisateur_eleve))
                                {
                                    ObjetRetour.id_utilisateur_eleve = double.Parse(Objet.id_utilisateur_eleve).ToString();
                                }
                                ObjetRetour.clsUtilisateurs = new clsUtilisateurs();
                                TelnoVex.BOJ.clsUtilisateurs utl = new TelnoVex.BOJ.clsUtilisateurs();
                                clsObjetEnvoi clsenvoi = new clsObjetEnvoi();
                                clsenvoi.OE_PARAM = new string[] { ObjetRetour.id_utilisateur_eleve  };

                                utl = clsUtilisateursWSBLL.pvgTableLibelle(this.clsDonnee, clsenvoi);

                                ObjetRetour.clsUtilisateurs.identifiant = utl.identifiant;
                                ObjetRetour.clsUtilisateurs.mdp = utl.mdp;

                                ObjetRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                ObjetRetour.clsResultat.SL_RESULTAT = "TRUE";
                                ObjetRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                ListesObjetsRetours.Add(ObjetRetour);
                            }
                        }
                    }
                }

                #endregion
            }
            catch (SqlException ex)
            {
                // SQL errors and all other exceptions are handled the same way: the failure flag
                // is set and a FALSE entry carrying the exception message is put at index 0, so it
                // is returned ahead of any successes already collected for earlier items.
                vlpEchec = true;
                clsEleves ObjetRetour = new clsEleves();
                ObjetRetour.clsResultat = new clsResultat();
                ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                ObjetRetour.clsResultat.SL_MESSAGE = ex.Message;
                ListesObjetsRetours.Insert(0, ObjetRetour);
            }
            catch (Exception ex)
            {
                // Same handling as the SqlException branch, for errors such as failed parses or a
                // null dereference inside the loop.
                vlpEchec = true;
                clsEleves ObjetRetour = new clsEleves();
                ObjetRetour.clsResultat = new clsResultat();
                ObjetRetour.clsResultat.SL_RESULTAT = "FALSE";
                ObjetRetour.clsResultat.SL_MESSAGE = ex.Message;
                ListesObjetsRetours.Insert(0, ObjetRetour);
            }
            finally
            {
                //Arreter la transaction
                this.clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlpEchec);
            }

            // Only the first entry is returned, which is the error entry if an exception occurred,
            // otherwise the first item's success. With an empty input list, or when every item's
            // BLL call reported false, the list is empty and a GNE0001 FALSE result naming Objets
            // is returned instead.
            return ListesObjetsRetours.Count > 0 ? ListesObjetsRetours[0] : new clsEleves { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
    }
}
