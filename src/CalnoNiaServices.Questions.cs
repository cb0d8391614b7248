/*
 * Web service operations that write and read exam questions in batches through a business layer.
 * Each call loads the two encryption settings into the shared clsDonnee object and sets the thread
 * culture to fr-FR. The write operations first check every request and stop at the first error,
 * without touching the database. They then open a transaction on clsDonnee and process the items
 * in order. Each item's result is recorded as a clsQuestions entry, and the transaction is closed
 * in a finally block with a flag taken from the shared clsObjetRetour. The list operations turn
 * each returned DataSet row into a clsQuestions entry.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using WEB.WSTOOLS.clsDate;
using TelnoVex.WSBLL;
using TelnoVex.DTO.Common;
using clsQuestions = TelnoVex.DTO.clsQuestions;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Methodes

        #region DEBUT questions

        /// <summary>
        /// Checks a batch of question requests, sends each through clsQuestionsWSBLL.pvgMiseajour
        /// inside one transaction, and returns one clsQuestions result for the whole batch.
        /// </summary>
        public clsQuestions pvgMajQuestions(List<clsQuestions> Objets)
        {
            // One clsObjetRetour is reused for every item. When the finally block runs, OR_BOOLEEN
            // holds the outcome of the last item handled or the false set by a catch. For example,
            // if item one yields false and item two yields true, the flag is true at the end.
            clsObjetRetour OR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();


            //Récupération des clefs de cryptages
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // The keys are stored on the shared clsDonnee before any item is handled. The OE
            // rebuilt for each item later does not carry them.
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            // Collects result entries. Only the entry at index 0 is returned to the caller.
            List<clsQuestions> objListe = new List<clsQuestions>();

            CultureInfo info = new CultureInfo("fr-FR");
            // Setting the culture here makes the later int.Parse and DateTime.Parse calls read
            // input in fr-FR format, with day before month and a comma as the decimal separator.
            // The setting stays on the thread after this method returns.
            Thread.CurrentThread.CurrentCulture = info;

            // The whole batch is checked before the transaction is opened, so one bad item stops
            // all writes. A null Objets list throws here, outside any try block.
            foreach (var Param in Objets)
            {
                #region Vérifier les paramètres saisis

                // Every check builds a GNE0001 error entry naming the missing field and returns it
                // at once. Later items are not checked.
                if (Param.clsObjetEnvoi == null)
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                if (string.IsNullOrEmpty(Param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                // id_question is required only when TYPEOPERATION is "1" or "2". Any other value,
                // including one other than "0", "1" or "2", passes this check.
                if (string.IsNullOrEmpty(Param.id_question) && (Param.clsObjetEnvoi.TYPEOPERATION == "1" || Param.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_question";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                // This check and the four after it (libelle, points, explications, created_at)
                // apply only when TYPEOPERATION is "0" or "1". A "2" request needs only
                // clsObjetEnvoi, TYPEOPERATION and id_question.
                if (string.IsNullOrEmpty(Param.type_question) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! type_question";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                if (string.IsNullOrEmpty(Param.libelle) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                if (string.IsNullOrEmpty(Param.points) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! points";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                if (string.IsNullOrEmpty(Param.explications) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! explications";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                if (string.IsNullOrEmpty(Param.created_at) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    objListe.Add(objEtat);
                    return objListe[0];
                }
                #endregion
            }
            // Parse errors, business-layer errors and SQL errors from any item all land in the
            // catch blocks below. Later items are then not attempted.
            try
            {
                // The transaction is opened on the same clsDonnee that received the keys above.
                // Every pvgMiseajour call in the loop uses it, and the finally block always closes
                // it.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Param in Objets)
                {
                    // A new, empty clsObjetEnvoi is passed to pvgMiseajour for each item. The
                    // operation type travels on the business object instead.
                    OE = new clsObjetEnvoi();
                    //Variables
                    clsQuestionsWSBLL objWSBLL = new clsQuestionsWSBLL();
                    // The DTO's string fields are copied onto the business object. Only points and
                    // created_at are converted.
                    TelnoVex.BOJ.clsQuestions objTypechat = new TelnoVex.BOJ.clsQuestions();
                    objTypechat.id_question = Param.id_question;
                    objTypechat.id_sous_exercice = Param.id_sous_exercice;
                    objTypechat.id_exercice = Param.id_exercice;
                    objTypechat.id_sujet = Param.id_sujet;
                    objTypechat.libelle = Param.libelle;
                    objTypechat.type_question = Param.type_question;
                    objTypechat.proposition_reponse = Param.proposition_reponse;
                    objTypechat.redaction_texte = Param.redaction_texte;
                    objTypechat.redaction_texte_html = Param.redaction_texte_html;
                    objTypechat.reponse_attendue = Param.reponse_attendue;
                    objTypechat.explications = Param.explications;
                    // int.Parse normalizes the text, so "007" becomes "7", and leading or trailing
                    // spaces are allowed. Text that is not numeric, or is too large for an int,
                    // throws, and the general catch handles it. An empty value leaves points
                    // untouched, which is allowed only for TYPEOPERATION "2".
                    if (!string.IsNullOrEmpty(Param.points)) objTypechat.points = int.Parse(Param.points).ToString();
                    // The date is read with the fr-FR culture set above, so a day-first string is
                    // expected. A string that cannot be parsed throws, and the general catch
                    // handles it.
                    if (!string.IsNullOrEmpty(Param.created_at)) objTypechat.created_at = DateTime.Parse(Param.created_at);
                    // TYPEOPERATION is the value pvgMiseajour gets to choose its operation. The
                    // validation rules above depend on the same value.
                    objTypechat.TYPEOPERATION = Param.clsObjetEnvoi.TYPEOPERATION;



                    // The value from pvgMiseajour is handed to SetValue, and OR_BOOLEEN is read on
                    // the next line. When it is false, no entry is added for this item and the
                    // loop moves on.
                    OR.SetValue(true, objWSBLL.pvgMiseajour(clsDonnee, objTypechat, OE), "Opération effectuée avec succès !!!");
                    // Each item that passes adds its own SUCCESS entry, but only the first entry
                    // reaches the caller.
                    if (OR.OR_BOOLEEN)
                    {
                        #region Opération effectuée
                        clsQuestions objEtat = new clsQuestions();
                        objEtat.clsResultat = new clsResultat();
                        objEtat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objEtat.clsResultat.SL_RESULTAT = "TRUE";
                        objEtat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        objListe.Add(objEtat);
                        #endregion

                    }
                }

            }
            catch (SqlException ex)
            {
                // A SqlException ends the loop, so later items are not attempted. The error text
                // is placed before any success results already added.
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                OR.OR_BOOLEEN = false;
                objListe.Insert(0, objEtat);
            }
            catch (Exception ex)
            {
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                OR.OR_BOOLEEN = false;
                objListe.Insert(0, objEtat);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN: false when the last item succeeded,
                // true after a catch block set the flag to false.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // When a catch block has run, its error entry is placed at index 0, so it is the one
            // returned.
            return objListe.Count > 0 ? objListe[0] : new clsQuestions { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        #endregion


        /// <summary>
        /// Follows the same path as pvgMajQuestions: keys, culture, transaction, one entry per
        /// item, first entry returned. It skips the input checks, and each item's result comes from
        /// setting OR_BOOLEEN to true directly, not from a business-layer call.
        /// </summary>
        public clsQuestions pvgMajQuestionstEMP(List<clsQuestions> Objets)
        {
            clsObjetRetour OR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();


            //Récupération des clefs de cryptages
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsQuestions> objListe = new List<clsQuestions>();

            CultureInfo info = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = info;

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // Each item adds one SUCCESS entry, so a list of n items yields n identical
                // entries, and the first one is returned. An empty list yields the GNE0001
                // fallback below.
                foreach (var Param in Objets)
                {
                    OE = new clsObjetEnvoi();


                    //Variables
                    clsQuestionsWSBLL objWSBLL = new clsQuestionsWSBLL();


                    // OR_BOOLEEN is set to true before it is tested, so the success branch is
                    // taken for every item. It stays true into the finally block unless a catch
                    // sets it to false.
                    OR.OR_BOOLEEN = true;
                    if (OR.OR_BOOLEEN)
                    {
                        #region Opération effectuée
                        clsQuestions objEtat = new clsQuestions();
                        objEtat.clsResultat = new clsResultat();
                        objEtat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objEtat.clsResultat.SL_RESULTAT = "TRUE";
                        objEtat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        objListe.Add(objEtat);
                        #endregion

                    }
                }

            }
            catch (SqlException ex)
            {
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                objListe.Insert(0, objEtat);
                OR.OR_BOOLEEN = false;
            }
            catch (Exception ex)
            {
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                objListe.Insert(0, objEtat);
                OR.OR_BOOLEEN = false;
            }
            finally
            {
                // The transaction is opened and closed here just as in pvgMajQuestions. The flag
                // passed is false unless one of the catch blocks ran.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            return objListe.Count > 0 ? objListe[0] : new clsQuestions { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Runs one query per request in the batch through pvgChargerDansDataSet and returns all
        /// mapped rows in request order. Each request that finds nothing adds a GNE0280 entry. For
        /// example, two requests where the first finds three rows and the second finds none yield
        /// four entries, the last being GNE0280.
        /// </summary>
        public List<clsQuestions> pvgListeQuestions(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();


            //Récupération des clefs de cryptages
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsQuestions> objListe = new List<clsQuestions>();

            CultureInfo info = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = info;

            // Only the presence of clsObjetEnvoi and TYPEOPERATION is checked. The first failure
            // returns a one-entry list and no query is run.
            foreach (var Param in Objets)
            {
                #region Vérifier les paramètres saisis

                if (Param.clsObjetEnvoi == null)
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objListe.Add(objEtat);
                    return objListe;
                }
                if (string.IsNullOrEmpty(Param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objListe.Add(objEtat);
                    return objListe;
                }
                #endregion
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // Queries also run inside a transaction on clsDonnee, opened above and closed in
                // the finally block.
                foreach (var Param in Objets)
                {
                    OE = new clsObjetEnvoi();
                    //Variables
                    clsQuestionsWSBLL objWSBLL = new clsQuestionsWSBLL();

                    // The new OE carries only OE_PARAM from the request. The TYPEOPERATION checked
                    // above is not copied onto it.
                    OE.OE_PARAM = Param.OE_PARAM;
                    // OR_BOOLEEN, set by SetValue from the loader's result, chooses between
                    // mapping the rows and adding a GNE0280 entry.
                    OR.SetValue(true, objWSBLL.pvgChargerDansDataSet(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN)
                    {
                        #region Questions trouvé
                        // Only the first table of the DataSet is read. Any other tables are
                        // ignored.
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OR.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestions objEtat = new clsQuestions();
                                objEtat.clsResultat = new clsResultat();

                                // Each column is read by name. A missing column throws
                                // ArgumentException, which the general catch turns into an error
                                // entry appended after the rows already mapped. DBNull values
                                // become empty strings through ToString.
                                objEtat.id_question = dr["id_question"].ToString();
                                objEtat.id_sous_exercice = dr["id_sous_exercice"].ToString();
                                objEtat.id_exercice = dr["id_exercice"].ToString();
                                objEtat.titre_exercice = dr["titre_exercice"].ToString();
                                objEtat.id_sujet = dr["id_sujet"].ToString();
                                objEtat.libelle = dr["libelle"].ToString();
                                objEtat.type_question = dr["type_question"].ToString();
                                objEtat.proposition_reponse = dr["proposition_reponse"].ToString();
                                objEtat.redaction_texte = dr["redaction_texte"].ToString();
                                objEtat.redaction_texte_html = dr["redaction_texte_html"].ToString();
                                objEtat.reponse_attendue = dr["reponse_attendue"].ToString();
                                objEtat.points = dr["points"].ToString();
                                objEtat.libelleMatiere = dr["libelleMatiere"].ToString();
                                objEtat.explications = dr["explications"].ToString();
                                objEtat.id_examen = dr["id_examen"].ToString();
                                objEtat.titreEXAMEN = dr["titreEXAMEN"].ToString();

                                objEtat.libelle = dr["libelle"].ToString();
                                objEtat.titre_exercice = dr["titre_exercice"].ToString();
                                objEtat.titre = dr["titre"].ToString();
                                objEtat.libelle_typequestion = dr["libelle_typequestion"].ToString();
                                objEtat.description = dr["description"].ToString();
                                objEtat.created_at = ClasseDate.pvgFormaterDate(dr["created_at"].ToString());

                                objEtat.media = dr["media"].ToString();

                                // The media URL is built only when media is not empty, including
                                // when the column held DBNull. It is the URL_ROOT_DOSSIER_MEDIA
                                // setting followed directly by the stored media value, with no
                                // separator added.
                                if (objEtat.media != "")
                                    objEtat.Iframe_url = ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + objEtat.media;

                                objEtat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objEtat.clsResultat.SL_RESULTAT = "TRUE";
                                objEtat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                objListe.Add(objEtat);
                            }
                        }
                        else
                        {
                            // An empty first table gives the same GNE0280 entry as a false
                            // OR_BOOLEEN, so callers cannot tell the two cases apart.
                            clsQuestions objEtat = new clsQuestions();
                            objEtat.clsResultat = new clsResultat();
                            objEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objEtat.clsResultat.SL_RESULTAT = "FALSE";
                            objEtat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            objListe.Add(objEtat);
                        }
                        #endregion

                    }
                    else
                    {
                        #region Questions non trouvé
                        clsQuestions objEtat = new clsQuestions();
                        objEtat.clsResultat = new clsResultat();
                        objEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objEtat.clsResultat.SL_RESULTAT = "FALSE";
                        objEtat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        objListe.Add(objEtat);
                        #endregion
                    }
                }

            }
            catch (SqlException ex)
            {
                // Unlike the write methods, the error entry is appended at the end, after any rows
                // from earlier requests, and OR_BOOLEEN is left as set by the last SetValue.
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                objListe.Add(objEtat);
            }
            catch (Exception ex)
            {
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                objListe.Add(objEtat);
            }
            finally
            {
                // The flag passed comes from the last SetValue call, because neither catch block
                // here changes OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // The list can mix data rows, GNE0280 entries and a trailing error entry. Callers need
            // to check each entry's clsResultat.
            return objListe;
        }

        /// <summary>
        /// Works the same way as pvgListeQuestions: same checks, same transaction handling and same
        /// column-to-field mapping. The only difference is that each request's rows come from
        /// pvgChargerDansDataSetCompos.
        /// </summary>
        public List<clsQuestions> pvgListeQuestionsCompos(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OR = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();


            //Récupération des clefs de cryptages
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsQuestions> objListe = new List<clsQuestions>();

            CultureInfo info = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = info;

            foreach (var Param in Objets)
            {
                #region Vérifier les paramètres saisis

                if (Param.clsObjetEnvoi == null)
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objListe.Add(objEtat);
                    return objListe;
                }
                if (string.IsNullOrEmpty(Param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestions objEtat = new clsQuestions();
                    objEtat.clsResultat = new clsResultat();
                    objEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEtat.clsResultat.SL_RESULTAT = "FALSE";
                    objEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objListe.Add(objEtat);
                    return objListe;
                }
                #endregion
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Param in Objets)
                {
                    OE = new clsObjetEnvoi();
                    //Variables
                    clsQuestionsWSBLL objWSBLL = new clsQuestionsWSBLL();

                    OE.OE_PARAM = Param.OE_PARAM;
                    // OR_BOOLEEN, set by SetValue from this loader's result, controls the branch
                    // below just as in pvgListeQuestions.
                    OR.SetValue(true, objWSBLL.pvgChargerDansDataSetCompos(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN)
                    {
                        #region Questions trouvé
                        // As in pvgListeQuestions, only the first table is read, and an empty
                        // table produces one GNE0280 entry for that request.
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OR.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestions objEtat = new clsQuestions();
                                objEtat.clsResultat = new clsResultat();

                                objEtat.id_question = dr["id_question"].ToString();
                                objEtat.id_sous_exercice = dr["id_sous_exercice"].ToString();
                                objEtat.id_exercice = dr["id_exercice"].ToString();
                                objEtat.id_sujet = dr["id_sujet"].ToString();
                                objEtat.libelle = dr["libelle"].ToString();
                                objEtat.titre_exercice = dr["titre_exercice"].ToString();
                                objEtat.type_question = dr["type_question"].ToString();
                                objEtat.proposition_reponse = dr["proposition_reponse"].ToString();
                                objEtat.redaction_texte = dr["redaction_texte"].ToString();
                                objEtat.redaction_texte_html = dr["redaction_texte_html"].ToString();
                                objEtat.reponse_attendue = dr["reponse_attendue"].ToString();
                                objEtat.points = dr["points"].ToString();
                                objEtat.libelleMatiere = dr["libelleMatiere"].ToString();
                                objEtat.explications = dr["explications"].ToString();
                                objEtat.id_examen = dr["id_examen"].ToString();
                                objEtat.titreEXAMEN = dr["titreEXAMEN"].ToString();

                                objEtat.libelle = dr["libelle"].ToString();
                                objEtat.titre_exercice = dr["titre_exercice"].ToString();
                                objEtat.titre = dr["titre"].ToString();
                                objEtat.libelle_typequestion = dr["libelle_typequestion"].ToString();
                                objEtat.description = dr["description"].ToString();
                                objEtat.created_at = ClasseDate.pvgFormaterDate(dr["created_at"].ToString());

                                objEtat.media = dr["media"].ToString();

                                // The media URL is built the same way as in pvgListeQuestions: the
                                // URL_ROOT_DOSSIER_MEDIA setting followed directly by the media
                                // value, and only when media is not empty.
                                if (objEtat.media != "")
                                    objEtat.Iframe_url = ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + objEtat.media;

                                objEtat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objEtat.clsResultat.SL_RESULTAT = "TRUE";
                                objEtat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                objListe.Add(objEtat);
                            }
                        }
                        else
                        {
                            clsQuestions objEtat = new clsQuestions();
                            objEtat.clsResultat = new clsResultat();
                            objEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objEtat.clsResultat.SL_RESULTAT = "FALSE";
                            objEtat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            objListe.Add(objEtat);
                        }
                        #endregion

                    }
                    else
                    {
                        #region Questions non trouvé
                        clsQuestions objEtat = new clsQuestions();
                        objEtat.clsResultat = new clsResultat();
                        objEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objEtat.clsResultat.SL_RESULTAT = "FALSE";
                        objEtat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        objListe.Add(objEtat);
                        #endregion
                    }
                }

            }
            catch (SqlException ex)
            {
                // The error entry is appended after any rows already mapped, and OR_BOOLEEN is not
                // changed before the finally block.
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                objListe.Add(objEtat);
            }
            catch (Exception ex)
            {
                clsQuestions objEtat = new clsQuestions();
                objEtat.clsResultat = new clsResultat();
                objEtat.clsResultat.SL_RESULTAT = "FALSE";
                objEtat.clsResultat.SL_MESSAGE = ex.Message;
                objListe.Add(objEtat);
            }
            finally
            {
                // The transaction closes with a flag taken from the last loader result, since no
                // catch block here sets OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // Returns every entry collected, in request order, with any exception entry last.
            return objListe;
        }
        #endregion
    }
}
