/*
 * Serves lookups of teaching and level data, and updates to level data, as lists of result DTOs.
 * Each DTO carries a clsResultat with a code, a TRUE/FALSE flag and a message. All five operations
 * run in the same order. They copy the OE_D and OE_X app settings onto the shared clsDonnee,
 * switch the thread culture to fr-FR and check each request item. They then start a transaction on
 * clsDonnee, call one WSBLL method per item and map its outcome into DTOs. In finally, they end
 * the transaction using the flag on one clsObjetRetour that is reused across items. Validation
 * failures and caught exceptions come back as entries, not as thrown errors.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using System;
using System.Configuration;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using clsNiveaux = TelnoVex.DTO.clsNiveaux;
using clsEnseignement = TelnoVex.DTO.clsEnseignement;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Enseignement
        /// <summary>
        /// Answers a batch of teaching combo queries with one flat list. Each request item adds one
        /// entry per row returned for its OE_PARAM, or one GNE0280 entry when nothing comes back,
        /// so entries from different items are not separated. Example: two items returning 3 rows
        /// and 0 rows give four entries, three SUCCESS followed by one GNE0280. A null Objets
        /// throws at the first foreach, outside the try, so no entry is built.
        /// </summary>
        public List<clsEnseignement> pvgListeEnseignementCombo(List<clsObjetEnvoiListe> Objets)
        {
            // One Retour serves every item, and each SetValue overwrites it. The flag that the
            // finally block negates for pvgTerminerTransaction is therefore the one left by the
            // last SetValue that completed, not a combined result. An exception does not reset it
            // in this method.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OeConsulter = new clsObjetEnvoi();
            // A missing key gives null here. These values reach the data layer through clsDonnee
            // below, not through OeConsulter, which is replaced for each item in the loop.
            OeConsulter.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OeConsulter.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is rewritten at the start of every operation in this class, and these
            // assignments are made before pvgDemarrerTransaction is called.
            clsDonnee.vogCleCryptage = OeConsulter.OE_D;
            clsDonnee.vogUtilisateur = OeConsulter.OE_X;
            List<clsEnseignement> llstEnseignements_ = new List<clsEnseignement>();

            // This sets the culture of the calling thread, not just of this call, so it stays
            // fr-FR after the method returns. It governs how ToString formats the row values
            // below; for example, a decimal 2.5 becomes "2,5".
            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            //VERIFICATION PARAMETRE ENVOYER
            foreach (clsObjetEnvoiListe item_ in Objets)
            {
                //VERIFICATION OBJET ENVOI NULL OU VIDE
                if (item_.clsObjetEnvoi == null)
                {
                    // All items are checked before any database call. The first item that fails a
                    // check ends the call with a single GNE0001 entry naming the missing field,
                    // later items are not checked, and no transaction is started.
                    clsEnseignement klsEnseignement = new clsEnseignement();
                    klsEnseignement.clsResultat = new clsResultat();
                    klsEnseignement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsEnseignement.clsResultat.SL_RESULTAT = "FALSE";
                    klsEnseignement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    llstEnseignements_.Add(klsEnseignement);
                    return llstEnseignements_;

                }
                //VERIFICATION PARAM GETORSET SI NULL OU VIDE
                if (string.IsNullOrEmpty(item_.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEnseignement klsEnseignement = new clsEnseignement();
                    klsEnseignement.clsResultat = new clsResultat();
                    klsEnseignement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsEnseignement.clsResultat.SL_RESULTAT = "FALSE";
                    klsEnseignement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    llstEnseignements_.Add(klsEnseignement);
                    return llstEnseignements_;

                }
                
            }
            //FIN VERIFICATION
            try
            {
                //Debut de transaction
                clsDonnee.pvgDemarrerTransaction();
                // An empty Objets passes validation with no entry, reaches this loop, opens and
                // ends a transaction without any query, and returns an empty list.
                foreach (clsObjetEnvoiListe item_ in Objets)
                {
                    // A fresh request object per item carries only this item's OE_PARAM.
                    // TYPEOPERATION, though required above, is not passed on.
                    OeConsulter = new clsObjetEnvoi();
                    clsEnseignementWSBLL elsEnseignement = new clsEnseignementWSBLL();
                    OeConsulter.OE_PARAM = item_.OE_PARAM;
                    // The branches below decide from Retour's OR_BOOLEEN and from the first table
                    // of its OR_DATASET after this call.
                    Retour.SetValue(true, elsEnseignement.pvgChargerDansDataSetPourCombo(clsDonnee, OeConsulter), "Opération effectuée avec succès !!!");

                    if (Retour.OR_BOOLEEN)
                    {
                        //RECUPERATION DE LA REPONSE

                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own SUCCESS entry, in table order. Only the
                            // first table is read. A dataset with no tables, or a row lacking
                            // either column, throws into the general catch, and the entries
                            // already added stay in the list.
                            foreach (DataRow item in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEnseignement kEnseignement = new clsEnseignement();
                                kEnseignement.clsResultat = new clsResultat();

                                // ToString turns a DBNull column into an empty string, so a null
                                // id or label yields an empty field rather than an error.
                                kEnseignement.id_enseignement = item["id_enseignement"].ToString();
                                kEnseignement.libelle = item["libelle"].ToString();

                                kEnseignement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                kEnseignement.clsResultat.SL_RESULTAT = "TRUE";
                                kEnseignement.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                llstEnseignements_.Add(kEnseignement);
                            }
                        }
                        else
                        {
                            // An item whose query returns zero rows adds one GNE0280 entry, and
                            // the loop moves on to the next item.
                            clsEnseignement kEnseignement = new clsEnseignement();
                            kEnseignement.clsResultat = new clsResultat();
                            kEnseignement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            kEnseignement.clsResultat.SL_RESULTAT = "FALSE";
                            kEnseignement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            llstEnseignements_.Add(kEnseignement);
                        }
                    }
                    else
                    {
                        // A false flag gives the same GNE0280 entry as an empty result, so the
                        // caller cannot tell the two cases apart by code or message.
                        clsEnseignement kEnseignement = new clsEnseignement();
                        kEnseignement.clsResultat = new clsResultat();
                        kEnseignement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        kEnseignement.clsResultat.SL_RESULTAT = "FALSE";
                        kEnseignement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        llstEnseignements_.Add(kEnseignement);
                    }
                }
            }
            catch (SqlException SqlCliException)
            {
                // Error entries have no SL_CODEMESSAGE, only FALSE and the exception text. They
                // are appended after any entries built before the failure, and the remaining items
                // are skipped.
                clsEnseignement kEnseignement = new clsEnseignement();
                kEnseignement.clsResultat = new clsResultat();
                kEnseignement.clsResultat.SL_RESULTAT = "FALSE";
                kEnseignement.clsResultat.SL_MESSAGE = SqlCliException.Message;
                llstEnseignements_.Add(kEnseignement);
            }
            catch (Exception CliException)
            {
                // Catches everything else thrown inside the try, including a failure of
                // pvgDemarrerTransaction itself. The finally block still runs in that case.
                clsEnseignement kEnseignement = new clsEnseignement();
                kEnseignement.clsResultat = new clsResultat();
                kEnseignement.clsResultat.SL_RESULTAT = "FALSE";
                kEnseignement.clsResultat.SL_MESSAGE = CliException.Message;
                llstEnseignements_.Add(kEnseignement);
            }
            finally
            {
                //Termine la transaction , si succes = true => commit sinon rolback
                clsDonnee.pvgTerminerTransaction(!(Retour.OR_BOOLEEN));
            }

            //Retour
            return llstEnseignements_;
        }
        #endregion

        #region Niveau

        /// <summary>
        /// Applies one or more level changes in a single transaction and returns one result. Every
        /// item is checked before the transaction opens, so a single invalid item rejects the whole
        /// batch and nothing is written. Only the first entry of the result list is returned. When
        /// every item succeeds, each adds its own success entry, but the caller sees only the first
        /// of them. If a later item throws, its error entry is placed ahead of the earlier success
        /// entries and is the one returned.
        /// </summary>
        public clsNiveaux pvgMajNiveau(List<clsNiveaux> Objets)
        {
            // One Retour is shared by every item in the loop and is read again by the finally
            // block.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OeConsulter = new clsObjetEnvoi();
            // As in the other operations, the settings go onto clsDonnee before validation and
            // before the transaction starts.
            OeConsulter.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OeConsulter.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OeConsulter.OE_D;
            clsDonnee.vogUtilisateur = OeConsulter.OE_X;
            // Holds the single validation entry, or one success entry per item whose flag came
            // back true, with at most one error entry in front. It is also empty when Objets is
            // empty: the loops run zero times, a transaction is opened and ended with no update,
            // and the final return answers with a GNE0001 entry naming Objets.
            List<clsNiveaux> llstNiveaux_ = new List<clsNiveaux>();

            // Changes the culture of the calling thread itself, which keeps fr-FR after this call
            // ends.
            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            //VERIFICATION PARAMETRE ENVOYER
            foreach (clsNiveaux item_ in Objets)
            {
                //VERIFICATION OBJET ENVOI NULL OU VIDE
                if (item_.clsObjetEnvoi == null)
                {
                    // Returning llstNiveaux_[0] right after the single Add hands back the entry
                    // just built. Each check below ends the same way.
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];

                }
                //VERIFICATION PARAM GETORSET SI NULL OU VIDE
                if (string.IsNullOrEmpty(item_.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];

                }
                // Required fields depend on TYPEOPERATION. "2" needs only id_niveau. "1" needs
                // id_niveau, id_enseignement, abreviation, libelle and top_actif. "0" needs
                // abreviation, libelle and top_actif. Any other non-empty code passes with no
                // field checks. Checks run in this order, so a "1" item missing both id_niveau and
                // libelle reports id_niveau only.
                if (string.IsNullOrEmpty(item_.id_niveau) && (item_.clsObjetEnvoi.TYPEOPERATION == "1" || item_.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];
                }
                // id_enseignement is required only for "1". For "0" it is passed on as given, even
                // when empty.
                if (string.IsNullOrEmpty(item_.id_enseignement) && item_.clsObjetEnvoi.TYPEOPERATION == "1")
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_enseignement";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];
                }
                // abreviation, libelle and top_actif are checked for "0" and "1" but not for "2",
                // so a "2" item needs nothing beyond id_niveau.
                if (string.IsNullOrEmpty(item_.abreviation) && (item_.clsObjetEnvoi.TYPEOPERATION == "0" || item_.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! abreviation";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];
                }
                if (string.IsNullOrEmpty(item_.libelle) && (item_.clsObjetEnvoi.TYPEOPERATION == "0" || item_.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];
                }
                // top_actif is tested only for emptiness. Any non-empty text passes here, and its
                // form is left to the update call.
                if (string.IsNullOrEmpty(item_.top_actif) && (item_.clsObjetEnvoi.TYPEOPERATION == "0" || item_.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_[0];
                }
            }
            //FIN VERIFICATION
            try
            {
                //Debut de transaction
                clsDonnee.pvgDemarrerTransaction();
                // Items are sent in list order inside the one transaction opened above, so they
                // share its commit or rollback.
                foreach (clsNiveaux item_ in Objets)
                {
                    // OeConsulter reaches pvgMiseajour with none of its fields set here. The
                    // item's data travels on the BOJ object instead.
                    OeConsulter = new clsObjetEnvoi();
                    clsNiveauxWSBLL elsNiveaux = new clsNiveauxWSBLL();
                    // Fully qualified because the using alias maps clsNiveaux to the DTO type.
                    // This is the separate BOJ class with the same name.
                    TelnoVex.BOJ.clsNiveaux klsNiveaux = new TelnoVex.BOJ.clsNiveaux();

                    klsNiveaux.id_niveau = item_.id_niveau;
                    klsNiveaux.id_enseignement = item_.id_enseignement;
                    klsNiveaux.libelle = item_.libelle;
                    klsNiveaux.top_actif = item_.top_actif;
                    klsNiveaux.abreviation = item_.abreviation;
                    // TYPEOPERATION moves from the request object onto the business object, so
                    // pvgMiseajour receives the operation code along with the fields.
                    klsNiveaux.TYPEOPERATION = item_.clsObjetEnvoi.TYPEOPERATION;
                    Retour.SetValue(true, elsNiveaux.pvgMiseajour(clsDonnee, klsNiveaux, OeConsulter), "Opération effectuée avec succès !!!");
                    // There is no else branch, so an item whose Retour comes back false adds no
                    // entry. An empty list is answered by the final return as missing input.
                    if (Retour.OR_BOOLEEN)
                    {

                        // A success entry carries only the result, no id or field of the item.
                        // With several items the entries are identical, so returning just the
                        // first loses nothing but their count.
                        clsNiveaux kNiveau = new clsNiveaux();
                        kNiveau.clsResultat = new clsResultat();
                        kNiveau.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        kNiveau.clsResultat.SL_RESULTAT = "TRUE";
                        kNiveau.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        llstNiveaux_.Add(kNiveau);
                    }
                }
            }
            catch (SqlException SqlCliException)
            {
                // Items after the failing one are not sent. The error entry has no SL_CODEMESSAGE,
                // only FALSE and the exception text.
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = SqlCliException.Message;
                llstNiveaux_.Insert(0, kNiveau);
                // Replacing Retour drops the true flag left by earlier items, so finally negates
                // the fresh object's OR_BOOLEEN instead of that flag.
                Retour = new clsObjetRetour();
            }
            catch (Exception CliException)
            {
                // Covers errors other than SqlException, including one from
                // pvgDemarrerTransaction. It uses the same front placement and the same Retour
                // reset.
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = CliException.Message;
                llstNiveaux_.Insert(0, kNiveau);
                Retour = new clsObjetRetour();
            }
            finally
            {
                //Termine la transaction , si succes = true => commit sinon rolback
                clsDonnee.pvgTerminerTransaction(!(Retour.OR_BOOLEEN));
            }

            //Retour
            return llstNiveaux_.Count > 0 ? llstNiveaux_[0] : new clsNiveaux { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Returns full level records for each request item's OE_PARAM through
        /// pvgChargerDansDataSet, with the rows of all items merged into one list. When a later
        /// item or row throws, SUCCESS entries and GNE0280 entries can be followed by an error
        /// entry at the end. Errors are appended here, not inserted first as in pvgMajNiveau.
        /// </summary>
        public List<clsNiveaux> pvgListeNiveau(List<clsObjetEnvoiListe> Objets)
        {
            // Shared by all items, and not reset in the catch blocks. The finally call therefore
            // sees the flag of the last SetValue that completed.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OeConsulter = new clsObjetEnvoi();
            OeConsulter.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OeConsulter.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OeConsulter.OE_D;
            clsDonnee.vogUtilisateur = OeConsulter.OE_X;
            // May hold a single validation entry, or any mix of SUCCESS, GNE0280 and one trailing
            // error entry.
            List<clsNiveaux> llstNiveaux_ = new List<clsNiveaux>();

            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            //VERIFICATION PARAMETRE ENVOYER
            foreach (clsObjetEnvoiListe item_ in Objets)
            {
                //VERIFICATION OBJET ENVOI NULL OU VIDE
                if (item_.clsObjetEnvoi == null)
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_;

                }
                //VERIFICATION PARAM GETORSET SI NULL OU VIDE
                if (string.IsNullOrEmpty(item_.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_;

                }
                
            }
            //FIN VERIFICATION
            try
            {
                //Debut de transaction
                clsDonnee.pvgDemarrerTransaction();
                // As in the other list operations, TYPEOPERATION is only validated; OE_PARAM alone
                // is passed to the loader.
                foreach (clsObjetEnvoiListe item_ in Objets)
                {
                    // The configuration values were placed on clsDonnee above; this object carries
                    // OE_PARAM only.
                    OeConsulter = new clsObjetEnvoi();
                    clsNiveauxWSBLL elsNiveaux = new clsNiveauxWSBLL();
                    OeConsulter.OE_PARAM = item_.OE_PARAM;
                    Retour.SetValue(true, elsNiveaux.pvgChargerDansDataSet(clsDonnee, OeConsulter), "Opération effectuée avec succès !!!");

                    if (Retour.OR_BOOLEEN)
                    {
                        //RECUPERATION DE LA REPONSE

                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Five columns are read per row. A result missing any of them throws
                            // on its first row and stops the loop, leaving the rows of earlier
                            // items in the list.
                            foreach (DataRow item in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNiveaux kNiveau = new clsNiveaux();
                                kNiveau.clsResultat = new clsResultat();

                                kNiveau.id_niveau = item["id_niveau"].ToString();
                                kNiveau.id_enseignement = item["id_enseignement"].ToString();
                                kNiveau.libelle = item["libelle"].ToString();
                                // top_actif arrives as the column's ToString text, formatted under
                                // the fr-FR culture set above, or as an empty string for DBNull.
                                kNiveau.top_actif = item["top_actif"].ToString();
                                kNiveau.abreviation = item["abreviation"].ToString();

                                kNiveau.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                kNiveau.clsResultat.SL_RESULTAT = "TRUE";
                                kNiveau.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                llstNiveaux_.Add(kNiveau);
                            }
                        }
                        else
                        {
                            // One GNE0280 entry per item with zero rows. Example: items returning
                            // 2, 0 and 1 rows give SUCCESS, SUCCESS, GNE0280, SUCCESS.
                            clsNiveaux kNiveau = new clsNiveaux();
                            kNiveau.clsResultat = new clsResultat();
                            kNiveau.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                            kNiveau.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            llstNiveaux_.Add(kNiveau);
                        }
                    }
                    else
                    {
                        // Same entry as the empty case, so a false flag and an empty table look
                        // alike to the caller.
                        clsNiveaux kNiveau = new clsNiveaux();
                        kNiveau.clsResultat = new clsResultat();
                        kNiveau.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                        kNiveau.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        llstNiveaux_.Add(kNiveau);
                    }
                }
            }
            catch (SqlException SqlCliException)
            {
                // Appended after the entries already built; the items after the failing one are
                // skipped.
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = SqlCliException.Message;
                llstNiveaux_.Add(kNiveau);
            }
            catch (Exception CliException)
            {
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = CliException.Message;
                llstNiveaux_.Add(kNiveau);
            }
            finally
            {
                //Termine la transaction , si succes = true => commit sinon rolback
                clsDonnee.pvgTerminerTransaction(!(Retour.OR_BOOLEEN));
            }

            //Retour
            return llstNiveaux_;
        }

        /// <summary>
        /// Same flow as pvgListeNiveau, but it calls pvgChargerDansDataSetPourCombo and fills only
        /// id_niveau and libelle. The other fields of each entry are not set here.
        /// </summary>
        public List<clsNiveaux> pvgListeNiveauCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Shared by every item and left as it was by the catch blocks, so the transaction ends
            // on the last completed SetValue's flag.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OeConsulter = new clsObjetEnvoi();
            OeConsulter.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OeConsulter.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OeConsulter.OE_D;
            clsDonnee.vogUtilisateur = OeConsulter.OE_X;
            List<clsNiveaux> llstNiveaux_ = new List<clsNiveaux>();

            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            //VERIFICATION PARAMETRE ENVOYER
            foreach (clsObjetEnvoiListe item_ in Objets)
            {
                //VERIFICATION OBJET ENVOI NULL OU VIDE
                if (item_.clsObjetEnvoi == null)
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_;

                }
                //VERIFICATION PARAM GETORSET SI NULL OU VIDE
                if (string.IsNullOrEmpty(item_.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_;

                }
               
            }
            //FIN VERIFICATION
            try
            {
                //Debut de transaction
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item_ in Objets)
                {
                    // Only OE_PARAM is copied; the validated TYPEOPERATION does not reach the
                    // loader.
                    OeConsulter = new clsObjetEnvoi();
                    clsNiveauxWSBLL elsNiveaux = new clsNiveauxWSBLL();
                    OeConsulter.OE_PARAM = item_.OE_PARAM;
                    Retour.SetValue(true, elsNiveaux.pvgChargerDansDataSetPourCombo(clsDonnee, OeConsulter), "Opération effectuée avec succès !!!");

                    if (Retour.OR_BOOLEEN)
                    {
                        //RECUPERATION DE LA REPONSE

                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // A table lacking id_niveau or libelle throws on its first row into
                            // the general catch, after the entries of earlier items.
                            foreach (DataRow item in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNiveaux kNiveau = new clsNiveaux();
                                kNiveau.clsResultat = new clsResultat();

                                kNiveau.id_niveau = item["id_niveau"].ToString();
                                kNiveau.libelle = item["libelle"].ToString();

                                kNiveau.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                kNiveau.clsResultat.SL_RESULTAT = "TRUE";
                                kNiveau.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                llstNiveaux_.Add(kNiveau);
                            }
                        }
                        else
                        {
                            // An item with zero rows contributes exactly one GNE0280 entry.
                            clsNiveaux kNiveau = new clsNiveaux();
                            kNiveau.clsResultat = new clsResultat();
                            kNiveau.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                            kNiveau.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            llstNiveaux_.Add(kNiveau);
                        }
                    }
                    else
                    {
                        clsNiveaux kNiveau = new clsNiveaux();
                        kNiveau.clsResultat = new clsResultat();
                        kNiveau.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                        kNiveau.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        llstNiveaux_.Add(kNiveau);
                    }
                }
            }
            catch (SqlException SqlCliException)
            {
                // The error entry goes to the end of the list, and the remaining items are not
                // queried.
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = SqlCliException.Message;
                llstNiveaux_.Add(kNiveau);
            }
            catch (Exception CliException)
            {
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = CliException.Message;
                llstNiveaux_.Add(kNiveau);
            }
            finally
            {
                //Termine la transaction , si succes = true => commit sinon rolback
                clsDonnee.pvgTerminerTransaction(!(Retour.OR_BOOLEEN));
            }

            //Retour
            return llstNiveaux_;
        }

        /// <summary>
        /// Same flow as pvgListeNiveauCombo, with rows coming from
        /// pvgChargerDansDataSetPourComboNiveauSelonTypeExamen. The rows are selected only by what
        /// each item's OE_PARAM holds, since nothing else from the item reaches the loader.
        /// </summary>
        public List<clsNiveaux> pvgChargerDansDataSetPourComboNiveauSelonTypeExamen(List<clsObjetEnvoiListe> Objets)
        {
            // Reused across items, so the finally call sees only the last completed SetValue's
            // flag.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OeConsulter = new clsObjetEnvoi();
            OeConsulter.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OeConsulter.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OeConsulter.OE_D;
            clsDonnee.vogUtilisateur = OeConsulter.OE_X;
            List<clsNiveaux> llstNiveaux_ = new List<clsNiveaux>();

            CultureInfo cultureinfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureinfo;
            //VERIFICATION PARAMETRE ENVOYER
            foreach (clsObjetEnvoiListe item_ in Objets)
            {
                //VERIFICATION OBJET ENVOI NULL OU VIDE
                if (item_.clsObjetEnvoi == null)
                {
                    // The first item without a request object ends the call with this single
                    // entry, before any transaction.
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_;

                }
                //VERIFICATION PARAM GETORSET SI NULL OU VIDE
                if (string.IsNullOrEmpty(item_.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNiveaux klsNiveaux = new clsNiveaux();
                    klsNiveaux.clsResultat = new clsResultat();
                    klsNiveaux.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    klsNiveaux.clsResultat.SL_RESULTAT = "FALSE";
                    klsNiveaux.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    llstNiveaux_.Add(klsNiveaux);
                    return llstNiveaux_;
                }
            }
            //FIN VERIFICATION
            try
            {
                //Debut de transaction
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item_ in Objets)
                {
                    // Each item gets a fresh request object; the configuration values were already
                    // placed on clsDonnee above.
                    OeConsulter = new clsObjetEnvoi();
                    clsNiveauxWSBLL elsNiveaux = new clsNiveauxWSBLL();
                    OeConsulter.OE_PARAM = item_.OE_PARAM;
                    Retour.SetValue(true, elsNiveaux.pvgChargerDansDataSetPourComboNiveauSelonTypeExamen(clsDonnee, OeConsulter), "Opération effectuée avec succès !!!");

                    if (Retour.OR_BOOLEEN)
                    {
                        //RECUPERATION DE LA REPONSE

                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNiveaux kNiveau = new clsNiveaux();
                                kNiveau.clsResultat = new clsResultat();

                                // Only id_niveau and libelle are mapped, with DBNull turned into
                                // an empty string by ToString.
                                kNiveau.id_niveau = item["id_niveau"].ToString();
                                kNiveau.libelle = item["libelle"].ToString();

                                kNiveau.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                kNiveau.clsResultat.SL_RESULTAT = "TRUE";
                                kNiveau.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                llstNiveaux_.Add(kNiveau);
                            }
                        }
                        else
                        {
                            // An item with zero rows adds one GNE0280 entry, and the rows of other
                            // items are still returned around it.
                            clsNiveaux kNiveau = new clsNiveaux();
                            kNiveau.clsResultat = new clsResultat();
                            kNiveau.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                            kNiveau.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            llstNiveaux_.Add(kNiveau);
                        }
                    }
                    else
                    {
                        clsNiveaux kNiveau = new clsNiveaux();
                        kNiveau.clsResultat = new clsResultat();
                        kNiveau.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                        kNiveau.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        llstNiveaux_.Add(kNiveau);
                    }
                }
            }
            catch (SqlException SqlCliException)
            {
                // Appended at the end, with no SL_CODEMESSAGE; entries from items processed before
                // the failure stay in the list.
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = SqlCliException.Message;
                llstNiveaux_.Add(kNiveau);
            }
            catch (Exception CliException)
            {
                clsNiveaux kNiveau = new clsNiveaux();
                kNiveau.clsResultat = new clsResultat();
                kNiveau.clsResultat.SL_RESULTAT = "FALSE";
                kNiveau.clsResultat.SL_MESSAGE = CliException.Message;
                llstNiveaux_.Add(kNiveau);
            }
            finally
            {
                //Termine la transaction , si succes = true => commit sinon rolback
                clsDonnee.pvgTerminerTransaction(!(Retour.OR_BOOLEEN));
            }

            //Retour
            return llstNiveaux_;
        }
        #endregion
    }
}
