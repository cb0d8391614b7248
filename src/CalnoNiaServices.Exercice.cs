/*
 * Runs three service operations on exercise records, all built the same way. Each one copies two
 * AppSettings values into the shared clsDonnee and switches the thread culture to fr-FR. It then
 * checks every incoming object, starts a transaction on clsDonnee, calls one clsExerciceWSBLL
 * method per object and ends the transaction in a finally block. pvgMajExercice turns each DTO
 * into a BOJ clsExercice, passes it to pvgMiseajour and returns a single clsExercice whose
 * clsResultat reports the outcome. pvgListeExercice and pvgListeExerciceCombo pass each object's
 * OE_PARAM to a loader, turn the rows of the first DataSet table into DTOs and return every entry
 * they collected.
 */
using TelnoVex.DTO;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TelnoVex.BOJ;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Configuration;
using clsExercice = TelnoVex.DTO.clsExercice;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;


namespace TelnoVex.WCF
{   
    public partial class CalnoNiaServices : ICalnoNiaServices {
        /// <summary>
        /// Works in two passes over Objets. The first pass only validates and can return before any
        /// transaction starts. The second pass writes every object inside one transaction. The
        /// caller always gets exactly one clsExercice: the first validation error, the caught
        /// exception, the first success entry, or a missing-input entry.
        /// </summary>
        public clsExercice pvgMajExercice(List<clsExercice> Objets)
        {
            // One clsRetour is reused for every object in the write loop, so its OR_BOOLEEN
            // reflects the most recent SetValue call, and the finally block reads that value.
            clsObjetRetour clsRetour = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();
            // AppSettings returns null for a key that is absent from configuration. The two values
            // are moved onto clsDonnee straight away because clsEnvoi is replaced with a new
            // object for each item in the write loop.
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
             clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsExercice> liste = new List<clsExercice>();

            
             // The culture is set before any parsing, so every DateTime.Parse in the write loop
             // reads dates in fr-FR format.
             System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
             System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Validation runs over the whole batch before the transaction opens. One bad object
            // therefore rejects the batch before any object is written.
            foreach (var Objet in Objets)
            {

                // liste is still empty at this point, so liste[0] is the error just added. That
                // holds for every early return in this loop.
                if (Objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsExercice();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";                    
                    erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(erreur);
                    return liste[0];
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsExercice();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";                    
                    erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(erreur);
                    return liste[0];
                }
                

                 // Types "0", "1" and "2" require the antenna code. Any other non-empty type, such
                 // as "3", passes every field check below even when all fields are empty.
                 if (string.IsNullOrEmpty(Objet.AN_CODEANTENNE)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"||Objet.clsObjetEnvoi.TYPEOPERATION=="2"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 // The agent code is required only for types "0" and "1". Type "2" may omit it.
                 if (string.IsNullOrEmpty(Objet.AG_CODEAGENT)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 // Type "2" needs only the antenna code and the exercise code, the two values
                 // later placed in OE_PARAM.
                 if (string.IsNullOrEmpty(Objet.EX_EXERCICE)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"||Objet.clsObjetEnvoi.TYPEOPERATION=="2"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_EXERCICE";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 // The checks run in a fixed order and the first missing field decides the
                 // message. For example, a type "1" object with no JT_DATEJOURNEETRAVAIL and no
                 // EX_DATEFIN reports only JT_DATEJOURNEETRAVAIL.
                 if (string.IsNullOrEmpty(Objet.JT_DATEJOURNEETRAVAIL)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! JT_DATEJOURNEETRAVAIL";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DATEDEBUT)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEDEBUT";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DATEFIN)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEFIN";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DESCEXERCICE)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DESCEXERCICE";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DATEDEBUTBILAN)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEDEBUTBILAN";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DATEFINBILAN)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATEFINBILAN";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_ETATEXERCICE)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_ETATEXERCICE";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DOUBLEEXERCICE)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DOUBLEEXERCICE";
                     liste.Add(erreur);
                     return liste[0];
                 }
                

                 if (string.IsNullOrEmpty(Objet.EX_DATESAISIE)&& (Objet.clsObjetEnvoi.TYPEOPERATION=="0"||Objet.clsObjetEnvoi.TYPEOPERATION=="1"))
                 {
                     var erreur = new clsExercice();
                     erreur.clsResultat = new clsResultat();
                     erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     erreur.clsResultat.SL_RESULTAT = "FALSE";
                     erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! EX_DATESAISIE";
                     liste.Add(erreur);
                     return liste[0];
                 }
                
            }

            // Records that one of the catch blocks ran. The finally block can then report failure
            // even when OR_BOOLEEN is still true from an earlier object.
            bool vlbErreur = false;
            try
            {
                // The transaction opens only after validation passes. All objects share it, and it
                // is closed in the finally block whether the loop completes or throws.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Objet in Objets)
                {
                     // Each object gets a fresh clsEnvoi that carries only OE_PARAM. The
                     // configuration values already sit on clsDonnee.
                     clsEnvoi = new clsObjetEnvoi();
                     var clsExerciceWSBLL = new clsExerciceWSBLL();
                     var clsExerciceBOJ = new TelnoVex.BOJ.clsExercice();

                     // AG_CODEAGENT is copied onto the BOJ but is not part of OE_PARAM below.
                     clsExerciceBOJ.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                     clsExerciceBOJ.AG_CODEAGENT = Objet.AG_CODEAGENT;
                     clsExerciceBOJ.EX_EXERCICE = Objet.EX_EXERCICE;
                     // DateTime.Parse reads the string using the fr-FR culture set above, so
                     // day/month order and separators must match that culture. Type "2" is not
                     // required to send this or the other date fields checked earlier. An empty
                     // value is not parsed, and the field keeps its default.
                     if (!string.IsNullOrEmpty(Objet.JT_DATEJOURNEETRAVAIL)) clsExerciceBOJ.JT_DATEJOURNEETRAVAIL = DateTime.Parse(Objet.JT_DATEJOURNEETRAVAIL);
                     if (!string.IsNullOrEmpty(Objet.EX_DATEDEBUT)) clsExerciceBOJ.EX_DATEDEBUT = DateTime.Parse(Objet.EX_DATEDEBUT);
                     if (!string.IsNullOrEmpty(Objet.EX_DATEFIN)) clsExerciceBOJ.EX_DATEFIN = DateTime.Parse(Objet.EX_DATEFIN);
                     clsExerciceBOJ.EX_DESCEXERCICE = Objet.EX_DESCEXERCICE;
                     if (!string.IsNullOrEmpty(Objet.EX_DATEDEBUTBILAN)) clsExerciceBOJ.EX_DATEDEBUTBILAN = DateTime.Parse(Objet.EX_DATEDEBUTBILAN);
                     if (!string.IsNullOrEmpty(Objet.EX_DATEFINBILAN)) clsExerciceBOJ.EX_DATEFINBILAN = DateTime.Parse(Objet.EX_DATEFINBILAN);
                     clsExerciceBOJ.EX_ETATEXERCICE = Objet.EX_ETATEXERCICE;
                     clsExerciceBOJ.EX_DOUBLEEXERCICE = Objet.EX_DOUBLEEXERCICE;
                     if (!string.IsNullOrEmpty(Objet.EX_DATESAISIE)) clsExerciceBOJ.EX_DATESAISIE = DateTime.Parse(Objet.EX_DATESAISIE);
                                          
                     // The operation type is carried on the BOJ, not on clsEnvoi, so pvgMiseajour
                     // receives it through clsExerciceBOJ.
                     clsExerciceBOJ.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                    // OE_PARAM holds the antenna code first and the exercise code second. For type
                    // "2" these are the only fields validation required.
                    clsEnvoi.OE_PARAM = new string[]{clsExerciceBOJ.AN_CODEANTENNE, clsExerciceBOJ.EX_EXERCICE};

                     // The value returned by pvgMiseajour is stored through SetValue together with
                     // the success text, and OR_BOOLEEN is then read from clsRetour.
                     clsRetour.SetValue(true, clsExerciceWSBLL.pvgMiseajour(clsDonnee, clsExerciceBOJ, clsEnvoi), "Opération effectuée avec succès !!!");

                     // Each object that ends with OR_BOOLEEN true adds one success entry. For
                     // example, three successful objects give three identical entries, of which
                     // only the first is returned.
                     if (clsRetour.OR_BOOLEEN)
                     {
                         var erreur = new clsExercice();
                         erreur.clsResultat = new clsResultat();
                         erreur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                         erreur.clsResultat.SL_RESULTAT = "TRUE";
                         erreur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                         liste.Add(erreur);
                     }
                }

            }
            catch (SqlException ex)
            {
                // Leaving the try ends the foreach, so objects after the one that threw are never
                // sent. Unlike validation errors, no SL_CODEMESSAGE is set on this entry.
                vlbErreur = true;
                var erreur = new clsExercice();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                liste.Insert(0, erreur);
            }
            catch (Exception ex)
            {
                // Catches everything SqlException does not, including the FormatException that
                // DateTime.Parse throws for a date string fr-FR cannot read.
                vlbErreur = true;
                var erreur = new clsExercice();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                liste.Insert(0, erreur);
 
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN. OR_BOOLEEN starts false and only
                // SetValue at the update step changes it, so if an exception is thrown before any
                // object reaches that step, the transaction ends with true. If a later object
                // throws after an earlier one succeeded, it also ends with true. What each flag value
                // means is decided inside pvgTerminerTransaction.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN || vlbErreur);

            }

            // Only the first entry is returned. When an object throws, its exception entry is
            // placed first, ahead of any success entries. An empty Objets list never enters either loop, so liste stays
            // empty and is answered as missing input.
            return liste.Count > 0 ? liste[0] : new clsExercice { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        
	    /// <summary>
	    /// Loads exercise rows for each object's OE_PARAM and returns all of them in one list. A
	    /// result entry is added for each object that finds no rows, and an error entry is added if
	    /// an exception is caught.
	    /// </summary>
	    public List<clsExercice> pvgListeExercice(List<clsObjetEnvoiListe> Objets) {
                            
            // As in pvgMajExercice, one clsRetour is shared across the loop, so the finally block
            // sees the OR_BOOLEEN of the last load that completed.
            clsObjetRetour clsRetour = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
             clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;
            List<clsExercice> liste = new List<clsExercice>();

            
             // The fr-FR culture affects culture-sensitive conversions below, such as the ToString
             // calls on row values.
             System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
             System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Only clsObjetEnvoi and TYPEOPERATION are checked. OE_PARAM is passed to the loader
            // without any check here.
            foreach (var Objet in Objets)
            {

                if (Objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsExercice();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";                    
                    erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(erreur);
                    // liste is empty until this point, so the caller receives a list holding only
                    // this error.
                    return liste;
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsExercice();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";                    
                    erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(erreur);
                    return liste;
                }
            }
            
            try
            {
                // The reads also run inside a transaction on clsDonnee, which the finally block
                // ends.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Objet in Objets)
                {
                     clsEnvoi = new clsObjetEnvoi();
                     var clsExerciceWSBLL = new clsExerciceWSBLL();
                    
                    // The caller's OE_PARAM array is passed to the loader as is.
                    clsEnvoi.OE_PARAM = Objet.OE_PARAM;

                     // The result of pvgChargerDansDataSet is stored through SetValue, and the
                     // rows are then read from OR_DATASET.
                     clsRetour.SetValue(true, clsExerciceWSBLL.pvgChargerDansDataSet(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");

                     if (clsRetour.OR_BOOLEEN)
                     {
                         
                         // Only the first table is read. An object with no rows adds one GNE0280
                         // entry, so two objects returning two rows and zero rows produce three
                         // entries.
                         if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                         {
                             foreach (System.Data.DataRow dr in clsRetour.OR_DATASET.Tables[0].Rows)
                             {

                                 var erreur = new clsExercice();
                                 erreur.clsResultat = new clsResultat();
                                   
                                 // A database NULL becomes an empty string here, because
                                 // DBNull.ToString returns "".
                                 erreur.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                 erreur.EX_EXERCICE = dr["EX_EXERCICE"].ToString();
                                 // Each date column is turned into its string form and then passed
                                 // through pvgFormaterDate before being placed on the DTO.
                                 erreur.JT_DATEJOURNEETRAVAIL = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["JT_DATEJOURNEETRAVAIL"].ToString());
                                 erreur.EX_DATEDEBUT = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEDEBUT"].ToString());
                                 erreur.EX_DATEFIN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEFIN"].ToString());
                                 erreur.EX_DESCEXERCICE = dr["EX_DESCEXERCICE"].ToString();
                                 erreur.EX_DATEDEBUTBILAN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEDEBUTBILAN"].ToString());
                                 erreur.EX_DATEFINBILAN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATEFINBILAN"].ToString());
                                 erreur.EX_ETATEXERCICE = dr["EX_ETATEXERCICE"].ToString();
                                 erreur.EX_DOUBLEEXERCICE = dr["EX_DOUBLEEXERCICE"].ToString();
                                 erreur.EX_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["EX_DATESAISIE"].ToString());
                                    
                                // The variable erreur holds success rows too. Each row carries its
                                // own SUCCESS result, so every entry reports an outcome.
                                erreur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                erreur.clsResultat.SL_RESULTAT = "TRUE";
                                erreur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                 liste.Add(erreur);
                             }
                         }
                         else
                         {
                             var erreur = new clsExercice();
                             erreur.clsResultat = new clsResultat();
                             erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                             erreur.clsResultat.SL_RESULTAT = "FALSE";
                             erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                             liste.Add(erreur);
                         }
                     }
                     else
                     {
                         // A load that leaves OR_BOOLEEN false gets the same GNE0280 entry as an
                         // empty table, so the caller cannot tell the two cases apart.
                         var erreur = new clsExercice();
                         erreur.clsResultat = new clsResultat();
                         erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                         erreur.clsResultat.SL_RESULTAT = "FALSE";
                         erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                         liste.Add(erreur);
                     }
                    
                    
                     
            }
            }
            catch (SqlException ex)
            {
                var erreur = new clsExercice();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                // The error is appended at the end, so rows already collected for earlier objects
                // stay ahead of it in the returned list.
                liste.Add(erreur);
            }
            catch (Exception ex)
            {   
                var erreur = new clsExercice();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(erreur);
 
            }
            finally
            {
                // No error flag is used here. A failed load whose earlier object left OR_BOOLEEN
                // true passes false, while an exception before any SetValue call passes true.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);

            }
            // An empty Objets list skips both loops and returns an empty list, with no
            // missing-input entry as in pvgMajExercice.
            return liste;
        }
        
        
        /// <summary>
        /// Follows the same steps as pvgListeExercice but calls the combo loader and fills only the
        /// exercise code and start date of each returned entry.
        /// </summary>
        public List<clsExercice> pvgListeExerciceCombo(List<clsObjetEnvoiListe> Objets) {
            
            // The shared clsRetour holds the outcome of the last combo load, which the finally
            // block relies on.
            clsObjetRetour clsRetour = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
             clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;
            List<clsExercice> liste = new List<clsExercice>();

            
             System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
             System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Only clsObjetEnvoi and TYPEOPERATION are required. Any non-empty type is accepted.
            foreach (var Objet in Objets)
            {

                if (Objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsExercice();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";                    
                    erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(erreur);
                    return liste;
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsExercice();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";                    
                    erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(erreur);
                    return liste;
                }
            }
            
            try
            {
                // The transaction wraps all combo loads and is ended in the finally block.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Objet in Objets)
                {
                     clsEnvoi = new clsObjetEnvoi();
                     var clsExerciceWSBLL = new clsExerciceWSBLL();
                    
                    clsEnvoi.OE_PARAM = Objet.OE_PARAM;

                     // Uses pvgChargerDansDataSetPourCombo instead of pvgChargerDansDataSet. Its
                     // first table must provide EX_EXERCICE and EX_DATEDEBUT columns.
                     clsRetour.SetValue(true, clsExerciceWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");

                     if (clsRetour.OR_BOOLEEN)
                     {
                         
                         // No rows, or OR_BOOLEEN false, each add a single GNE0280 entry for that
                         // object.
                         if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                         {
                             foreach (System.Data.DataRow dr in clsRetour.OR_DATASET.Tables[0].Rows)
                             {

                                 var erreur = new clsExercice();
                                 erreur.clsResultat = new clsResultat();
                                   
                                 // Only two fields are filled. All other DTO fields keep the
                                 // defaults of a new clsExercice.
                                 erreur.EX_EXERCICE = dr["EX_EXERCICE"].ToString();
                                 // Unlike the list method, this value is not passed through
                                 // pvgFormaterDate. It arrives as the column's ToString form under
                                 // the fr-FR culture, and a database NULL becomes an empty string.
                                 erreur.EX_DATEDEBUT = dr["EX_DATEDEBUT"].ToString();
                                    
                                erreur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                erreur.clsResultat.SL_RESULTAT = "TRUE";
                                erreur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                 liste.Add(erreur);
                             }
                         }
                         else
                         {
                             var erreur = new clsExercice();
                             erreur.clsResultat = new clsResultat();
                             erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                             erreur.clsResultat.SL_RESULTAT = "FALSE";
                             erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                             liste.Add(erreur);
                         }
                     }
                     else
                     {
                         var erreur = new clsExercice();
                         erreur.clsResultat = new clsResultat();
                         erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                         erreur.clsResultat.SL_RESULTAT = "FALSE";
                         erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                         liste.Add(erreur);
                     }
                    
                    
                     
            }
            }
            catch (SqlException ex)
            {
                // Appended after any rows already collected. The loop stops, so later objects are
                // not loaded.
                var erreur = new clsExercice();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(erreur);
            }
            catch (Exception ex)
            {   
                var erreur = new clsExercice();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                liste.Add(erreur);
 
            }
            finally
            {
                // Ends the transaction with the negated OR_BOOLEEN of the last SetValue call,
                // following the same rule as pvgListeExercice.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);

            }
            // Returns every collected entry. An empty Objets list gives an empty list.
            return liste;
        }
        
	}
}
