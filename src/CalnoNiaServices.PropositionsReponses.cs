/*
 * The four operations of the QCM region serve quiz answers. Two read answer propositions, in full
 * or in a short list form, one writes answers, and one reads recorded answers. Each copies the
 * OE_D and OE_X settings onto the shared clsDonnee, sets the thread culture to fr-FR, and checks
 * the input items before any database work. It then opens a transaction on clsDonnee and calls a
 * WSBLL class once per item, turning DataSet rows or the write result into DTOs that carry a
 * clsResultat status. The finally block ends the transaction with a flag built from the last
 * result held in _ObjRetour. Failures come back as entries in the result, not as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using TelnoVex.DTO;
using TelnoVex.BOJ;
using System.Configuration;
using TelnoVex.WSTOOLS;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using System.Net.Mail;
using Microsoft.Win32;
using System.Threading;
using System.Transactions;
using clsBOJ = TelnoVex.BOJ;
using clsQuestions_reponses = TelnoVex.DTO.clsQuestions_reponses;
using clsQuestionspropositionreponse = TelnoVex.DTO.clsQuestionspropositionreponse;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region QCM

        /// <summary>
        /// Returns one DTO per row found, across all items in order. An item whose query finds
        /// nothing adds one GNE0280 entry instead. For example, two items where the first yields 3
        /// rows and the second yields none give 4 entries: 3 marked SUCCESS, then 1 not-found
        /// entry. An empty Objets passes the checks, opens and ends a transaction, and returns an
        /// empty list.
        /// </summary>
        public List<clsQuestionspropositionreponse> pvgListePropositionReponse(List<clsObjetEnvoiListe> Objets)
        {
            // A single return object is reused across every item, so the finally block sees only
            // the state left by the last SetValue call.
            clsObjetRetour _ObjRetour = new clsObjetRetour();
            // This first envelope only carries the settings up to clsDonnee; the loop below
            // replaces it for each item.
            clsObjetEnvoi _ObjEnvoi = new clsObjetEnvoi();

            _ObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _ObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These assignments land on clsDonnee, which all four methods here write to, so every
            // call sets it again before starting its transaction.
            clsDonnee.vogCleCryptage = _ObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _ObjEnvoi.OE_X;

            List<clsQuestionspropositionreponse> lstresultat = new List<clsQuestionspropositionreponse>();

            //Definition de la langue
            System.Globalization.CultureInfo cutltest = new System.Globalization.CultureInfo("fr-FR");
            // Culture-sensitive conversions later in the call, such as the row ToString calls,
            // follow fr-FR. The thread keeps this culture after the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = cutltest;

            // All items are checked before the transaction starts. The first failing item stops
            // the method with a single GNE0001 entry, items after it are not checked, and nothing
            // reaches the database.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi" };
                    lstresultat.Add(lstresult);
                    return lstresultat;
                }


                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION" };
                    lstresultat.Add(lstresult);
                    return lstresultat;
                }
            }

            try
            {
                // From here the work runs inside a transaction that only the finally block ends.
                // The catch blocks do not end it themselves.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // The fresh envelope carries only OE_PARAM. The OE_D and OE_X values reach the
                    // data layer through clsDonnee, not through this object.
                    _ObjEnvoi = new clsObjetEnvoi();
                    clsQuestionspropositionreponseWSBLL _clsQuestionspropositionreponseWSBLL = new clsQuestionspropositionreponseWSBLL();

                    _ObjEnvoi.OE_PARAM = item.OE_PARAM;
                    // The DataSet from the data layer is passed to SetValue and read back below
                    // through OR_DATASET.Tables[0], so the query must return at least one table.
                    _ObjRetour.SetValue(true, _clsQuestionspropositionreponseWSBLL.pvgChargerDansDataSet(clsDonnee, _ObjEnvoi), "Opération effectuée avec succès !!!");

                    if (_ObjRetour.OR_BOOLEEN)
                    {
                        // A zero-row result is reported as its own entry, which keeps the item
                        // visible to the caller instead of dropping it silently.
                        if (_ObjRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow RowCourant in _ObjRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestionspropositionreponse _reontour = new clsQuestionspropositionreponse();
                                _reontour.clsResultat = new clsResultat();
                                // A NULL column comes through DBNull.ToString() as empty text
                                // rather than null, so every mapped field is a non-null string.
                                _reontour.pr_index = RowCourant["pr_index"].ToString();
                                _reontour.id_question = RowCourant["id_question"].ToString();
                                _reontour.pr_proposition_reponse = RowCourant["pr_proposition_reponse"].ToString();
                                _reontour.pr_statut = RowCourant["pr_statut"].ToString();
                                _reontour.pr_numeroordre = RowCourant["pr_numeroordre"].ToString();
                                _reontour.type_question = RowCourant["type_question"].ToString();
                                _reontour.libelle = RowCourant["libelle"].ToString();
                                _reontour.media = RowCourant["media"].ToString();
                                _reontour.titre_exercice = RowCourant["titre_exercice"].ToString();
                                // The link is built only when media has text. A NULL media column
                                // maps to empty text and leaves Iframe_url unset.
                                if (_reontour.media != "")
                                    _reontour.Iframe_url = ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + _reontour.media;
                                // Each row gets its own SUCCESS status because callers read the
                                // status per entry, not per list.
                                _reontour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _reontour.clsResultat.SL_RESULTAT = "TRUE";
                                _reontour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstresultat.Add(_reontour);

                            }
                        }
                        else
                        {
                            clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                            lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0280", SL_RESULTAT = "FALSE", SL_MESSAGE = "Aucun élément trouvé !!!" };
                            lstresultat.Add(lstresult);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 entry as an empty
                        // result, so callers cannot tell these two cases apart.
                        clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                        lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0280", SL_RESULTAT = "FALSE", SL_MESSAGE = "Aucun élément trouvé !!!" };
                        lstresultat.Add(lstresult);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                clsQuestionspropositionreponse _report = new clsQuestionspropositionreponse();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = ex.Message;
                lstresultat.Add(_report);
            }
            catch (Exception Ex)
            {
                clsQuestionspropositionreponse _report = new clsQuestionspropositionreponse();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = Ex.Message;
                lstresultat.Add(_report);

            }
            finally
            {
                // This call receives true when the last stored result was not successful.
                // Exceptions set no flag here, so the argument depends only on OR_BOOLEEN at this
                // point.
                clsDonnee.pvgTerminerTransaction(!_ObjRetour.OR_BOOLEEN);
            }
            return lstresultat;
        }

        /// <summary>
        /// Follows the same checks, transaction and per-item flow as pvgListePropositionReponse. It
        /// calls the combo query and fills only the index and the proposition text of each DTO.
        /// </summary>
        public List<clsQuestionspropositionreponse> pvgListePropositionReponseCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour _ObjRetour = new clsObjetRetour();
            clsObjetEnvoi _ObjEnvoi = new clsObjetEnvoi();

            _ObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _ObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _ObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _ObjEnvoi.OE_X;

            List<clsQuestionspropositionreponse> lstresultat = new List<clsQuestionspropositionreponse>();

            //Definition de la langue
            System.Globalization.CultureInfo cutltest = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cutltest;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi" };
                    lstresultat.Add(lstresult);
                    return lstresultat;
                }


                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION" };
                    lstresultat.Add(lstresult);
                    return lstresultat;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    _ObjEnvoi = new clsObjetEnvoi();
                    clsQuestionspropositionreponseWSBLL _clsQuestionspropositionreponseWSBLL = new clsQuestionspropositionreponseWSBLL();

                    _ObjEnvoi.OE_PARAM = item.OE_PARAM;
                    // Only pr_index and pr_proposition_reponse are read from the rows below, so
                    // the combo query needs to return just those two columns.
                    _ObjRetour.SetValue(true, _clsQuestionspropositionreponseWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, _ObjEnvoi), "Opération effectuée avec succès !!!");

                    if (_ObjRetour.OR_BOOLEEN)
                    {
                        if (_ObjRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow RowCourant in _ObjRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestionspropositionreponse _reontour = new clsQuestionspropositionreponse();
                                _reontour.clsResultat = new clsResultat();
                                _reontour.pr_index = RowCourant["pr_index"].ToString();
                                _reontour.pr_proposition_reponse = RowCourant["pr_proposition_reponse"].ToString();
                                _reontour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _reontour.clsResultat.SL_RESULTAT = "TRUE";
                                _reontour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstresultat.Add(_reontour);

                            }
                        }
                        else
                        {
                            // An item with no rows still adds a GNE0280 entry, so a list-building
                            // caller must skip entries whose SL_RESULTAT is FALSE.
                            clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                            lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0280", SL_RESULTAT = "FALSE", SL_MESSAGE = "Aucun élément trouvé !!!" };
                            lstresultat.Add(lstresult);
                        }
                    }
                    else
                    {
                        clsQuestionspropositionreponse lstresult = new clsQuestionspropositionreponse();
                        lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0280", SL_RESULTAT = "FALSE", SL_MESSAGE = "Aucun élément trouvé !!!" };
                        lstresultat.Add(lstresult);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                clsQuestionspropositionreponse _report = new clsQuestionspropositionreponse();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = ex.Message;
                lstresultat.Add(_report);
            }
            catch (Exception Ex)
            {
                clsQuestionspropositionreponse _report = new clsQuestionspropositionreponse();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = Ex.Message;
                lstresultat.Add(_report);

            }
            finally
            {
                // As in the full listing, the flag comes only from the last stored result.
                clsDonnee.pvgTerminerTransaction(!_ObjRetour.OR_BOOLEEN);
            }
            return lstresultat;
        }

        /// <summary>
        /// Writes answer records and returns one DTO rather than a list. The fields each item must
        /// provide depend on its TYPEOPERATION. On success the returned entry holds the text the
        /// data layer sends back, and on any failure it holds the error.
        /// </summary>
        public clsQuestions_reponses pvgMajReponse(List<clsQuestions_reponses> Objets)
        {
            clsObjetRetour _ObjRetour = new clsObjetRetour();
            clsObjetEnvoi _ObjEnvoi = new clsObjetEnvoi();

            _ObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _ObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _ObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _ObjEnvoi.OE_X;

            List<clsQuestions_reponses> lstresultat = new List<clsQuestions_reponses>();

            //Definition de la langue
            System.Globalization.CultureInfo cutltest = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cutltest;

            // Every item is checked before the transaction opens. The first failure returns its
            // GNE0001 entry, which is the only entry in the list at that point.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi" };
                    lstresultat.Add(lstresult);
                    // Returning element 0 right after the Add returns the entry just built,
                    // because nothing was added before it.
                    return lstresultat[0];
                }


                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }
                
                // id_qr is required only when TYPEOPERATION is "1" or "2". An item with "2" and
                // only id_qr filled passes every check below, while an item with "0" may leave
                // id_qr empty.
                if (String.IsNullOrEmpty(item.id_qr) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! id_qr" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }

                // The content checks from here to created_at apply only to TYPEOPERATION "0" and
                // "1". Any other code, including "2", skips them.
                if (String.IsNullOrEmpty(item.id_question) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! id_question" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }

                if (String.IsNullOrEmpty(item.libelle_reponse) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! libelle_reponse" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }

                // Because of this check, an empty points_obtenus can only reach the write step
                // with a TYPEOPERATION other than "0" or "1".
                if (String.IsNullOrEmpty(item.points_obtenus) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! points_obtenus" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }

                if (String.IsNullOrEmpty(item.observations) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! observations" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }

                if (String.IsNullOrEmpty(item.created_at) && ( item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! created_at" };
                    lstresultat.Add(lstresult);
                    return lstresultat[0];
                }
            }

            // Records that an exception occurred, so the transaction is ended as failed even when
            // an earlier item had left OR_BOOLEEN true.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // Each item gets its own envelope and data-layer instance. Only the BOJ built
                    // below carries the item's values to the write.
                    _ObjEnvoi = new clsObjetEnvoi();
                    clsQuestions_reponsesWSBLL _clsQuestions_reponsesWSBLL = new clsQuestions_reponsesWSBLL();

                    clsBOJ.clsQuestions_reponses _clsQuestions_reponsesBOJ = new clsBOJ.clsQuestions_reponses();
                    _clsQuestions_reponsesBOJ.id_qr = item.id_qr;
                    _clsQuestions_reponsesBOJ.id_composition = item.id_composition;
                    _clsQuestions_reponsesBOJ.id_utilisateur = item.id_utilisateur;
                    _clsQuestions_reponsesBOJ.id_question = item.id_question;
                    // An empty value becomes 0. Otherwise the text is parsed under the fr-FR
                    // culture set above, so "12,5" gives 12.5, and text the parse rejects throws
                    // inside the try and ends up in the general catch.
                    _clsQuestions_reponsesBOJ.points_obtenus = String.IsNullOrEmpty(item.points_obtenus) ? 0 : decimal.Parse(item.points_obtenus);
                    _clsQuestions_reponsesBOJ.libelle_reponse = item.libelle_reponse;
                    _clsQuestions_reponsesBOJ.qr_doc = item.qr_doc;
                    // The operation code is passed through unchanged, so the data layer decides
                    // what "0", "1" or "2" does.
                    _clsQuestions_reponsesBOJ.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The string from pvgMiseajour is passed to SetValue and comes back to the
                    // caller through OR_STRING below.
                    _ObjRetour.SetValue(true, _clsQuestions_reponsesWSBLL.pvgMiseajour(clsDonnee, _clsQuestions_reponsesBOJ, _ObjEnvoi), "Opération effectuée avec succès !!!");

                    // Nothing is added for an item whose result is not successful, so the caller
                    // sees only entries that succeeded or the error inserted by a catch.
                    if (_ObjRetour.OR_BOOLEEN)
                    {
                        clsQuestions_reponses _clsQCMStructure = new clsQuestions_reponses();
                        // The returned DTO reuses libelle_reponse to carry the string returned by
                        // the write, not the answer text that was sent.
                        _clsQCMStructure.libelle_reponse = _ObjRetour.OR_STRING;
                        _clsQCMStructure.clsResultat = new clsResultat();
                        _clsQCMStructure.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _clsQCMStructure.clsResultat.SL_RESULTAT = "TRUE";
                        _clsQCMStructure.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstresultat.Add(_clsQCMStructure);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                vlbErreur = true;
                clsQuestions_reponses _report = new clsQuestions_reponses();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = ex.Message;
                // Inserting at position 0 makes the error the entry this method returns, ahead of
                // any successes already recorded for earlier items.
                lstresultat.Insert(0, _report);
            }
            catch (Exception Ex)
            {
                vlbErreur = true;
                clsQuestions_reponses _report = new clsQuestions_reponses();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = Ex.Message;
                lstresultat.Insert(0, _report);

            }
            finally
            {
                // This call receives true when an exception was caught or when the last stored
                // result was not successful.
                clsDonnee.pvgTerminerTransaction(vlbErreur || !_ObjRetour.OR_BOOLEEN);
            }

            // Only the first entry is returned, so with several successful items the caller sees
            // the first item's result alone. An empty Objets passes the checks and adds no entry,
            // which leads to the synthetic GNE0001 result naming Objets.
            return lstresultat.Count > 0 ? lstresultat[0] : new clsQuestions_reponses { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Lists recorded answers with the same checks, transaction and one-entry-per-row mapping
        /// as the proposition listings, using the answers data layer.
        /// </summary>
        public List<clsQuestions_reponses> pvgListeReponse(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour _ObjRetour = new clsObjetRetour();
            clsObjetEnvoi _ObjEnvoi = new clsObjetEnvoi();

            _ObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            _ObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = _ObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = _ObjEnvoi.OE_X;

            List<clsQuestions_reponses> lstresultat = new List<clsQuestions_reponses>();

            //Definition de la langue
            System.Globalization.CultureInfo cutltest = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cutltest;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi" };
                    lstresultat.Add(lstresult);
                    return lstresultat;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestions_reponses lstresult = new clsQuestions_reponses();
                    lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION" };
                    lstresultat.Add(lstresult);
                    return lstresultat;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // Items are queried one after another inside the same transaction, and their rows
                // are appended to the list in item order.
                foreach (var item in Objets)
                {
                    _ObjEnvoi = new clsObjetEnvoi();
                    clsQuestions_reponsesWSBLL _clsQuestions_reponsesWSBLL = new clsQuestions_reponsesWSBLL();

                    _ObjEnvoi.OE_PARAM = item.OE_PARAM;
                    // The query parameters come only from OE_PARAM, and the rows read below must
                    // include the five mapped columns.
                    _ObjRetour.SetValue(true, _clsQuestions_reponsesWSBLL.pvgChargerDansDataSet(clsDonnee, _ObjEnvoi), "Opération effectuée avec succès !!!");

                    if (_ObjRetour.OR_BOOLEEN)
                    {
                        if (_ObjRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow RowCourant in _ObjRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestions_reponses _reontour = new clsQuestions_reponses();
                                _reontour.clsResultat = new clsResultat();
                                _reontour.id_qr = RowCourant["id_qr"].ToString();
                                _reontour.id_composition = RowCourant["id_composition"].ToString();
                                _reontour.id_question = RowCourant["id_question"].ToString();
                                // points_obtenus is turned into text using fr-FR, so a decimal
                                // value is returned with a comma separator.
                                _reontour.points_obtenus = RowCourant["points_obtenus"].ToString();
                                _reontour.libelle_reponse = RowCourant["libelle_reponse"].ToString();
                                _reontour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _reontour.clsResultat.SL_RESULTAT = "TRUE";
                                _reontour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstresultat.Add(_reontour);
                            }
                        }
                        else
                        {
                            // An item that matches nothing adds a GNE0280 entry in its place in
                            // the list, between the rows of the items around it.
                            clsQuestions_reponses lstresult = new clsQuestions_reponses();
                            lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0280", SL_RESULTAT = "FALSE", SL_MESSAGE = "Aucun élément trouvé !!!" };
                            lstresultat.Add(lstresult);
                        }

                    }
                    else
                    {
                        clsQuestions_reponses lstresult = new clsQuestions_reponses();
                        lstresult.clsResultat = new clsResultat() { SL_CODEMESSAGE = "GNE0280", SL_RESULTAT = "FALSE", SL_MESSAGE = "Aucun élément trouvé !!!" };
                        lstresultat.Add(lstresult);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                clsQuestions_reponses _report = new clsQuestions_reponses();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = ex.Message;
                // Entries from items already read remain ahead of this error entry in the returned
                // list.
                lstresultat.Add(_report);
            }
            catch (Exception Ex)
            {
                clsQuestions_reponses _report = new clsQuestions_reponses();
                _report.clsResultat = new clsResultat();
                _report.clsResultat.SL_RESULTAT = "FALSE";
                _report.clsResultat.SL_MESSAGE = Ex.Message;
                lstresultat.Add(_report);

            }
            finally
            {
                // As in the other listings, the flag reflects only the last stored result; a
                // caught exception does not change it.
                clsDonnee.pvgTerminerTransaction(!_ObjRetour.OR_BOOLEEN);
            }
            return lstresultat;
        }

        #endregion




    }
}
