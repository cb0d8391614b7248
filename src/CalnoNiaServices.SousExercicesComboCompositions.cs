/*
 * Provides four service operations: a series listing for combos, a full composition listing, a
 * composition listing for combos, and a composition write whose mode is chosen by the
 * TYPEOPERATION code "0", "1" or "2". Each operation follows the same sequence. It copies the OE_D
 * and OE_X app settings into the shared clsDonnee and sets the thread culture to fr-FR. It checks
 * every input item before any database work, opens a transaction with pvgDemarrerTransaction,
 * calls a clsSeriesWSBLL or clsCompositionWSBLL method once per item, and closes the transaction
 * in a finally block with pvgTerminerTransaction. Outcomes reach the caller as DTO objects
 * carrying a clsResultat (SL_CODEMESSAGE, SL_RESULTAT, SL_MESSAGE), not as thrown exceptions. The
 * listing operations return one entry per row or per failed item, while the write returns a single
 * entry.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using WEB.WSTOOLS.clsDate;
using clsComposition = TelnoVex.DTO.clsComposition;
using clsSeries = TelnoVex.DTO.clsSeries;
using clsResultat = TelnoVex.DTO.Common.clsResultat;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Returns series for a combo: one clsSeries with a SUCCESS result per row across all
        /// request items, plus one GNE0280 entry for each item that returned no rows or a false
        /// outcome. For example, two items returning 3 and 0 rows give 4 entries, the last being
        /// the GNE0280 one. A validation failure returns a one-entry list without opening a
        /// transaction.
        /// </summary>
        public List<clsSeries> pvgListeSousExercicesCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Reused for every item, so after the loop it holds only the last item's outcome, and
            // that is what the finally block passes to pvgTerminerTransaction.
            clsObjetRetour gouvernanceOR = new clsObjetRetour();
            // This first envoi object only carries the configured OE_D and OE_X values into
            // clsDonnee; the loop replaces it with a new object for each item.
            clsObjetEnvoi objetWSEnvoi = new clsObjetEnvoi();

            // AppSettings returns null for a missing key rather than throwing, so clsDonnee then
            // receives null for that value.
            objetWSEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetWSEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // Stored on the shared clsDonnee instance, which is the object handed to
            // pvgDemarrerTransaction and to every BLL call below, rather than on the per-item
            // envoi objects.
            this.clsDonnee.vogCleCryptage = objetWSEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = objetWSEnvoi.OE_X;

            var listeclsSerie = new List<clsSeries>();

            // Setting CurrentCulture on the thread affects every later culture-sensitive parse and
            // format on that thread, including ToString of values read from rows, and it stays in
            // effect after this method returns.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // First pass checks every item before any database work. The first item lacking
            // clsObjetEnvoi or TYPEOPERATION ends the call with a one-entry error list, and later
            // items are not examined. An empty request skips straight to the transaction and
            // returns an empty list.
            foreach (var v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    // The error entry carries only GNE0001, FALSE and the message; id_serie and
                    // libelle stay unset.
                    var clsResultat = new clsSeries()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };

                    listeclsSerie.Add(clsResultat);

                    // This return happens before the try block, so no transaction is opened and
                    // the finally block does not run.
                    return listeclsSerie;
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsResultat = new clsSeries()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };

                    listeclsSerie.Add(clsResultat);

                    return listeclsSerie;
                }
            }

            try
            {
                #region Ouverture de la connexion

                // Opened inside try so that the finally block closes it even when this call, a BLL
                // call or a row mapping throws.
                this.clsDonnee.pvgDemarrerTransaction();

                #endregion

                // Second pass: one BLL call per item, all inside the same transaction, with
                // entries appended in request order and no marker of which item produced them.
                foreach (var v in Objets)
                {
                    #region Preparation des parametres

                    // A new envoi object per item keeps one item's OE_PARAM from carrying over.
                    // Only OE_PARAM is set on it here; the key and user travel through clsDonnee.
                    objetWSEnvoi = new clsObjetEnvoi();
                    var wsSeries = new clsSeriesWSBLL();

                    objetWSEnvoi.OE_PARAM = v.OE_PARAM;

                    // The BLL result is passed through SetValue, and the outcome is read back from
                    // OR_BOOLEEN and OR_DATASET on the following lines.
                    gouvernanceOR.SetValue(true, wsSeries.pvgChargerDansDataSetPourCombo(this.clsDonnee, objetWSEnvoi), "Opération effectuée avec succès !!!");

                    #endregion

                    if (gouvernanceOR.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read; if there is none,
                        // Tables[0] throws and the generic catch reports it.
                        if (gouvernanceOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in gouvernanceOR.OR_DATASET.Tables[0].Rows)
                            {
                                var loSerie = new clsSeries()
                                {
                                    clsResultat = new clsResultat()
                                };

                                // The DataRow indexer throws when a column is absent, and a DBNull
                                // value becomes an empty string through ToString.
                                loSerie.id_serie = dr["id_serie"].ToString();
                                loSerie.libelle = dr["libelle"].ToString();
                                loSerie.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loSerie.clsResultat.SL_RESULTAT = Retour.TRUE.ToString();
                                loSerie.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                listeclsSerie.Add(loSerie);
                            }
                        }
                        else
                        {
                            // An item that ran but found no rows still contributes one entry,
                            // marked GNE0280 and FALSE.
                            var clsResultat = new clsSeries()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = GnERREUR.GNE0280.ToString(),
                                    SL_RESULTAT = Retour.FALSE.ToString(),
                                    SL_MESSAGE = "Aucun élément trouvé !!!"
                                }
                            };

                            listeclsSerie.Add(clsResultat);
                        }
                    }
                    else
                    {
                        // A false outcome gets the same GNE0280 entry as an empty result.
                        var clsResultat = new clsSeries()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = GnERREUR.GNE0280.ToString(),
                                SL_RESULTAT = Retour.FALSE.ToString(),
                                SL_MESSAGE = "Aucun élément trouvé !!!"
                            }
                        };

                        listeclsSerie.Add(clsResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database exception stops the remaining items. Entries already added stay in
                // the list, and this error entry is appended after them without an SL_CODEMESSAGE.
                var clsResultat = new clsSeries()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                listeclsSerie.Add(clsResultat);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing column or table, is reported the same
                // way, with only SL_RESULTAT and the exception message.
                var clsResultat = new clsSeries()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                listeclsSerie.Add(clsResultat);
            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN as last set in the loop. With an empty
                // request nothing was set, so the flag depends on the initial state of
                // clsObjetRetour.
                this.clsDonnee.pvgTerminerTransaction(!gouvernanceOR.OR_BOOLEEN);
            }

            // Returned whether or not an exception was caught, so callers must inspect each
            // entry's clsResultat.
            return listeclsSerie;
        }

        /// <summary>
        /// Checks a batch of compositions and writes each through clsCompositionWSBLL.pvgMiseajour
        /// inside one transaction, then returns a single clsComposition summing up the batch.
        /// TYPEOPERATION "2" needs only id_composition, "0" needs every field except
        /// id_composition, and "1" needs all of them. For example, an item with TYPEOPERATION "2"
        /// and id_composition "15" passes with every other field empty. Any other non-empty code
        /// passes with no field checks.
        /// </summary>
        public clsComposition pvgMajComposition(List<clsComposition> Objets)
        {
            // Shared across items as in the listing methods; only the last item's outcome remains
            // in it when the loop ends.
            clsObjetRetour gouvernanceOR = new clsObjetRetour();
            clsObjetEnvoi objetWSEnvoi = new clsObjetEnvoi();

            objetWSEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetWSEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            this.clsDonnee.vogCleCryptage = objetWSEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = objetWSEnvoi.OE_X;

            // Collects per-item results, but only its first entry is ever returned to the caller.
            var listeclsComposition = new List<clsComposition>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // The checks run over every item before the transaction opens and stop at the first
            // missing field. The list is still empty at that point, so index 0 is always the error
            // just added.
            foreach (var v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    // Returned before the try block, so no transaction is opened and the finally
                    // block does not run.
                    return listeclsComposition[0];
                }

                // Checked before the field rules because each of them compares TYPEOPERATION
                // against "0", "1" or "2".
                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                // id_composition is required when TYPEOPERATION is "1" or "2"; for "0" it may be
                // empty.
                if (string.IsNullOrEmpty(v.id_composition) && (v.clsObjetEnvoi.TYPEOPERATION == "1" || v.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! id_composition"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                // From here on, each field is required only for "0" and "1", checked in the fixed
                // order id_sujet_eleve, date_debut, date_fin, date_fin_compo, note_obtenue,
                // note_sur_20, mention, temps_mis, top_compo, top_resultat. The caller learns only
                // the first field that is missing.
                if (string.IsNullOrEmpty(v.id_sujet_eleve) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! id_sujet_eleve ou top_secondaire ou top_superieur"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                // Only presence is checked. The text is parsed later inside try, so a non-empty
                // but malformed date passes here and fails during the write pass.
                if (string.IsNullOrEmpty(v.date_debut) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! date_debut"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.date_fin) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! date_fin"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.date_fin_compo) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! date_fin_compo"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                // Notes are checked only for non-empty text; no numeric range or format is
                // enforced, and they reach the BOJ object as strings.
                if (string.IsNullOrEmpty(v.note_obtenue) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! note_obtenue"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.note_sur_20) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! note_sur_20"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.mention) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! mention"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.temps_mis) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! temps_mis"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.top_compo) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! top_compo"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }

                if (string.IsNullOrEmpty(v.top_resultat) && (v.clsObjetEnvoi.TYPEOPERATION == "0" || v.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! top_resultat"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition[0];
                }
            }

            // Records whether an exception ended the loop, which OR_BOOLEEN alone cannot show
            // because it keeps the value from the last completed item.
            bool vlbErreur = false;

            try
            {
                #region Ouverture de la connexion

                // Opened only after every item passed the checks, so a rejected batch never
                // reaches the database.
                this.clsDonnee.pvgDemarrerTransaction();

                #endregion

                // Items are written in request order within the one transaction; an exception at
                // one item leaves the earlier items already sent through pvgMiseajour.
                foreach (var v in Objets)
                {
                    #region Preparation des parametres

                    // Unlike the listing methods, no OE_PARAM is copied here. The composition data
                    // travels in the BOJ object built next.
                    objetWSEnvoi = new clsObjetEnvoi();
                    var wsComposition = new clsCompositionWSBLL();

                    // The three dates are parsed when present; an absent date, which "2" may
                    // omit, is left at its default value. Parsing uses the current thread culture set to
                    // fr-FR above, so text such as "05/03" reads as day 5 of month 3. Malformed
                    // text throws FormatException, which the generic catch below turns
                    // into the returned message.
                    var clsCompositionBOJ = new BOJ.clsComposition
                    {
                        id_composition = v.id_composition,
                        id_sujet_eleve = v.id_sujet_eleve,
                        date_debut = string.IsNullOrEmpty(v.date_debut) ? default(DateTime) : DateTime.Parse(v.date_debut),
                        date_fin = string.IsNullOrEmpty(v.date_fin) ? default(DateTime) : DateTime.Parse(v.date_fin),
                        note_obtenue = v.note_obtenue,
                        date_fin_compo = string.IsNullOrEmpty(v.date_fin_compo) ? default(DateTime) : DateTime.Parse(v.date_fin_compo),
                        note_sur_20 = v.note_sur_20,
                        mention = v.mention,
                        temps_mis = v.temps_mis,
                        top_compo = v.top_compo,
                        top_resultat = v.top_resultat,
                        TYPEOPERATION = v.clsObjetEnvoi.TYPEOPERATION
                    };

                    // pvgMiseajour receives the shared clsDonnee, the mapped BOJ object and the
                    // newly created envoi object; its outcome is read back through OR_BOOLEEN.
                    gouvernanceOR.SetValue(true, wsComposition.pvgMiseajour(this.clsDonnee, clsCompositionBOJ, objetWSEnvoi), "Opération effectuée avec succès !!!");

                    #endregion

                    // Only items whose outcome is true add an entry here; a false outcome adds
                    // nothing to the list.
                    if (gouvernanceOR.OR_BOOLEEN)
                    {
                        // The success entry carries only the result block, with none of the
                        // composition fields filled.
                        var clsResultat = new clsComposition()
                        {
                            clsResultat = new clsResultat()
                        };

                        clsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsResultat.clsResultat.SL_RESULTAT = Retour.TRUE.ToString();
                        clsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        listeclsComposition.Add(clsResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                vlbErreur = true;
                var clsResultat = new clsComposition()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                // Inserted at index 0, ahead of any success entries already added, so this error
                // is the entry the method returns.
                listeclsComposition.Insert(0, clsResultat);
            }
            catch (Exception ex)
            {
                // Covers the FormatException from date parsing as well as any non-SQL failure
                // inside pvgMiseajour.
                vlbErreur = true;
                var clsResultat = new clsComposition()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                // Same placement as the SQL case, so the caller always sees the exception message
                // first.
                listeclsComposition.Insert(0, clsResultat);
            }
            finally
            {
                // As in the listing methods, the transaction is closed with the negation of the
                // last recorded outcome, and is rolled back when an exception was caught.
                this.clsDonnee.pvgTerminerTransaction(!gouvernanceOR.OR_BOOLEEN || vlbErreur);
            }

            // The caller receives the first entry, which is the error if an item failed,
            // otherwise the first success.
            return listeclsComposition.Count > 0 ? listeclsComposition[0] : new clsComposition() { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Lists compositions in full. For each request item it loads a DataSet through
        /// clsCompositionWSBLL.pvgChargerDansDataSet using that item's OE_PARAM, then maps each row
        /// of the first table to a clsComposition with every field filled. Results are built the
        /// same way as in pvgListeSousExercicesCombo: success entries per row, one GNE0280 entry
        /// per empty or failed item, and a trailing error entry if an exception stops the loop.
        /// </summary>
        public List<clsComposition> pvgListeComposition(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour gouvernanceOR = new clsObjetRetour();
            clsObjetEnvoi objetWSEnvoi = new clsObjetEnvoi();

            objetWSEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetWSEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            this.clsDonnee.vogCleCryptage = objetWSEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = objetWSEnvoi.OE_X;

            var listeclsComposition = new List<clsComposition>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Same pre-check as the other listing operations: each item needs clsObjetEnvoi and a
            // non-empty TYPEOPERATION, and the first failure is returned alone.
            foreach (var v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition;
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition;
                }
            }

            try
            {
                #region Ouverture de la connexion

                // Opened only once every item passed the pre-check; the finally block closes it
                // even if opening throws.
                this.clsDonnee.pvgDemarrerTransaction();

                #endregion

                // Each item's OE_PARAM goes to pvgChargerDansDataSet in a new envoi object, and
                // the rows of all items end up in one flat list.
                foreach (var v in Objets)
                {
                    #region Preparation des parametres

                    objetWSEnvoi = new clsObjetEnvoi();
                    var wsComposition = new clsCompositionWSBLL();

                    objetWSEnvoi.OE_PARAM = v.OE_PARAM;
                    gouvernanceOR.SetValue(true, wsComposition.pvgChargerDansDataSet(this.clsDonnee, objetWSEnvoi), "Opération effectuée avec succès !!!");

                    #endregion

                    if (gouvernanceOR.OR_BOOLEEN)
                    {
                        // Only the first table is read; a DataSet without tables throws here and
                        // ends in the generic catch.
                        if (gouvernanceOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in gouvernanceOR.OR_DATASET.Tables[0].Rows)
                            {
                                var loComposition = new clsComposition()
                                {
                                    clsResultat = new clsResultat()
                                };

                                // Every column read below must exist in the first table, or the
                                // indexer throws and the call ends in the generic catch, returning
                                // the rows mapped so far.
                                loComposition.id_composition = dr["id_composition"].ToString();
                                loComposition.id_sujet_eleve = dr["id_sujet_eleve"].ToString();
                                // The raw column text, produced by ToString under the fr-FR thread
                                // culture, is passed to ClasseDate.pvgFormaterDate, and its return
                                // value is what the caller receives for each of the three dates.
                                loComposition.date_debut = ClasseDate.pvgFormaterDate(dr["date_debut"].ToString());
                                loComposition.date_fin = ClasseDate.pvgFormaterDate(dr["date_fin"].ToString());
                                // Numeric-looking fields stay as the column's text; a DBNull
                                // becomes an empty string.
                                loComposition.note_obtenue = dr["note_obtenue"].ToString();
                                loComposition.date_fin_compo = ClasseDate.pvgFormaterDate(dr["date_fin_compo"].ToString());
                                loComposition.note_sur_20 = dr["note_sur_20"].ToString();
                                loComposition.mention = dr["mention"].ToString();
                                loComposition.temps_mis = dr["temps_mis"].ToString();
                                loComposition.top_compo = dr["top_compo"].ToString();
                                loComposition.top_resultat = dr["top_resultat"].ToString();
                                // Each mapped row carries its own SUCCESS result, so a mixed list
                                // can be filtered entry by entry.
                                loComposition.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loComposition.clsResultat.SL_RESULTAT = Retour.TRUE.ToString();
                                loComposition.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                listeclsComposition.Add(loComposition);
                            }
                        }
                        else
                        {
                            // An item that ran but returned no rows adds one GNE0280 entry instead
                            // of rows.
                            var clsResultat = new clsComposition()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = GnERREUR.GNE0280.ToString(),
                                    SL_RESULTAT = Retour.FALSE.ToString(),
                                    SL_MESSAGE = "Aucun élément trouvé !!!"
                                }
                            };

                            listeclsComposition.Add(clsResultat);
                        }
                    }
                    else
                    {
                        // A false outcome is reported with the same GNE0280 entry as an empty
                        // result.
                        var clsResultat = new clsComposition()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = GnERREUR.GNE0280.ToString(),
                                SL_RESULTAT = Retour.FALSE.ToString(),
                                SL_MESSAGE = "Aucun élément trouvé !!!"
                            }
                        };

                        listeclsComposition.Add(clsResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after any rows already mapped; the items after the failing one are not
                // processed.
                var clsResultat = new clsComposition()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                listeclsComposition.Add(clsResultat);
            }
            catch (Exception ex)
            {
                // Also reached for a missing column or table in the returned DataSet.
                var clsResultat = new clsComposition()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                listeclsComposition.Add(clsResultat);
            }
            finally
            {
                // Closed with the negation of the last OR_BOOLEEN set in the loop, as in the
                // series listing.
                this.clsDonnee.pvgTerminerTransaction(!gouvernanceOR.OR_BOOLEEN);
            }

            // Returned in every case, so each entry's clsResultat must be checked by the caller.
            return listeclsComposition;
        }

        /// <summary>
        /// Lighter listing for combo controls. It uses the same pre-check, transaction and result
        /// building as pvgListeComposition, but calls pvgChargerDansDataSetPourCombo and fills only
        /// id_composition and date_debut for each row.
        /// </summary>
        public List<clsComposition> pvgListeCompositionCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour gouvernanceOR = new clsObjetRetour();
            clsObjetEnvoi objetWSEnvoi = new clsObjetEnvoi();

            objetWSEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetWSEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            this.clsDonnee.vogCleCryptage = objetWSEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = objetWSEnvoi.OE_X;

            var listeclsComposition = new List<clsComposition>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Same item checks as the other listings; a failure returns a one-entry list before
            // any transaction starts.
            foreach (var v in Objets)
            {
                if (v.clsObjetEnvoi == null)
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition;
                }

                if (string.IsNullOrEmpty(v.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsResultat = new clsComposition()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = GnERREUR.GNE0001.ToString(),
                            SL_RESULTAT = Retour.FALSE.ToString(),
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };

                    listeclsComposition.Add(clsResultat);

                    return listeclsComposition;
                }
            }

            try
            {
                #region Ouverture de la connexion

                // Opened inside try so the finally block always pairs it with
                // pvgTerminerTransaction.
                this.clsDonnee.pvgDemarrerTransaction();

                #endregion

                foreach (var v in Objets)
                {
                    #region Preparation des parametres

                    // A new envoi object per item, holding only that item's OE_PARAM.
                    objetWSEnvoi = new clsObjetEnvoi();
                    var wsComposition = new clsCompositionWSBLL();

                    objetWSEnvoi.OE_PARAM = v.OE_PARAM;
                    // The combo variant of the BLL load; its first table must provide
                    // id_composition and date_debut columns.
                    gouvernanceOR.SetValue(true, wsComposition.pvgChargerDansDataSetPourCombo(this.clsDonnee, objetWSEnvoi), "Opération effectuée avec succès !!!");

                    #endregion

                    if (gouvernanceOR.OR_BOOLEEN)
                    {
                        if (gouvernanceOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in gouvernanceOR.OR_DATASET.Tables[0].Rows)
                            {
                                var loComposition = new clsComposition()
                                {
                                    clsResultat = new clsResultat()
                                };

                                // The other composition fields stay unset on these entries.
                                loComposition.id_composition = dr["id_composition"].ToString();
                                // Not passed through ClasseDate.pvgFormaterDate. If the column
                                // holds a DateTime, ToString renders it under the fr-FR culture
                                // set above, so its shape can differ from the same date returned
                                // by pvgListeComposition.
                                loComposition.date_debut = dr["date_debut"].ToString();
                                loComposition.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loComposition.clsResultat.SL_RESULTAT = Retour.TRUE.ToString();
                                loComposition.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                listeclsComposition.Add(loComposition);
                            }
                        }
                        else
                        {
                            // An item with no rows adds one GNE0280 entry.
                            var clsResultat = new clsComposition()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = GnERREUR.GNE0280.ToString(),
                                    SL_RESULTAT = Retour.FALSE.ToString(),
                                    SL_MESSAGE = "Aucun élément trouvé !!!"
                                }
                            };

                            listeclsComposition.Add(clsResultat);
                        }
                    }
                    else
                    {
                        // A false outcome adds the same GNE0280 entry as an empty result.
                        var clsResultat = new clsComposition()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = GnERREUR.GNE0280.ToString(),
                                SL_RESULTAT = Retour.FALSE.ToString(),
                                SL_MESSAGE = "Aucun élément trouvé !!!"
                            }
                        };

                        listeclsComposition.Add(clsResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after any rows already mapped, with no SL_CODEMESSAGE; the remaining
                // items are skipped.
                var clsResultat = new clsComposition()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                listeclsComposition.Add(clsResultat);
            }
            catch (Exception ex)
            {
                // Reached for non-SQL failures such as a missing column in the combo table.
                var clsResultat = new clsComposition()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = Retour.FALSE.ToString(),
                        SL_MESSAGE = ex.Message
                    }
                };
                listeclsComposition.Add(clsResultat);
            }
            finally
            {
                // Uses the last OR_BOOLEEN set in the loop, like the other listings.
                this.clsDonnee.pvgTerminerTransaction(!gouvernanceOR.OR_BOOLEEN);
            }

            // Rows, GNE0280 entries and any trailing error entry are returned together in request
            // order.
            return listeclsComposition;
        }
    }
}
