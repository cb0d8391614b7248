/*
 * Validates suggestion and notification records and then writes or reads them through the
 * business-layer classes clsSuggestionWSBLL and clsNotificationWSBLL. Each method follows the same
 * path. It copies the OE_D and OE_X app settings onto the shared clsDonnee member and switches the
 * current thread to the fr-FR culture. It checks every incoming item before touching the database,
 * then opens a transaction with pvgDemarrerTransaction, calls the business layer once per item and
 * closes it with pvgTerminerTransaction in a finally block. The two update methods return one
 * result object, while the two list methods return one entry per row read plus status entries.
 * Results of the database phase are reported in clsResultat: GNE0001 for missing input, GNE0280
 * for an empty read, SUCCESS otherwise, and an exception's message with no code.
 */
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Net.NetworkInformation;
using System.Threading;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSBLL;
using System.Globalization;
using clsSuggestion = TelnoVex.DTO.clsSuggestion;
using clsNotification = TelnoVex.DTO.clsNotification;
namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region CRUD

        /*
         * Manao mise-à-jour miaraka lisitra @ Applications
         */

        #region Suggestion
        public clsSuggestion pvgMajSuggestion(List<clsSuggestion> Objets)
        {
            // clsObjetRetour holds the business-layer result of the latest item. Its OR_BOOLEEN,
            // as last set, feeds the flag passed to pvgTerminerTransaction in the finally block.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // These settings reach the business layer through clsDonnee below. This clsObjetEnvoi
            // instance is replaced for each item inside the update loop.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member shared by the whole partial class. These assignments are made
            // before the transaction starts, so pvgDemarrerTransaction and every pvgMiseajour call
            // that receives clsDonnee see them.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Holds the result entries. Only the first element is returned, so the order in which
            // entries are added or inserted decides what the caller sees.
            List<clsSuggestion> lisObjet = new List<clsSuggestion>();

            // Under fr-FR, DateTime.Parse below reads day-first text such as dd/MM/yyyy. The
            // culture stays set on this thread after the method returns.
            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Validation pass. The first item that fails a check ends the call with a single
            // GNE0001 result naming the missing field. No transaction has been opened at that
            // point, so no item of the batch is written when any one item is incomplete.
            foreach (var item in Objets)
            {
                // Checked first because every later check reads item.clsObjetEnvoi.TYPEOPERATION.
                // With a null clsObjetEnvoi those reads would throw outside the try block.
                if (item.clsObjetEnvoi == null)
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    // The list is still empty during validation, so index 0 is the error just
                    // added.
                    return lisObjet[0];
                }
                // TYPEOPERATION is a string code. The checks below test "0", "1" and "2"; any
                // other non-empty value passes validation with no field required.
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                // Codes "1" and "2" require id_suggestion. For example, TYPEOPERATION "2" with
                // only id_suggestion set passes every check, because the remaining fields are
                // required only for "0" and "1".
                if ((String.IsNullOrEmpty(item.id_suggestion)) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! id_suggestion"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                // Date, user and label are required for "0" and "1", so an item with code "0" may
                // leave id_suggestion empty.
                if ((String.IsNullOrEmpty(item.date_suggestion)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! date_suggestion"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                // Checked after the date, so an item missing both the date and the user is
                // reported for date_suggestion only.
                if ((String.IsNullOrEmpty(item.id_utilisateur)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                if ((String.IsNullOrEmpty(item.libelle_suggestion)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! libelle_suggestion"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
            }
            // Database pass. All items run inside one transaction opened here, and the way the
            // whole batch is ended is decided once, in finally.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each item. No settings are copied onto
                    // it, so the configured values travel only on clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSuggestionWSBLL objclsSuggestionWSBLL = new clsSuggestionWSBLL();


                    // The DTO fields are copied one by one onto the business object that
                    // pvgMiseajour consumes.
                    TelnoVex.BOJ.clsSuggestion objclsSuggestion = new TelnoVex.BOJ.clsSuggestion();
                    objclsSuggestion.id_suggestion = item.id_suggestion;
                    // The date is parsed only when present, so an item with code "2" and no date
                    // leaves date_suggestion unset. Non-empty text that fr-FR cannot parse throws
                    // FormatException, which the general handler below reports.
                    if (!String.IsNullOrEmpty(item.date_suggestion))
                        objclsSuggestion.date_suggestion = DateTime.Parse(item.date_suggestion);
                    objclsSuggestion.id_utilisateur = item.id_utilisateur;
                    objclsSuggestion.libelle_suggestion = item.libelle_suggestion;
                    // The operation code travels on the business object, so pvgMiseajour receives
                    // it together with the data.
                    objclsSuggestion.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The business-layer result is passed to SetValue along with the success text.
                    // OR_BOOLEEN, read on the next line, then decides whether this item adds a
                    // SUCCESS entry.
                    clsObjetRetour.SetValue(true, objclsSuggestionWSBLL.pvgMiseajour(clsDonnee, objclsSuggestion, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // One SUCCESS entry is added per successful item. If three items all succeed,
                    // the list holds three identical entries and the first is returned.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsSuggestion afficherSuccess = new clsSuggestion()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "SUCCESS",
                                SL_RESULTAT = "TRUE",
                                SL_MESSAGE = "Opération effectuée avec succès !!!"
                            }
                        };
                        lisObjet.Add(afficherSuccess);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // A database error is inserted at index 0, so it, not an earlier SUCCESS entry,
                // becomes the returned result. If the third of three items fails, the list reads
                // error, SUCCESS, SUCCESS. Only the exception text is set, no SL_CODEMESSAGE.
                clsSuggestion errorMessage = new clsSuggestion()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };
                lisObjet.Insert(0, errorMessage);
            }
            catch (Exception ex)
            {
                // Any other exception, including a FormatException from DateTime.Parse, is also
                // placed first with only its message.
                clsSuggestion errorMessage = new clsSuggestion()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                lisObjet.Insert(0, errorMessage);
            }
            finally
            {
                // The flag is true when the last OR_BOOLEEN is false or the first entry is not a
                // success. In the third-item example the inserted error makes it true, while an
                // all-success batch passes false. The entry test runs only when OR_BOOLEEN is
                // true.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || lisObjet[0].clsResultat.SL_RESULTAT != "TRUE");
            }
            // Falls back to a GNE0001 result naming Objets when no entry was added to the list.
            return lisObjet.Count > 0 ? lisObjet[0] : new clsSuggestion { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Reads suggestions for each request item and returns the rows found for all items in one
        /// flat list, each row marked SUCCESS. Unlike pvgMajSuggestion, the whole list is returned,
        /// and only clsObjetEnvoi and TYPEOPERATION are validated.
        /// </summary>
        public List<clsSuggestion> pvgListeSuggestion(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Collects row entries and status entries from all items, in request order.
            List<clsSuggestion> lisObjet = new List<clsSuggestion>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // A failing item returns a list holding only its GNE0001 entry, before any database
            // access.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet;
                }
                // TYPEOPERATION must be non-empty, but its value is not read again in this method.
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet;
                }
            }
            try
            {
                // A single transaction spans the reads for all items.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSuggestionWSBLL objclsSuggestionWSBLL = new clsSuggestionWSBLL();

                    // OE_PARAM is the only field forwarded from the request item.
                    // pvgChargerDansDataSet receives it and clsDonnee.
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    // When OR_BOOLEEN is true, the rows come from the first table of OR_DATASET.
                    clsObjetRetour.SetValue(true, objclsSuggestionWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one entry, with columns converted by ToString. A
                            // DBNull value becomes an empty string, and a DateTime value is
                            // formatted with the fr-FR culture set above.
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSuggestion afficher = new clsSuggestion()
                                {
                                    id_suggestion = row["id_suggestion"].ToString(),
                                    date_suggestion = row["date_suggestion"].ToString(),
                                    id_utilisateur = row["id_utilisateur"].ToString(),
                                    libelle_suggestion = row["libelle_suggestion"].ToString(),
                                    clsResultat = new clsResultat()
                                    {
                                        SL_CODEMESSAGE = "SUCCESS",
                                        SL_RESULTAT = "TRUE",
                                        SL_MESSAGE = "Opération effectuée avec succès !!!",
                                    }
                                };
                                lisObjet.Add(afficher);
                            }
                        }
                        else
                        {
                            // An empty table adds one GNE0280 entry for that item. For two items
                            // returning three rows and then none, the list holds three SUCCESS
                            // entries followed by one GNE0280.
                            clsSuggestion afficherSuccess = new clsSuggestion()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "Aucun élément trouvé !!!"
                                }
                            };
                            lisObjet.Add(afficherSuccess);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN gets the same GNE0280 entry as an empty table, so the
                        // two cases look identical to the caller.
                        clsSuggestion afficherSuccess = new clsSuggestion()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "Aucun élément trouvé !!!"
                            }
                        };
                        lisObjet.Add(afficherSuccess);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // Here the error is appended rather than inserted first, so it follows any rows
                // already read for earlier items. A caller reading only the first entry would see
                // a SUCCESS row instead.
                clsSuggestion errorMessage = new clsSuggestion()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };
                lisObjet.Add(errorMessage);
            }
            catch (Exception ex)
            {
                // Other exceptions, such as a missing column in the row mapping, are appended the
                // same way with only their message.
                clsSuggestion errorMessage = new clsSuggestion()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                lisObjet.Add(errorMessage);
            }
            finally
            {
                // Only OR_BOOLEEN decides the flag here; entry contents are not consulted. An
                // exception before the first SetValue leaves it at the value clsObjetRetour was
                // constructed with.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // An empty Objets list yields an empty list with no status entry.
            return lisObjet;
        }
        /// <summary>
        /// Same flow as pvgListeSuggestion, but it calls pvgChargerDansDataSetPourCombo and maps
        /// only id_suggestion and libelle_suggestion, leaving the date and user empty on each
        /// entry.
        /// </summary>
        public List<clsSuggestion> pvgListeSuggestionCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsSuggestion> lisObjet = new List<clsSuggestion>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Same validation as the list method: clsObjetEnvoi must be present and TYPEOPERATION
            // non-empty, and the first failure is returned alone.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet;
                }
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSuggestion errorMessage = new clsSuggestion()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet;
                }
            }
            try
            {
                // One transaction covers the combo reads for every item.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSuggestionWSBLL objclsSuggestionWSBLL = new clsSuggestionWSBLL();

                    // Only OE_PARAM is forwarded from each request item.
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    clsObjetRetour.SetValue(true, objclsSuggestionWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Only these two columns are read, so the result table must contain
                            // id_suggestion and libelle_suggestion. A missing column makes the
                            // DataRow indexer throw ArgumentException, which the general handler
                            // appends.
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSuggestion afficher = new clsSuggestion()
                                {
                                    id_suggestion = row["id_suggestion"].ToString(),
                                    libelle_suggestion = row["libelle_suggestion"].ToString(),
                                    clsResultat = new clsResultat()
                                    {
                                        SL_CODEMESSAGE = "SUCCESS",
                                        SL_RESULTAT = "TRUE",
                                        SL_MESSAGE = "Opération effectuée avec succès !!!",
                                    }
                                };
                                lisObjet.Add(afficher);
                            }
                        }
                        else
                        {
                            // An empty table adds one GNE0280 entry after any rows from earlier
                            // items.
                            clsSuggestion afficherSuccess = new clsSuggestion()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "Aucun élément trouvé !!!"
                                }
                            };
                            lisObjet.Add(afficherSuccess);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN also yields GNE0280, the same as an empty table.
                        clsSuggestion afficherSuccess = new clsSuggestion()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "Aucun élément trouvé !!!"
                            }
                        };
                        lisObjet.Add(afficherSuccess);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                clsSuggestion errorMessage = new clsSuggestion()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };
                // Errors are appended after rows already collected, as in pvgListeSuggestion.
                lisObjet.Add(errorMessage);
            }
            catch (Exception ex)
            {
                clsSuggestion errorMessage = new clsSuggestion()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                lisObjet.Add(errorMessage);
            }
            finally
            {
                // The flag depends only on the last OR_BOOLEEN, not on whether an error entry was
                // added.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return lisObjet;
        }
        #endregion

        #region Notification
        /// <summary>
        /// Validates and writes notifications in one transaction, with the same structure and
        /// return rule as pvgMajSuggestion: one result object, taken from the first list entry.
        /// </summary>
        public clsNotification pvgMajNotification(List<clsNotification> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsNotification> lisObjet = new List<clsNotification>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Each item is checked before the transaction. The first failure returns one GNE0001
            // result and nothing is written.
            foreach (var item in Objets)
            {
                // Checked first so the TYPEOPERATION reads below cannot throw on a missing
                // clsObjetEnvoi.
                if (item.clsObjetEnvoi == null)
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                // Codes "1" and "2" require id_notification. Sender, receiver, message and date
                // are required only for "0" and "1", and they are checked in that order, so the
                // first missing one is the field named.
                if ((String.IsNullOrEmpty(item.id_notification)) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! id_notification"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                if ((String.IsNullOrEmpty(item.id_utilisateur_sender)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_sender"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                if ((String.IsNullOrEmpty(item.id_utilisateur_recever)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_recever"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                if ((String.IsNullOrEmpty(item.message_notification)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! message_notification"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
                // The date is checked last here, unlike the suggestion checks, so an item missing
                // both sender and date is reported for the sender.
                if ((String.IsNullOrEmpty(item.date_notification)) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNotification errorMessage = new clsNotification()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Saisie obligatoire !!! date_notification"
                        }
                    };
                    lisObjet.Add(errorMessage);
                    return lisObjet[0];
                }
            }
            try
            {
                // A single transaction covers the writes of every notification in the batch.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each item, with no settings copied onto
                    // it.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsNotificationWSBLL objclsNotificationWSBLL = new clsNotificationWSBLL();


                    // The sender, receiver and message are copied as text; only the date is
                    // converted.
                    TelnoVex.BOJ.clsNotification objclsNotification = new TelnoVex.BOJ.clsNotification();
                    objclsNotification.id_notification = item.id_notification;
                    objclsNotification.id_utilisateur_sender = item.id_utilisateur_sender;
                    objclsNotification.id_utilisateur_recever = item.id_utilisateur_recever;
                    objclsNotification.message_notification = item.message_notification;
                    // The date is parsed only when present, using the fr-FR culture set above.
                    // Unparseable text throws FormatException, which the general handler reports.
                    if (!String.IsNullOrEmpty(item.date_notification))
                        objclsNotification.date_notification = DateTime.Parse(item.date_notification);
                    objclsNotification.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The result is recorded through SetValue. OR_BOOLEEN then decides whether
                    // this item adds a SUCCESS entry.
                    clsObjetRetour.SetValue(true, objclsNotificationWSBLL.pvgMiseajour(clsDonnee, objclsNotification, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // One SUCCESS entry is added per successful item; only the first is ever
                        // returned.
                        clsNotification afficherSuccess = new clsNotification()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "SUCCESS",
                                SL_RESULTAT = "TRUE",
                                SL_MESSAGE = "Opération effectuée avec succès !!!"
                            }
                        };
                        lisObjet.Add(afficherSuccess);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // Inserted at index 0 so the database error, not an earlier SUCCESS entry, is the
                // returned result.
                clsNotification errorMessage = new clsNotification()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };
                lisObjet.Insert(0, errorMessage);
            }
            catch (Exception ex)
            {
                // Other exceptions, such as date parsing failures, are also placed first with only
                // their message.
                clsNotification errorMessage = new clsNotification()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                lisObjet.Insert(0, errorMessage);
            }
            finally
            {
                // The flag is true when the last OR_BOOLEEN is false or the first entry is not a
                // success. A caught exception therefore always makes it true, since its entry sits
                // first.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || lisObjet[0].clsResultat.SL_RESULTAT != "TRUE");
            }
            // Falls back to a GNE0001 result naming Objets when no entry was added.
            return lisObjet.Count > 0 ? lisObjet[0] : new clsNotification { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        #endregion
        #endregion
    }
}
