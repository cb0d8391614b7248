/*
 * Registers a batch of students in one call. For each item it writes a parent user and parent
 * record, a student user and student record, a clsExamen_eleve row and a clsCinetpay_transactions
 * row, all inside one clsDonnee transaction. Every item is first checked field by field, and the
 * first missing value returns a single GNE0001 entry with nothing written. The writes then run as
 * four passes over the batch in a fixed order. The earlier passes store the user ids they get back
 * on the input objects, which is how each student record finds its parent and the later rows find
 * the student. One shared clsObjetRetour carries each call's outcome; the last outcome, or a
 * caught exception, sets the flag passed to pvgTerminerTransaction, and the caller receives the
 * first result entry.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Configuration;
using System.ServiceModel.Activation;
using TelnoVex.WSBLL;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;
using System.Dynamic;
using clsUtilisateurs = TelnoVex.BOJ.clsUtilisateurs;
using clsParents = TelnoVex.BOJ.clsParents;
using clsEleves = TelnoVex.BOJ.clsEleves;
using clsExamen_eleve = TelnoVex.BOJ.clsExamen_eleve;
using clsCinetpay_transactions = TelnoVex.BOJ.clsCinetpay_transactions;


namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Validates and saves the batch. The returned object is the first result entry, which
        /// after a successful payment write also carries that write's transaction id in
        /// transaction_id.
        /// </summary>
        public clsElevesInscription pvgMajElevesInscription(List<clsElevesInscription> Objets)
        {
            // Ids returned by the business layer: RT_PARENTS and RT_ELEVES receive the user ids
            // from parent and student user writes, and RT_CINETPAYTRANSACTIONS the one from
            // payment writes. All start empty; RT_PARENTS stays empty when no parent write took
            // the non-"2" branch.
            string RT_PARENTS = "";
            string RT_ELEVES = "";
            string RT_CINETPAYTRANSACTIONS = "";

            // One outcome object is shared by all four passes, and each SetValue overwrites what
            // the previous call left. When the finally block runs, it reflects only the last
            // business call made, or the false set by a catch block.
            clsObjetRetour leRetour = new clsObjetRetour();
            clsObjetEnvoi EnvoiAuth = new clsObjetEnvoi();

            // The configuration values are copied onto clsDonnee, the member every WSBLL call
            // below receives. EnvoiAuth itself is replaced by a fresh object before the writes.
            EnvoiAuth.OE_D = ConfigurationManager.AppSettings["OE_D"];
            EnvoiAuth.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = EnvoiAuth.OE_D;
            clsDonnee.vogUtilisateur = EnvoiAuth.OE_X;

            // Result entries: a validation failure returns the first entry of a one-element list,
            // the student pass adds one success entry per item, and a catch block inserts its
            // error at the front.
            List<clsElevesInscription> Retour = new List<clsElevesInscription>();

            //définition du Format de la date en FR 
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            // fr-FR on the current thread governs every DateTime.Parse, int.Parse and Double.Parse
            // in the write passes, including the comma decimal separator the montant conversion
            // depends on. The setting remains on the thread afterwards.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            //Vérification de la saisie des données obligatoires dans le client Mobile
            foreach (clsElevesInscription lgObjet in Objets)
            {
                // Every item is checked before the transaction starts. Within an item, checks run
                // in this order: envelopes and nested objects, then student, student user, parent,
                // parent user, clsExamen_eleve and clsCinetpay_transactions fields. The first
                // failure returns at once, so an item missing both nom_prenom and quartier reports
                // nom_prenom.
                if (lgObjet.clsObjetEnvoi == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The student's user object must exist because the checks below and the student
                // write pass both read its fields directly.
                if (lgObjet.clsEleves.clsUtilisateurs == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!!clsEleves: clsUtilisateurs";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The item-level TYPEOPERATION gates the student, student user, clsExamen_eleve
                // and clsCinetpay_transactions checks below. Codes "0" and "1" require the
                // descriptive fields, and "1" and "2" require the existing ids.
                if (string.IsNullOrEmpty(lgObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // clsEleves.clsObjetEnvoi and clsParents.clsObjetEnvoi must be present because the
                // write passes take the student and parent record codes from them.
                if (lgObjet.clsEleves.clsObjetEnvoi == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsEleves.clsObjetEnvoi";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if (lgObjet.clsParents.clsObjetEnvoi == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsParents.clsObjetEnvoi";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_eleve is required for codes "1" and "2" and is checked against the item-level
                // code. On its non-"2" branch, the student write takes the record's code from
                // clsEleves.clsObjetEnvoi instead, so the two codes can differ within one request.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.id_eleve) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_eleve";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_utilisateur_eleve must be present for codes "0" and "1". The non-"2" student
                // write branch replaces it with the user id returned by the student user write.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.id_utilisateur_eleve) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_eleve ou top_secondaire ou top_superieur";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_enseignement and id_niveau are required for "0" and "1" and copied unchanged
                // into the student record.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.id_enseignement) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_enseignement";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.id_niveau) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if (string.IsNullOrEmpty(lgObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // Student user fields: id_utilisateur is needed for "1" and "2", and each
                // descriptive field from identifiant to remember_token for "0" and "1". These
                // checks are still keyed on the item-level code, while the student pass chooses
                // its branch from the user object's own clsObjetEnvoi.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.id_utilisateur) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // identifiant and nom_prenom are only tested for null or empty; no format or
                // uniqueness check is made here.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.identifiant) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! identifiant";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.nom_prenom) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_prenom";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // date_naissance is required only as text. It is parsed in the write pass, where
                // an unreadable value raises a FormatException that the general catch turns into
                // an error entry.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.date_naissance) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_naissance";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // Both telephone and telephone2 are required for "0" and "1".
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.telephone) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // email, by contrast, is neither checked nor required here, yet the write pass
                // copies it into the user record.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.telephone2) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone2";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_pays and id_ville are passed through as text and are only tested for
                // presence.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.id_pays) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.id_ville) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_ville";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // quartier and genre must be present for "0" and "1" and are copied without
                // conversion.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.quartier) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! quartier";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.genre) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! genre";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // mdp must be present for "0" and "1" and is handed to the business layer exactly
                // as received.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.mdp) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! mdp";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // top_user is copied as text, unlike top_actif, which is converted to a number
                // later.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.top_user) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_user";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // top_actif must be present for "0" and "1" because the write pass converts it
                // with int.Parse. A non-numeric value such as "abc" passes this check and fails
                // only at that conversion.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.top_actif) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // created_at is checked as present text and parsed later with DateTime.Parse under
                // fr-FR.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.created_at) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // remember_token completes the student user checks; like the others it is tested
                // only for null or empty.
                if ((string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.remember_token) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! remember_token";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if (lgObjet.clsParents.clsObjetEnvoi == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // A null parent user object is rejected here, before its fields are read below and
                // in the parent write pass.
                if (lgObjet.clsParents.clsUtilisateurs == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsUtilisateurs";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The parent block uses the parent's own codes:
                // clsParents.clsObjetEnvoi.TYPEOPERATION gates the parent record fields, and the
                // parent user's clsObjetEnvoi gates the parent user fields.
                if (string.IsNullOrEmpty(lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_parent is required for parent codes "1" and "2".
                if ((string.IsNullOrEmpty(lgObjet.clsParents.id_parent) && (lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_parent";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_utilisateur_parent is required for parent codes "0" and "1". The non-"2"
                // parent write branch overwrites it with the id returned by the parent user write.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.id_utilisateur_parent) && (lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_parent ou top_secondaire ou top_superieur";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // profession is required for "0" and "1" and copied unchanged on both parent write
                // branches.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.profession) && (lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! profession";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // nbre_enfants must be present for "0" and "1" because the parent write on the
                // user's non-"2" branch converts it with Int32.Parse. "3" becomes 3, while "trois"
                // throws a FormatException into the general catch.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.nbre_enfants) && (lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nbre_enfants";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // From here, the parent user fields are gated by the parent user's own
                // TYPEOPERATION, the same value the parent pass uses to choose its branch.
                if (string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_utilisateur is needed for parent user codes "1" and "2".
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.id_utilisateur) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The descriptive parent user checks that follow mirror the student user checks
                // field for field, in the same order.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.identifiant) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! identifiant";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.nom_prenom) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_prenom";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The parent's date_naissance, like the student's, is parsed only in the write
                // pass, and only when non-empty.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.date_naissance) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_naissance";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.telephone) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The parent's email is not required here either, though the parent pass copies
                // it.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.telephone2) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone2";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.id_pays) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.id_ville) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_ville";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.quartier) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! quartier";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.genre) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! genre";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The parent's mdp is passed on as received, like the student's.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.mdp) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! mdp";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.top_user) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_user";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The parent's top_actif goes through the same int.Parse in the parent pass, so it
                // must be numeric text.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.top_actif) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // The parent's created_at is parsed with DateTime.Parse under fr-FR in the parent
                // pass.
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.created_at) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.remember_token) && (lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! remember_token";
                    Retour.Add(Message);
                    return Retour[0];
                }

                if (lgObjet.clsObjetEnvoi == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if (string.IsNullOrEmpty(lgObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // clsExamen_eleve checks use the item-level code: id_examen_eleve for "1" and "2",
                // and created_at for "0" and "1". id_examen and top_compo are copied in the exam
                // pass without any check.
                if ((string.IsNullOrEmpty(lgObjet.clsExamen_eleve.id_examen_eleve) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_examen_eleve";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // This created_at belongs to clsExamen_eleve and is distinct from the user
                // created_at fields checked above.
                if ((string.IsNullOrEmpty(lgObjet.clsExamen_eleve.created_at) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    Retour.Add(Message);
                    return Retour[0];
                }


                if (lgObjet.clsObjetEnvoi == null)
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if (string.IsNullOrEmpty(lgObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Retour.Add(Message);
                    return Retour[0];
                }

                // clsCinetpay_transactions checks are also keyed on the item-level code:
                // id_cinetrans and id_type_mouvement for "1" and "2", and the details from
                // id_cinetpay to cel_phone_num for "0" and "1".
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.id_cinetrans) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetrans";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // id_type_mouvement is required only for "1" and "2"; with code "0" it may be
                // empty and is copied as is.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.id_type_mouvement) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "1" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_mouvement";
                    Retour.Add(Message);
                    return Retour[0];
                }

                // id_cinetpay and transaction_id are required for "0" and "1" and copied
                // unchanged.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.id_cinetpay) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetpay";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.transaction_id) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! transaction_id";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // montant is only checked for presence. Its numeric value is produced in the
                // payment pass after dots are swapped for commas.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.montant) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // payment_token and payment_url must be present for "0" and "1".
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.payment_token) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_token";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.payment_url) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_url";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // statuss, code and messagess are required for "0" and "1" and copied unchanged.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.statuss) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! statuss";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.code) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! code";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.messagess) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! messagess";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // payment_method and created_at follow the same presence rule; created_at is
                // parsed later under fr-FR.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.payment_method) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_method";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.created_at) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // operator_id and api_response_id are required text, passed through without
                // conversion.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.operator_id) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! operator_id";
                    Retour.Add(Message);
                    return Retour[0];
                }
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.api_response_id) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! api_response_id";
                    Retour.Add(Message);
                    return Retour[0];
                }
                // cel_phone_num is the last rule. An item that reaches this point has passed every
                // check, and the next item is validated the same way.
                if ((string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.cel_phone_num) && (lgObjet.clsObjetEnvoi.TYPEOPERATION == "0" || lgObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsElevesInscription Message = new clsElevesInscription();
                    Message.clsResultat = new DTO.Common.clsResultat();
                    Message.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Message.clsResultat.SL_RESULTAT = "FALSE";
                    Message.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! cel_phone_num";
                    Retour.Add(Message);
                    return Retour[0];
                }
            }

            try
            {
                {
                    // The transaction opens only after every item has passed validation. All four
                    // passes below share it, and the finally block ends it whether they finish or
                    // an exception escapes.
                    clsDonnee.pvgDemarrerTransaction();

                    // Parent pass, run for every item before any student is written. The student
                    // pass links each student through lgObjet.clsParents.id_utilisateur_parent,
                    // which this pass fills in.
                    foreach (clsElevesInscription lgObjet in Objets)
                    {
                        // A fresh envoi object for each item; none of its fields are set before
                        // the WSBLL calls that receive it.
                        EnvoiAuth = new clsObjetEnvoi();
                        clsUtilisateursWSBLL cUtilisateursWSBLL = new clsUtilisateursWSBLL();
                        // Copies the parent user DTO into the BOJ record field by field. Plain
                        // text fields such as email and url_photo pass through unchanged, and the
                        // three converted fields are parsed only when non-empty.
                        clsUtilisateurs cUtilisateurs = new clsUtilisateurs();
                        cUtilisateurs.id_utilisateur = lgObjet.clsParents.clsUtilisateurs.id_utilisateur;
                        cUtilisateurs.identifiant = lgObjet.clsParents.clsUtilisateurs.identifiant;
                        cUtilisateurs.nom_prenom = lgObjet.clsParents.clsUtilisateurs.nom_prenom;
                        // DateTime.Parse under fr-FR reads this as day then month. An empty value
                        // skips the parse and leaves the property at its default.
                        if (!string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.date_naissance)) cUtilisateurs.date_naissance = DateTime.Parse(lgObjet.clsParents.clsUtilisateurs.date_naissance);
                        cUtilisateurs.telephone = lgObjet.clsParents.clsUtilisateurs.telephone;
                        cUtilisateurs.email = lgObjet.clsParents.clsUtilisateurs.email;
                        cUtilisateurs.telephone2 = lgObjet.clsParents.clsUtilisateurs.telephone2;
                        cUtilisateurs.id_pays = lgObjet.clsParents.clsUtilisateurs.id_pays;
                        cUtilisateurs.id_ville = lgObjet.clsParents.clsUtilisateurs.id_ville;
                        cUtilisateurs.quartier = lgObjet.clsParents.clsUtilisateurs.quartier;
                        cUtilisateurs.genre = lgObjet.clsParents.clsUtilisateurs.genre;
                        cUtilisateurs.mdp = lgObjet.clsParents.clsUtilisateurs.mdp;
                        cUtilisateurs.top_user = lgObjet.clsParents.clsUtilisateurs.top_user;
                        // int.Parse turns "1" into 1. An empty value leaves top_actif at its
                        // default because the parse is skipped.
                        if (!string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.top_actif)) cUtilisateurs.top_actif = int.Parse(lgObjet.clsParents.clsUtilisateurs.top_actif);
                        if (!string.IsNullOrEmpty(lgObjet.clsParents.clsUtilisateurs.created_at)) cUtilisateurs.created_at = DateTime.Parse(lgObjet.clsParents.clsUtilisateurs.created_at);
                        cUtilisateurs.remember_token = lgObjet.clsParents.clsUtilisateurs.remember_token;
                        cUtilisateurs.url_photo = lgObjet.clsParents.clsUtilisateurs.url_photo;
                        // The parent user's own code chooses the branch below.
                        cUtilisateurs.TYPEOPERATION = lgObjet.clsParents.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION;
                        // Any code other than "2", including "0" and "1", writes the user first
                        // and then the parent record, because the parent record is given the id
                        // the user write returns.
                        if (cUtilisateurs.TYPEOPERATION != "2")
                        {
                            leRetour.SetValue(true, cUtilisateursWSBLL.pvgMiseajour(clsDonnee, cUtilisateurs, EnvoiAuth), "Opération effectuée avec succès !!!");
                            // If the user write leaves OR_BOOLEEN false, this item's parent record
                            // is skipped and the pass continues with the next item, adding no
                            // result entry.
                            if (leRetour.OR_BOOLEEN)
                            {
                                EnvoiAuth = new clsObjetEnvoi();
                                clsParentsWSBLL cParentsWSBLL = new clsParentsWSBLL();
                                clsParents cParents = new clsParents();
                                cParents.id_parent = lgObjet.clsParents.id_parent;
                                // OR_STRING from the user write becomes the parent's
                                // id_utilisateur_parent, replacing the validated input value. It
                                // is also stored in RT_PARENTS and on the input object, where the
                                // student pass reads it.
                                cParents.id_utilisateur_parent = leRetour.OR_STRING;
                                RT_PARENTS = leRetour.OR_STRING;
                                lgObjet.clsParents.id_utilisateur_parent = RT_PARENTS;
                                cParents.profession = lgObjet.clsParents.profession;
                                // Int32.Parse on nbre_enfants runs only on this branch.
                                // Non-numeric text throws a FormatException, which the general
                                // catch handles, ending all remaining passes.
                                cParents.nbre_enfants = Int32.Parse(lgObjet.clsParents.nbre_enfants);
                                // The parent record's code comes from clsParents.clsObjetEnvoi and
                                // may differ from the parent user's code that chose this branch.
                                cParents.TYPEOPERATION = lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION;
                                leRetour.SetValue(true, cParentsWSBLL.pvgMiseajour(clsDonnee, cParents, EnvoiAuth), "Opération effectuée avec succès !!!");
                                if (leRetour.OR_BOOLEEN)
                                {

                                }
                            }
                        }
                        else
                        {
                            // Code "2" reverses the order: the parent record is written first,
                            // with the id_utilisateur_parent supplied in the request, and the user
                            // write follows only if that write succeeded. nbre_enfants is neither
                            // parsed nor sent on this branch.
                            EnvoiAuth = new clsObjetEnvoi();
                            clsParentsWSBLL cParentsWSBLL = new clsParentsWSBLL();
                            clsParents cParents = new clsParents();
                            cParents.id_parent = lgObjet.clsParents.id_parent;
                            cParents.id_utilisateur_parent = lgObjet.clsParents.id_utilisateur_parent;
                            cParents.profession = lgObjet.clsParents.profession;
                            cParents.TYPEOPERATION = lgObjet.clsParents.clsObjetEnvoi.TYPEOPERATION;
                            leRetour.SetValue(true, cParentsWSBLL.pvgMiseajour(clsDonnee, cParents, EnvoiAuth), "Opération effectuée avec succès !!!");
                            if (leRetour.OR_BOOLEEN)
                            {
                                // The same EnvoiAuth instance serves both calls on this branch.
                                leRetour.SetValue(true, cUtilisateursWSBLL.pvgMiseajour(clsDonnee, cUtilisateurs, EnvoiAuth), "Opération effectuée avec succès !!!");
                                if (leRetour.OR_BOOLEEN)
                                {

                                }
                            }
                        }
                    }
                    // Student pass, run after every parent is written. It reads the parent id
                    // stored by the parent pass and writes id_utilisateur_eleve back onto the
                    // input object for the exam and payment passes.
                    foreach (clsElevesInscription lgObjet in Objets)
                    {
                        EnvoiAuth = new clsObjetEnvoi();
                        clsUtilisateursWSBLL cUtilisateursWSBLL = new clsUtilisateursWSBLL();
                        clsUtilisateurs cUtilisateurs = new clsUtilisateurs();
                        cUtilisateurs.id_utilisateur = lgObjet.clsEleves.clsUtilisateurs.id_utilisateur;
                        cUtilisateurs.identifiant = lgObjet.clsEleves.clsUtilisateurs.identifiant;
                        cUtilisateurs.nom_prenom = lgObjet.clsEleves.clsUtilisateurs.nom_prenom;
                        // The same fr-FR parsing rules as in the parent pass apply to the
                        // student's dates and top_actif.
                        if (!string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.date_naissance)) cUtilisateurs.date_naissance = DateTime.Parse(lgObjet.clsEleves.clsUtilisateurs.date_naissance);
                        cUtilisateurs.telephone = lgObjet.clsEleves.clsUtilisateurs.telephone;
                        cUtilisateurs.email = lgObjet.clsEleves.clsUtilisateurs.email;
                        cUtilisateurs.telephone2 = lgObjet.clsEleves.clsUtilisateurs.telephone2;
                        cUtilisateurs.id_pays = lgObjet.clsEleves.clsUtilisateurs.id_pays;
                        cUtilisateurs.id_ville = lgObjet.clsEleves.clsUtilisateurs.id_ville;
                        cUtilisateurs.quartier = lgObjet.clsEleves.clsUtilisateurs.quartier;
                        cUtilisateurs.genre = lgObjet.clsEleves.clsUtilisateurs.genre;
                        cUtilisateurs.mdp = lgObjet.clsEleves.clsUtilisateurs.mdp;
                        cUtilisateurs.top_user = lgObjet.clsEleves.clsUtilisateurs.top_user;
                        if (!string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.top_actif)) cUtilisateurs.top_actif = int.Parse(lgObjet.clsEleves.clsUtilisateurs.top_actif);
                        if (!string.IsNullOrEmpty(lgObjet.clsEleves.clsUtilisateurs.created_at)) cUtilisateurs.created_at = DateTime.Parse(lgObjet.clsEleves.clsUtilisateurs.created_at);
                        cUtilisateurs.remember_token = lgObjet.clsEleves.clsUtilisateurs.remember_token;
                        cUtilisateurs.url_photo = lgObjet.clsEleves.clsUtilisateurs.url_photo;
                        // The student user's own code chooses the branch. The student record's
                        // code comes from clsEleves.clsObjetEnvoi on the first branch and from the
                        // item-level clsObjetEnvoi on the "2" branch.
                        cUtilisateurs.TYPEOPERATION = lgObjet.clsEleves.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION;


                        // Codes other than "2" write the student user first, then the student
                        // record that receives the returned user id.
                        if (cUtilisateurs.TYPEOPERATION != "2")
                        {
                            leRetour.SetValue(true, cUtilisateursWSBLL.pvgMiseajour(clsDonnee, cUtilisateurs, EnvoiAuth), "Opération effectuée avec succès !!!");
                            if (leRetour.OR_BOOLEEN)
                            {
                                EnvoiAuth = new clsObjetEnvoi();
                                clsElevesWSBLL cElevesWSBLL = new clsElevesWSBLL();
                                clsEleves cEleves = new clsEleves();
                                cEleves.id_eleve = lgObjet.clsEleves.id_eleve;
                                // The returned user id replaces the request's
                                // id_utilisateur_eleve, both in the record and on the input
                                // object.
                                cEleves.id_utilisateur_eleve = leRetour.OR_STRING;
                                RT_ELEVES = leRetour.OR_STRING;
                                lgObjet.clsEleves.id_utilisateur_eleve = RT_ELEVES;
                                cEleves.id_enseignement = lgObjet.clsEleves.id_enseignement;
                                cEleves.id_niveau = lgObjet.clsEleves.id_niveau;
                                // The parent id is read from the item's own input object, so each
                                // student is linked to its item's parent. That is the id the
                                // parent pass stored, or the request value if that pass took the
                                // "2" branch or its user write failed.
                                cEleves.id_utilisateur_parent = lgObjet.clsParents.id_utilisateur_parent;
                                cEleves.TYPEOPERATION = lgObjet.clsEleves.clsObjetEnvoi.TYPEOPERATION;
                                leRetour.SetValue(true, cElevesWSBLL.pvgMiseajour(clsDonnee, cEleves, EnvoiAuth), "Opération effectuée avec succès !!!");
                                // A success entry is added only when both student writes leave
                                // OR_BOOLEEN true. The list therefore holds at most one entry per
                                // item, and none for an item whose writes failed without an
                                // exception.
                                if (leRetour.OR_BOOLEEN)
                                {
                                    clsElevesInscription Message = new clsElevesInscription();
                                    Message.clsResultat = new DTO.Common.clsResultat();
                                    Message.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                    Message.clsResultat.SL_RESULTAT = "TRUE";
                                    Message.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                    Retour.Add(Message);
                                }
                            }
                        }
                        else
                        {
                            // Code "2" writes the student record first, then the user. The parent
                            // link comes from RT_PARENTS, which holds the id from the last item
                            // that took the parent non-"2" branch, or an empty string if none did.
                            // With two items whose parent writes returned P1 and P2, each student
                            // on this branch receives P2.
                            EnvoiAuth = new clsObjetEnvoi();
                            clsElevesWSBLL cElevesWSBLL = new clsElevesWSBLL();
                            clsEleves cEleves = new clsEleves();
                            cEleves.id_eleve = lgObjet.clsEleves.id_eleve;
                            cEleves.id_utilisateur_eleve = lgObjet.clsEleves.id_utilisateur_eleve;
                            cEleves.id_utilisateur_parent = RT_PARENTS;
                            cEleves.id_enseignement = lgObjet.clsEleves.id_enseignement;
                            // On this branch the record's code is the item-level TYPEOPERATION,
                            // not clsEleves.clsObjetEnvoi, and id_niveau is not set.
                            cEleves.TYPEOPERATION = lgObjet.clsObjetEnvoi.TYPEOPERATION;
                            leRetour.SetValue(true, cElevesWSBLL.pvgMiseajour(clsDonnee, cEleves, EnvoiAuth), "Opération effectuée avec succès !!!");
                            if (leRetour.OR_BOOLEEN)
                            {
                                // The student user write runs only if the record write succeeded,
                                // and success of both adds the item's entry.
                                leRetour.SetValue(true, cUtilisateursWSBLL.pvgMiseajour(clsDonnee, cUtilisateurs, EnvoiAuth), "Opération effectuée avec succès !!!");
                                if (leRetour.OR_BOOLEEN)
                                {
                                    clsElevesInscription Message = new clsElevesInscription();
                                    Message.clsResultat = new DTO.Common.clsResultat();
                                    Message.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                    Message.clsResultat.SL_RESULTAT = "TRUE";
                                    Message.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                    Retour.Add(Message);
                                }
                            }
                        }
                    }
                    // Exam pass: id_utilisateur comes from the student id the student pass wrote
                    // back, so this pass must run after it. Its outcome adds no entry and only
                    // updates leRetour.
                    foreach (clsElevesInscription lgObjet in Objets)
                    {
                        EnvoiAuth = new clsObjetEnvoi();
                        clsExamen_eleveWSBLL cExamen_eleveWSBLL = new clsExamen_eleveWSBLL();
                        clsExamen_eleve cExamen_eleve = new clsExamen_eleve();
                        // id_examen_eleve, id_examen and top_compo come straight from the
                        // request's clsExamen_eleve.
                        cExamen_eleve.id_examen_eleve = lgObjet.clsExamen_eleve.id_examen_eleve;
                        cExamen_eleve.id_examen = lgObjet.clsExamen_eleve.id_examen;
                        cExamen_eleve.id_utilisateur = lgObjet.clsEleves.id_utilisateur_eleve;
                        cExamen_eleve.top_compo = lgObjet.clsExamen_eleve.top_compo;
                        if (!string.IsNullOrEmpty(lgObjet.clsExamen_eleve.created_at)) cExamen_eleve.created_at = DateTime.Parse(lgObjet.clsExamen_eleve.created_at);

                        // The exam record's code is read from clsExamen_eleve.clsObjetEnvoi, not
                        // from the item-level code used in validation.
                        cExamen_eleve.TYPEOPERATION = lgObjet.clsExamen_eleve.clsObjetEnvoi.TYPEOPERATION;
                        leRetour.SetValue(true, cExamen_eleveWSBLL.pvgMiseajour(clsDonnee, cExamen_eleve, EnvoiAuth), "Opération effectuée avec succès !!!");
                        if (leRetour.OR_BOOLEEN)
                        {
                        }
                    }
                    // Payment pass, the last of the four. When no exception occurs, its leRetour
                    // outcome is the one the finally block sees.
                    foreach (clsElevesInscription lgObjet in Objets)
                    {
                        EnvoiAuth = new clsObjetEnvoi();
                        clsCinetpay_transactionsWSBLL cCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();
                        clsCinetpay_transactions cCinetpay_transactions = new clsCinetpay_transactions();
                        cCinetpay_transactions.id_cinetrans = lgObjet.clsCinetpay_transactions.id_cinetrans;
                        cCinetpay_transactions.id_cinetpay = lgObjet.clsCinetpay_transactions.id_cinetpay;
                        // The transaction row is linked to the student user id from the student
                        // pass, not to any user id in the payment DTO.
                        cCinetpay_transactions.id_utilisateur = lgObjet.clsEleves.id_utilisateur_eleve;
                        // Dots become commas before Double.Parse under fr-FR, where the comma is
                        // the decimal separator. For example, "1500.50" becomes "1500,50" and
                        // parses as 1500.5; an empty montant skips the parse.
                        if (!string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.montant)) cCinetpay_transactions.montant = Double.Parse(lgObjet.clsCinetpay_transactions.montant.Replace(".", ","));
                        cCinetpay_transactions.transaction_id = lgObjet.clsCinetpay_transactions.transaction_id;
                        cCinetpay_transactions.payment_token = lgObjet.clsCinetpay_transactions.payment_token;
                        cCinetpay_transactions.payment_url = lgObjet.clsCinetpay_transactions.payment_url;
                        cCinetpay_transactions.statuss = lgObjet.clsCinetpay_transactions.statuss;
                        cCinetpay_transactions.code = lgObjet.clsCinetpay_transactions.code;
                        cCinetpay_transactions.operator_id = lgObjet.clsCinetpay_transactions.operator_id;
                        cCinetpay_transactions.cel_phone_num = lgObjet.clsCinetpay_transactions.cel_phone_num;
                        cCinetpay_transactions.api_response_id = lgObjet.clsCinetpay_transactions.api_response_id;
                        // id_typeexamen, id_serie, id_matiere and id_examen are copied without any
                        // check; validation never requires them.
                        cCinetpay_transactions.id_typeexamen = lgObjet.clsCinetpay_transactions.id_typeexamen;
                        cCinetpay_transactions.id_serie = lgObjet.clsCinetpay_transactions.id_serie;
                        cCinetpay_transactions.id_matiere = lgObjet.clsCinetpay_transactions.id_matiere;
                        cCinetpay_transactions.id_examen = lgObjet.clsCinetpay_transactions.id_examen;
                        cCinetpay_transactions.payment_method = lgObjet.clsCinetpay_transactions.payment_method;
                        cCinetpay_transactions.id_type_mouvement = lgObjet.clsCinetpay_transactions.id_type_mouvement;
                        cCinetpay_transactions.messagess = lgObjet.clsCinetpay_transactions.messagess;
                        if (!string.IsNullOrEmpty(lgObjet.clsCinetpay_transactions.created_at)) cCinetpay_transactions.created_at = DateTime.Parse(lgObjet.clsCinetpay_transactions.created_at);

                        // The row's code comes from clsCinetpay_transactions.clsObjetEnvoi.
                        cCinetpay_transactions.TYPEOPERATION = lgObjet.clsCinetpay_transactions.clsObjetEnvoi.TYPEOPERATION;
                        leRetour.SetValue(true, cCinetpay_transactionsWSBLL.pvgMiseajour(clsDonnee, cCinetpay_transactions, EnvoiAuth), "Opération effectuée avec succès !!!");
                        if (leRetour.OR_BOOLEEN)
                        {
                            // On success, OR_STRING from the payment write is stored on the first
                            // result entry, the one returned to the caller. With several items,
                            // each successful write overwrites it, so the caller sees the id from
                            // the last one.
                            RT_CINETPAYTRANSACTIONS = leRetour.OR_STRING;
                            Retour[0].transaction_id = RT_CINETPAYTRANSACTIONS;
                        }
                    }

                }
            }
            catch (SqlException Ex)
            {
                // Any exception ends all remaining passes. The error entry is inserted at index 0
                // so that it, not an earlier success entry, is returned. For example, a failure in
                // the payment pass after two student successes returns this error with both
                // successes behind it.
                clsElevesInscription Message = new clsElevesInscription();
                Message.clsResultat = new DTO.Common.clsResultat();
                Message.clsResultat.SL_RESULTAT = "FALSE";
                Message.clsResultat.SL_MESSAGE = Ex.Message;
                Retour.Insert(0, Message);
                // OR_BOOLEEN is set to false so that the finally block passes true regardless of
                // what the last business call reported.
                leRetour.OR_BOOLEEN = false;
            }
            catch (Exception Ex)
            {
                // Other exceptions, such as a FormatException from the parse calls, take the same
                // path as database errors.
                clsElevesInscription Message = new clsElevesInscription();
                Message.clsResultat = new DTO.Common.clsResultat();
                Message.clsResultat.SL_RESULTAT = "FALSE";
                Message.clsResultat.SL_MESSAGE = Ex.Message;
                Retour.Insert(0, Message);
                leRetour.OR_BOOLEEN = false;
            }
            finally
            {
                // The argument is true when the last business call left OR_BOOLEEN false or a
                // catch block ran. Earlier outcomes are not consulted: if a parent write reports
                // false and every later call succeeds, the argument is false.
                clsDonnee.pvgTerminerTransaction(!leRetour.OR_BOOLEEN);
            }
            // Only the first entry is returned: the caught error, or the first student success
            // entry carrying the last payment transaction id. An empty Objets list returns the
            // GNE0001 fallback entry.
            return Retour.Count > 0 ? Retour[0] : new clsElevesInscription { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        
    }
}
