/*
 * Exposes four service operations over test questions and their answer choices. Each reads two app
 * settings into clsDonnee, switches the thread to the fr-FR culture, and validates every input
 * item before any database work starts. It then calls one business-layer method per item inside a
 * single transaction opened by clsDonnee.pvgDemarrerTransaction and closed in a finally block by
 * pvgTerminerTransaction. The three read operations turn the first DataTable of each returned
 * DataSet into DTO rows. The update operation builds one business object per item and reports a
 * single outcome.
 */
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        /// <summary>
        /// Returns every row from all items in one flat list. For two items, where the first yields
        /// 3 rows and the second none, the result holds 3 SUCCESS rows followed by one GNE0280 row.
        /// </summary>
        public List<TelnoVex.DTO.clsTestquestion> pvgChargerDansDataSetPourComboQuestionPrincipale(List<clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour OR = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi OE = new TelnoVex.BOJ.clsObjetEnvoi();
            // ConfigurationManager.AppSettings yields null for a missing key, so clsDonnee would
            // then receive null. These values are copied into clsDonnee before the transaction is
            // started.
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;


            List<clsTestquestion> Table = new List<clsTestquestion>();

            // The culture is set on the current thread and is never restored, so it still applies
            // to that thread after this method returns.
            System.Globalization.CultureInfo ObjContexteClient = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ObjContexteClient;

            // This first pass only validates. The first bad item ends the call with a one-entry
            // error list, and no transaction is opened. A null Objets list throws here, outside
            // the try block.
            foreach (clsObjetEnvoiListe OElisteItem in Objets)
            {
                if (OElisteItem.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Table.Add(lig);
                    return Table;
                }

                // IsNullOrEmpty rejects both null and "". A TYPEOPERATION of " " passes, and its
                // value is not checked any further in this method.
                if (string.IsNullOrEmpty(OElisteItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Table.Add(lig);
                    return Table;
                }
            }

            try
            {
                // The transaction is opened inside the try block, so the finally block always ends
                // it, even when opening or a later call throws.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe OElisteItem in Objets)
                {
                    // OE is replaced for each item, so only OE_PARAM from that item is sent. The
                    // OE_D and OE_X values set earlier reach the data layer only through
                    // clsDonnee.
                    OE = new TelnoVex.BOJ.clsObjetEnvoi();

                    TelnoVex.WSBLL.clsTestquestionWSBLL BLL = new clsTestquestionWSBLL();
                    OE.OE_PARAM = OElisteItem.OE_PARAM;
                    // OR is reused across items, so the OR_BOOLEEN tested here and later in
                    // finally comes from the most recent SetValue call.
                    OR.SetValue(true, BLL.pvgChargerDansDataSetPourComboQuestionPrincipale(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN == true)
                    {
                        // Only the first DataTable is read. An OR_DATASET that is null or has no
                        // tables throws, and the catch below then appends an error row after any
                        // rows already added.
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OR.OR_DATASET.Tables[0].Rows)
                            {

                                TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                                lig.clsResultat = new clsResultat();
                                // A DBNull column value becomes "" through ToString. A missing
                                // column name throws ArgumentException, which the generic catch
                                // handles.
                                lig.tq_codequestion = dr["tq_codequestion"].ToString();
                                lig.tq_libelleQuestion = dr["tq_libelleQuestion"].ToString();


                                lig.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lig.clsResultat.SL_RESULTAT = "TRUE";
                                lig.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";


                                Table.Add(lig);


                            }
                        }
                        else
                        {
                            // An item that matched nothing adds one GNE0280 row at its position in
                            // the list, so callers must check SL_RESULTAT on each row rather than
                            // only the first.
                            TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                            lig.clsResultat = new clsResultat();
                            lig.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lig.clsResultat.SL_RESULTAT = "FALSE";
                            lig.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Table.Add(lig);
                        }

                    }
                    else
                    {
                        TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                        lig.clsResultat = new clsResultat();
                        lig.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lig.clsResultat.SL_RESULTAT = "FALSE";
                        lig.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Table.Add(lig);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException m)
            {
                // Rows gathered before the failure stay in the list, and this error row goes last.
                // SL_CODEMESSAGE is left unset here, unlike the validation and not-found rows.
                TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            catch (Exception m)
            {
                TelnoVex.DTO.clsTestquestion lig = new clsTestquestion();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            finally
            {
                // The rollback flag is just the negated OR_BOOLEEN. If nothing reached SetValue,
                // for example with an empty list or an early throw, it depends on OR's initial
                // state.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // An empty Objets list passes validation and runs no loop body, so it comes back as an
            // empty list.
            return Table;
        }//Fin List<clsTestquestion> pvgChargerDansDataSetPourComboQuestionPrincipale

        /// <summary>
        /// Validates and then applies each answer-choice item in one transaction. Only one entry is
        /// returned: either the first validation error or the last entry recorded during the
        /// update.
        /// </summary>
        public clsTestquestionreponse pvgMajTestQuestionReponse(List<clsTestquestionreponse> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour OR = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi OE = new TelnoVex.BOJ.clsObjetEnvoi();
            // These settings are copied to clsDonnee the same way as in the read operations,
            // before pvgDemarrerTransaction.
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsTestquestionreponse> Table = new List<clsTestquestionreponse>();

            System.Globalization.CultureInfo ObjContexteClient = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ObjContexteClient;

            // This flag becomes true only after every item has been applied without an exception.
            // The finally block uses it so that a partly applied batch is not ended on OR_BOOLEEN
            // alone.
            bool vlpTermine = false;

            // Every item is checked before any write, so one invalid item anywhere in the list
            // stops the whole batch before the transaction starts.
            foreach (clsTestquestionreponse OElisteItem in Objets)
            {
                if (OElisteItem.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Table.Add(lig);
                    // The table holds only this entry at this point, so index 0 is the error just
                    // built.
                    return Table[0];
                }

                if (string.IsNullOrEmpty(OElisteItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Table.Add(lig);
                    return Table[0];
                }

                // The required fields depend on TYPEOPERATION. With "2" only rt_codeReponseTest is
                // needed. With "0" the five fields checked below are needed but not
                // rt_codeReponseTest. With "1" all six are needed. Any other non-empty value
                // passes with no field checks.
                if (string.IsNullOrEmpty(OElisteItem.rt_codeReponseTest) && (OElisteItem.clsObjetEnvoi.TYPEOPERATION == "1" || OElisteItem.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_codeReponseTest";
                    Table.Add(lig);
                    return Table[0];
                }

                // This check and the next four apply only to TYPEOPERATION "0" or "1". A "2" item
                // with an empty ts_codeTest is accepted.
                if (string.IsNullOrEmpty(OElisteItem.ts_codeTest) && (OElisteItem.clsObjetEnvoi.TYPEOPERATION == "0" || OElisteItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest ou top_secondaire ou top_superieur";
                    Table.Add(lig);
                    return Table[0];
                }

                if (string.IsNullOrEmpty(OElisteItem.tq_codequestion) && (OElisteItem.clsObjetEnvoi.TYPEOPERATION == "0" || OElisteItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_codequestion";
                    Table.Add(lig);
                    return Table[0];
                }

                if (string.IsNullOrEmpty(OElisteItem.rt_libelleReponseTest) && (OElisteItem.clsObjetEnvoi.TYPEOPERATION == "0" || OElisteItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_libelleReponseTest";
                    Table.Add(lig);
                    return Table[0];
                }

                // rt_points is only checked for being non-empty here. A value such as "abc" passes
                // validation and throws in decimal.Parse inside the try block, which appends an
                // error entry and rolls the batch back.
                if (string.IsNullOrEmpty(OElisteItem.rt_points) && (OElisteItem.clsObjetEnvoi.TYPEOPERATION == "0" || OElisteItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_points";
                    Table.Add(lig);
                    return Table[0];
                }

                // rt_statut is kept as a string and copied unchanged into the business object.
                if (string.IsNullOrEmpty(OElisteItem.rt_statut) && (OElisteItem.clsObjetEnvoi.TYPEOPERATION == "0" || OElisteItem.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_statut";
                    Table.Add(lig);
                    return Table[0];
                }
            }

            try
            {
                // The transaction is opened only after all items have passed validation, so the
                // early returns above never need to end it.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsTestquestionreponse OElisteItem in Objets)
                {
                    OE = new TelnoVex.BOJ.clsObjetEnvoi();

                    // A new business-layer object is created for each item. Nothing from an
                    // earlier item is carried over through it.
                    TelnoVex.WSBLL.clsTestquestionreponseWSBLL BLL = new clsTestquestionreponseWSBLL();

                    TelnoVex.BOJ.clsTestquestionreponse BOJTestquestionreponse = new TelnoVex.BOJ.clsTestquestionreponse();

                    // The fields are copied one by one. Any DTO field not listed here never
                    // reaches the business object.
                    BOJTestquestionreponse.rt_codeReponseTest = OElisteItem.rt_codeReponseTest;
                    BOJTestquestionreponse.ts_codeTest = OElisteItem.ts_codeTest;
                    BOJTestquestionreponse.tq_codequestion = OElisteItem.tq_codequestion;
                    BOJTestquestionreponse.rt_libelleReponseTest = OElisteItem.rt_libelleReponseTest;
                    BOJTestquestionreponse.rt_statut = OElisteItem.rt_statut;
                    // This is parsed with the fr-FR culture set earlier, so a comma is the decimal
                    // separator: "2,5" gives 2.5, while "2.5" is rejected with a FormatException.
                    // For types other than "0" and "1" rt_points is not checked, so an empty value
                    // is not parsed and the field keeps its default.
                    if (!string.IsNullOrEmpty(OElisteItem.rt_points))
                        BOJTestquestionreponse.rt_points = decimal.Parse(OElisteItem.rt_points);
                    // TYPEOPERATION is taken from the item's clsObjetEnvoi and not from OE, which
                    // stays freshly created for each item.
                    BOJTestquestionreponse.TYPEOPERATION = OElisteItem.clsObjetEnvoi.TYPEOPERATION;
                    // Items are applied in list order within the same transaction, so a later item
                    // can depend on an earlier one being written.
                    OR.SetValue(true, BLL.pvgMiseajour(clsDonnee, BOJTestquestionreponse, OE), "Opération effectuée avec succès !!!");

                    // A success entry is added for each applied item, and there is no else branch.
                    // The last entry is returned, so an error appended by a catch is the one
                    // reported.
                    if (OR.OR_BOOLEEN == true)
                    {

                        TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                        lig.clsResultat = new clsResultat();
                        lig.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lig.clsResultat.SL_RESULTAT = "TRUE";
                        lig.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Table.Add(lig);
                    }
                }
                // This line is reached only if no item threw. OR_BOOLEEN still reflects only the
                // last item.
                vlpTermine = true;
            }
            catch (System.Data.SqlClient.SqlException m)
            {
                // Success entries from items applied before the failure stay in the table, but
                // this error entry is added last and is the one returned.
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            catch (Exception m)
            {
                // Any non-SQL failure, including a FormatException from decimal.Parse, ends up
                // here with its message copied as is.
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            finally
            {
                // The batch is rolled back if an item threw; otherwise the last recorded
                // OR_BOOLEEN, negated, decides how the transaction ends for the whole batch.
                clsDonnee.pvgTerminerTransaction(!vlpTermine || !OR.OR_BOOLEEN);
            }
            // The table is empty here only if Objets was empty, or if no item produced a success
            // entry and nothing threw. In both cases this entry is returned in place of an empty
            // result.
            if (Table.Count == 0)
            {
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                Table.Add(lig);
            }
            // The table always holds at least one entry here, so the index is in range. With three
            // applied items the third success entry is returned.
            return Table[Table.Count - 1];
        }//Fin clsTestquestionreponse pvgMajTestQuestionReponse

        /// <summary>
        /// Loads answer choices through pvgChargerDansDataSet and maps six columns of each row into
        /// a DTO. The validation, transaction and per-item result rules are the same as for the
        /// main-question list above.
        /// </summary>
        public List<TelnoVex.DTO.clsTestquestionreponse> pvgListeTestQuestionReponse(List<clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour OR = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi OE = new TelnoVex.BOJ.clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;


            List<clsTestquestionreponse> Table = new List<clsTestquestionreponse>();

            System.Globalization.CultureInfo ObjContexteClient = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ObjContexteClient;

            // Items are of type clsObjetEnvoiListe, so only clsObjetEnvoi and TYPEOPERATION are
            // checked here, and no field of the answer-choice DTO is checked.
            foreach (clsObjetEnvoiListe OElisteItem in Objets)
            {
                if (OElisteItem.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Table.Add(lig);
                    return Table;
                }

                if (string.IsNullOrEmpty(OElisteItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Table.Add(lig);
                    return Table;
                }
            }

            try
            {
                // The transaction is ended in the finally block using the negated OR_BOOLEEN, even
                // though this method only reads.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe OElisteItem in Objets)
                {
                    OE = new TelnoVex.BOJ.clsObjetEnvoi();

                    TelnoVex.WSBLL.clsTestquestionreponseWSBLL BLL = new clsTestquestionreponseWSBLL();
                    OE.OE_PARAM = OElisteItem.OE_PARAM;
                    // The result is passed through SetValue together with a fixed success message.
                    // The branch below is then chosen from OR_BOOLEEN alone.
                    OR.SetValue(true, BLL.pvgChargerDansDataSet(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN == true)
                    {
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OR.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                                lig.clsResultat = new clsResultat();
                                // DBNull values become "", so a caller cannot tell a null column
                                // from an empty string.
                                lig.rt_codeReponseTest = dr["rt_codeReponseTest"].ToString();
                                lig.ts_codeTest = dr["ts_codeTest"].ToString();
                                lig.tq_codequestion = dr["tq_codequestion"].ToString();
                                lig.rt_libelleReponseTest = dr["rt_libelleReponseTest"].ToString();
                                lig.rt_statut = dr["rt_statut"].ToString();
                                // rt_points goes back out as text. If the column holds a decimal,
                                // ToString follows the fr-FR culture set above, so 2.5 is returned
                                // as "2,5". That same form is what decimal.Parse in the update
                                // operation accepts.
                                lig.rt_points = dr["rt_points"].ToString();


                                lig.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lig.clsResultat.SL_RESULTAT = "TRUE";
                                lig.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";


                                Table.Add(lig);


                            }
                        }
                        else
                        {
                            // An item with no rows still adds one GNE0280 entry, so a list with
                            // three items, one of them empty, holds that error between the other
                            // items' rows.
                            TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                            lig.clsResultat = new clsResultat();
                            lig.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lig.clsResultat.SL_RESULTAT = "FALSE";
                            lig.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Table.Add(lig);
                        }

                    }
                    else
                    {
                        // When OR_BOOLEEN is false, the same not-found entry is used as for an
                        // empty table, so callers cannot tell the two cases apart from the
                        // message.
                        TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                        lig.clsResultat = new clsResultat();
                        lig.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lig.clsResultat.SL_RESULTAT = "FALSE";
                        lig.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Table.Add(lig);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException m)
            {
                // The SqlException message is passed straight to the caller. The entry is appended
                // after any rows already collected.
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            catch (Exception m)
            {
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            finally
            {
                // For an empty Objets list no SetValue call happens, so this flag depends only on
                // OR's state as constructed.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // The list can mix success rows, not-found rows and one final error row, so each entry
            // carries its own clsResultat.
            return Table;
        }//Fin List<clsTestquestionreponse> pvgListeTestQuestionReponse

        /// <summary>
        /// Like the answer-choice list, but it loads through
        /// pvgChargerDansDataSetAvecPropositionReponseListe and also maps tq_libelleQuestion. That
        /// column must be present in the returned table, or the row mapping throws.
        /// </summary>
        public List<TelnoVex.DTO.clsTestquestionreponse> pvgListeTestQuestionAvecPropositionReponseListe(List<clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour OR = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi OE = new TelnoVex.BOJ.clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;


            List<clsTestquestionreponse> Table = new List<clsTestquestionreponse>();

            System.Globalization.CultureInfo ObjContexteClient = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ObjContexteClient;

            // The same two checks run as in the other read operations, and the first failing item
            // returns before the transaction opens.
            foreach (clsObjetEnvoiListe OElisteItem in Objets)
            {
                if (OElisteItem.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Table.Add(lig);
                    return Table;
                }

                if (string.IsNullOrEmpty(OElisteItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                    lig.clsResultat = new clsResultat();
                    lig.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lig.clsResultat.SL_RESULTAT = "FALSE";
                    lig.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Table.Add(lig);
                    return Table;
                }
            }

            try
            {
                // One transaction covers the loads for all items and is ended in finally according
                // to the last OR_BOOLEEN.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe OElisteItem in Objets)
                {
                    OE = new TelnoVex.BOJ.clsObjetEnvoi();

                    TelnoVex.WSBLL.clsTestquestionreponseWSBLL BLL = new clsTestquestionreponseWSBLL();
                    OE.OE_PARAM = OElisteItem.OE_PARAM;
                    // Each item's OE_PARAM is sent on its own. Rows from all items are appended to
                    // one list in input order, without merging duplicates.
                    OR.SetValue(true, BLL.pvgChargerDansDataSetAvecPropositionReponseListe(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (OR.OR_BOOLEEN == true)
                    {
                        if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OR.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();

                                lig.clsResultat = new clsResultat();
                                lig.rt_codeReponseTest = dr["rt_codeReponseTest"].ToString();
                                lig.ts_codeTest = dr["ts_codeTest"].ToString();
                                lig.tq_codequestion = dr["tq_codequestion"].ToString();
                                lig.rt_libelleReponseTest = dr["rt_libelleReponseTest"].ToString();
                                lig.rt_statut = dr["rt_statut"].ToString();
                                lig.rt_points = dr["rt_points"].ToString();
                                // This column is the only difference in mapping from
                                // pvgListeTestQuestionReponse. It is read last, so a missing
                                // column throws only after the other fields of that row are set,
                                // and the row is never added.
                                lig.tq_libelleQuestion = dr["tq_libelleQuestion"].ToString();

                                lig.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lig.clsResultat.SL_RESULTAT = "TRUE";
                                lig.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";


                                Table.Add(lig);


                            }
                        }
                        else
                        {
                            // An item whose first table is empty adds one GNE0280 entry and the
                            // loop moves on to the next item.
                            TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                            lig.clsResultat = new clsResultat();
                            lig.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lig.clsResultat.SL_RESULTAT = "FALSE";
                            lig.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Table.Add(lig);
                        }

                    }
                    else
                    {
                        TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                        lig.clsResultat = new clsResultat();
                        lig.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lig.clsResultat.SL_RESULTAT = "FALSE";
                        lig.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Table.Add(lig);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException m)
            {
                // A failure on any item stops the loop. Later items are not loaded, and this error
                // entry comes after the rows already gathered.
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            catch (Exception m)
            {
                TelnoVex.DTO.clsTestquestionreponse lig = new clsTestquestionreponse();
                lig.clsResultat = new clsResultat();
                lig.clsResultat.SL_RESULTAT = "FALSE";
                lig.clsResultat.SL_MESSAGE = m.Message;
                Table.Add(lig);
            }
            finally
            {
                // The transaction is ended on every path, including after a caught exception,
                // using the negated OR_BOOLEEN left by the last SetValue call.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }
            // The list is returned as built: validation errors never reach here, because they
            // return early.
            return Table;
        }//Fin List<clsTestquestionreponse> pvgListeTestQuestionAvecPropositionReponseListe
    }
}
