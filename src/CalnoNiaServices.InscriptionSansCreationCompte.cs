/*
 * Validates a batch of student enrolment requests and, only if every item passes, writes one
 * exam-enrolment record and one payment-transaction record per item inside a single transaction
 * opened through clsDonnee. The method works in two phases. First, a validation loop returns a
 * single failure DTO at the first missing field. Then a try block saves all exam records and
 * afterwards all payment records through their WSBLL classes. One clsObjetRetour is shared by
 * every save call, and its flag, combined with a caught-error flag, decides the argument used to
 * end the transaction. The caller gets back one DTO: the first entry of the result list.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using System.Configuration;
using System.Globalization;

namespace TelnoVex.WCF
{  
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Takes the batch and returns one DTO whose clsResultat carries the outcome. A validation
        /// failure gives GNE0001/FALSE with a field name, a thrown exception gives FALSE with its
        /// text, and saved payment records give SUCCESS/TRUE with a transaction_id. On success the
        /// returned object is the first saved input item itself, not a new one. The TYPEOPERATION
        /// codes "0", "1" and "2" decide which fields are required: id fields are checked for "1"
        /// and "2", data fields for "0" and "1". So "1" needs both sets and "2" only the ids.
        /// </summary>
        public DTO.clsElevesInscription pvgMajElevesInscriptionSansCreationCompte(List<DTO.clsElevesInscription> Objets)
        {
            string SL_STR = "";
            string SL_STR1 = "";
            string SL_STR2 = "";
            // Shared result holder for every pvgMiseajour call below. Because it is never
            // recreated, after the loops its OR_BOOLEEN and OR_STRING hold whatever the last
            // SetValue call left, and the finally block reads that state.
            BOJ.clsObjetRetour cOJ = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi cObjetEnvoi = new BOJ.clsObjetEnvoi();
            // Both settings are read from the application configuration on every call. They are
            // copied onto clsDonnee next, while this cObjetEnvoi instance is replaced in each save
            // loop before anything is passed to pvgMiseajour.
            cObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"]; 
            cObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"]; 
            // clsDonnee is configured before any validation runs, so even a request rejected by
            // the checks below leaves these two values set on it.
            clsDonnee.vogCleCryptage = cObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = cObjetEnvoi.OE_X;
            // Collects outcome DTOs; whatever sits at index 0 when the method ends is the answer.
            // That is why the catch blocks insert at the front and why validation failures return
            // right after adding to the still empty list.
            List<DTO.clsElevesInscription> oListeObjets = new List<DTO.clsElevesInscription>();
            // Set only by the two catch blocks; combined with cOJ.OR_BOOLEEN it forms the argument
            // given to pvgTerminerTransaction.
            bool bErreur = false;
            // The French culture makes the comma the decimal separator and reads dates day before
            // month for the DateTime.Parse and double.Parse calls further down. It is assigned to
            // the current thread and is still set there after this method returns.
            var culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;            
            // Validation pass over every item before anything is written; the first failing item
            // stops the method. Example: with three items where the second lacks telephone under
            // TYPEOPERATION "0", the first item is checked in full and the second returns GNE0001
            // naming telephone. The third is never looked at.
            foreach (DTO.clsElevesInscription sollclsElevesInscription in Objets)
            {
                // clsObjetEnvoi is tested first because nearly every later check reads its
                // TYPEOPERATION; a null here would otherwise throw outside the try block.
                if (sollclsElevesInscription.clsObjetEnvoi == null)
                {
                    // Every failure block builds the same shape: a fresh DTO with only clsResultat
                    // filled, code GNE0001, result "FALSE" and a message naming the missing part.
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oListeObjets.Add(oDTO_RECU);
                    // The list is still empty during validation, so index 0 is the DTO just added.
                    return oListeObjets[0];
                }
                else if (sollclsElevesInscription.clsEleves.clsUtilisateurs  == null)
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!!clsEleves: clsUtilisateurs";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // A null or empty TYPEOPERATION is rejected here. Any other value passes,
                // including codes other than "0", "1" and "2", and such a code then matches none
                // of the conditional field checks below, so only the unconditional tests apply to
                // it.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // clsEleves.clsObjetEnvoi must be present whatever the operation code.
                if (sollclsElevesInscription.clsEleves.clsObjetEnvoi == null)
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsEleves.clsObjetEnvoi";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // Codes "1" and "2" require the student id; code "0" does not.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.id_eleve) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_eleve";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // id_utilisateur_eleve, id_enseignement and id_niveau follow the data rule and are
                // required for "0" and "1". They are checked in this order, so the message names
                // the first one missing.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.id_utilisateur_eleve) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_eleve ou top_secondaire ou top_superieur";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.id_enseignement) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_enseignement";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.id_niveau) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // The user's own id_utilisateur follows the id rule: required for "1" and "2".
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.id_utilisateur) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // identifiant, nom_prenom, date_naissance, telephone, telephone2 and
                // remember_token are required for "0" and "1". Only emptiness is tested, so a
                // date_naissance that is not a valid date still passes; this method never parses
                // it.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.identifiant) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! identifiant";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.nom_prenom) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_prenom";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.date_naissance) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_naissance";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.telephone) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.telephone2) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone2";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsEleves.clsUtilisateurs.remember_token) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! remember_token";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (sollclsElevesInscription.clsObjetEnvoi == null)
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // The exam-enrolment id is required for "1" and "2". clsExamen_eleve is read
                // directly, so the caller must always supply this part of each request.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsExamen_eleve.id_examen_eleve) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_examen_eleve";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // The exam created_at is required for "0" and "1". Here it is only tested for
                // emptiness; it is parsed later inside the try block, so a malformed value comes
                // back as a caught exception rather than a GNE0001 result.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsExamen_eleve.created_at) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (sollclsElevesInscription.clsObjetEnvoi == null)
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // Payment part: id_cinetrans is required for "1" and "2". The remaining checked
                // fields, from id_cinetpay down to cel_phone_num, are required for "0" and "1".
                // clsCinetpay_transactions must always be supplied.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.id_cinetrans) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetrans";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.id_cinetpay) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetpay";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.transaction_id) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! transaction_id";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // montant is only tested for emptiness here; whether it is numeric shows only when
                // it is parsed in the save loop.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.montant) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.payment_token) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_token";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.payment_url) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_url";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.statuss) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! statuss";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.code) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! code";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.messagess) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! messagess";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.payment_method) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_method";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // As with the exam record, the payment created_at is parsed only later, under the
                // French culture.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.created_at) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.operator_id) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! operator_id";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.api_response_id) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! api_response_id";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
                // Last check; an item that reaches past this point has passed every test for its
                // operation code.
                if (string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.cel_phone_num) && (sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "0" || sollclsElevesInscription.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                    oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                    oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                    oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! cel_phone_num";
                    oListeObjets.Add(oDTO_RECU);
                    return oListeObjets[0];
                }
            }

            // Everything from starting the transaction to the last save sits in this try. Any
            // exception, parse errors included, therefore becomes a FALSE result, and the finally
            // block calls pvgTerminerTransaction in every case.
            try
            {               
                // Started only after the whole batch has passed validation, so a rejected request
                // never reaches this call.
                clsDonnee.pvgDemarrerTransaction();        
              
                BOJ.clsExamen_eleve cldclsExamen_eleve;
                // One business-layer instance serves all exam records of the batch.
                WSBLL.clsExamen_eleveWSBLL cldclsExamen_eleveWSBLL = new WSBLL.clsExamen_eleveWSBLL();

                // First save pass: one exam-enrolment record per item, all written before any
                // payment record. Nothing is added to the result list in this loop, so exam saves
                // alone never produce the SUCCESS answer.
                foreach (DTO.clsElevesInscription sollclsElevesInscription in Objets)
                {
                    // A new clsObjetEnvoi is passed to each save, not the one filled from
                    // AppSettings at the top. Those settings reach the save only through
                    // clsDonnee.
                    cObjetEnvoi = new BOJ.clsObjetEnvoi();
                    cldclsExamen_eleve = new BOJ.clsExamen_eleve();
                    // Exam fields are copied one by one into the business object. id_examen,
                    // id_utilisateur and top_compo were not validated and are copied as received.
                    cldclsExamen_eleve.id_examen_eleve = sollclsElevesInscription.clsExamen_eleve.id_examen_eleve;
                    cldclsExamen_eleve.id_examen = sollclsElevesInscription.clsExamen_eleve.id_examen;
                    cldclsExamen_eleve.id_utilisateur = sollclsElevesInscription.clsExamen_eleve.id_utilisateur;
                    cldclsExamen_eleve.top_compo = sollclsElevesInscription.clsExamen_eleve.top_compo;
                    // created_at stays unset when empty, which validation allows for code "2".
                    // Otherwise DateTime.Parse reads it under the French culture; an unreadable
                    // value throws FormatException, which the general catch turns into a FALSE
                    // result.
                    if (!string.IsNullOrEmpty(sollclsElevesInscription.clsExamen_eleve.created_at)) cldclsExamen_eleve.created_at = System.DateTime.Parse(sollclsElevesInscription.clsExamen_eleve.created_at);

                    
                    // The operation code sent to the business layer comes from
                    // clsExamen_eleve.clsObjetEnvoi, not from the top-level clsObjetEnvoi used by
                    // validation. The caller must fill that nested object as well, or this line
                    // throws inside the try.
                    cldclsExamen_eleve.TYPEOPERATION = sollclsElevesInscription.clsExamen_eleve.clsObjetEnvoi.TYPEOPERATION;
                    // The result of pvgMiseajour goes through SetValue into the shared cOJ
                    // together with the success message. Each later save overwrites what this one
                    // left there.
                    cOJ.SetValue(true, cldclsExamen_eleveWSBLL.pvgMiseajour(clsDonnee, cldclsExamen_eleve, cObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (cOJ.OR_BOOLEEN)
                    { }
                }

                BOJ.clsCinetpay_transactions cldclsCinetpay_transactions;
                // The second save pass uses its own business-layer instance for payment records,
                // still inside the same transaction as the exam records.
                WSBLL.clsCinetpay_transactionsWSBLL cldclsCinetpay_transactionsWSBLL = new WSBLL.clsCinetpay_transactionsWSBLL();

                // Each item whose payment save leaves OR_BOOLEEN true is appended as a success, so
                // successes appear in input order.
                foreach (DTO.clsElevesInscription sollclsElevesInscription in Objets)
                {
                    cObjetEnvoi = new BOJ.clsObjetEnvoi();
                    cldclsCinetpay_transactions = new BOJ.clsCinetpay_transactions();
                    cldclsCinetpay_transactions.id_cinetrans = sollclsElevesInscription.clsCinetpay_transactions.id_cinetrans;
                    cldclsCinetpay_transactions.id_cinetpay = sollclsElevesInscription.clsCinetpay_transactions.id_cinetpay;
                    cldclsCinetpay_transactions.id_utilisateur = sollclsElevesInscription.clsCinetpay_transactions.id_utilisateur;
                    // montant is rewritten for the French culture before parsing. For example,
                    // "1500.50" becomes "1500,50" and parses to 1500.5, and a value already using
                    // a comma passes unchanged. "1,500.50" becomes "1,500,50", fails to parse, and
                    // is reported through the general catch.
                    if (!string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.montant)) cldclsCinetpay_transactions.montant =  double.Parse(sollclsElevesInscription.clsCinetpay_transactions.montant.Replace(".", ","));
                    cldclsCinetpay_transactions.transaction_id = sollclsElevesInscription.clsCinetpay_transactions.transaction_id;
                    cldclsCinetpay_transactions.payment_token = sollclsElevesInscription.clsCinetpay_transactions.payment_token;
                    cldclsCinetpay_transactions.payment_url = sollclsElevesInscription.clsCinetpay_transactions.payment_url;
                    cldclsCinetpay_transactions.statuss = sollclsElevesInscription.clsCinetpay_transactions.statuss;
                    cldclsCinetpay_transactions.code = sollclsElevesInscription.clsCinetpay_transactions.code;
                    cldclsCinetpay_transactions.operator_id = sollclsElevesInscription.clsCinetpay_transactions.operator_id;
                    cldclsCinetpay_transactions.cel_phone_num = sollclsElevesInscription.clsCinetpay_transactions.cel_phone_num;
                    cldclsCinetpay_transactions.api_response_id = sollclsElevesInscription.clsCinetpay_transactions.api_response_id;
                    // id_typeexamen, id_serie, id_matiere, id_examen and id_type_mouvement were
                    // not validated and pass through as received.
                    cldclsCinetpay_transactions.id_typeexamen = sollclsElevesInscription.clsCinetpay_transactions.id_typeexamen;
                    cldclsCinetpay_transactions.id_serie = sollclsElevesInscription.clsCinetpay_transactions.id_serie;
                    cldclsCinetpay_transactions.id_matiere = sollclsElevesInscription.clsCinetpay_transactions.id_matiere;
                    cldclsCinetpay_transactions.payment_method = sollclsElevesInscription.clsCinetpay_transactions.payment_method;
                    cldclsCinetpay_transactions.messagess = sollclsElevesInscription.clsCinetpay_transactions.messagess;
                    cldclsCinetpay_transactions.id_examen = sollclsElevesInscription.clsCinetpay_transactions.id_examen;
                    cldclsCinetpay_transactions.id_type_mouvement = sollclsElevesInscription.clsCinetpay_transactions.id_type_mouvement;
                    // Same rule as the exam created_at: skipped when empty, otherwise parsed under
                    // the French culture.
                    if (!string.IsNullOrEmpty(sollclsElevesInscription.clsCinetpay_transactions.created_at)) cldclsCinetpay_transactions.created_at = System.DateTime.Parse(sollclsElevesInscription.clsCinetpay_transactions.created_at);

                    
                    // Here too the operation code comes from the nested
                    // clsCinetpay_transactions.clsObjetEnvoi, which the caller must fill. The
                    // validated top-level code is not used for the save.
                    cldclsCinetpay_transactions.TYPEOPERATION = sollclsElevesInscription.clsCinetpay_transactions.clsObjetEnvoi.TYPEOPERATION;
                    cOJ.SetValue(true, cldclsCinetpay_transactionsWSBLL.pvgMiseajour(clsDonnee, cldclsCinetpay_transactions, cObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only a payment save that leaves OR_BOOLEEN true writes a SUCCESS result into
                    // the input DTO and records it.
                    if (cOJ.OR_BOOLEEN)
                    {
                        sollclsElevesInscription.clsResultat = new DTO.Common.clsResultat();
                        sollclsElevesInscription.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        sollclsElevesInscription.clsResultat.SL_RESULTAT = "TRUE";
                        sollclsElevesInscription.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        // The appended object is the caller's own DTO, so the returned entry
                        // carries every field the request sent plus the new clsResultat.
                        oListeObjets.Add(sollclsElevesInscription);
                        // OR_STRING from the shared cOJ is the value handed back to the caller as
                        // transaction_id.
                        SL_STR2 = cOJ.OR_STRING;
                        // The value is always written to the first list entry, not to the item
                        // just added. With two successful items, the first entry ends up with the
                        // second save's OR_STRING, and the second entry's transaction_id stays as
                        // received.
                        oListeObjets[0].transaction_id = SL_STR2;
                    }
                }                
            }

            catch (System.Data.SqlClient.SqlException spcEX)
            {
                // A SQL error from either save pass lands here. This handler must stay ahead of
                // the general Exception handler because SqlException derives from Exception, and
                // the compiler rejects the reverse order. Unlike validation failures, no
                // SL_CODEMESSAGE is set.
                DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                oDTO_RECU.clsResultat = new DTO.Common.clsResultat();                
                oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                oDTO_RECU.clsResultat.SL_MESSAGE = spcEX.Message;
                // Inserting at index 0 puts the error in front of any successes already added, so
                // the error is what gets returned. Example: the first item's payment was saved and
                // the second item's save throws. The list then holds the error followed by the
                // first item, and the caller sees the error.
                oListeObjets.Insert(0, oDTO_RECU);
                // Marks the failure for the finally block regardless of what cOJ last held.
                bErreur = true;
            }
            catch (System.Exception spcErr)
            {
                // Any other exception, such as a FormatException from date or amount parsing or a
                // null nested object in the save loops, is reported the same way as the SQL case.
                DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                oDTO_RECU.clsResultat = new DTO.Common.clsResultat();                
                oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                oDTO_RECU.clsResultat.SL_MESSAGE = spcErr.Message;
                oListeObjets.Insert(0, oDTO_RECU);
                bErreur = true;
            }
            finally
            {
                // The argument is true when an exception was caught or when cOJ's OR_BOOLEAN is
                // false, and false only when nothing was caught and the last save left it true.
                // With an empty batch no save runs, so the value comes from cOJ's initial state.
                clsDonnee.pvgTerminerTransaction(!cOJ.OR_BOOLEEN || bErreur);
            }
            // The list is empty only when nothing was caught and no payment save left OR_BOOLEEN
            // true. That covers an empty Objets list, which passes validation because the loop has
            // nothing to check, and a batch whose every payment save reported failure.
            if (oListeObjets.Count == 0)
            {
                DTO.clsElevesInscription oDTO_RECU = new DTO.clsElevesInscription();
                oDTO_RECU.clsResultat = new DTO.Common.clsResultat();
                oDTO_RECU.clsResultat.SL_CODEMESSAGE = "GNE0001";
                oDTO_RECU.clsResultat.SL_RESULTAT = "FALSE";
                // Both cases above get the same "Objets" message, so a batch of failed saves is
                // reported like a missing batch.
                oDTO_RECU.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                oListeObjets.Add(oDTO_RECU);
            }
            // Returns the front entry: a caught error, the first successful item carrying the last
            // OR_STRING as transaction_id, or the fallback result built just above.
            return oListeObjets[0];
        }

    }
}
