/*
 * Exposes five service operations that turn incoming request objects into calls on business-layer
 * classes and wrap each outcome in a DTO carrying a clsResultat status. Every operation follows
 * the same order: copy the OE_D and OE_X app settings into clsDonnee, set the thread culture to
 * fr-FR, validate every incoming object and return a single error item on the first failure, then
 * open a transaction on clsDonnee, process each object in turn and end the transaction in finally.
 * The three listing operations return every item they build. The two update operations,
 * pvgMajTypeDemande and pvgMajDemande, return only the first item of their internal list, which is
 * why their catch blocks insert the error at index zero. Status codes come from a small fixed set:
 * SUCCESS/TRUE, GNE0001 for missing input, GNE0280 for nothing found, and a FALSE item without a
 * code for exceptions.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using WEB.WSTOOLS.clsDate;
using System.Globalization;
using System.Threading;
using clsType_demande = TelnoVex.DTO.clsType_demande;
using clsDemande = TelnoVex.DTO.clsDemande;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;


namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Runs one candidate query per request object and flattens all returned rows into one list
        /// of clsCandidats, each with its own clsResultat. Once validation passes, every object
        /// adds either its rows or one GNE0280 item, and an exception adds one FALSE item. Example:
        /// two objects whose queries return three rows and zero rows give four items, three SUCCESS
        /// followed by one GNE0280.
        /// </summary>
        public List<clsCandidats> pvgChargerDansDataSetListCandidats(List<clsObjetEnvoiListe> Objets)
        {
            // Shared by every loop pass and read again in finally, so the OR_BOOLEEN left by the
            // last SetValue decides the argument to pvgTerminerTransaction.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            // These two settings reach the data layer only through clsDonnee below; the per-object
            // clsObjetEnvoi instances built later in the loop carry only OE_PARAM.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is configured before validation runs, so even a call rejected by
            // validation leaves these two values assigned on it.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var lstClsCandidats = new List<clsCandidats>();
            // Sets the culture of the current thread and leaves it set after the method returns;
            // culture-sensitive conversions such as the DataRow ToString calls below follow French
            // formatting.
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Validation pass over all objects before any database work: the first object lacking
            // clsObjetEnvoi or TYPEOPERATION ends the call with a single GNE0001 item, and no
            // transaction is started. A null Objets list throws here, outside the try block.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsCandidat = new clsCandidats();
                    clsCandidat.clsResultat = new clsResultat();
                    clsCandidat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCandidat.clsResultat.SL_RESULTAT = "FALSE";
                    clsCandidat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstClsCandidats.Add(clsCandidat);
                    return lstClsCandidats;
                }
                // IsNullOrEmpty rejects null and the empty string only; a value made of spaces
                // passes.
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCandidat = new clsCandidats();
                    clsCandidat.clsResultat = new clsResultat();
                    clsCandidat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCandidat.clsResultat.SL_RESULTAT = "FALSE";
                    clsCandidat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstClsCandidats.Add(clsCandidat);
                    return lstClsCandidats;
                }
            }
            try
            {
                // The transaction opens only after every object passed validation, and the finally
                // block ends it whether the loop completes or throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    // A fresh request object per iteration, so one object's OE_PARAM never carries
                    // over to the next.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var cinetpay_Transactions = new clsCinetpay_transactionsWSBLL();
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // The business-layer result is stored through SetValue and then read back
                    // through OR_BOOLEEN and OR_DATASET; only the first table of the returned
                    // DataSet is used.
                    clsObjetRetour.SetValue(true, cinetpay_Transactions.pvgChargerDansDataSetListCandidats(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // An empty table is reported as one GNE0280 item, so the caller still gets
                        // an entry for this object.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr1 in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var clsCandidat = new clsCandidats();
                                clsCandidat.clsResultat = new clsResultat();
                                // Columns are read by name, so a column missing from the result
                                // throws ArgumentException and lands in the generic catch; a
                                // DBNull value becomes an empty string through ToString.
                                clsCandidat.se_codessission = dr1["se_codessission"].ToString();
                                clsCandidat.se_libellessession = dr1["se_libellessession"].ToString();
                                clsCandidat.id_examen = dr1["id_examen"].ToString();
                                clsCandidat.titreExamen = dr1["titreExamen"].ToString();
                                clsCandidat.nom_prenom = dr1["nom_prenom"].ToString();
                                clsCandidat.id_utilisateur = dr1["id_utilisateur"].ToString();
                                clsCandidat.telephone = dr1["telephone"].ToString();
                                clsCandidat.statutPaiement = dr1["statutPaiement"].ToString();
                                clsCandidat.id_serie = dr1["id_serie"].ToString();
                                clsCandidat.libelle_serie = dr1["libelle_serie"].ToString();
                                clsCandidat.id_matiere = dr1["id_matiere"].ToString();
                                clsCandidat.libelle_matiere = dr1["libelle_matiere"].ToString();
                                clsCandidat.id_niveau = dr1["id_niveau"].ToString();
                                // created_at is the only column reshaped: its raw string goes
                                // through ClasseDate.pvgFormaterDate instead of being copied as
                                // is.
                                clsCandidat.created_at = ClasseDate.pvgFormaterDate(dr1["created_at"].ToString());
                                clsCandidat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCandidat.clsResultat.SL_RESULTAT = "TRUE";
                                clsCandidat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstClsCandidats.Add(clsCandidat);
                            }
                        }
                        else
                        {
                            // One placeholder item per empty query keeps the result aligned with
                            // the request: each object contributes at least one entry.
                            var clsCandidat = new clsCandidats();
                            clsCandidat.clsResultat = new clsResultat();
                            clsCandidat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCandidat.clsResultat.SL_RESULTAT = "FALSE";
                            clsCandidat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstClsCandidats.Add(clsCandidat);
                        }
                    }
                    else
                    {
                        // Same GNE0280 item as the empty-table case, so the caller cannot tell a
                        // failed business call from an empty result by the code alone.
                        var clsCandidat = new clsCandidats();
                        clsCandidat.clsResultat = new clsResultat();
                        clsCandidat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCandidat.clsResultat.SL_RESULTAT = "FALSE";
                        clsCandidat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstClsCandidats.Add(clsCandidat);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // An exception stops the loop, so objects after the failing one produce nothing;
                // items already added stay, and this error item is appended after them with no
                // SL_CODEMESSAGE set.
                var clsCandidat = new clsCandidats();
                clsCandidat.clsResultat = new clsResultat();
                clsCandidat.clsResultat.SL_RESULTAT = "FALSE";
                clsCandidat.clsResultat.SL_MESSAGE = sqlEx.Message;
                lstClsCandidats.Add(clsCandidat);
            }
            catch (Exception ex)
            {
                // Covers everything that is not a SqlException, including a missing column or a
                // missing table in the DataSet; the item shape is the same as above.
                var clsCandidat = new clsCandidats();
                clsCandidat.clsResultat = new clsResultat();
                clsCandidat.clsResultat.SL_RESULTAT = "FALSE";
                clsCandidat.clsResultat.SL_MESSAGE = ex.Message;
                lstClsCandidats.Add(clsCandidat);
            }
            finally
            {
                // This method keeps no separate error flag, so the argument here depends only on
                // OR_BOOLEEN as last set by SetValue.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returned on every path that passed validation, exception paths included; an empty
            // Objets list yields an empty list.
            return lstClsCandidats;
        }
        /// <summary>
        /// Applies one write per clsType_demande through clsType_demandeWSBLL.pvgMiseajour inside
        /// one transaction, and reports a single clsType_demande taken from the head of an internal
        /// result list.
        /// </summary>
        public clsType_demande pvgMajTypeDemande(List<clsType_demande> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var lstClsType_demande = new List<clsType_demande>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Validation by TYPEOPERATION: "1" needs both id_type_demande and
            // libelle_type_demande, "2" needs only the id, "0" needs only the libelle, and any
            // other non-empty value skips both field checks. The first failing object returns its
            // GNE0001 item before the transaction opens.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande[0];
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande[0];
                }
                // Example: TYPEOPERATION "2" with an id and an empty libelle passes this check and
                // the next one.
                if (string.IsNullOrEmpty(objet.id_type_demande) && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_demande";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande[0];
                }
                if (string.IsNullOrEmpty(objet.libelle_type_demande) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle_type_demande";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande[0];
                }
            }
            // Set by either catch, so the transaction end sees the failure even when an earlier
            // successful object left OR_BOOLEEN true.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // All objects share the one transaction; a failure on any object leaves vlbErreur
                // set for the whole batch.
                foreach (var objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var type_demande = new clsType_demandeWSBLL();
                    // The qualified BOJ type is needed because the using alias makes the bare name
                    // clsType_demande mean the DTO type; the business layer takes the BOJ type
                    // while the caller gets DTOs back.
                    var clsType_demande = new TelnoVex.BOJ.clsType_demande();
                    clsType_demande.id_type_demande = objet.id_type_demande;
                    clsType_demande.libelle_type_demande = objet.libelle_type_demande;
                    // TYPEOPERATION travels on the BOJ object itself; the clsObjetEnvoi passed
                    // alongside is a fresh instance with nothing set on it.
                    clsType_demande.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;
                    clsObjetRetour.SetValue(true, type_demande.pvgMiseajour(clsDonnee, clsType_demande, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only successes add an item; when OR_BOOLEEN is false nothing is recorded for
                    // this object and the loop moves on.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        var clsType_demande_1 = new clsType_demande();
                        clsType_demande_1.clsResultat = new clsResultat();
                        clsType_demande_1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsType_demande_1.clsResultat.SL_RESULTAT = "TRUE";
                        clsType_demande_1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        // Success items carry only a status, not the id or libelle that was
                        // written.
                        lstClsType_demande.Add(clsType_demande_1);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                vlbErreur = true;
                // Inserted at index 0, not appended, because the method returns only the first
                // list item. Example: with three objects where the third throws, the list becomes
                // error, success, success and the caller receives the error.
                var clsType_demande = new clsType_demande();
                clsType_demande.clsResultat = new clsResultat();
                clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                clsType_demande.clsResultat.SL_MESSAGE = sqlEx.Message;
                lstClsType_demande.Insert(0, clsType_demande);
            }
            catch (Exception ex)
            {
                vlbErreur = true;
                var clsType_demande = new clsType_demande();
                clsType_demande.clsResultat = new clsResultat();
                clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                clsType_demande.clsResultat.SL_MESSAGE = ex.Message;
                lstClsType_demande.Insert(0, clsType_demande);
            }
            finally
            {
                // Passes true when an exception was caught or when the last object's OR_BOOLEEN
                // was false.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // An empty list means either Objets was empty or no object reported success; both fall
            // back to a GNE0001 item naming Objets.
            return lstClsType_demande.Count > 0 ? lstClsType_demande[0] : new clsType_demande { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Returns one clsType_demande per row from clsType_demandeWSBLL.pvgChargerDansDataSet for
        /// each request object's OE_PARAM, concatenated in request order, with one GNE0280 item for
        /// each object whose query returns nothing.
        /// </summary>
        public List<clsType_demande> pvgListeTypeDemande(List<clsObjetEnvoiListe> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var lstClsType_demande = new List<clsType_demande>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Only clsObjetEnvoi and a non-empty TYPEOPERATION are required here; the first
            // failure returns one GNE0001 item and no transaction is opened.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var type_demande = new clsType_demandeWSBLL();
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // OE_PARAM is the only input handed to the business call; SetValue stores the
                    // outcome that the next lines read.
                    clsObjetRetour.SetValue(true, type_demande.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr1 in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var clsType_demande = new clsType_demande();
                                clsType_demande.clsResultat = new clsResultat();
                                // Only id_type_demande and libelle_type_demande are copied; other
                                // columns in the table are ignored, and DBNull values become empty
                                // strings.
                                clsType_demande.id_type_demande = dr1["id_type_demande"].ToString();
                                clsType_demande.libelle_type_demande = dr1["libelle_type_demande"].ToString();
                                clsType_demande.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsType_demande.clsResultat.SL_RESULTAT = "TRUE";
                                clsType_demande.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstClsType_demande.Add(clsType_demande);
                            }
                        }
                        else
                        {
                            // Example: two objects whose queries return two rows and none give
                            // three items, two SUCCESS and then this GNE0280.
                            var clsType_demande = new clsType_demande();
                            clsType_demande.clsResultat = new clsResultat();
                            clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                            clsType_demande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstClsType_demande.Add(clsType_demande);
                        }
                    }
                    else
                    {
                        var clsType_demande = new clsType_demande();
                        clsType_demande.clsResultat = new clsResultat();
                        clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                        clsType_demande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstClsType_demande.Add(clsType_demande);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Unlike the update methods, the error is appended after any items already built,
                // because the caller receives the whole list.
                var clsType_demande = new clsType_demande();
                clsType_demande.clsResultat = new clsResultat();
                clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                clsType_demande.clsResultat.SL_MESSAGE = sqlEx.Message;
                lstClsType_demande.Add(clsType_demande);
            }
            catch (Exception ex)
            {
                var clsType_demande = new clsType_demande();
                clsType_demande.clsResultat = new clsResultat();
                clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                clsType_demande.clsResultat.SL_MESSAGE = ex.Message;
                lstClsType_demande.Add(clsType_demande);
            }
            finally
            {
                // Passes true when the last SetValue left OR_BOOLEEN false; exceptions are not
                // tracked separately here.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // With an empty Objets list the loops do nothing and the list comes back empty, with
            // no status item.
            return lstClsType_demande;
        }
        /// <summary>
        /// Same flow as pvgListeTypeDemande; only the business call differs,
        /// pvgChargerDansDataSetPourCombo, and the returned items carry the same two fields.
        /// </summary>
        public List<clsType_demande> pvgListeTypeDemandeCombo(List<clsObjetEnvoiListe> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var lstClsType_demande = new List<clsType_demande>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsType_demande = new clsType_demande();
                    clsType_demande.clsResultat = new clsResultat();
                    clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_demande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstClsType_demande.Add(clsType_demande);
                    return lstClsType_demande;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var type_demande = new clsType_demandeWSBLL();
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // Same OE_PARAM handoff as the listing method above; the rows must expose
                    // id_type_demande and libelle_type_demande, or the indexers below throw.
                    clsObjetRetour.SetValue(true, type_demande.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one SUCCESS item, in the order the table holds
                            // them.
                            foreach (System.Data.DataRow dr1 in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var clsType_demande = new clsType_demande();
                                clsType_demande.clsResultat = new clsResultat();
                                clsType_demande.id_type_demande = dr1["id_type_demande"].ToString();
                                clsType_demande.libelle_type_demande = dr1["libelle_type_demande"].ToString();
                                clsType_demande.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsType_demande.clsResultat.SL_RESULTAT = "TRUE";
                                clsType_demande.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstClsType_demande.Add(clsType_demande);
                            }
                        }
                        else
                        {
                            var clsType_demande = new clsType_demande();
                            clsType_demande.clsResultat = new clsResultat();
                            clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                            clsType_demande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstClsType_demande.Add(clsType_demande);
                        }
                    }
                    else
                    {
                        var clsType_demande = new clsType_demande();
                        clsType_demande.clsResultat = new clsResultat();
                        clsType_demande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                        clsType_demande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstClsType_demande.Add(clsType_demande);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Error appended after any items from earlier objects; later objects are not
                // processed.
                var clsType_demande = new clsType_demande();
                clsType_demande.clsResultat = new clsResultat();
                clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                clsType_demande.clsResultat.SL_MESSAGE = sqlEx.Message;
                lstClsType_demande.Add(clsType_demande);
            }
            catch (Exception ex)
            {
                var clsType_demande = new clsType_demande();
                clsType_demande.clsResultat = new clsResultat();
                clsType_demande.clsResultat.SL_RESULTAT = "FALSE";
                clsType_demande.clsResultat.SL_MESSAGE = ex.Message;
                lstClsType_demande.Add(clsType_demande);
            }
            finally
            {
                // Same transaction argument as in pvgListeTypeDemande.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return lstClsType_demande;
        }
        /// <summary>
        /// Writes clsDemande records through clsDemandeWSBLL.pvgMiseajour in one transaction and
        /// returns only the first item of its result list, following the same pattern as
        /// pvgMajTypeDemande with more required fields.
        /// </summary>
        public clsDemande pvgMajDemande(List<clsDemande> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var lstClsDemande = new List<clsDemande>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Rules by TYPEOPERATION: "0" requires date_demande, id_utilisateur, libelle_demande
            // and id_type_demande; "1" requires those four plus id_demande; "2" requires only
            // id_demande. Checks run in a fixed order, so the message names only the first missing
            // field.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
                // Example: TYPEOPERATION "1" with every field empty fails here on id_demande
                // before the date check is reached.
                if (string.IsNullOrEmpty(objet.id_demande) && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_demande";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
                // Only presence is checked here; the text is parsed inside the try block, so an
                // unparseable date passes validation and fails later as an exception item.
                if (string.IsNullOrEmpty(objet.date_demande) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_demande";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
                // Any TYPEOPERATION other than "0", "1" or "2" skips every field check in this
                // loop.
                if (string.IsNullOrEmpty(objet.id_utilisateur) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
                if (string.IsNullOrEmpty(objet.libelle_demande) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle_demande";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
                if (string.IsNullOrEmpty(objet.id_type_demande) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsDemande = new clsDemande();
                    clsDemande.clsResultat = new clsResultat();
                    clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_demande";
                    lstClsDemande.Add(clsDemande);
                    return lstClsDemande[0];
                }
            }
            // Set by either catch, so a failure on any object makes the transaction end receive
            // true.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var demande = new clsDemandeWSBLL();
                    // Qualified BOJ type for the business layer, since the alias makes the bare
                    // name refer to the DTO.
                    var clsDemande = new TelnoVex.BOJ.clsDemande();
                    clsDemande.id_demande = objet.id_demande;
                    // Parsed with the thread culture set to fr-FR above, so a numeric date string
                    // is read day first (dd/MM/yyyy); a malformed string throws FormatException,
                    // which the generic catch turns into a FALSE item. When date_demande is empty,
                    // as TYPEOPERATION "2" allows, the BOJ field is left unassigned.
                    if (!string.IsNullOrEmpty(objet.date_demande))
                        clsDemande.date_demande = DateTime.Parse(objet.date_demande);
                    clsDemande.id_utilisateur = objet.id_utilisateur;
                    clsDemande.id_type_demande = objet.id_type_demande;
                    clsDemande.libelle_demande = objet.libelle_demande;
                    // TYPEOPERATION is carried on the BOJ object; the clsObjetEnvoi passed with it
                    // is a fresh, empty instance.
                    clsDemande.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;
                    // Each object gets its own pvgMiseajour call, all inside the one transaction
                    // opened above.
                    clsObjetRetour.SetValue(true, demande.pvgMiseajour(clsDonnee, clsDemande, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Success adds a status-only item; a false OR_BOOLEEN adds nothing and the
                        // loop continues.
                        var clsDemande_1 = new clsDemande();
                        clsDemande_1.clsResultat = new clsResultat();
                        clsDemande_1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsDemande_1.clsResultat.SL_RESULTAT = "TRUE";
                        clsDemande_1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstClsDemande.Add(clsDemande_1);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                vlbErreur = true;
                var clsDemande = new clsDemande();
                clsDemande.clsResultat = new clsResultat();
                clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                clsDemande.clsResultat.SL_MESSAGE = sqlEx.Message;
                // Inserted at index 0 so it replaces earlier success items as the returned value.
                lstClsDemande.Insert(0, clsDemande);
            }
            catch (Exception ex)
            {
                // As in the SqlException branch, the error item goes first and vlbErreur is set so
                // the transaction end sees the failure.
                var clsDemande = new clsDemande();
                clsDemande.clsResultat = new clsResultat();
                clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                clsDemande.clsResultat.SL_MESSAGE = ex.Message;
                lstClsDemande.Insert(0, clsDemande);
                vlbErreur = true;
            }
            finally
            {
                // Passes true when an exception was caught or when the last object's OR_BOOLEEN
                // was false.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // Falls back to a GNE0001 item naming Objets when Objets was empty or no object
            // reported success.
            return lstClsDemande.Count > 0 ? lstClsDemande[0] : new clsDemande { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
    }
}
