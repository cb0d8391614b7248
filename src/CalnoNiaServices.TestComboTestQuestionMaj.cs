/*
 * Exposes two service operations that run batches of client items through business-layer classes
 * inside one database transaction. Each operation first checks every item and returns a rejection
 * before any transaction is opened. It then copies configuration values onto the shared clsDonnee,
 * starts the transaction, hands each item to a WSBLL class and ends the transaction in a finally
 * block. Results come back as DTO objects whose clsResultat carries a message code, a
 * "TRUE"/"FALSE" result string and a text message. The combo lookup returns every entry, while the
 * question update returns only the first one.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TelnoVex.BOJ;
using System.Data.SqlClient;


namespace TelnoVex.WCF
{    
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region Test

        /// <summary>
        /// Returns one entry per row found for each item, or one "GNE0280" entry for an item with
        /// no rows. Entries keep the order of the items, so a success list can be followed by
        /// not-found or error entries. With an empty Objets list, a transaction is still started
        /// and ended, and an empty list is returned.
        /// </summary>
        public List<DTO.clsTest> pvgListeTestCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour clsReponse = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsDemande = new BOJ.clsObjetEnvoi();
            // Both configuration values are placed on clsDonnee before pvgDemarrerTransaction is
            // called, and the per-item requests built later do not carry them.
            clsDemande.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsDemande.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsDemande.OE_D;
            clsDonnee.vogUtilisateur = clsDemande.OE_X;

            List<DTO.clsTest> lstResultat = new List<DTO.clsTest> { };

            // The fr-FR culture stays on the current thread after the method returns, because
            // nothing resets it. It governs any culture-sensitive parsing and formatting done on
            // that thread afterwards.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            #region Contrôle avant début transaction

            // The first invalid item ends the call with a one-entry list, before
            // pvgDemarrerTransaction runs, so no transaction is left open on a rejection.
            foreach (DTO.Common.clsObjetEnvoiListe clsItem in Objets)
            {
                if (clsItem.clsObjetEnvoi == null)
                {
                    DTO.clsTest clsResultat = new DTO.clsTest();
                    clsResultat.clsResultat = new DTO.Common.clsResultat();
                    clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                    clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(clsResultat); return lstResultat;
                }

                // TYPEOPERATION only has to be present here, since its value is never read again
                // in this method.
                if (string.IsNullOrEmpty(clsItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsTest clsResultat = new DTO.clsTest();
                    clsResultat.clsResultat = new DTO.Common.clsResultat();
                    clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                    clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(clsResultat); return lstResultat;
                }
            }

            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.Common.clsObjetEnvoiListe clsItem in Objets)
                {
                    // Each item gets a fresh request that holds only its OE_PARAM, so no parameter
                    // carries over from one item to the next.
                    clsDemande = new BOJ.clsObjetEnvoi();
                    WSBLL.clsTestWSBLL clsPBL_SQL = new WSBLL.clsTestWSBLL();

                    clsDemande.OE_PARAM = clsItem.OE_PARAM;

                    // The loaded DataSet is stored in clsReponse together with the true flag, and
                    // the branches below read it back through OR_BOOLEEN and
                    // OR_DATASET[Tables[0]].
                    clsReponse.SetValue(true, clsPBL_SQL.pvgChargerDansDataSetPourCombo(clsDonnee, clsDemande), "Opération effectuée avec succès !!!");

                    if (clsReponse.OR_BOOLEEN)
                    {
                        // For example, if the first item matches three rows and the second matches
                        // none, the list holds three SUCCESS entries followed by one GNE0280
                        // entry.
                        if (clsReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow i in clsReponse.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsTest clsResultat = new DTO.clsTest(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                                // A database NULL in either column becomes an empty string,
                                // because DBNull.ToString returns "".
                                clsResultat.ts_codeTest = i["ts_codeTest"].ToString();
                                clsResultat.id_matiere = i["id_matiere"].ToString();
                                clsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsResultat.clsResultat.SL_RESULTAT = "TRUE";
                                clsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                lstResultat.Add(clsResultat);
                            }
                        }
                        else
                        {
                            // An item with no rows adds one not-found entry and the loop moves on
                            // to the next item, so one empty lookup does not stop the batch.
                            DTO.clsTest clsResultat = new DTO.clsTest(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                            clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                            clsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstResultat.Add(clsResultat);
                        }
                    }
                    else
                    {
                        DTO.clsTest clsResultat = new DTO.clsTest(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                        clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                        clsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstResultat.Add(clsResultat);
                    }
                }
            }
            catch (SqlException e)
            {
                // The error entry has no SL_CODEMESSAGE. It is appended after the entries already
                // produced, and the items that follow the failing one are not processed.
                DTO.clsTest clsResultat = new DTO.clsTest(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsResultat.clsResultat.SL_MESSAGE = e.Message;
                lstResultat.Add(clsResultat);
            }
            catch (Exception e)
            {
                DTO.clsTest clsResultat = new DTO.clsTest(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsResultat.clsResultat.SL_MESSAGE = e.Message;
                lstResultat.Add(clsResultat);
            }
            finally
            {
                // The flag passed is the negation of the success flag last stored in clsReponse.
                clsDonnee.pvgTerminerTransaction(!clsReponse.OR_BOOLEEN);
            }

            return lstResultat;
        }
        #endregion


        #region Testquestion

        /// <summary>
        /// Applies every item inside one transaction and returns a single result: a rejection,
        /// an error if one occurred, or else the first success.
        /// </summary>
        public DTO.clsTestquestion pvgMajTestQuestion(List<DTO.clsTestquestion> Objets)
        {
            BOJ.clsObjetRetour clsReponse = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsDemande = new BOJ.clsObjetEnvoi();
            // The configuration values are applied to clsDonnee in the same way as in
            // pvgListeTestCombo, before any transaction starts.
            clsDemande.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsDemande.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsDemande.OE_D;
            clsDonnee.vogUtilisateur = clsDemande.OE_X;

            // The list collects entries, but callers only ever receive element 0.
            List<DTO.clsTestquestion> lstResultat = new List<DTO.clsTestquestion> { };

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            #region Contrôle avant début transaction

            // Required fields depend on TYPEOPERATION. "0" needs ts_codeTest, tq_libelleQuestion,
            // id_typequestion, tq_points, tq_datePublication and tq_ordreAffichage. "1" needs all
            // of those plus tq_codequestion, and "2" needs only tq_codequestion. For example, a
            // "2" item whose tq_codequestion is "Q1" passes even when every other field is empty.
            // Any other TYPEOPERATION value passes with no field checks.
            foreach (DTO.clsTestquestion clsItem in Objets)
            {
                if (clsItem.clsObjetEnvoi == null)
                {
                    DTO.clsTestquestion clsResultat = new DTO.clsTestquestion();
                    clsResultat.clsResultat = new DTO.Common.clsResultat();
                    clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                    clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(clsResultat); return lstResultat[0];
                }

                if (string.IsNullOrEmpty(clsItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsTestquestion clsResultat = new DTO.clsTestquestion();
                    clsResultat.clsResultat = new DTO.Common.clsResultat();
                    clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                    clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(clsResultat); return lstResultat[0];
                }
                // A "0" item may leave tq_codequestion empty, so this check applies only to "1"
                // and "2".
                if (string.IsNullOrEmpty(clsItem.tq_codequestion) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "1" || clsItem.clsObjetEnvoi.TYPEOPERATION == "2"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_codequestion"; lstResultat.Add(clsResultat); return lstResultat[0]; }

                if (string.IsNullOrEmpty(clsItem.ts_codeTest) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "0" || clsItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest ou top_secondaire ou top_superieur"; lstResultat.Add(clsResultat); return lstResultat[0]; }

                if (string.IsNullOrEmpty(clsItem.tq_libelleQuestion) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "0" || clsItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_libelleQuestion"; lstResultat.Add(clsResultat); return lstResultat[0]; }


                if (string.IsNullOrEmpty(clsItem.id_typequestion) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "0" || clsItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typequestion"; lstResultat.Add(clsResultat); return lstResultat[0]; }
                // These checks test only that a value is present, not that it is numeric or a
                // valid date. Values such as "abc" pass here and are rejected later, inside the
                // transaction.
                if (string.IsNullOrEmpty(clsItem.tq_points) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "0" || clsItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_points"; lstResultat.Add(clsResultat); return lstResultat[0]; }
                if (string.IsNullOrEmpty(clsItem.tq_datePublication) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "0" || clsItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_datePublication"; lstResultat.Add(clsResultat); return lstResultat[0]; }
                if (string.IsNullOrEmpty(clsItem.tq_ordreAffichage) && (clsItem.clsObjetEnvoi.TYPEOPERATION == "0" || clsItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                { DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat(); clsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsResultat.clsResultat.SL_RESULTAT = "FALSE"; clsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_ordreAffichage"; lstResultat.Add(clsResultat); return lstResultat[0]; }

            }

            #endregion

            // vlpEchec records that an exception was caught, so the transaction ends as failed
            // even when clsReponse still holds true from an earlier item.
            bool vlpEchec = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.clsTestquestion clsItem in Objets)
                {
                    // The request passed to pvgMiseajour is new and empty for every item, and the
                    // item's data travels in clsParam instead.
                    clsDemande = new BOJ.clsObjetEnvoi();
                    WSBLL.clsTestquestionWSBLL clsPBL_SQL = new WSBLL.clsTestquestionWSBLL();
                    // The string DTO fields are copied into the typed BOJ object. Optional fields
                    // are only parsed when they are non-empty, so values missing on a "2" item
                    // stay at their defaults.
                    BOJ.clsTestquestion clsParam = new BOJ.clsTestquestion();
                    clsParam.tq_codequestion = clsItem.tq_codequestion;
                    clsParam.ts_codeTest = clsItem.ts_codeTest;
                    clsParam.tq_libelleQuestion = clsItem.tq_libelleQuestion;
                    clsParam.tq_codequestionPrincipale = clsItem.tq_codequestionPrincipale;
                    // decimal.Parse uses the thread's fr-FR culture, so "2,5" becomes 2.5, while
                    // "2.5" is not read as two and a half.
                    if (!string.IsNullOrEmpty(clsItem.tq_points)) clsParam.tq_points = decimal.Parse(clsItem.tq_points);
                    clsParam.id_typequestion = clsItem.id_typequestion;
                    // DateTime.Parse also follows fr-FR, so a numeric date is read day first.
                    if (!string.IsNullOrEmpty(clsItem.tq_datePublication)) clsParam.tq_datePublication = DateTime.Parse(clsItem.tq_datePublication);
                    // Empty values, allowed for a "2" item, are left unset. A value that is given
                    // must parse here, or the general catch ends the batch.
                    if (!string.IsNullOrEmpty(clsItem.tq_ordreAffichage)) clsParam.tq_ordreAffichage = Int32.Parse(clsItem.tq_ordreAffichage);
                    // TYPEOPERATION is passed on unchanged, and pvgMiseajour decides from it what
                    // to do with clsParam.
                    clsParam.TYPEOPERATION = clsItem.clsObjetEnvoi.TYPEOPERATION;

                    clsReponse.SetValue(true, clsPBL_SQL.pvgMiseajour(clsDonnee, clsParam, clsDemande), "Opération effectuée avec succès !!!");

                    // When the stored flag is false, no entry is added for this item. A batch in
                    // which no item succeeds and no exception occurs therefore leaves the list
                    // empty.
                    if (clsReponse.OR_BOOLEEN)
                    {
                        DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                        clsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsResultat.clsResultat.SL_RESULTAT = "TRUE";
                        clsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstResultat.Add(clsResultat);
                    }
                }
            }
            catch (SqlException e)
            {
                // The error entry is placed ahead of any success entries from earlier items, so the
                // returned first entry reports the failure.
                vlpEchec = true;
                DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsResultat.clsResultat.SL_MESSAGE = e.Message;
                lstResultat.Insert(0, clsResultat);
            }
            catch (Exception e)
            {
                // This handler also receives FormatException and OverflowException from the Parse
                // calls above. Like the SQL handler, it places its entry at index 0, so the parse
                // error is what the caller sees.
                vlpEchec = true;
                DTO.clsTestquestion clsResultat = new DTO.clsTestquestion(); clsResultat.clsResultat = new DTO.Common.clsResultat();
                clsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsResultat.clsResultat.SL_MESSAGE = e.Message;
                lstResultat.Insert(0, clsResultat);
            }
            finally
            {
                // The negated success flag, together with any caught error, decides how the
                // transaction ends, so all items are kept or dropped together.
                clsDonnee.pvgTerminerTransaction(!clsReponse.OR_BOOLEEN || vlpEchec);
            }

            // An empty list falls back to a "GNE0001" rejection naming Objets. For example, an
            // empty Objets list skips both loops, ends an empty transaction and returns this
            // fallback instead of a success.
            return lstResultat.Count > 0 ? lstResultat[0] : new DTO.clsTestquestion { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        #endregion

    }
    
}
