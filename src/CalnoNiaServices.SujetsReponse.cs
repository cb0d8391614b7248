/*
 * Exposes the service operations that save, list and upload responses to subjects, each following
 * the same sequence. It copies the OE_D and OE_X app settings into this.clsDonnee as the
 * encryption key and user, switches the current thread to the fr-FR culture, validates the input,
 * then calls pvgDemarrerTransaction. Next it makes one or more clsSujetsreponseWSBLL calls and
 * finally calls pvgTerminerTransaction with a flag computed from the call outcome. Outcomes come
 * back as DTO objects whose clsResultat carries a code, a "TRUE"/"FALSE" result and a message,
 * rather than as thrown exceptions. The two upload operations take no parameters and read their
 * values from the first entries of clsDeclaration's arrays.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TelnoVex.WSBLL;
using TelnoVex.DTO;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using System.Threading;
using System.Globalization;
using System.Data.SqlClient;

using System.Configuration;
using clsSujetsreponse = TelnoVex.DTO.clsSujetsreponse;



namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region WSDL PUBLIC SUJETSREPONSE

        /// <summary>
        /// Saves a batch of responses inside one transaction and returns a single DTO summarising
        /// the batch. Validation runs over every item before the transaction starts, so a rejected
        /// item leaves the database untouched. Objets must not be null, because the validation loop
        /// sits outside the try block and would fail there.
        /// </summary>
        public clsSujetsreponse pvgMajSujetReponse(List<clsSujetsreponse> Objets)
        {
            //Variable
            clsObjetRetour OR = new clsObjetRetour();
            //Variable
            clsObjetEnvoi OE = new clsObjetEnvoi();
            // The key and user go into clsDonnee, not into the OE passed to the BLL later, because
            // that OE is replaced by a fresh instance for each item.
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Assigner la clé de cryptage et l'utilisateur
            this.clsDonnee.vogCleCryptage = OE.OE_D;
            this.clsDonnee.vogUtilisateur = OE.OE_X;
            //Declarer valeur par valeur
            List<clsSujetsreponse> r_AList = new List<clsSujetsreponse>();
            //Convertir la culture au format fr-FR
            CultureInfo culture = new CultureInfo("fr-FR");
            // DateTime.Parse below reads Re_date with the current culture, so the date string is
            // expected in French order, with the day before the month.
            Thread.CurrentThread.CurrentCulture = culture;
            //Vérifier saisies
            foreach (var Objet in Objets)
            {
                // The first failing check ends the call with one GNE0001 entry that names the
                // missing field, and later items are not examined. For example, an item with
                // TYPEOPERATION "2" and an empty id_mention returns the "id_mention" message.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                // TYPEOPERATION selects which fields are required by the checks that follow, so it
                // must be present before those checks run.
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                // Operation codes "1" and "2" both require Re_Idreponse and id_mention. Code "1"
                // is also caught by the "0"/"1" checks below, so it needs all six of those fields.
                if (String.IsNullOrEmpty(Objet.Re_Idreponse) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Re_Idreponse";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                if (String.IsNullOrEmpty(Objet.id_mention) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_mention";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                // Operation codes "0" and "1" require id_sujet, id_utilisateur, Re_date and
                // Re_Note. Other codes skip these checks.
                if (String.IsNullOrEmpty(Objet.id_sujet) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                if (String.IsNullOrEmpty(Objet.id_utilisateur) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                if (String.IsNullOrEmpty(Objet.Re_date) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Re_date";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                if (String.IsNullOrEmpty(Objet.Re_Note) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Re_Note";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
                // Only operation code "4" requires id_utilisateurCorrecteur. Codes that match none
                // of the conditions, such as "3", pass validation with no field checks at all.
                if (String.IsNullOrEmpty(Objet.id_utilisateurCorrecteur) && Objet.clsObjetEnvoi.TYPEOPERATION == "4")
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat() ;
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateurCorrecteur";
                    r_AList.Add(r_A);
                    return r_AList[0];
                }
            }
            // Set by either catch block. Together with OR.OR_BOOLEEN, it decides the flag passed
            // to pvgTerminerTransaction and which list entry is returned.
            bool vlbErreur = false;
            //Traiter donnees
            try
            {
                //Info : Demarrer une transaction
                this.clsDonnee.pvgDemarrerTransaction();
                //Info : Traitement par lot
                foreach (var Objet in Objets)
                {                   
                    // The fresh OE sent to the BLL carries none of the settings read at the top,
                    // because the key and user already travel through clsDonnee.
                    OE = new clsObjetEnvoi();
                   
                    clsSujetsreponseWSBLL clsSujetsreponseWSBLL = new clsSujetsreponseWSBLL();
                    BOJ.clsSujetsreponse clsSujetsreponse = new BOJ.clsSujetsreponse(); 
                                                    
                    clsSujetsreponse.Re_Idreponse = Objet.Re_Idreponse;

                    clsSujetsreponse.id_sujet = Objet.id_sujet;

                    clsSujetsreponse.id_utilisateur = Objet.id_utilisateur;

                    clsSujetsreponse.Re_media = Objet.Re_media;

                    clsSujetsreponse.id_utilisateurCorrecteur = Objet.id_utilisateurCorrecteur;

                    // Re_date is left at its default when the string is empty, which only happens
                    // for codes other than "0" and "1". An unparsable string throws a
                    // FormatException, which the general catch block turns into an error entry.
                    if (!String.IsNullOrEmpty(Objet.Re_date))
                        clsSujetsreponse.Re_date = DateTime.Parse (Objet.Re_date);

                    clsSujetsreponse.Re_Note = Objet.Re_Note;

                    clsSujetsreponse.id_mention = Objet.id_mention;


                    // The operation code is copied onto the business object, so the same
                    // pvgMiseajour call serves every operation kind.
                    clsSujetsreponse.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;
  
                    // The BLL result is stored in the shared OR, whose OR_BOOLEEN and OR_STRING
                    // are read right after. OR is reused for every item, so after the loop it
                    // holds only the last item's outcome.
                    OR.SetValue(true, clsSujetsreponseWSBLL.pvgMiseajour(this.clsDonnee, clsSujetsreponse, OE), "Opération effectuée avec succès !!!");

                    // A successful item adds an entry whose Re_Idreponse is taken from
                    // OR.OR_STRING. A failed item adds nothing, and the loop moves on to the next
                    // item.
                    if (OR.OR_BOOLEEN)
                    {
                        clsSujetsreponse r_A = new clsSujetsreponse();                                                                
                        r_A.Re_Idreponse = OR.OR_STRING;
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        r_A.clsResultat.SL_RESULTAT = "TRUE";
                        r_A.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        r_AList.Add(r_A);

                    }
                }                
            }
            catch (SqlException ex)
            {
                // Any entries from items already processed stay in the list. The error entry goes
                // at the end, and the return statement relies on that position when vlbErreur is
                // true.
                vlbErreur = true;
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            catch (Exception ex)
            {
                vlbErreur = true;
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat(); 
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            finally
            {
                // Passes true when the last item's call reported failure or an exception was
                // caught, and false otherwise. An earlier item that failed without throwing does
                // not change this flag.
                this.clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN || vlbErreur);
            }
            // On error this returns the last entry, which is the exception entry; otherwise it
            // returns the first success. For example, with three items where the third throws, the
            // list is [success, success, error] and index 2 is returned. When every item succeeds,
            // only the first item's Re_Idreponse reaches the caller. An empty Objets list produces
            // no entries, so the GNE0001 "Objets" response is built instead.
            return r_AList.Count > 0 ? r_AList[vlbErreur ? r_AList.Count - 1 : 0] : new clsSujetsreponse { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }



        /// <summary>
        /// Runs one query per request and concatenates all the resulting rows into a single list.
        /// Each request also adds a "not found" entry when it yields nothing, so one list can mix
        /// data entries with GNE0280 entries.
        /// </summary>
        public List<clsSujetsreponse> pvgListeSujetReponse(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            //Variable
            clsObjetRetour OR = new clsObjetRetour();
            //Variable
            clsObjetEnvoi OE = new clsObjetEnvoi();
            // Same setup as the save operation: the key and user go into clsDonnee, and the
            // culture is set before any data is read.
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Assigner la clé de cryptage et l'utilisateur
            this.clsDonnee.vogCleCryptage = OE.OE_D;
            this.clsDonnee.vogUtilisateur = OE.OE_X;
            //Declarer valeur par valeur
            List<clsSujetsreponse> r_AList = new List<clsSujetsreponse>();
            //Convertir la culture au format fr-FR
            CultureInfo culture = new CultureInfo("fr-FR");
            // Under fr-FR, a DateTime column converted with ToString below is formatted with the
            // French date pattern.
            Thread.CurrentThread.CurrentCulture = culture;
            //Vérifier saisies
            foreach (var Objet in Objets)
            {
                // Only the presence of clsObjetEnvoi and TYPEOPERATION is checked here. The
                // TYPEOPERATION value is not passed to the BLL by this method. A failure returns a
                // one-entry list before the transaction is started.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    r_AList.Add(r_A);
                    return r_AList;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    r_AList.Add(r_A);
                    return r_AList;
                }
            }
            //Traiter donnees
            try
            {
                //Info : Demarrer une transaction
                this.clsDonnee.pvgDemarrerTransaction();
                //Info : Traitement par lot
                foreach (var Objet in Objets)
                {

                    // Each request gets its own OE carrying only its OE_PARAM, so the filter of
                    // one request does not carry over to the next.
                    OE = new clsObjetEnvoi();
                    clsSujetsreponseWSBLL clsSujetsreponseWSBLL = new clsSujetsreponseWSBLL();
                    OE.OE_PARAM = Objet.OE_PARAM;
                    // The returned data set is read from OR.OR_DATASET, and only its first table
                    // is used.
                    OR.SetValue(true, clsSujetsreponseWSBLL.pvgChargerDansDataSet(this.clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN)
                    {
                        // An empty first table adds one GNE0280 entry instead of throwing, and the
                        // loop continues with the next request.
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow item in OR.OR_DATASET.Tables[0].Rows)
                            {
                                clsSujetsreponse r_A = new clsSujetsreponse();
                                r_A.clsResultat = new DTO.Common.clsResultat();
                                // Each column is converted with ToString, so a database null
                                // becomes an empty string rather than a null field in the DTO.
                                r_A.Re_Idreponse = item["Re_Idreponse"].ToString();
                                r_A.id_sujet = item["id_sujet"].ToString();
                                r_A.id_utilisateur = item["id_utilisateur"].ToString();
                                r_A.Re_media = item["Re_media"].ToString();
                                r_A.id_utilisateurCorrecteur = item["id_utilisateurCorrecteur"].ToString();
                                r_A.Re_date = item["Re_date"].ToString();
                                r_A.Re_Note = item["Re_Note"].ToString();
                                r_A.id_mention = item["id_mention"].ToString();
    
    
                                r_A.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                r_A.clsResultat.SL_RESULTAT = "TRUE";
                                r_A.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                r_AList.Add(r_A);
                            }
                        }
                        else
                        {
                            // Both the empty-table case and the failed-call case add the same
                            // GNE0280 "Aucun élément trouvé" entry, so callers cannot tell them
                            // apart from the result alone.
                            clsSujetsreponse r_A = new clsSujetsreponse();
                            r_A.clsResultat = new DTO.Common.clsResultat();
                            r_A.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            r_A.clsResultat.SL_RESULTAT = "FALSE";
                            r_A.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            r_AList.Add(r_A);
                        }
                    }
                    else
                    {
                        clsSujetsreponse r_A = new clsSujetsreponse();
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        r_A.clsResultat.SL_RESULTAT = "FALSE";
                        r_A.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        r_AList.Add(r_A);
                    }
                }
                
            }
            catch (SqlException ex)
            {
                // Rows already collected stay in the list, and the error entry is appended after
                // them. Error entries set no SL_CODEMESSAGE, only SL_RESULTAT "FALSE" and the
                // exception message.
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            catch (Exception ex)
            {
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            finally
            {
                // Unlike the save operation, this flag depends only on the last request's
                // OR.OR_BOOLEEN and not on whether an exception was caught.
                this.clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // The caller receives every entry in order of processing, so it has to inspect each
            // entry's clsResultat rather than only the first.
            return r_AList;
        }

        /// <summary>
        /// Works the same way as pvgListeSujetReponse but calls the combo query, and fills only
        /// Re_Idreponse and id_sujet in each entry.
        /// </summary>
        public List<clsSujetsreponse> pvgListeSujetReponseCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            //Variable
            clsObjetRetour OR = new clsObjetRetour();
            //Variable
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Assigner la clé de cryptage et l'utilisateur
            this.clsDonnee.vogCleCryptage = OE.OE_D;
            this.clsDonnee.vogUtilisateur = OE.OE_X;
            //Declarer valeur par valeur
            List<clsSujetsreponse> r_AList = new List<clsSujetsreponse>();
            //Convertir la culture au format fr-FR
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            //Vérifier saisies
            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    r_AList.Add(r_A);
                    return r_AList;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujetsreponse r_A = new clsSujetsreponse();
                    r_A.clsResultat = new DTO.Common.clsResultat();
                    r_A.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    r_A.clsResultat.SL_RESULTAT = "FALSE";
                    r_A.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    r_AList.Add(r_A);
                    return r_AList;
                }
            }
            //Traiter donnees
            try
            {
                //Info : Demarrer une transaction
                this.clsDonnee.pvgDemarrerTransaction();
                //Info : Traitement par lot
                foreach (var Objet in Objets)
                {

                    OE = new clsObjetEnvoi();
                    clsSujetsreponseWSBLL clsSujetsreponseWSBLL = new clsSujetsreponseWSBLL();
                    OE.OE_PARAM = Objet.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo is expected to return a first table with
                    // Re_Idreponse and id_sujet columns. A missing column would throw, and the
                    // throw would be reported through the catch blocks.
                    OR.SetValue(true, clsSujetsreponseWSBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN)
                    {
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow item in OR.OR_DATASET.Tables[0].Rows)
                            {
                                clsSujetsreponse r_A = new clsSujetsreponse();
                                r_A.clsResultat = new DTO.Common.clsResultat();
                                // All other DTO fields stay at their defaults, so the entries are
                                // suited only to identifier and subject lookups.
                                r_A.Re_Idreponse = item["Re_Idreponse"].ToString();
                                r_A.id_sujet = item["id_sujet"].ToString();
    
                                r_A.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                r_A.clsResultat.SL_RESULTAT = "TRUE";
                                r_A.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                r_AList.Add(r_A);
                            }
                        }
                        else
                        {
                            clsSujetsreponse r_A = new clsSujetsreponse();
                            r_A.clsResultat = new DTO.Common.clsResultat();
                            r_A.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            r_A.clsResultat.SL_RESULTAT = "FALSE";
                            r_A.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            r_AList.Add(r_A);
                        }
                    }
                    else
                    {
                        clsSujetsreponse r_A = new clsSujetsreponse();
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        r_A.clsResultat.SL_RESULTAT = "FALSE";
                        r_A.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        r_AList.Add(r_A);
                    }
                }
                
            }
            catch (SqlException ex)
            {
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            catch (Exception ex)
            {
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            finally
            {
                this.clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            return r_AList;
        }

        /// <summary>
        /// Records a response from values held in clsDeclaration's arrays, taking the first element
        /// of each, with operation code "0". It takes no parameters and returns one DTO describing
        /// the outcome.
        /// </summary>
        public clsSujetsreponse pvgUPloadFileSujetReponseDoc()
        {
            //Variable
            clsObjetRetour OR = new clsObjetRetour();
            //Variable
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Assigner la clé de cryptage et l'utilisateur
            this.clsDonnee.vogCleCryptage = OE.OE_D;
            this.clsDonnee.vogUtilisateur = OE.OE_X;
            //Declarer valeur par valeur
            List<clsSujetsreponse> r_AList = new List<clsSujetsreponse>();
            //Convertir la culture au format fr-FR
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            //Traiter donnees
            try
            {
                //Info : Demarrer une transaction
                this.clsDonnee.pvgDemarrerTransaction();
                // A fresh OE is passed to the BLL; the key and user set above reach it through
                // clsDonnee.
                OE = new clsObjetEnvoi();
                clsSujetsreponseWSBLL clsSujetsreponseWSBLL = new clsSujetsreponseWSBLL();

                BOJ.clsSujetsreponse clsSujetsreponse = new BOJ.clsSujetsreponse();

                // This if statement governs only the next line. The braced block that follows
                // always runs, so Re_Idreponse taken from id_qr can be overwritten by
                // clsDeclaration.Re_Idreponse further down.
                if (clsDeclaration.id_qr != null)
                    clsSujetsreponse.Re_Idreponse = clsDeclaration.id_qr[0];
                {
                    // Whether Re_media is set depends on DOCUMENT_FICHIER being non-null, but the
                    // value comes from NomRe_media's first entry. Both arrays must therefore be
                    // filled together.
                    if (clsDeclaration.DOCUMENT_FICHIER != null)
                        clsSujetsreponse.Re_media = clsDeclaration.NomRe_media[0];

                    // When both id_qr and Re_Idreponse are set, this later assignment wins.
                    if (clsDeclaration.Re_Idreponse != null)
                        clsSujetsreponse.Re_Idreponse = clsDeclaration.Re_Idreponse[0];

                    if (clsDeclaration.id_sujet != null)
                        clsSujetsreponse.id_sujet = clsDeclaration.id_sujet[0];

                    if (clsDeclaration.id_utilisateur != null)
                        clsSujetsreponse.id_utilisateur = clsDeclaration.id_utilisateur[0];

                    if (clsDeclaration.id_utilisateurCorrecteur != null)
                        clsSujetsreponse.id_utilisateurCorrecteur = clsDeclaration.id_utilisateurCorrecteur[0];

                    // Parsed under the fr-FR culture set above. A bad string throws, and the
                    // general catch block turns the exception into the returned error entry.
                    if (clsDeclaration.Re_date != null)
                        clsSujetsreponse.Re_date = DateTime.Parse(clsDeclaration.Re_date[0]);

                    if (clsDeclaration.Re_Note != null)
                        clsSujetsreponse.Re_Note = clsDeclaration.Re_Note[0];

                    // Code "0" sends this through the same pvgMiseajour path that the batch save
                    // uses. That path's required-field checks do not run here, so any field can
                    // reach the BLL unset.
                    clsSujetsreponse.TYPEOPERATION = "0";

                    // Unlike the batch save, this operation adds an explicit GNE0284 entry when
                    // OR_BOOLEEN is false.
                    OR.SetValue(true, clsSujetsreponseWSBLL.pvgMiseajour(this.clsDonnee, clsSujetsreponse, OE), "Opération effectuée avec succès !!!");

                    if (OR.OR_BOOLEEN)
                    {
                        clsSujetsreponse r_A = new clsSujetsreponse();                                                                
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        r_A.clsResultat.SL_RESULTAT = "TRUE";
                        r_A.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        r_AList.Add(r_A);
                    }
                    else
                    {
                        // GNE0284 marks a BLL call that returned without success but did not
                        // throw.
                        clsSujetsreponse r_A = new clsSujetsreponse();
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "GNE0284";
                        r_A.clsResultat.SL_RESULTAT = "FALSE";
                        r_A.clsResultat.SL_MESSAGE = "Operation non effectuee !!!";
                        r_AList.Add(r_A);
                    }                 
                }
            }
            catch (SqlException ex)
            {
                // An exception can occur only before an entry has been added in the try block, so
                // this catch block still leaves exactly one entry in the list.
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            catch (Exception ex)
            {
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            finally
            {
                // The flag is true when the single call failed or never completed.
                this.clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // Exactly one entry exists at this point, whether from the success branch, the GNE0284
            // branch or a catch block, so index 0 is always present.
            return r_AList[0];
        }

        /// <summary>
        /// Follows the same path as pvgUPloadFileSujetReponseDoc but also copies id_mention and
        /// sends operation code "5" instead of "0".
        /// </summary>
        public clsSujetsreponse pvgUPloadFileSujetReponseCorrectionDoc()
        {
            //Variable
            clsObjetRetour OR = new clsObjetRetour();
            //Variable
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            //Assigner la clé de cryptage et l'utilisateur
            this.clsDonnee.vogCleCryptage = OE.OE_D;
            this.clsDonnee.vogUtilisateur = OE.OE_X;
            //Declarer valeur par valeur
            List<clsSujetsreponse> r_AList = new List<clsSujetsreponse>();
            //Convertir la culture au format fr-FR
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            //Traiter donnees
            try
            {
                //Info : Demarrer une transaction
                this.clsDonnee.pvgDemarrerTransaction();
                OE = new clsObjetEnvoi();
                clsSujetsreponseWSBLL clsSujetsreponseWSBLL = new clsSujetsreponseWSBLL();

                BOJ.clsSujetsreponse clsSujetsreponse = new BOJ.clsSujetsreponse();

                // As in the other upload operation, this if statement covers only the next line,
                // and the block below always runs.
                if (clsDeclaration.id_qr != null)
                    clsSujetsreponse.Re_Idreponse = clsDeclaration.id_qr[0];
                {
                    if (clsDeclaration.DOCUMENT_FICHIER != null)
                        clsSujetsreponse.Re_media = clsDeclaration.NomRe_media[0];

                    if (clsDeclaration.Re_Idreponse != null)
                        clsSujetsreponse.Re_Idreponse = clsDeclaration.Re_Idreponse[0];

                    if (clsDeclaration.id_sujet != null)
                        clsSujetsreponse.id_sujet = clsDeclaration.id_sujet[0];

                    if (clsDeclaration.id_utilisateur != null)
                        clsSujetsreponse.id_utilisateur = clsDeclaration.id_utilisateur[0];

                    if (clsDeclaration.id_utilisateurCorrecteur != null)
                        clsSujetsreponse.id_utilisateurCorrecteur = clsDeclaration.id_utilisateurCorrecteur[0];

                    if (clsDeclaration.Re_date != null)
                        clsSujetsreponse.Re_date = DateTime.Parse(clsDeclaration.Re_date[0]);

                    if (clsDeclaration.Re_Note != null)
                        clsSujetsreponse.Re_Note = clsDeclaration.Re_Note[0];

                    // id_mention is the one field this operation adds to the values read by the
                    // plain upload.
                    if (clsDeclaration.id_mention != null)
                        clsSujetsreponse.id_mention = clsDeclaration.id_mention[0];

                    // Code "5" is passed to pvgMiseajour, which handles this record under a
                    // different operation kind from the plain upload's "0".
                    clsSujetsreponse.TYPEOPERATION = "5";

                    OR.SetValue(true, clsSujetsreponseWSBLL.pvgMiseajour(this.clsDonnee, clsSujetsreponse, OE), "Opération effectuée avec succès !!!");

                    if (OR.OR_BOOLEEN)
                    {
                        clsSujetsreponse r_A = new clsSujetsreponse();                                                                
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        r_A.clsResultat.SL_RESULTAT = "TRUE";
                        r_A.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        r_AList.Add(r_A);
                    }
                    else
                    {
                        clsSujetsreponse r_A = new clsSujetsreponse();
                        r_A.clsResultat = new DTO.Common.clsResultat();
                        r_A.clsResultat.SL_CODEMESSAGE = "GNE0284";
                        r_A.clsResultat.SL_RESULTAT = "FALSE";
                        r_A.clsResultat.SL_MESSAGE = "Operation non effectuee !!!";
                        r_AList.Add(r_A);
                    }                 
                }
            }
            catch (SqlException ex)
            {
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            catch (Exception ex)
            {
                clsSujetsreponse r_A = new clsSujetsreponse();
                r_A.clsResultat = new DTO.Common.clsResultat();
                r_A.clsResultat.SL_RESULTAT = "FALSE";
                r_A.clsResultat.SL_MESSAGE = ex.Message;
                r_AList.Add(r_A);
            }
            finally
            {
                this.clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // A single entry is guaranteed here, for the same reasons as in the plain upload
            // operation.
            return r_AList[0];
        }

        #endregion      

     

        
    }

}
