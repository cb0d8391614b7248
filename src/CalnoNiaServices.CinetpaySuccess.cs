/*
 * Exposes four service operations over two Cinetpay record sets. Three of them read rows into
 * lists of DTOs, and one writes a batch of success records. Each one copies the OE_D and OE_X app
 * settings onto clsDonnee and switches the thread to the fr-FR culture. It then validates every
 * incoming item before any database work, opens a transaction on clsDonnee, calls a WSBLL class
 * once per item and ends the transaction in finally. Outcomes, including failures, come back as
 * DTOs whose clsResultat holds SL_CODEMESSAGE, SL_RESULTAT and SL_MESSAGE, so callers read those
 * fields rather than catch exceptions. clsDonnee is instance state, not a local, so the settings
 * written to it and its open transaction persist beyond each call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Data;
using System.Web;
using System.Globalization;
using System.Configuration;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using WEB.WSTOOLS.clsDate;
using TelnoVex.WSBLL;
using clsCinetpay = TelnoVex.DTO.clsCinetpay;
using clsCinetpay_success = TelnoVex.DTO.clsCinetpay_success;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
#region Cinetpay
        /// <summary>
        /// Returns combo entries (id_cinetpay and id_pays) for each request item, concatenated in
        /// request order. A null clsObjetEnvoi or an empty TYPEOPERATION on any item yields a
        /// one-entry failure list before any query. Otherwise each item's OE_PARAM drives one
        /// clsCinetpayWSBLL combo query. TYPEOPERATION is checked here but not otherwise used.
        /// </summary>
        public List<clsCinetpay> pvgListeCinetpayCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour v_clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi v_clsObjetEnvoi = new clsObjetEnvoi();
            // The two settings are copied onto clsDonnee before anything else, since the WSBLL
            // calls below receive clsDonnee rather than this object.
            v_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            v_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = v_clsObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = v_clsObjetEnvoi.OE_X;
            List<clsCinetpay> list = new List<clsCinetpay>();
            // fr-FR becomes the current culture of the thread serving the call and governs how row
            // values are turned into strings. Nothing here sets the culture back before returning.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Every item is validated before the transaction opens, so one bad item rejects the
            // whole request and no query runs. The returned list then holds exactly that one
            // failure entry.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay objetRetour = new clsCinetpay();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    list.Add(objetRetour);
                    return list;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay objetRetour = new clsCinetpay();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    list.Add(objetRetour);
                    return list;
                }
            }
            try
            {
                // The transaction opens only once validation has passed, and it wraps these read
                // queries as well.
                this.clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // A fresh clsObjetEnvoi for each item carries only that item's OE_PARAM. The
                    // settings read above are carried by clsDonnee, which is passed along with it.
                    v_clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpayWSBLL clsCinetpayWSBLL = new clsCinetpayWSBLL();
                    v_clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // OR_BOOLEEN and OR_DATASET are read from v_clsObjetRetour right after
                    // SetValue. OR_BOOLEEN also decides the argument used in finally, so the last
                    // item's outcome is the one that counts there.
                    v_clsObjetRetour.SetValue(true, clsCinetpayWSBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, v_clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (v_clsObjetRetour.OR_BOOLEEN)
                    {
                        // Tables[0] is assumed present. An item that matches no rows adds one
                        // GNE0280 entry instead of rows. For example, if the first item finds 3
                        // rows and the second finds none, the list holds 3 SUCCESS entries
                        // followed by one GNE0280 entry.
                        if (v_clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in v_clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay objetRetour = new clsCinetpay();
                                objetRetour.clsResultat = new clsResultat();
                                // DataRow values go through ToString, so a DBNull column becomes
                                // an empty string, not null.
                                objetRetour.id_cinetpay = row["id_cinetpay"].ToString();
                                objetRetour.id_pays = row["id_pays"].ToString();
                                objetRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objetRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objetRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                list.Add(objetRetour);
                            }
                        }
                        else
                        {
                            clsCinetpay objetRetour = new clsCinetpay();
                            objetRetour.clsResultat = new clsResultat();
                            objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                            objetRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            list.Add(objetRetour);
                        }
                    }
                    else
                    {
                        // A failed SetValue produces the same GNE0280 entry as an empty table, so
                        // a caller cannot tell the two cases apart from the result.
                        clsCinetpay objetRetour = new clsCinetpay();
                        objetRetour.clsResultat = new clsResultat();
                        objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                        objetRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        list.Add(objetRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Both catch blocks build the same entry and leave SL_CODEMESSAGE unset. The entry
                // is appended after any rows already collected, so a caller can receive partial
                // data with the error last.
                clsCinetpay objetRetour = new clsCinetpay();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            catch (Exception ex)
            {
                // Any other exception lands here, such as one raised while reading Tables[0] or a
                // named row column.
                clsCinetpay objetRetour = new clsCinetpay();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            finally
            {
                // Ends the transaction with the negation of OR_BOOLEEN as left by the last
                // SetValue. If an exception is thrown before the first SetValue, the value comes
                // from the freshly constructed v_clsObjetRetour.
                this.clsDonnee.pvgTerminerTransaction(!v_clsObjetRetour.OR_BOOLEEN);
            }
            return list;
        }
#endregion
#region Cinetpay_success
        /// <summary>
        /// Writes a batch of success records in one transaction and returns a single result, not a
        /// list. Each DTO item is validated according to its TYPEOPERATION. It is then copied into
        /// a BOJ clsCinetpay_success, with montant and the dates parsed under fr-FR, and passed to
        /// pvgMiseajour. The result returned is the last entry appended to the internal list.
        /// </summary>
        public clsCinetpay_success pvgMajCinetpaySuccess(List<clsCinetpay_success> Objets)
        {
            clsObjetRetour v_clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi v_clsObjetEnvoi = new clsObjetEnvoi();
            v_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            v_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = v_clsObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = v_clsObjetEnvoi.OE_X;
            List<clsCinetpay_success> list = new List<clsCinetpay_success>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Required fields depend on TYPEOPERATION. id_cinsuc is required for "1" and "2".
            // id_cinetrans, id_utilisateur, id_transaction, montant, moyen_paiement, id_operateur,
            // date_paiement and created_at are required for "0" and "1". So "0" needs every field
            // except id_cinsuc, "2" needs only id_cinsuc, and any other non-empty code passes with
            // no field checks.
            foreach (clsCinetpay_success item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    list.Add(objetRetour);
                    // The list holds only this entry, so list[0] is the failure being reported.
                    // Each check below follows the same pattern and stops the request before the
                    // transaction opens.
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.id_cinsuc) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinsuc";
                    list.Add(objetRetour);
                    return list[0];
                }
                // The checks run in this fixed order, so an item missing both id_cinetrans and
                // montant reports only id_cinetrans.
                if (string.IsNullOrEmpty(item.id_cinetrans) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetrans";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.id_transaction) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_transaction";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.montant) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.moyen_paiement) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! moyen_paiement";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.id_operateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_operateur";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.date_paiement) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_paiement";
                    list.Add(objetRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(item.created_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    list.Add(objetRetour);
                    return list[0];
                }
            }
            // This flag is set only when the loop completes without throwing. An exception
            // therefore forces the argument in finally to true, even if OR_BOOLEEN is still true
            // from an earlier item.
            bool v_bTraitementTermine = false;
            try
            {
                // One transaction covers every item, so earlier items' writes share the outcome
                // decided in finally.
                this.clsDonnee.pvgDemarrerTransaction();
                foreach (clsCinetpay_success item in Objets)
                {
                    v_clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_successWSBLL clsCinetpay_successWSBLL = new clsCinetpay_successWSBLL();
                    // The BOJ type is named in full because the unqualified name is aliased to the
                    // DTO type.
                    var v_clsCinetpay_success = new TelnoVex.BOJ.clsCinetpay_success();
                    v_clsCinetpay_success.id_cinsuc = item.id_cinsuc;
                    v_clsCinetpay_success.id_cinetrans = item.id_cinetrans;
                    v_clsCinetpay_success.id_utilisateur = item.id_utilisateur;
                    v_clsCinetpay_success.id_transaction = item.id_transaction;
                    // Parsing uses the fr-FR culture set above, where a comma is the decimal
                    // separator, so "1500,5" becomes 1500.5. When montant is empty, which
                    // validation allows for TYPEOPERATION "2", the field keeps the BOJ object's
                    // default.
                    if (!string.IsNullOrEmpty(item.montant)) v_clsCinetpay_success.montant = double.Parse(item.montant);
                    v_clsCinetpay_success.moyen_paiement = item.moyen_paiement;
                    v_clsCinetpay_success.id_operateur = item.id_operateur;
                    // DateTime.Parse also follows fr-FR and reads numeric dates day first. A
                    // string it cannot parse throws FormatException, which the general catch turns
                    // into an error result.
                    if (!string.IsNullOrEmpty(item.date_paiement)) v_clsCinetpay_success.date_paiement = DateTime.Parse(item.date_paiement);
                    if (!string.IsNullOrEmpty(item.created_at))
                        v_clsCinetpay_success.created_at = DateTime.Parse(item.created_at);
                    // The operation code travels on the BOJ record itself. v_clsObjetEnvoi, by
                    // contrast, is a fresh object with no fields set.
                    v_clsCinetpay_success.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    v_clsObjetRetour.SetValue(true, clsCinetpay_successWSBLL.pvgMiseajour(this.clsDonnee, v_clsCinetpay_success, v_clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only successful items add an entry; a failed SetValue adds nothing for that
                    // item. If no item succeeds and nothing throws, the list stays empty and the
                    // fallback result below is returned.
                    if (v_clsObjetRetour.OR_BOOLEEN)
                    {
                        clsCinetpay_success objetRetour = new clsCinetpay_success();
                        objetRetour.clsResultat = new clsResultat();
                        objetRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objetRetour.clsResultat.SL_RESULTAT = "TRUE";
                        objetRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        list.Add(objetRetour);
                    }
                }
                v_bTraitementTermine = true;
            }
            catch (SqlException ex)
            {
                // An exception appends its entry after any success entries, which makes it the
                // last entry and therefore the result returned.
                clsCinetpay_success objetRetour = new clsCinetpay_success();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            catch (Exception ex)
            {
                clsCinetpay_success objetRetour = new clsCinetpay_success();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            finally
            {
                // The argument is false only when the loop finished and the last SetValue left
                // OR_BOOLEEN true. For example, with three items where the third throws,
                // v_bTraitementTermine stays false and true is passed.
                this.clsDonnee.pvgTerminerTransaction(!(v_clsObjetRetour.OR_BOOLEEN && v_bTraitementTermine));
            }
            // An empty Objets skips both loops and leaves the list empty, so the caller gets a
            // GNE0001 entry naming Objets. With several successes, only the last SUCCESS entry is
            // returned.
            return list.Count > 0 ? list[list.Count - 1] : new clsCinetpay_success { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Returns full success records for each request item's OE_PARAM, using
        /// pvgChargerDansDataSet. Validation, concatenation, failure entries and transaction
        /// handling match the combo listings.
        /// </summary>
        public List<clsCinetpay_success> pvgListeCinetpaySuccess(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour v_clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi v_clsObjetEnvoi = new clsObjetEnvoi();
            v_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            v_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = v_clsObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = v_clsObjetEnvoi.OE_X;
            List<clsCinetpay_success> list = new List<clsCinetpay_success>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    list.Add(objetRetour);
                    return list;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    list.Add(objetRetour);
                    return list;
                }
            }
            try
            {
                this.clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    v_clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_successWSBLL clsCinetpay_successWSBLL = new clsCinetpay_successWSBLL();
                    // Only OE_PARAM is forwarded from the request item.
                    v_clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    v_clsObjetRetour.SetValue(true, clsCinetpay_successWSBLL.pvgChargerDansDataSet(this.clsDonnee, v_clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (v_clsObjetRetour.OR_BOOLEEN)
                    {
                        if (v_clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in v_clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay_success objetRetour = new clsCinetpay_success();
                                objetRetour.clsResultat = new clsResultat();
                                objetRetour.id_cinsuc = row["id_cinsuc"].ToString();
                                objetRetour.id_cinetrans = row["id_cinetrans"].ToString();
                                objetRetour.id_utilisateur = row["id_utilisateur"].ToString();
                                // montant and date_paiement are converted with plain ToString
                                // under the fr-FR culture set above. A numeric column would show a
                                // comma as the decimal separator, and a date column would use the
                                // fr-FR default format. Only created_at goes through
                                // ClasseDate.pvgFormaterDate.
                                objetRetour.montant = row["montant"].ToString();
                                objetRetour.id_transaction = row["id_transaction"].ToString();
                                objetRetour.moyen_paiement = row["moyen_paiement"].ToString();
                                objetRetour.id_operateur = row["id_operateur"].ToString();
                                objetRetour.date_paiement = row["date_paiement"].ToString();
                                objetRetour.created_at = ClasseDate.pvgFormaterDate(row["created_at"].ToString());
                                objetRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objetRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objetRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                list.Add(objetRetour);
                            }
                        }
                        else
                        {
                            clsCinetpay_success objetRetour = new clsCinetpay_success();
                            objetRetour.clsResultat = new clsResultat();
                            objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                            objetRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            list.Add(objetRetour);
                        }
                    }
                    else
                    {
                        clsCinetpay_success objetRetour = new clsCinetpay_success();
                        objetRetour.clsResultat = new clsResultat();
                        objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                        objetRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        list.Add(objetRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the other listings, rows appended before the exception stay in the list,
                // and this entry follows them.
                clsCinetpay_success objetRetour = new clsCinetpay_success();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            catch (Exception ex)
            {
                clsCinetpay_success objetRetour = new clsCinetpay_success();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            finally
            {
                // The last item's OR_BOOLEEN decides the argument, and the rows already appended
                // are returned either way.
                this.clsDonnee.pvgTerminerTransaction(!v_clsObjetRetour.OR_BOOLEEN);
            }
            return list;
        }

        /// <summary>
        /// Lighter listing of success records. It follows the same flow as pvgListeCinetpaySuccess
        /// but calls pvgChargerDansDataSetPourCombo and maps only id_cinsuc and id_cinetrans,
        /// leaving the other DTO fields unset.
        /// </summary>
        public List<clsCinetpay_success> pvgListeCinetpaySuccessCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour v_clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi v_clsObjetEnvoi = new clsObjetEnvoi();
            v_clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            v_clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = v_clsObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = v_clsObjetEnvoi.OE_X;
            List<clsCinetpay_success> list = new List<clsCinetpay_success>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    list.Add(objetRetour);
                    return list;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_success objetRetour = new clsCinetpay_success();
                    objetRetour.clsResultat = new clsResultat();
                    objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objetRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    list.Add(objetRetour);
                    return list;
                }
            }
            try
            {
                this.clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    v_clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_successWSBLL clsCinetpay_successWSBLL = new clsCinetpay_successWSBLL();
                    v_clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    v_clsObjetRetour.SetValue(true, clsCinetpay_successWSBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, v_clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (v_clsObjetRetour.OR_BOOLEEN)
                    {
                        if (v_clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in v_clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay_success objetRetour = new clsCinetpay_success();
                                objetRetour.clsResultat = new clsResultat();
                                // Reading a column that the combo result lacks throws
                                // ArgumentException inside the try and ends as an error entry. Any
                                // field mapped here must therefore exist among the combo query's
                                // columns.
                                objetRetour.id_cinsuc = row["id_cinsuc"].ToString();
                                objetRetour.id_cinetrans = row["id_cinetrans"].ToString();
                                objetRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objetRetour.clsResultat.SL_RESULTAT = "TRUE";
                                objetRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                list.Add(objetRetour);
                            }
                        }
                        else
                        {
                            clsCinetpay_success objetRetour = new clsCinetpay_success();
                            objetRetour.clsResultat = new clsResultat();
                            objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                            objetRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            list.Add(objetRetour);
                        }
                    }
                    else
                    {
                        clsCinetpay_success objetRetour = new clsCinetpay_success();
                        objetRetour.clsResultat = new clsResultat();
                        objetRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                        objetRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        list.Add(objetRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Partial rows followed by this error entry may be returned together, and
                // SL_CODEMESSAGE stays unset here.
                clsCinetpay_success objetRetour = new clsCinetpay_success();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            catch (Exception ex)
            {
                clsCinetpay_success objetRetour = new clsCinetpay_success();
                objetRetour.clsResultat = new clsResultat();
                objetRetour.clsResultat.SL_RESULTAT = "FALSE";
                objetRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objetRetour);
            }
            finally
            {
                // As in the other listings, the argument is the negation of the last item's
                // OR_BOOLEEN.
                this.clsDonnee.pvgTerminerTransaction(!v_clsObjetRetour.OR_BOOLEEN);
            }
            return list;
        }
#endregion
    }

}
