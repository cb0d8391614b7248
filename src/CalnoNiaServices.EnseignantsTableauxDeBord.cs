/*
 * Serves four read operations, a full teacher list, a short teacher list for selection lists, an
 * administrator dashboard and a teacher dashboard, each turning result rows into DTOs that carry
 * their own clsResultat status. Every operation runs the same sequence: copy two app settings into
 * clsDonnee, switch the thread to French culture, check the whole batch, then open a transaction,
 * call a WSBLL loader once per request with that request's OE_PARAM, map the rows and end the
 * transaction in finally. Errors raised inside the try come back as items in the returned list, so
 * callers must check SL_RESULTAT on every element.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.ServiceModel;
using System.ServiceModel.Web;
using TelnoVex.WSTOOLS;
using System.Globalization;
using System.Threading;
using System.Configuration;
using TelnoVex.WSBLL;
using TelnoVex.DTO.Common;
using clsDate = WEB.WSTOOLS.clsDate;
using clsEnseignants = TelnoVex.DTO.clsEnseignants;
using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices 
    {

        #region ENSEIGNANT
        /// <summary>
        /// Returns one clsEnseignants per teacher row across all requests, in request order, each
        /// with its user attached in clsUtilisateurs. For example, two requests where the first
        /// loads 3 rows and the second loads none give 4 items: 3 SUCCESS entries followed by one
        /// GNE0280 entry. A null Objets throws NullReferenceException from the check loop, which
        /// runs outside the try. An empty Objets passes the check, opens and ends a transaction and
        /// returns an empty list.
        /// </summary>
        public List<clsEnseignants> pvgListeEnseignants(List<clsObjetEnvoiListe> Objets)
        {
            // One return object shared by all requests: only the OR_BOOLEEN left by the last
            // SetValue decides the flag passed when the transaction is ended in finally.
            clsObjetRetour lcloRetour = new clsObjetRetour();
            List<clsEnseignants> clsEnseignantsliste = new List<clsEnseignants>();

            clsObjetEnvoi lcloItem = new clsObjetEnvoi();

            // These settings are read again on every call. They reach the data layer only through
            // clsDonnee, because lcloItem is replaced by a fresh object for each request below and
            // that object does not carry them.
            lcloItem.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lcloItem.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is not local to this method, so these values stay set on it after the call
            // returns and are what the loaders below receive.
            clsDonnee.vogCleCryptage = lcloItem.OE_D;
            clsDonnee.vogUtilisateur = lcloItem.OE_X;

            CultureInfo ci = new CultureInfo("fr-FR");

            // The culture stays on the current thread after the method returns. It governs how
            // ToString renders the row values below, for example dates come out in day/month
            // order.
            Thread.CurrentThread.CurrentCulture = ci;

            // Checks the whole batch before any database work. The first request with a null
            // clsObjetEnvoi or an empty TYPEOPERATION makes the method return a single GNE0001
            // item, and no request is loaded. TYPEOPERATION is only checked here and is not passed
            // on to the loader.
            foreach (var Liste in Objets)
            {
                //CONTROLE

                if (Liste.clsObjetEnvoi == null)
                {
                    clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                    clsEnseignantsLocal.clsResultat = new clsResultat();
                    clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsEnseignantsliste.Add(clsEnseignantsLocal);

                    return clsEnseignantsliste;
                }

                // IsNullOrEmpty rejects null and zero-length values, but a TYPEOPERATION made only
                // of spaces passes this check.
                if (String.IsNullOrEmpty(Liste.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                    clsEnseignantsLocal.clsResultat = new clsResultat();
                    clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsEnseignantsliste.Add(clsEnseignantsLocal);
                    return clsEnseignantsliste;
                }
            }

            // Everything from here runs inside one transaction opened on clsDonnee. The finally
            // block ends it whether the loop completes or throws, passing the negation of the last
            // OR_BOOLEEN as its flag.
            try
            {
                //Demarrer la transaction
                clsDonnee.pvgDemarrerTransaction();

                // Second pass over the same requests, which are now known to pass the check.
                // Results of every request go into one list, so a caller can only match items to
                // requests by knowing each request's row count.
                foreach (var Liste in Objets)
                {
                    lcloItem = new clsObjetEnvoi();
                    clsEnseignantsWSBLL clsEnseignantsBLLLocal = new clsEnseignantsWSBLL();

                    // Only OE_PARAM is forwarded, and the array is handed over as the same
                    // reference, not a copy.
                    lcloItem.OE_PARAM = Liste.OE_PARAM;

                    // SetValue receives the loader's DataSet with a fixed success flag and
                    // message. If the loader throws, this call never runs and lcloRetour keeps
                    // whatever the previous request left in it, which is then the state finally
                    // uses.
                    lcloRetour.SetValue(true, clsEnseignantsBLLLocal.pvgChargerDansDataSet(clsDonnee, lcloItem), "Opération effectuée avec succès !!!");

                    if (lcloRetour.OR_BOOLEEN)
                    {
                        // Reading Tables[0] needs the loader to return at least one table. A
                        // DataSet with no tables, or a null one, throws here, and the generic
                        // catch turns that into an error item.
                        if (lcloRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in lcloRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                                clsEnseignantsLocal.clsResultat = new clsResultat();
                                // Each column is read by name and converted with ToString. A
                                // DBNull value becomes an empty string. A column missing from the
                                // result throws ArgumentException, which stops the remaining
                                // requests and adds one error item.
                                clsEnseignantsLocal.id_enseignant = Row["id_enseignant"].ToString();
                                clsEnseignantsLocal.id_utilisateur_enseignant = Row["id_utilisateur_enseignant"].ToString();
                                clsEnseignantsLocal.id_enseignement = Row["id_enseignement"].ToString();
                                clsEnseignantsLocal.id_matiere = Row["id_matiere"].ToString();
                                clsEnseignantsLocal.etablissement = Row["etablissement"].ToString();
                                clsEnseignantsLocal.id_experience = Row["id_experience"].ToString();
                                clsEnseignantsLocal.id_typepiece = Row["id_typepiece"].ToString();
                                clsEnseignantsLocal.num_piece = Row["num_piece"].ToString();
                                // The piece dates go through pvgFormaterDate after ToString, so
                                // that method receives the value as text rendered in the French
                                // culture set above.
                                clsEnseignantsLocal.date_delivrance_piece = clsDate.ClasseDate.pvgFormaterDate(Row["date_delivrance_piece"].ToString());
                                clsEnseignantsLocal.date_expiration_piece = clsDate.ClasseDate.pvgFormaterDate(Row["date_expiration_piece"].ToString());
                                clsEnseignantsLocal.fichier_piece = Row["fichier_piece"].ToString();
                                clsEnseignantsLocal.fichier_cv = Row["fichier_cv"].ToString();
                                // The top_ values are copied as text and are not interpreted here.
                                clsEnseignantsLocal.top_infos_perso = Row["top_infos_perso"].ToString();
                                clsEnseignantsLocal.top_piece = Row["top_piece"].ToString();
                                clsEnseignantsLocal.top_cv = Row["top_cv"].ToString();
                                clsEnseignantsLocal.top_diplome = Row["top_diplome"].ToString();
                                clsEnseignantsLocal.top_profil = Row["top_profil"].ToString();
                                clsEnseignantsLocal.top_publication = Row["top_publication"].ToString();
                                

                                // Each mapped row carries its own success status, so one list can
                                // mix SUCCESS items with GNE0280 or exception items coming from
                                // other requests.
                                clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsEnseignantsLocal.clsResultat.SL_RESULTAT = "TRUE";
                                clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                //RECUPRER L'UTILISATEUR 
                                clsObjetEnvoi lclItem = new clsObjetEnvoi();
                                // The user lookup uses its own send and return objects. Its
                                // outcome never touches lcloRetour and does not change how the
                                // transaction is ended.
                                clsObjetRetour lclRetour = new clsObjetRetour();
                                clsUtilisateursWSBLL lclBLL = new clsUtilisateursWSBLL();
                                // The single parameter is this teacher's
                                // id_utilisateur_enseignant. If that column was DBNull, the lookup
                                // is still sent, with an empty string.
                                lclItem.OE_PARAM = new string[]{ clsEnseignantsLocal.id_utilisateur_enseignant };
                                lclRetour.SetValue(true, lclBLL.pvgChargerDansDataSet(clsDonnee, lclItem), "Opération effectuée avec succès !!!");
                                // One user query runs per teacher row, so N teacher rows mean N
                                // extra queries inside the open transaction. An exception in any
                                // of them ends the whole loop through the outer catch.
                                if (lclRetour.OR_BOOLEEN)
                                {
                                    if (lclRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                                    {
                                        // If the lookup returns several rows, each pass replaces
                                        // clsEnseignantsLocal.clsUtilisateurs, so only the last
                                        // row is kept.
                                        foreach (DataRow Rowl in lclRetour.OR_DATASET.Tables[0].Rows)
                                        {
                                            clsUtilisateurs clsUtilisateurs = new clsUtilisateurs();
                                            // The empty object assigned here is replaced by the
                                            // filled one at the end of the same pass.
                                            clsEnseignantsLocal.clsUtilisateurs = new clsUtilisateurs();
                                            clsUtilisateurs.clsResultat = new clsResultat();
                                            clsUtilisateurs.id_utilisateur = Rowl["id_utilisateur"].ToString();
                                            clsUtilisateurs.identifiant = Rowl["identifiant"].ToString();
                                            clsUtilisateurs.nom_prenom = Rowl["nom_prenom"].ToString();
                                            clsUtilisateurs.date_naissance = clsDate.ClasseDate.pvgFormaterDate(Rowl["date_naissance"].ToString());
                                            clsUtilisateurs.telephone = Rowl["telephone"].ToString();
                                            clsUtilisateurs.email = Rowl["email"].ToString();
                                            clsUtilisateurs.telephone2 = Rowl["telephone2"].ToString();
                                            clsUtilisateurs.id_pays = Rowl["id_pays"].ToString();
                                            clsUtilisateurs.id_ville = Rowl["id_ville"].ToString();
                                            clsUtilisateurs.quartier = Rowl["quartier"].ToString();
                                            clsUtilisateurs.genre = Rowl["genre"].ToString();
                                            clsUtilisateurs.top_user = Rowl["top_user"].ToString();
                                            clsUtilisateurs.top_actif = Rowl["top_actif"].ToString();
                                            clsUtilisateurs.created_at = clsDate.ClasseDate.pvgFormaterDate(Rowl["created_at"].ToString());
                                            clsUtilisateurs.url_photo = Rowl["url_photo"].ToString();


                                            //RETOUR
                                            clsUtilisateurs.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                            clsUtilisateurs.clsResultat.SL_RESULTAT = "TRUE";
                                            clsUtilisateurs.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                            // This assignment is what links the mapped user to the
                                            // teacher. The earlier assignment only left an empty
                                            // placeholder.
                                            clsEnseignantsLocal.clsUtilisateurs = clsUtilisateurs;
                                        }
                                    }
                                    else
                                    {
                                        // When the user query returns no rows, the teacher item
                                        // keeps its SUCCESS status and only the nested
                                        // clsUtilisateurs reports GNE0280, so callers must check
                                        // both levels.
                                        clsUtilisateurs clsUtilisateurslocal = new clsUtilisateurs();
                                        clsEnseignantsLocal.clsUtilisateurs = new clsUtilisateurs();
                                        clsUtilisateurslocal.clsResultat = new clsResultat();
                                        clsUtilisateurslocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                        clsUtilisateurslocal.clsResultat.SL_RESULTAT = "FALSE";
                                        clsUtilisateurslocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                                        clsEnseignantsLocal.clsUtilisateurs = clsUtilisateurslocal;
                                    }
                                }
                                else
                                {
                                    // A false OR_BOOLEEN on the lookup gives the same nested
                                    // GNE0280 result as an empty lookup, so the caller cannot tell
                                    // these two cases apart.
                                    clsUtilisateurs clsUtilisateurslocal = new clsUtilisateurs();
                                    clsEnseignantsLocal.clsUtilisateurs = new clsUtilisateurs();
                                    clsUtilisateurslocal.clsResultat = new clsResultat();
                                    clsUtilisateurslocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                    clsUtilisateurslocal.clsResultat.SL_RESULTAT = "FALSE";
                                    clsUtilisateurslocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                    clsEnseignantsLocal.clsUtilisateurs = clsUtilisateurslocal;
                                }

                                

                                // The teacher is added only after its user lookup finishes, so an
                                // exception during the lookup leaves this teacher out of the list.
                                clsEnseignantsliste.Add(clsEnseignantsLocal);
                            }
                        }
                        else
                        {
                            // An empty result for one request adds exactly one GNE0280 item, and
                            // processing goes on with the next request.
                            clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                            clsEnseignantsLocal.clsResultat = new clsResultat();
                            clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                            clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsEnseignantsliste.Add(clsEnseignantsLocal);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 code and message as
                        // an empty result.
                        clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                        clsEnseignantsLocal.clsResultat = new clsResultat();
                        clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                        clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsEnseignantsliste.Add(clsEnseignantsLocal);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database error adds one item with SL_RESULTAT FALSE and the exception text but
                // no SL_CODEMESSAGE. Items mapped before the failure stay in the list, and later
                // requests are not processed.
                clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                clsEnseignantsLocal.clsResultat = new clsResultat();
                clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsEnseignantsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsEnseignantsliste.Add(clsEnseignantsLocal);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing column or table, is reported exactly as a
                // SqlException is. The two catch blocks differ only in the type they match.
                clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                clsEnseignantsLocal.clsResultat = new clsResultat();
                clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsEnseignantsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsEnseignantsliste.Add(clsEnseignantsLocal);
            }
            finally
            {
                //Terminer la transaction
                clsDonnee.pvgTerminerTransaction(!lcloRetour.OR_BOOLEEN);
            }

            // The transaction has already been ended in finally. The only path that returns
            // without opening one is the check loop above.
            return clsEnseignantsliste;
        }


        /// <summary>
        /// Lighter form of pvgListeEnseignants for selection lists. It keeps the same check,
        /// transaction and error items, but calls pvgChargerDansDataSetPourCombo, keeps only
        /// id_enseignant and etablissement, and runs no per-row user lookup.
        /// </summary>
        public List<clsEnseignants> pvgListeEnseignantsCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lcloRetour = new clsObjetRetour();
            List<clsEnseignants> clsEnseignantsliste = new List<clsEnseignants>();

            clsObjetEnvoi lcloItem = new clsObjetEnvoi();

            // As in the full list, these values reach the loader through clsDonnee, not through
            // the per-request objects created below.
            lcloItem.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lcloItem.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = lcloItem.OE_D;
            clsDonnee.vogUtilisateur = lcloItem.OE_X;

            CultureInfo ci = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = ci;

            // Same all-or-nothing check as the full list: one bad request returns a single GNE0001
            // item before any transaction is opened.
            foreach (var Liste in Objets)
            {
                //CONTROLE

                if (Liste.clsObjetEnvoi == null)
                {
                    clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                    clsEnseignantsLocal.clsResultat = new clsResultat();
                    clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsEnseignantsliste.Add(clsEnseignantsLocal);

                    return clsEnseignantsliste;
                }

                if (String.IsNullOrEmpty(Liste.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                    clsEnseignantsLocal.clsResultat = new clsResultat();
                    clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsEnseignantsliste.Add(clsEnseignantsLocal);
                    return clsEnseignantsliste;
                }
            }

            // One transaction covers all combo requests. Its end flag is the negation of the
            // OR_BOOLEEN from the last SetValue that completed.
            try
            {
                //Demarrer la transaction
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Liste in Objets)
                {
                    // A fresh send object per request keeps OE_PARAM from one request out of the
                    // next.
                    lcloItem = new clsObjetEnvoi();
                    clsEnseignantsWSBLL clsEnseignantsBLLLocal = new clsEnseignantsWSBLL();

                    lcloItem.OE_PARAM = Liste.OE_PARAM;

                    // If this loader throws, lcloRetour keeps the state set by the previous
                    // request, and that state decides the flag used in finally.
                    lcloRetour.SetValue(true, clsEnseignantsBLLLocal.pvgChargerDansDataSetPourCombo(clsDonnee, lcloItem), "Opération effectuée avec succès !!!");

                    if (lcloRetour.OR_BOOLEEN)
                    {
                        // Tables[0] must exist. A result with no tables throws and is reported
                        // through the generic catch.
                        if (lcloRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in lcloRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                                clsEnseignantsLocal.clsResultat = new clsResultat();
                                // Only these two columns are read, so the combo result may leave
                                // out the other teacher columns without error.
                                clsEnseignantsLocal.id_enseignant = Row["id_enseignant"].ToString();
                                clsEnseignantsLocal.etablissement = Row["etablissement"].ToString();
                                

                                clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsEnseignantsLocal.clsResultat.SL_RESULTAT = "TRUE";
                                clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsEnseignantsliste.Add(clsEnseignantsLocal);
                            }
                        }
                        else
                        {
                            // An empty combo result still gives one GNE0280 item, so a caller
                            // filling a selection list must skip items whose SL_RESULTAT is FALSE.
                            clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                            clsEnseignantsLocal.clsResultat = new clsResultat();
                            clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                            clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsEnseignantsliste.Add(clsEnseignantsLocal);
                        }
                    }
                    else
                    {
                        clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                        clsEnseignantsLocal.clsResultat = new clsResultat();
                        clsEnseignantsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                        clsEnseignantsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsEnseignantsliste.Add(clsEnseignantsLocal);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the full list, a failure partway through the batch keeps the items already
                // added and adds one error item after them.
                clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                clsEnseignantsLocal.clsResultat = new clsResultat();
                clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsEnseignantsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsEnseignantsliste.Add(clsEnseignantsLocal);
            }
            catch (Exception ex)
            {
                clsEnseignants clsEnseignantsLocal = new clsEnseignants();
                clsEnseignantsLocal.clsResultat = new clsResultat();
                clsEnseignantsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsEnseignantsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsEnseignantsliste.Add(clsEnseignantsLocal);
            }
            finally
            {
                //Terminer la transaction
                clsDonnee.pvgTerminerTransaction(!lcloRetour.OR_BOOLEEN);
            }

            // Returned after finally has ended the transaction, whether the loop completed or a
            // catch block ran.
            return clsEnseignantsliste;
        }
        #endregion

        #region TABLEAU_DE_BORD_ADMINE

        /// <summary>
        /// Loads the administrator dashboard totals. Each row returned for a request becomes its
        /// own clsTableaudeBords item, and every request that completes adds at least one item,
        /// either mapped rows or one GNE0280 entry.
        /// </summary>
        public List<clsTableaudeBords> pvgChargerDansDataSetTableauDeBordAdmine(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lcloRetour = new clsObjetRetour();
            List<clsTableaudeBords> clsTableaudeBordsliste = new List<clsTableaudeBords>();

            clsObjetEnvoi lcloItem = new clsObjetEnvoi();

            lcloItem.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lcloItem.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = lcloItem.OE_D;
            clsDonnee.vogUtilisateur = lcloItem.OE_X;

            CultureInfo ci = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = ci;

            // The first request with a null clsObjetEnvoi or an empty TYPEOPERATION returns a
            // single GNE0001 item before the database is reached.
            foreach (var Liste in Objets)
            {
                //CONTROLE

                if (Liste.clsObjetEnvoi == null)
                {
                    clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                    clsTableaudeBordsLocal.clsResultat = new clsResultat();
                    clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);

                    return clsTableaudeBordsliste;
                }

                if (String.IsNullOrEmpty(Liste.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                    clsTableaudeBordsLocal.clsResultat = new clsResultat();
                    clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                    return clsTableaudeBordsliste;
                }
            }

            // The admin totals are read inside one transaction on clsDonnee. It is ended in
            // finally with the negated last OR_BOOLEEN.
            try
            {
                //Demarrer la transaction
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Liste in Objets)
                {
                    lcloItem = new clsObjetEnvoi();
                    // The admin dashboard loader is a method of clsAdministrateursWSBLL. The
                    // teacher dashboard below uses the same class with a different method.
                    clsAdministrateursWSBLL clsTableaudeBordsBLLLocal = new clsAdministrateursWSBLL();

                    lcloItem.OE_PARAM = Liste.OE_PARAM;

                    // Only OE_PARAM from the request is passed. Which totals are counted depends
                    // entirely on what the loader does with it.
                    lcloRetour.SetValue(true, clsTableaudeBordsBLLLocal.pvgChargerDansDataSetTableauDeBordAdmine(clsDonnee, lcloItem), "Opération effectuée avec succès !!!");

                    if (lcloRetour.OR_BOOLEEN)
                    {
                        if (lcloRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in lcloRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                                clsTableaudeBordsLocal.clsResultat = new clsResultat();
                                // The totals are kept as strings produced under the French culture
                                // set above, so a caller that parses them back must use the same
                                // culture if any value carries decimals.
                                clsTableaudeBordsLocal.TOTALENSEIGNANT = Row["TOTALENSEIGNANT"].ToString();
                                clsTableaudeBordsLocal.TOTALELEVE = Row["TOTALELEVE"].ToString();
                                clsTableaudeBordsLocal.TOTALEXAMENENCOURS = Row["TOTALEXAMENENCOURS"].ToString();
                                clsTableaudeBordsLocal.TOTALEXAMENTERMINE = Row["TOTALEXAMENTERMINE"].ToString();
                                

                                clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "TRUE";
                                clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                            }
                        }
                        else
                        {
                            // No rows for a request gives one GNE0280 item and no totals.
                            clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                            clsTableaudeBordsLocal.clsResultat = new clsResultat();
                            clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                            clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                        }
                    }
                    else
                    {
                        clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                        clsTableaudeBordsLocal.clsResultat = new clsResultat();
                        clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                        clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database error adds one FALSE item carrying only the exception text. Totals
                // already mapped for earlier requests stay in the list.
                clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                clsTableaudeBordsLocal.clsResultat = new clsResultat();
                clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
            }
            catch (Exception ex)
            {
                clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                clsTableaudeBordsLocal.clsResultat = new clsResultat();
                clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
            }
            finally
            {
                //Terminer la transaction
                clsDonnee.pvgTerminerTransaction(!lcloRetour.OR_BOOLEEN);
            }

            // The list holds, in request order, the totals or status items for every request
            // processed before any exception.
            return clsTableaudeBordsliste;
        }
        #endregion

        #region TABLEAU_DE_BORD_ENSEIGNANT

        /// <summary>
        /// Teacher dashboard version of the admin method, with identical control flow and error
        /// items. It calls pvgChargerDansDataSetTableauDeBordEnseignant and fills the six teacher
        /// totals. The four admin total fields are not assigned on these items.
        /// </summary>
        public List<clsTableaudeBords> pvgChargerDansDataSetTableauDeBordEnseignant(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lcloRetour = new clsObjetRetour();
            List<clsTableaudeBords> clsTableaudeBordsliste = new List<clsTableaudeBords>();

            clsObjetEnvoi lcloItem = new clsObjetEnvoi();

            lcloItem.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lcloItem.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = lcloItem.OE_D;
            clsDonnee.vogUtilisateur = lcloItem.OE_X;

            CultureInfo ci = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = ci;

            // The batch check runs before the transaction, so a rejected batch returns one GNE0001
            // item without touching the database.
            foreach (var Liste in Objets)
            {
                //CONTROLE

                if (Liste.clsObjetEnvoi == null)
                {
                    clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                    clsTableaudeBordsLocal.clsResultat = new clsResultat();
                    clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);

                    return clsTableaudeBordsliste;
                }

                if (String.IsNullOrEmpty(Liste.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                    clsTableaudeBordsLocal.clsResultat = new clsResultat();
                    clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                    clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                    return clsTableaudeBordsliste;
                }
            }

            // The teacher totals of all requests are read inside one transaction, ended in finally
            // from the last OR_BOOLEEN.
            try
            {
                //Demarrer la transaction
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Liste in Objets)
                {
                    lcloItem = new clsObjetEnvoi();
                    // A new loader instance is created for each request, as in the other methods,
                    // so no loader state carries over between requests.
                    clsAdministrateursWSBLL clsTableaudeBordsBLLLocal = new clsAdministrateursWSBLL();

                    lcloItem.OE_PARAM = Liste.OE_PARAM;

                    // If this call throws, the remaining requests are skipped and the generic or
                    // SQL catch adds the single error item.
                    lcloRetour.SetValue(true, clsTableaudeBordsBLLLocal.pvgChargerDansDataSetTableauDeBordEnseignant(clsDonnee, lcloItem), "Opération effectuée avec succès !!!");

                    if (lcloRetour.OR_BOOLEEN)
                    {
                        if (lcloRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in lcloRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                                clsTableaudeBordsLocal.clsResultat = new clsResultat();
                                // Each count is copied as text with ToString. A DBNull column
                                // gives an empty string rather than zero.
                                clsTableaudeBordsLocal.TOTALTESTPUBLIES = Row["TOTALTESTPUBLIES"].ToString();
                                clsTableaudeBordsLocal.TOTALTESTVENDUS = Row["TOTALTESTVENDUS"].ToString();
                                clsTableaudeBordsLocal.TOTALTESTSUJETPUBLIES = Row["TOTALTESTSUJETPUBLIES"].ToString();
                                clsTableaudeBordsLocal.TOTALCOPIESACORRIGER = Row["TOTALCOPIESACORRIGER"].ToString();
                                clsTableaudeBordsLocal.TOTALCOPIESCORRIGEES = Row["TOTALCOPIESCORRIGEES"].ToString();
                                // SOLDECOMPTE is copied like the counts. If the column is decimal,
                                // the French culture writes it with a comma, for example 250.75
                                // becomes "250,75".
                                clsTableaudeBordsLocal.SOLDECOMPTE = Row["SOLDECOMPTE"].ToString();


                                clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "TRUE";
                                clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                            }
                        }
                        else
                        {
                            // An empty teacher dashboard result adds one GNE0280 item, and the
                            // loop moves on to the next request.
                            clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                            clsTableaudeBordsLocal.clsResultat = new clsResultat();
                            clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                            clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                        }
                    }
                    else
                    {
                        clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                        clsTableaudeBordsLocal.clsResultat = new clsResultat();
                        clsTableaudeBordsLocal.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                        clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQL failures set SL_RESULTAT to FALSE and SL_MESSAGE to the exception text.
                // SL_CODEMESSAGE is not assigned on this item.
                clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                clsTableaudeBordsLocal.clsResultat = new clsResultat();
                clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
            }
            catch (Exception ex)
            {
                clsTableaudeBords clsTableaudeBordsLocal = new clsTableaudeBords();
                clsTableaudeBordsLocal.clsResultat = new clsResultat();
                clsTableaudeBordsLocal.clsResultat.SL_RESULTAT = "FALSE";
                clsTableaudeBordsLocal.clsResultat.SL_MESSAGE = ex.Message;
                clsTableaudeBordsliste.Add(clsTableaudeBordsLocal);
            }
            finally
            {
                //Terminer la transaction
                clsDonnee.pvgTerminerTransaction(!lcloRetour.OR_BOOLEEN);
            }

            // Returned after the transaction has been ended in finally, with mapped totals first
            // and any error item last.
            return clsTableaudeBordsliste;
        }
        #endregion
    }
}
