/*
 * Serves test-question answers and student tests. Each method validates the incoming list, opens a
 * transaction on the shared clsDonnee object, calls a business-layer class for each element and
 * wraps every result in a DTO whose clsResultat carries a code, a TRUE/FALSE flag and a message.
 * Before any of this, every method copies the OE_D and OE_X application settings onto clsDonnee
 * and sets the thread culture to fr-FR. All elements are checked before the database is touched,
 * so one bad element rejects the whole request with a single GNE0001 entry. The three read methods
 * merge the rows from all elements into one list, while pvgMajTestEleve runs one update per
 * element and returns only the first entry it collected. Every method ends the transaction in a
 * finally block, passing a flag derived from the last clsObjetRetour state.
 */
using TelnoVex.BOJ;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Web;


namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region MTF DTO.clsTestquestionreponse



        

		/// <summary>
		/// Returns answer-to-question pairs for a combo, one DTO per row, for every request element
		/// in Objets. Each element's OE_PARAM drives one call to
		/// clsTestquestionreponseWSBLL.pvgChargerDansDataSetPourCombo, and the DTOs from all calls
		/// are concatenated in request order. Failures are reported as entries inside the returned
		/// list rather than thrown, so callers must inspect each clsResultat.SL_RESULTAT.
		/// </summary>
		public  List<TelnoVex.DTO.clsTestquestionreponse>  pvgListeTestQuestionReponseCombo(List<TelnoVex.DTO.Common.clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];	//Saisi obligatoire
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];  //Saisi obligatoire
            // clsDonnee is a member of this class, not a local, and every method overwrites these
            // two values on each call, so they must be in place before pvgDemarrerTransaction and
            // the business-layer calls below use clsDonnee.
            clsDonnee.vogCleCryptage =clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<TelnoVex.DTO.clsTestquestionreponse> ListedclsTestquestionreponse = new List<TelnoVex.DTO.clsTestquestionreponse>();
            // The culture is set on the current thread and is not restored here, so it stays fr-FR
            // for later work on the same thread; it governs how DateTime values are parsed and
            // turned into strings.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
				// The validation pass runs over all elements before the transaction opens, so a
				// request with an invalid element never reaches the database, even if earlier
				// elements are valid.
				foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe par in Objets)
				{
				if (par.clsObjetEnvoi == null){
							TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseKO = new TelnoVex.DTO.clsTestquestionreponse();
											clsTestquestionreponseKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestquestionreponseKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestquestionreponseKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestquestionreponseKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
											ListedclsTestquestionreponse.Add(clsTestquestionreponseKO);
											// Returning here stops at the first bad element: the
											// list holds only this error, and later elements are
											// not checked at all.
											return ListedclsTestquestionreponse;
				}
				if (string.IsNullOrEmpty(par.clsObjetEnvoi.TYPEOPERATION))
				{ 
							TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseKO = new TelnoVex.DTO.clsTestquestionreponse();
											clsTestquestionreponseKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestquestionreponseKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestquestionreponseKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestquestionreponseKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
											ListedclsTestquestionreponse.Add(clsTestquestionreponseKO);
											return ListedclsTestquestionreponse;
				}
				}
            try
            {
                // A single transaction spans every element of the request, so all the reads for
                // one call share it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe par in Objets)
                {
                    // The fresh clsObjetEnvoi carries only OE_PARAM; the OE_D and OE_X settings
                    // reach the business layer through clsDonnee, not through this object.
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    TelnoVex.WSBLL.clsTestquestionreponseWSBLL clsTestquestionreponseWSBLL = new TelnoVex.WSBLL.clsTestquestionreponseWSBLL();
                    clsObjetEnvoi.OE_PARAM = par.OE_PARAM;
                    // clsObjetRetour is one instance reused for every element, so after the loop
                    // OR_BOOLEEN reflects only the last element processed, which is what the
                    // finally block later reads.
                    clsObjetRetour.SetValue(true, clsTestquestionreponseWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table of the returned DataSet is read; if it has no
                        // tables, the indexer throws and the general catch below records the
                        // message.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtrw in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                            			    TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseOK = new TelnoVex.DTO.clsTestquestionreponse();											
											clsTestquestionreponseOK.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											
											// DataRow values go through ToString, so a database
											// NULL becomes an empty string rather than null in the
											// DTO.
											clsTestquestionreponseOK.rt_codeReponseTest = dtrw["rt_codeReponseTest"].ToString();
											
											clsTestquestionreponseOK.tq_codequestion = dtrw["tq_codequestion"].ToString();
											
											
											
											clsTestquestionreponseOK.clsResultat.SL_CODEMESSAGE = "SUCCESS";
											clsTestquestionreponseOK.clsResultat.SL_RESULTAT = "TRUE";
											clsTestquestionreponseOK.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

											ListedclsTestquestionreponse.Add(clsTestquestionreponseOK);
                            }
                        }
                        else
                        {
                            // An element whose query returns no rows adds one GNE0280 entry in its
                            // position. For example, with two elements where the first yields 3
                            // rows and the second yields none, the list has 4 entries and the last
                            // is GNE0280.
                            TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseKO = new TelnoVex.DTO.clsTestquestionreponse();
                            clsTestquestionreponseKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
							clsTestquestionreponseKO.clsResultat.SL_CODEMESSAGE = "GNE0280";
							clsTestquestionreponseKO.clsResultat.SL_RESULTAT = "FALSE";
							clsTestquestionreponseKO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

							ListedclsTestquestionreponse.Add(clsTestquestionreponseKO);
                        }
                    }
                    else
                    {
                            // When OR_BOOLEEN is not true, the element is reported with the same
                            // GNE0280 code and message as an empty result, so callers cannot tell
                            // the two cases apart from clsResultat.
                            TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseKO = new TelnoVex.DTO.clsTestquestionreponse();											
							clsTestquestionreponseKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
							clsTestquestionreponseKO.clsResultat.SL_CODEMESSAGE = "GNE0280";
							clsTestquestionreponseKO.clsResultat.SL_RESULTAT = "FALSE";
							clsTestquestionreponseKO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

							ListedclsTestquestionreponse.Add(clsTestquestionreponseKO);
                    }
                }
            }
            catch (SqlException sqle)
            {

                 // The exception entry is appended after any rows already added for earlier
                 // elements and has no SL_CODEMESSAGE. Elements after the failing one are not
                 // processed.
                 TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseKO = new TelnoVex.DTO.clsTestquestionreponse();
				 clsTestquestionreponseKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				 clsTestquestionreponseKO.clsResultat.SL_RESULTAT = "FALSE";
				 clsTestquestionreponseKO.clsResultat.SL_MESSAGE = sqle.Message;

				 ListedclsTestquestionreponse.Add(clsTestquestionreponseKO);
            }
            catch (Exception e)
            {
			
                TelnoVex.DTO.clsTestquestionreponse clsTestquestionreponseKO = new TelnoVex.DTO.clsTestquestionreponse();
				clsTestquestionreponseKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				clsTestquestionreponseKO.clsResultat.SL_RESULTAT = "FALSE";
				clsTestquestionreponseKO.clsResultat.SL_MESSAGE = e.Message;

				ListedclsTestquestionreponse.Add(clsTestquestionreponseKO);
            }
            finally
            {
                // The flag passed is true exactly when the last SetValue left OR_BOOLEEN false. An
                // exception does not change it: it keeps whatever the last SetValue stored, or its
                // initial state if none ran.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

                           return ListedclsTestquestionreponse;
        }

		#endregion MTF DTO.clsTestquestionreponse

		#region MTF DTO.clsTesteleve


        

		/// <summary>
		/// Applies the insert, update or other operation named by each element's TYPEOPERATION to
		/// student-test records, all inside one transaction. Unlike the other methods it returns a
		/// single DTO: the first entry of an internal list in which errors are inserted at the
		/// front, so any error outranks earlier successes.
		/// </summary>
		public  TelnoVex.DTO.clsTesteleve  pvgMajTestEleve(List<TelnoVex.DTO.clsTesteleve> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];	//Saisi obligatoire
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];  //Saisi obligatoire
            clsDonnee.vogCleCryptage =clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<TelnoVex.DTO.clsTesteleve> ListedclsTesteleve = new List<TelnoVex.DTO.clsTesteleve>();
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
				foreach (TelnoVex.DTO.clsTesteleve par in Objets)
				{
				if (par.clsObjetEnvoi == null){
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
											ListedclsTesteleve.Add(clsTestelevesKO);
											// The list is empty until this point, so index 0 is
											// the error just added.
											return ListedclsTesteleve[0];
				}

				if (string.IsNullOrEmpty(par.clsObjetEnvoi.TYPEOPERATION))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve[0];
				}
				// id_test_eleve is required only when TYPEOPERATION is "1" or "2". For example, an
				// element with TYPEOPERATION "2" and only id_test_eleve filled passes every check
				// below, because the remaining checks apply only to "0" and "1".
				if (string.IsNullOrEmpty(par.id_test_eleve) && (par.clsObjetEnvoi.TYPEOPERATION == "1" || par.clsObjetEnvoi.TYPEOPERATION == "2" ))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_test_eleve";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve[0];
				}
				// This check and the three after it require ts_codeTest, id_utilisateur,
				// te_dateSaisie and te_dateCloture only when TYPEOPERATION is "0" or "1". Any
				// other non-empty TYPEOPERATION value, such as "3", passes without field checks.
				if (string.IsNullOrEmpty(par.ts_codeTest) && (par.clsObjetEnvoi.TYPEOPERATION == "0" || par.clsObjetEnvoi.TYPEOPERATION == "1"))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest ou top_secondaire ou top_superieur";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve[0];
				}
				if (string.IsNullOrEmpty(par.id_utilisateur) && (par.clsObjetEnvoi.TYPEOPERATION == "0" || par.clsObjetEnvoi.TYPEOPERATION == "1"))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve[0];
				}
				if (string.IsNullOrEmpty(par.te_dateSaisie) && (par.clsObjetEnvoi.TYPEOPERATION=="0" || par.clsObjetEnvoi.TYPEOPERATION=="1"))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! te_dateSaisie";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve[0];
				}
				if (string.IsNullOrEmpty(par.te_dateCloture) && (par.clsObjetEnvoi.TYPEOPERATION=="0" || par.clsObjetEnvoi.TYPEOPERATION=="1"))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! te_dateCloture";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve[0];
				}
				}

            // vlbErreur records that an exception occurred, so the finally block can pass true to
            // pvgTerminerTransaction even if the last SetValue left OR_BOOLEEN true.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.clsTesteleve par in Objets)
                {
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    TelnoVex.WSBLL.clsTesteleveWSBLL clsTesteleveWSBLL = new TelnoVex.WSBLL.clsTesteleveWSBLL();
                    // A new business object is built for each element from the DTO's string
                    // fields, and the element's TYPEOPERATION is copied onto it for the business
                    // layer.
                    TelnoVex.BOJ.clsTesteleve stucture = new TelnoVex.BOJ.clsTesteleve();

					
										stucture.id_test_eleve = par.id_test_eleve;
										stucture.ts_codeTest = par.ts_codeTest;
										stucture.id_utilisateur = par.id_utilisateur;
										// DateTime.Parse uses the fr-FR culture set above, so
										// dates are read day first. Text that cannot be parsed
										// throws FormatException, which the general catch turns
										// into an error entry; empty dates leave the field at its
										// default.
										if (!string.IsNullOrEmpty(par.te_dateSaisie)) stucture.te_dateSaisie = DateTime.Parse(par.te_dateSaisie);
										if (!string.IsNullOrEmpty(par.te_dateCloture)) stucture.te_dateCloture = DateTime.Parse(par.te_dateCloture);
                    stucture.TYPEOPERATION = par.clsObjetEnvoi.TYPEOPERATION;
                    

                    // The clsObjetEnvoi passed here is freshly created and empty, so the business
                    // layer gets its context from clsDonnee and stucture.
                    clsObjetRetour.SetValue(true, clsTesteleveWSBLL.pvgMiseajour(clsDonnee, stucture, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // A success adds one SUCCESS entry. When OR_BOOLEEN is not true nothing is
                    // added and the loop goes on to the next element.
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                         TelnoVex.DTO.clsTesteleve clsTestelevesOK = new TelnoVex.DTO.clsTesteleve();
						 clsTestelevesOK.clsResultat = new TelnoVex.DTO.Common.clsResultat();
						 clsTestelevesOK.clsResultat.SL_CODEMESSAGE = "SUCCESS";
						 clsTestelevesOK.clsResultat.SL_RESULTAT = "TRUE";
						 clsTestelevesOK.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

						 ListedclsTesteleve.Add(clsTestelevesOK);
                    }
                }
            }
            catch (SqlException sqle)
            {
				// Setting the flag before building the entry ensures the finally block sees the
				// error.
				vlbErreur = true;
				TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
				clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
				clsTestelevesKO.clsResultat.SL_MESSAGE = sqle.Message;

				// Insert at index 0 puts the error ahead of any SUCCESS entries from earlier
				// elements, so the return statement reports the failure. For example, if the
				// second of three elements throws, the list is [error, success] and the error is
				// returned.
				ListedclsTesteleve.Insert(0, clsTestelevesKO);
            }
            catch (Exception e)
            {
				vlbErreur = true;
				TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
				clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
				clsTestelevesKO.clsResultat.SL_MESSAGE = e.Message;

				ListedclsTesteleve.Insert(0, clsTestelevesKO);
            }
            finally
            {
                // The flag is true if the last element's SetValue left OR_BOOLEEN false or if any
                // exception was caught.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbErreur);
            }

                           // The list is empty only when Objets is empty or no element produced a
                           // success or an error entry; a GNE0001 result naming Objets is then
                           // built here. Otherwise the first entry is returned, and the rest of
                           // the list is discarded.
                           return ListedclsTesteleve.Count > 0 ? ListedclsTesteleve[0] : new TelnoVex.DTO.clsTesteleve { clsResultat = new TelnoVex.DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }


        

		/// <summary>
		/// Returns full student-test rows for each request element, using
		/// clsTesteleveWSBLL.pvgChargerDansDataSet with the element's OE_PARAM, and merges the DTOs
		/// from all elements into one list. Errors appear as entries in the list, with the same
		/// GNE0001, GNE0280 and exception handling as the combo methods.
		/// </summary>
		public  List<TelnoVex.DTO.clsTesteleve>  pvgListeTestEleve(List<TelnoVex.DTO.Common.clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];	//Saisi obligatoire
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];  //Saisi obligatoire
            clsDonnee.vogCleCryptage =clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<TelnoVex.DTO.clsTesteleve> ListedclsTesteleve = new List<TelnoVex.DTO.clsTesteleve>();
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
				foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe par in Objets)
				{
				if (par.clsObjetEnvoi == null){
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
											ListedclsTesteleve.Add(clsTestelevesKO);
											// Only this single error is returned; none of the
											// other elements are checked or queried.
											return ListedclsTesteleve;
				}
				if (string.IsNullOrEmpty(par.clsObjetEnvoi.TYPEOPERATION))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve;
				}
				}
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe par in Objets)
                {
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    TelnoVex.WSBLL.clsTesteleveWSBLL clsTesteleveWSBLL = new TelnoVex.WSBLL.clsTesteleveWSBLL();
                    clsObjetEnvoi.OE_PARAM = par.OE_PARAM;
                    // This uses pvgChargerDansDataSet rather than the combo variant, and the row
                    // mapping below reads five columns accordingly.
                    clsObjetRetour.SetValue(true, clsTesteleveWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtrw in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                            			    TelnoVex.DTO.clsTesteleve clsTestelevesOK = new TelnoVex.DTO.clsTesteleve();											
											clsTestelevesOK.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											
											clsTestelevesOK.id_test_eleve = dtrw["id_test_eleve"].ToString();
											
											clsTestelevesOK.ts_codeTest = dtrw["ts_codeTest"].ToString();
											
											clsTestelevesOK.id_utilisateur = dtrw["id_utilisateur"].ToString();
											
											// Both date columns are turned into strings with
											// ToString under the fr-FR thread culture, so callers
											// receive day-first text. A database NULL becomes an
											// empty string.
											clsTestelevesOK.te_dateSaisie = dtrw["te_dateSaisie"].ToString();
											
											clsTestelevesOK.te_dateCloture = dtrw["te_dateCloture"].ToString();
											
											
											
											clsTestelevesOK.clsResultat.SL_CODEMESSAGE = "SUCCESS";
											clsTestelevesOK.clsResultat.SL_RESULTAT = "TRUE";
											clsTestelevesOK.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

											ListedclsTesteleve.Add(clsTestelevesOK);
                            }
                        }
                        else
                        {
                            // One GNE0280 entry per element without rows, placed among the rows
                            // returned for the other elements.
                            TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
                            clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
							clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0280";
							clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
							clsTestelevesKO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

							ListedclsTesteleve.Add(clsTestelevesKO);
                        }
                    }
                    else
                    {
                            TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();											
							clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
							clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0280";
							clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
							clsTestelevesKO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

							ListedclsTesteleve.Add(clsTestelevesKO);
                    }
                }
            }
            catch (SqlException sqle)
            {

                 // Appended after rows already collected; it has no SL_CODEMESSAGE, and later
                 // elements are skipped.
                 TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
				 clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				 clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
				 clsTestelevesKO.clsResultat.SL_MESSAGE = sqle.Message;

				 ListedclsTesteleve.Add(clsTestelevesKO);
            }
            catch (Exception e)
            {
			
                TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
				clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
				clsTestelevesKO.clsResultat.SL_MESSAGE = e.Message;

				ListedclsTesteleve.Add(clsTestelevesKO);
            }
            finally
            {
                // The flag comes only from the last SetValue's OR_BOOLEEN; the catch blocks above
                // do not change it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

                           return ListedclsTesteleve;
        }


        

		/// <summary>
		/// Combo variant of pvgListeTestEleve. It calls
		/// clsTesteleveWSBLL.pvgChargerDansDataSetPourCombo with each element's OE_PARAM and
		/// returns one DTO per row across all elements, with error entries in the list instead of
		/// exceptions.
		/// </summary>
		public  List<TelnoVex.DTO.clsTesteleve>  pvgListeTestEleveCombo(List<TelnoVex.DTO.Common.clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];	//Saisi obligatoire
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];  //Saisi obligatoire
            clsDonnee.vogCleCryptage =clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<TelnoVex.DTO.clsTesteleve> ListedclsTesteleve = new List<TelnoVex.DTO.clsTesteleve>();
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
				foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe par in Objets)
				{
				if (par.clsObjetEnvoi == null){
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
											ListedclsTesteleve.Add(clsTestelevesKO);
											// Only this single error is returned; none of the
											// other elements are checked or queried.
											return ListedclsTesteleve;
				}
				if (string.IsNullOrEmpty(par.clsObjetEnvoi.TYPEOPERATION))
				{ 
							TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
											clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0001";
											clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
											clsTestelevesKO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
											ListedclsTesteleve.Add(clsTestelevesKO);
											return ListedclsTesteleve;
				}
				}
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe par in Objets)
                {
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    TelnoVex.WSBLL.clsTesteleveWSBLL clsTesteleveWSBLL = new TelnoVex.WSBLL.clsTesteleveWSBLL();
                    clsObjetEnvoi.OE_PARAM = par.OE_PARAM;
                    clsObjetRetour.SetValue(true, clsTesteleveWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtrw in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                            			    TelnoVex.DTO.clsTesteleve clsTestelevesOK = new TelnoVex.DTO.clsTesteleve();											
											clsTestelevesOK.clsResultat = new TelnoVex.DTO.Common.clsResultat();
											
											// Only id_test_eleve and id_utilisateur are copied
											// from each row. The other DTO fields stay unset, so a
											// caller needing dates or ts_codeTest must use
											// pvgListeTestEleve.
											clsTestelevesOK.id_test_eleve = dtrw["id_test_eleve"].ToString();
											
											clsTestelevesOK.id_utilisateur = dtrw["id_utilisateur"].ToString();
											
											
											
											
											clsTestelevesOK.clsResultat.SL_CODEMESSAGE = "SUCCESS";
											clsTestelevesOK.clsResultat.SL_RESULTAT = "TRUE";
											clsTestelevesOK.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

											ListedclsTesteleve.Add(clsTestelevesOK);
                            }
                        }
                        else
                        {
                            // An element with an empty result adds one GNE0280 entry, so a mixed
                            // request returns rows and "not found" entries side by side.
                            TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
                            clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
							clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0280";
							clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
							clsTestelevesKO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

							ListedclsTesteleve.Add(clsTestelevesKO);
                        }
                    }
                    else
                    {
                            TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();											
							clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
							clsTestelevesKO.clsResultat.SL_CODEMESSAGE = "GNE0280";
							clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
							clsTestelevesKO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

							ListedclsTesteleve.Add(clsTestelevesKO);
                    }
                }
            }
            catch (SqlException sqle)
            {

                 // The exception message is appended after any rows from earlier elements, and
                 // processing stops at the failing element.
                 TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
				 clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				 clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
				 clsTestelevesKO.clsResultat.SL_MESSAGE = sqle.Message;

				 ListedclsTesteleve.Add(clsTestelevesKO);
            }
            catch (Exception e)
            {
			
                TelnoVex.DTO.clsTesteleve clsTestelevesKO = new TelnoVex.DTO.clsTesteleve();
				clsTestelevesKO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
				clsTestelevesKO.clsResultat.SL_RESULTAT = "FALSE";
				clsTestelevesKO.clsResultat.SL_MESSAGE = e.Message;

				ListedclsTesteleve.Add(clsTestelevesKO);
            }
            finally
            {
                // The flag is true only when the last SetValue left OR_BOOLEEN false; exceptions
                // do not influence it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

                           // The returned list is never empty when Objets has elements: each
                           // element adds at least one entry, or an exception adds one. An empty
                           // Objets yields an empty list.
                           return ListedclsTesteleve;
        }

		#endregion MTF DTO.clsTesteleve
    }
}
