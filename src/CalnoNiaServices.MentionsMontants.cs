/*
 * Exposes service operations that save or list two kinds of records, mentions and montants. They
 * map between the DTO shapes exchanged with callers and the BOJ objects the WSBLL classes accept.
 * Each of the five operations first copies the OE_D and OE_X app settings onto the shared
 * clsDonnee and sets the current thread's culture to fr-FR. Each then checks its input before any
 * data call, starts a transaction on clsDonnee and calls the BLL once per item. The transaction is
 * ended in a finally block with a flag derived from lObjetRetour.OR_BOOLEEN. Outcomes travel back
 * in each DTO's clsResultat as a code, a TRUE/FALSE string and a message.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using TelnoVex.WSTOOLS;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Globalization;
using clsMention = TelnoVex.DTO.clsMention;
using clsMontant = TelnoVex.DTO.clsMontant;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        /// <summary>
        /// Saves a batch of mentions and returns one clsMention whose clsResultat reports the
        /// outcome. Validation runs over the whole batch first and stops at the first bad item, so
        /// no update is attempted unless every item passes. Then each item is mapped to a
        /// BOJ.clsMention and passed to clsMentionWSBLL.pvgMiseajour inside a single transaction.
        /// Objets must not be null: the validation loop sits outside the try, so a null list throws
        /// before any result is built.
        /// </summary>
        public clsMention pvgMajMention(List<clsMention> Objets)
        {
            // lObjetRetour is shared by the whole batch. Each SetValue overwrites it, and its
            // final OR_BOOLEEN decides the argument passed to pvgTerminerTransaction in the
            // finally block.
            clsObjetRetour lObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lObjetEnvoi = new clsObjetEnvoi();
            // AppSettings returns null for a missing key, and that null is then copied onto
            // clsDonnee unchanged.
            lObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is shared by every operation of this class. These assignments must come
            // before pvgDemarrerTransaction and before each BLL call that receives clsDonnee.
            clsDonnee.vogCleCryptage = lObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lObjetEnvoi.OE_X;

            // On the validation path this list never holds more than the single error that is
            // returned. After the try it holds success entries, possibly preceded by one error.
            List<clsMention> liste = new List<clsMention>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");

            // The culture is set on the current thread and is not restored afterwards, so it also
            // governs later parsing and formatting on that thread, including int.Parse of note
            // below.
            Thread.CurrentThread.CurrentCulture = myCIintl;

            // First pass: checks every item before any write. The rules depend on TYPEOPERATION:
            // "0" needs note, libelle and top_actif; "1" needs id_mention plus those three; "2"
            // needs only id_mention. Any other non-empty value passes with no field checks. For
            // example, an item with TYPEOPERATION "2" and an empty note passes, and note is then
            // left unset in the mapping.
            foreach (clsMention aClsMention in Objets)
            {
                // A null clsObjetEnvoi is tested first because every later check reads
                // TYPEOPERATION through it.
                if (aClsMention.clsObjetEnvoi == null)
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(liste1);
                    return liste[0];
                }

                // A null or empty TYPEOPERATION is rejected here, since the field checks below
                // compare it with the literal strings "0", "1" and "2".
                if (String.IsNullOrEmpty(aClsMention.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(liste1);
                    return liste[0];
                }


                // id_mention is required for TYPEOPERATION "1" and "2" but not for "0".
                if (String.IsNullOrEmpty(aClsMention.id_mention) && (aClsMention.clsObjetEnvoi.TYPEOPERATION == "1" || aClsMention.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_mention";
                    liste.Add(liste1);
                    return liste[0];
                }

                // note is only tested for emptiness here. A non-numeric value is detected later,
                // when int.Parse throws inside the try.
                if (String.IsNullOrEmpty(aClsMention.note) && (aClsMention.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMention.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! note";
                    liste.Add(liste1);
                    return liste[0];
                }

                // libelle and top_actif follow the same "0"/"1" rule as note. Each failing check
                // returns a single entry with code GNE0001 whose SL_MESSAGE names the missing
                // field.
                if (String.IsNullOrEmpty(aClsMention.libelle) && (aClsMention.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMention.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    liste.Add(liste1);
                    return liste[0];
                }

                if (String.IsNullOrEmpty(aClsMention.top_actif) && (aClsMention.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMention.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    liste.Add(liste1);
                    return liste[0];
                }
            }

            try
            {
                // The transaction starts only after the whole batch has passed, so a validation
                // failure returns without starting or ending one.
                clsDonnee.pvgDemarrerTransaction();

                // Second pass: one BLL update per item, in input order, all inside the same
                // transaction.
                foreach (clsMention aClsMention in Objets)
                {
                    // A fresh clsObjetEnvoi replaces the one built above, so the OE_D and OE_X
                    // values reach the BLL through clsDonnee rather than through this object.
                    lObjetEnvoi = new clsObjetEnvoi();
                    clsMentionWSBLL lMentionWSBLL = new clsMentionWSBLL();
                    BOJ.clsMention lMention = new BOJ.clsMention();
                    lMention.id_mention = aClsMention.id_mention;
                    // note is converted only when present, so for TYPEOPERATION "2" without a note
                    // the BOJ field keeps its default. A value such as "12a" makes int.Parse throw
                    // a FormatException, which the general Exception branch handles.
                    if (!string.IsNullOrEmpty(aClsMention.note)) lMention.note = int.Parse(aClsMention.note);
                    lMention.libelle = aClsMention.libelle;
                    lMention.top_actif = aClsMention.top_actif;
                    // TYPEOPERATION is carried on the BOJ object, so pvgMiseajour receives it
                    // together with the mapped fields.
                    lMention.TYPEOPERATION = aClsMention.clsObjetEnvoi.TYPEOPERATION;
                    // The BLL result is stored in lObjetRetour through SetValue, with a success
                    // message. OR_BOOLEEN is then read back to decide whether this item gets a
                    // success entry.
                    lObjetRetour.SetValue(true, lMentionWSBLL.pvgMiseajour(clsDonnee, lMention, lObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only an update that leaves OR_BOOLEEN true adds an entry. If none does and
                    // nothing throws, liste stays empty and the method falls back to the GNE0001
                    // result naming Objets.
                    if (lObjetRetour.OR_BOOLEEN == true)
                    {
                        clsMention liste1 = new clsMention();
                        liste1.clsResultat = new clsResultat();
                        liste1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        liste1.clsResultat.SL_RESULTAT = "TRUE";
                        liste1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        liste.Add(liste1);
                    };

                }
            }
            catch (SqlException e)
            {
                // A SQL error is placed at the front of the list and clears OR_BOOLEEN, so the
                // finally block passes true. SL_CODEMESSAGE stays unset on this entry. For
                // example, after two successful items and a failure on the third, liste holds the
                // error followed by two SUCCESS entries.
                clsMention liste1 = new clsMention();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Insert(0, liste1);
                lObjetRetour.OR_BOOLEEN = false;
            }
            catch (Exception e)
            {
                // Any other exception, such as a FormatException from int.Parse, is recorded the
                // same way as a SQL error.
                clsMention liste1 = new clsMention();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Insert(0, liste1);
                lObjetRetour.OR_BOOLEEN = false;
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN. It is false when the last SetValue
                // left OR_BOOLEEN true, and true after either catch branch or a false result.
                clsDonnee.pvgTerminerTransaction(lObjetRetour.OR_BOOLEEN == true ? false : true);
            }
            // Error entries are put ahead of earlier successes, so when an exception follows a
            // success the caller receives the error.
            return liste.Count > 0 ? liste[0] : new clsMention { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };


        }

        /// <summary>
        /// Returns mentions for each query item in Objets, concatenated in input order. Each item's
        /// OE_PARAM is passed to clsMentionWSBLL.pvgChargerDansDataSet, and each row of the first
        /// table of the returned DataSet becomes one clsMention with string fields and a SUCCESS
        /// result. An item that finds no rows, or whose SetValue leaves OR_BOOLEEN false, adds one
        /// GNE0280 entry instead. The list can therefore mix data rows and not-found markers.
        /// </summary>
        public List<clsMention> pvgListeMention(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lObjetEnvoi = new clsObjetEnvoi();
            lObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lObjetEnvoi.OE_X;

            // For an empty Objets both loops do nothing, and this list comes back empty.
            List<clsMention> liste = new List<clsMention>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = myCIintl;


            // Only a non-null clsObjetEnvoi and a non-empty TYPEOPERATION are required here.
            // TYPEOPERATION is not read again afterwards, and OE_PARAM is not checked. On failure
            // the returned list holds just that one error.
            foreach (clsObjetEnvoiListe aClsMention in Objets)
            {
                if (aClsMention.clsObjetEnvoi == null)
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(liste1);
                    return liste;
                }

                if (String.IsNullOrEmpty(aClsMention.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(liste1);
                    return liste;
                }

            }

            try
            {
                // The query runs inside a transaction that the finally block ends using the same
                // OR_BOOLEEN rule as the save operations.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe aClsMention in Objets)
                {
                    lObjetEnvoi = new clsObjetEnvoi();
                    clsMentionWSBLL lMentionWSBLL = new clsMentionWSBLL();
                    // OE_PARAM is the only per-item input handed to the BLL. The rest of the fresh
                    // clsObjetEnvoi is left as its constructor sets it.
                    lObjetEnvoi.OE_PARAM = aClsMention.OE_PARAM;
                    lObjetRetour.SetValue(true, lMentionWSBLL.pvgChargerDansDataSet(clsDonnee, lObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (lObjetRetour.OR_BOOLEEN == true)
                    {

                        // Only Tables[0] is read. A DataSet without tables makes this indexer
                        // throw, and the error is reported through the general Exception branch.
                        if (lObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in lObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsMention liste1 = new clsMention();
                                liste1.clsResultat = new clsResultat();
                                // Values are turned into text with ToString under the fr-FR
                                // culture set above, so a DBNull becomes an empty string and a
                                // decimal 1.5 would read "1,5". A missing column name throws and
                                // is reported by a catch branch.
                                liste1.id_mention = dr["id_mention"].ToString();
                                liste1.note = dr["note"].ToString();
                                liste1.libelle = dr["libelle"].ToString();
                                liste1.top_actif = dr["top_actif"].ToString();
                                liste1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                liste1.clsResultat.SL_RESULTAT = "TRUE";
                                liste1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(liste1);
                            }
                        }
                        else
                        {
                            // An item whose query returns no rows adds a single GNE0280 entry, and
                            // the loop moves on to the next item.
                            clsMention liste1 = new clsMention();
                            liste1.clsResultat = new clsResultat();
                            liste1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            liste1.clsResultat.SL_RESULTAT = "FALSE";
                            liste1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(liste1);

                        }


                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 code and message as
                        // an empty result.
                        clsMention liste1 = new clsMention();
                        liste1.clsResultat = new clsResultat();
                        liste1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        liste1.clsResultat.SL_RESULTAT = "FALSE";
                        liste1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(liste1);

                    };

                }
            }
            catch (SqlException e)
            {
                // Errors are appended after whatever entries earlier items produced, so a caller
                // must check each entry's SL_RESULTAT rather than only the first. OR_BOOLEEN is
                // not reset here, so the finally argument follows the last SetValue.
                clsMention liste1 = new clsMention();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Add(liste1);
            }
            catch (Exception e)
            {
                clsMention liste1 = new clsMention();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Add(liste1);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(lObjetRetour.OR_BOOLEEN == true ? false : true);
            }
            return liste;
        }

        /// <summary>
        /// Follows the same flow as pvgListeMention but calls pvgChargerDansDataSetPourCombo. It
        /// maps only id_mention and libelle from each row, leaving note and top_actif unset on the
        /// returned items.
        /// </summary>
        public List<clsMention> pvgListeMentionCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lObjetEnvoi = new clsObjetEnvoi();
            lObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lObjetEnvoi.OE_X;

            List<clsMention> liste = new List<clsMention>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = myCIintl;


            // Uses the same two checks as pvgListeMention. The first failing item ends the call
            // with a one-entry list.
            foreach (clsObjetEnvoiListe aClsMention in Objets)
            {
                if (aClsMention.clsObjetEnvoi == null)
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(liste1);
                    return liste;
                }

                if (String.IsNullOrEmpty(aClsMention.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMention liste1 = new clsMention();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(liste1);
                    return liste;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe aClsMention in Objets)
                {
                    lObjetEnvoi = new clsObjetEnvoi();
                    clsMentionWSBLL lMentionWSBLL = new clsMentionWSBLL();
                    lObjetEnvoi.OE_PARAM = aClsMention.OE_PARAM;
                    // The first table of the combo query's DataSet must expose id_mention and
                    // libelle columns; any other columns are ignored.
                    lObjetRetour.SetValue(true, lMentionWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, lObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (lObjetRetour.OR_BOOLEEN == true)
                    {
                        if (lObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in lObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsMention liste1 = new clsMention();
                                liste1.clsResultat = new clsResultat();
                                liste1.id_mention = dr["id_mention"].ToString();
                                liste1.libelle = dr["libelle"].ToString();


                                liste1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                liste1.clsResultat.SL_RESULTAT = "TRUE";
                                liste1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(liste1);
                            }
                        }
                        else
                        {
                            // The not-found case and the false-result case both add GNE0280
                            // entries, as in pvgListeMention.
                            clsMention liste1 = new clsMention();
                            liste1.clsResultat = new clsResultat();
                            liste1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            liste1.clsResultat.SL_RESULTAT = "FALSE";
                            liste1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(liste1);

                        }


                    }
                    else
                    {
                        clsMention liste1 = new clsMention();
                        liste1.clsResultat = new clsResultat();
                        liste1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        liste1.clsResultat.SL_RESULTAT = "FALSE";
                        liste1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(liste1);

                    };

                }
            }
            catch (SqlException e)
            {
                // Exceptions are appended rather than inserted at the front, so rows collected
                // from earlier items stay ahead of the error entry.
                clsMention liste1 = new clsMention();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Add(liste1);
            }
            catch (Exception e)
            {
                clsMention liste1 = new clsMention();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Add(liste1);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(lObjetRetour.OR_BOOLEEN == true ? false : true);
            }
            return liste;
        }

        /// <summary>
        /// Saves a batch of montants with the same two-pass structure as pvgMajMention. It
        /// validates all items, then maps each to a BOJ.clsMontant and calls
        /// clsMontantWSBLL.pvgMiseajour inside one transaction. It returns a single clsMontant
        /// result.
        /// </summary>
        public clsMontant pvgMajMontant(List<clsMontant> Objets)
        {
            clsObjetRetour lObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lObjetEnvoi = new clsObjetEnvoi();
            lObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lObjetEnvoi.OE_X;

            List<clsMontant> liste = new List<clsMontant>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = myCIintl;

            // Rules by TYPEOPERATION: "0" needs libelle_montant, top_recharge, top_transfert and
            // top_actif; "1" needs id_montant plus those four; "2" needs only id_montant. For
            // example, TYPEOPERATION "0" with every field filled except top_transfert returns
            // GNE0001 naming top_transfert, before any item is saved.
            foreach (clsMontant aClsMontant in Objets)
            {
                if (aClsMontant.clsObjetEnvoi == null)
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(liste1);
                    return liste[0];
                }

                if (String.IsNullOrEmpty(aClsMontant.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(liste1);
                    return liste[0];
                }


                // id_montant is required only for TYPEOPERATION "1" and "2".
                if (String.IsNullOrEmpty(aClsMontant.id_montant) && (aClsMontant.clsObjetEnvoi.TYPEOPERATION == "1" || aClsMontant.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_montant";
                    liste.Add(liste1);
                    return liste[0];
                }

                // The text and flag fields are checked for emptiness only. Whether the three top_
                // values are integers is discovered by int.Parse in the second pass.
                if (String.IsNullOrEmpty(aClsMontant.libelle_montant) && (aClsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle_montant";
                    liste.Add(liste1);
                    return liste[0];
                }

                if (String.IsNullOrEmpty(aClsMontant.top_recharge) && (aClsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_recharge";
                    liste.Add(liste1);
                    return liste[0];
                }

                if (String.IsNullOrEmpty(aClsMontant.top_transfert) && (aClsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_transfert";
                    liste.Add(liste1);
                    return liste[0];
                }

                if (String.IsNullOrEmpty(aClsMontant.top_actif) && (aClsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || aClsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    liste.Add(liste1);
                    return liste[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsMontant aClsMontant in Objets)
                {
                    lObjetEnvoi = new clsObjetEnvoi();
                    clsMontantWSBLL lMontantWSBLL = new clsMontantWSBLL();
                    // Each item gets its own BLL instance and BOJ object. id_montant and
                    // libelle_montant are copied as strings, while the flags are converted to int
                    // below.
                    BOJ.clsMontant lMontant = new BOJ.clsMontant();
                    lMontant.id_montant = aClsMontant.id_montant;
                    lMontant.libelle_montant = aClsMontant.libelle_montant;
                    // top_recharge, top_transfert and top_actif must hold integers; a non-numeric value throws
                    // and ends the batch through the general Exception branch.
                    if (!string.IsNullOrEmpty(aClsMontant.top_recharge)) lMontant.top_recharge = int.Parse(aClsMontant.top_recharge);
                    if (!string.IsNullOrEmpty(aClsMontant.top_transfert)) lMontant.top_transfert = int.Parse(aClsMontant.top_transfert);
                    if (!string.IsNullOrEmpty(aClsMontant.top_actif)) lMontant.top_actif = int.Parse(aClsMontant.top_actif);
                    // TYPEOPERATION travels on the BOJ object to pvgMiseajour.
                    lMontant.TYPEOPERATION = aClsMontant.clsObjetEnvoi.TYPEOPERATION;
                    lObjetRetour.SetValue(true, lMontantWSBLL.pvgMiseajour(clsDonnee, lMontant, lObjetEnvoi), "Opération effectuée avec succès !!!");
                    // As in pvgMajMention, a SUCCESS entry is added only when OR_BOOLEEN is true
                    // after SetValue.
                    if (lObjetRetour.OR_BOOLEEN == true)
                    {
                        clsMontant liste1 = new clsMontant();
                        liste1.clsResultat = new clsResultat();
                        liste1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        liste1.clsResultat.SL_RESULTAT = "TRUE";
                        liste1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        liste.Add(liste1);
                    };

                }
            }
            catch (SqlException e)
            {
                // The error goes to the front of the list and clears OR_BOOLEEN, so the liste[0]
                // returned below is the error even after earlier successes.
                clsMontant liste1 = new clsMontant();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Insert(0, liste1);
                lObjetRetour.OR_BOOLEEN = false;
            }
            catch (Exception e)
            {
                // Catches everything else, including a FormatException from the flag parsing, and
                // records it the same way.
                clsMontant liste1 = new clsMontant();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Insert(0, liste1);
                lObjetRetour.OR_BOOLEEN = false;
            }
            finally
            {
                // Passes true whenever OR_BOOLEEN is not true, including after either catch
                // branch.
                clsDonnee.pvgTerminerTransaction(lObjetRetour.OR_BOOLEEN == true ? false : true);
            }
            // An empty Objets, or a batch where no update left OR_BOOLEEN true, ends with an empty
            // list and gets this GNE0001 fallback naming Objets.
            return liste.Count > 0 ? liste[0] : new clsMontant { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Lists montants per query item like pvgListeMention. From each row of the first table it
        /// maps id_montant, libelle_montant, top_recharge, top_transfert and top_actif to strings.
        /// It adds a GNE0280 entry for an item with no rows or a false result.
        /// </summary>
        public List<clsMontant> pvgListeMontant(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lObjetEnvoi = new clsObjetEnvoi();
            lObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lObjetEnvoi.OE_X;

            List<clsMontant> liste = new List<clsMontant>();

            CultureInfo myCIintl = new CultureInfo("fr-FR");

            Thread.CurrentThread.CurrentCulture = myCIintl;


            // Only a non-null clsObjetEnvoi and a non-empty TYPEOPERATION are checked. The first
            // failure returns a one-entry list.
            foreach (clsObjetEnvoiListe aClsMontant in Objets)
            {
                if (aClsMontant.clsObjetEnvoi == null)
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    liste.Add(liste1);
                    return liste;
                }

                if (String.IsNullOrEmpty(aClsMontant.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMontant liste1 = new clsMontant();
                    liste1.clsResultat = new clsResultat();
                    liste1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    liste1.clsResultat.SL_RESULTAT = "FALSE";
                    liste1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    liste.Add(liste1);
                    return liste;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe aClsMontant in Objets)
                {
                    lObjetEnvoi = new clsObjetEnvoi();
                    clsMontantWSBLL lMontantWSBLL = new clsMontantWSBLL();
                    // Each query item is sent separately, and results are neither merged nor
                    // de-duplicated. Two items with the same OE_PARAM therefore each add their own
                    // entries.
                    lObjetEnvoi.OE_PARAM = aClsMontant.OE_PARAM;
                    lObjetRetour.SetValue(true, lMontantWSBLL.pvgChargerDansDataSet(clsDonnee, lObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (lObjetRetour.OR_BOOLEEN == true)
                    {

                        if (lObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in lObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsMontant liste1 = new clsMontant();
                                liste1.clsResultat = new clsResultat();
                                liste1.id_montant = dr["id_montant"].ToString();
                                liste1.libelle_montant = dr["libelle_montant"].ToString();
                                // The flags come back as the ToString text of the column values,
                                // with DBNull giving an empty string, even though the save path
                                // converts them to int.
                                liste1.top_recharge = dr["top_recharge"].ToString();
                                liste1.top_transfert = dr["top_transfert"].ToString();
                                liste1.top_actif = dr["top_actif"].ToString();
                                liste1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                liste1.clsResultat.SL_RESULTAT = "TRUE";
                                liste1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                liste.Add(liste1);
                            }
                        }
                        else
                        {
                            clsMontant liste1 = new clsMontant();
                            liste1.clsResultat = new clsResultat();
                            liste1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            liste1.clsResultat.SL_RESULTAT = "FALSE";
                            liste1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            liste.Add(liste1);

                        }


                    }
                    else
                    {
                        // A false OR_BOOLEEN uses the same GNE0280 code and message as an empty
                        // result.
                        clsMontant liste1 = new clsMontant();
                        liste1.clsResultat = new clsResultat();
                        liste1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        liste1.clsResultat.SL_RESULTAT = "FALSE";
                        liste1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        liste.Add(liste1);

                    };

                }
            }
            catch (SqlException e)
            {
                // The error is appended after any entries already collected, and OR_BOOLEEN keeps
                // the value from the last SetValue.
                clsMontant liste1 = new clsMontant();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Add(liste1);
            }
            catch (Exception e)
            {
                clsMontant liste1 = new clsMontant();
                liste1.clsResultat = new clsResultat();
                liste1.clsResultat.SL_RESULTAT = "FALSE";
                liste1.clsResultat.SL_MESSAGE = e.Message;
                liste.Add(liste1);
            }
            finally
            {
                // Uses the same negation of OR_BOOLEEN as the other operations.
                clsDonnee.pvgTerminerTransaction(lObjetRetour.OR_BOOLEEN == true ? false : true);
            }
            return liste;
        }
    
    
    }
}
