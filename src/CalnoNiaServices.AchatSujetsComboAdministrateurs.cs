/*
 * Exposes four public service methods of the partial CalnoNiaServices class: three read rows
 * through the business layer and turn each DataRow into a DTO that carries a clsResultat status,
 * and one writes administrator records. Each method follows the same order. It copies the OE_D and
 * OE_X app settings onto the shared clsDonnee and sets the thread culture to fr-FR. It then checks
 * every input entry before touching the database, opens one transaction through clsDonnee, calls a
 * WSBLL method for each entry, and ends the transaction in finally. Exceptions raised inside the
 * try block are not rethrown; they become DTO items with SL_RESULTAT "FALSE" and the exception
 * message.
 */
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Globalization;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.ReportSource;
using System.Threading;
namespace TelnoVex.WCF
{
    /// <summary>
    /// Implementation du service WCF CalnoNiaServices qui definit
    /// les résultats à renvoyer aux clients en récupérant les données
    /// à partir des méthodes implementées coté metier (WSBLL)
    /// </summary>
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Liste des Achat_sujets pour combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsAchat_sujets> pvgListeAchatSujetsCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // clsObjetRetour is created once and reused for every entry in Objets. After the loop,
            // OR_BOOLEEN holds the value from the last SetValue call that completed, and that
            // value alone decides the flag passed to pvgTerminerTransaction in finally.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // The two app settings are read on every call and copied onto clsDonnee, which every
            // business-layer call below receives. This clsObjetEnvoi only carries them here,
            // because the loop replaces it before any business call.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is not a local of this method, so these assignments overwrite whatever an
            // earlier call left on it.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<DTO.clsAchat_sujets> clsListclsAchat_sujets = new List<DTO.clsAchat_sujets>();
            //ini culture info
            CultureInfo culture = new CultureInfo("fr-FR");
            // Setting CurrentCulture to fr-FR makes later culture-sensitive conversions, such as
            // ToString on a numeric column, use French formatting: a decimal 12.5 comes out as
            // "12,5". The setting stays on the thread after the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            //verification de l'envoi du parametre
            foreach (DTO.Common.clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // The whole input is checked before the transaction starts. The first entry with a
                // null clsObjetEnvoi or an empty TYPEOPERATION ends the call with a one-item list,
                // even if earlier entries were valid, and nothing reaches the database.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    // A check error carries GNE0001 and a message naming the missing field. It
                    // uses the same DTO type as a data row, so callers must test
                    // clsResultat.SL_RESULTAT on each item to tell rows from errors.
                    DTO.clsAchat_sujets clsAchat_sujetsErreur = new DTO.clsAchat_sujets();
                    clsAchat_sujetsErreur.clsResultat = new DTO.Common.clsResultat();
                    clsAchat_sujetsErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAchat_sujetsErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsAchat_sujetsErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsListclsAchat_sujets.Add(clsAchat_sujetsErreur);
                    return clsListclsAchat_sujets;
                }
                else
                {
                    // Only the presence of TYPEOPERATION is checked; its value is not used
                    // anywhere else in this method.
                    if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                    {
                        DTO.clsAchat_sujets clsAchat_sujetsErreur = new DTO.clsAchat_sujets();
                        clsAchat_sujetsErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAchat_sujetsErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAchat_sujetsErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAchat_sujetsErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        clsListclsAchat_sujets.Add(clsAchat_sujetsErreur);
                        return clsListclsAchat_sujets;
                    }
                }
            }
            try
            {
                // One transaction spans all entries of Objets, so the business calls for every
                // entry are ended together by the single pvgTerminerTransaction call in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    // A fresh clsObjetEnvoi is built for each entry and only OE_PARAM is copied
                    // into it, so the OE_D and OE_X values set earlier reach the business layer
                    // only through clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    // lancement de la methode pour remplir la dataset avec la liste des objets

                    clsAchat_sujetsWSBLL clsAchat_sujetsWSBLL = new clsAchat_sujetsWSBLL();

                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // SetValue stores the DataSet returned by pvgChargerDansDataSetPourCombo with
                    // a success message, and OR_BOOLEEN is then read back to choose between
                    // mapping rows and adding a GNE0280 item. If the business call throws,
                    // SetValue is skipped and control goes straight to the catch blocks.
                    clsObjetRetour.SetValue(true, clsAchat_sujetsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read. An entry whose query returns no rows adds one
                        // GNE0280 item instead of rows. With two entries, where the first returns
                        // 3 rows and the second none, the list holds 3 row items followed by 1
                        // error item.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsAchat_sujets clsAchat_sujets = new DTO.clsAchat_sujets();
                                clsAchat_sujets.clsResultat = new DTO.Common.clsResultat();
                                // Each column is read by name and converted with ToString, so a
                                // DBNull value becomes an empty string. A column missing from the
                                // table throws, and the general catch turns that into an error
                                // item.
                                clsAchat_sujets.id_achat = dr["id_achat"].ToString();
clsAchat_sujets.montant = dr["montant"].ToString();

                                // Each mapped row gets its own SUCCESS clsResultat, so a fully
                                // successful result is a list whose items all carry SL_RESULTAT
                                // "TRUE".
                                clsAchat_sujets.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAchat_sujets.clsResultat.SL_RESULTAT = "TRUE";
                                clsAchat_sujets.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsListclsAchat_sujets.Add(clsAchat_sujets);
                            }
                        }
                        else
                        {
                            DTO.clsAchat_sujets clsAchat_sujetsErreur = new DTO.clsAchat_sujets();
                            clsAchat_sujetsErreur.clsResultat = new DTO.Common.clsResultat();
                            clsAchat_sujetsErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsAchat_sujetsErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsAchat_sujetsErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsListclsAchat_sujets.Add(clsAchat_sujetsErreur);
                        }
                    }
                    else
                    {
                        // This branch adds the same GNE0280 item as the empty-table case, so the
                        // caller cannot tell a false OR_BOOLEEN from a query that found nothing.
                        DTO.clsAchat_sujets clsAchat_sujetsErreur = new DTO.clsAchat_sujets();
                        clsAchat_sujetsErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAchat_sujetsErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsAchat_sujetsErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAchat_sujetsErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsListclsAchat_sujets.Add(clsAchat_sujetsErreur);
                    }
                }


            }
            catch (SqlException ex)
            {
                // Exception items set only SL_RESULTAT and SL_MESSAGE and leave SL_CODEMESSAGE
                // unset. They are appended after any rows already collected from earlier entries,
                // and the loop does not go on past the failing entry.
                DTO.clsAchat_sujets clsAchat_sujetsErreur = new DTO.clsAchat_sujets();
                clsAchat_sujetsErreur.clsResultat = new DTO.Common.clsResultat();
                clsAchat_sujetsErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAchat_sujetsErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAchat_sujets.Add(clsAchat_sujetsErreur);
            }
            catch (Exception ex)
            {
                // Any non-SQL exception, including one from reading a column or Tables[0], is
                // reported the same way with its own message.
                DTO.clsAchat_sujets clsAchat_sujetsErreur = new DTO.clsAchat_sujets();
                clsAchat_sujetsErreur.clsResultat = new DTO.Common.clsResultat();
                clsAchat_sujetsErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAchat_sujetsErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAchat_sujets.Add(clsAchat_sujetsErreur);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last set. The catch blocks in this
                // method leave OR_BOOLEEN unchanged, so after an exception the argument still
                // reflects the last business call that completed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // The list may mix row items and error items. An empty Objets gives an empty list,
            // since both loops run zero times.
            return clsListclsAchat_sujets;
        }

        /// <summary>
        /// MAJ d'une page administrateurs
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public DTO.clsAdministrateurs pvgMajAdministrateurs(List<DTO.clsAdministrateurs> Objets)
        {
            // As in the list methods, clsObjetRetour is shared across all entries. Here, though,
            // both catch blocks set OR_BOOLEEN to false, so finally receives true after any
            // exception.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<DTO.clsAdministrateurs> clsListclsAdministrateurs = new List<DTO.clsAdministrateurs>();
            //ini culture info
            CultureInfo culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            //verification de l'envoi du parametre
            foreach (DTO.clsAdministrateurs clsAdministrateurs in Objets)
            {
                // Every entry is checked before the transaction. The first failing check returns
                // its single error item, and clsListclsAdministrateurs[0] is that item because
                // nothing was added to the list earlier.
                if (clsAdministrateurs.clsObjetEnvoi == null)
                {
                    DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                    clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                    clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                    return clsListclsAdministrateurs[0];
                }
                else
                {
                    if (string.IsNullOrEmpty(clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION))
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        return clsListclsAdministrateurs[0];
                    }
                    // The required fields depend on TYPEOPERATION: "1" and "2" require id_admin,
                    // while "0" and "1" require privilèges and id_utilisateur. An entry with
                    // TYPEOPERATION "2" and only id_admin set passes, and so does one with "0" and
                    // an empty id_admin. Any other TYPEOPERATION value skips all three checks.
                    if (string.IsNullOrEmpty(clsAdministrateurs.id_admin) && (clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION == "1" || clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION == "2"))
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_admin";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        return clsListclsAdministrateurs[0];

                    }
                    // The checks run in the order id_admin, privilèges, id_utilisateur. With
                    // TYPEOPERATION "1" and all three fields empty, the error names only id_admin.
                    if (string.IsNullOrEmpty(clsAdministrateurs.privilèges) && (clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! privilèges";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        return clsListclsAdministrateurs[0];

                    }
                    if (string.IsNullOrEmpty(clsAdministrateurs.id_utilisateur) && (clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION == "0" || clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        return clsListclsAdministrateurs[0];

                    }
                }
            }
            try
            {
                // All entries are written inside this one transaction, which is ended in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.clsAdministrateurs clsAdministrateurs in Objets)
                {
                    // The clsObjetEnvoi passed to pvgMiseajour is a fresh instance with nothing
                    // set on it here; the data to write travels in clsAdministrateurs1 instead.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsAdministrateursWSBLL clsAdministrateursWSBLL = new clsAdministrateursWSBLL();
                    // The incoming DTO is copied field by field into a BOJ.clsAdministrateurs, the
                    // type that pvgMiseajour takes. TYPEOPERATION moves from the DTO's
                    // clsObjetEnvoi onto that business object.
                    BOJ.clsAdministrateurs clsAdministrateurs1 = new BOJ.clsAdministrateurs();
                    clsAdministrateurs1.id_admin = clsAdministrateurs.id_admin;

                    clsAdministrateurs1.privilèges = clsAdministrateurs.privilèges;

                    clsAdministrateurs1.id_utilisateur = clsAdministrateurs.id_utilisateur;

                    clsAdministrateurs1.TYPEOPERATION = clsAdministrateurs.clsObjetEnvoi.TYPEOPERATION;
                    // SetValue records whatever pvgMiseajour returns. When OR_BOOLEEN then reads
                    // false, no item is added for that entry and the loop moves on to the next
                    // one.
                    clsObjetRetour.SetValue(true, clsAdministrateursWSBLL.pvgMiseajour(clsDonnee, clsAdministrateurs1, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        //on met a jour la valeur de retour et il n'y a pas de traitements complementaires
                        DTO.clsAdministrateurs clsAdministrateursSucces = new DTO.clsAdministrateurs();
                        // A success item carries only clsResultat; none of the written fields are
                        // sent back.
                        clsAdministrateursSucces.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursSucces.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsAdministrateursSucces.clsResultat.SL_RESULTAT = "TRUE";
                        clsAdministrateursSucces.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsListclsAdministrateurs.Add(clsAdministrateursSucces);

                    }
                }

            }
            catch (SqlException ex)
            {
                DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateursErreur.clsResultat.SL_MESSAGE = ex.Message;
                // Insert at index 0, not Add, puts the exception ahead of any success items, so
                // the single item returned is the error. With two entries where the first succeeds
                // and the second throws, the list is [error, success] and the caller sees the
                // error.
                clsListclsAdministrateurs.Insert(0, clsAdministrateursErreur);
                // Forcing OR_BOOLEEN to false makes finally pass true to pvgTerminerTransaction
                // after an exception on any entry, the opposite of the value passed when the last
                // call succeeds.
                clsObjetRetour.OR_BOOLEEN = false;

            }
            catch (Exception ex)
            {
                DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateursErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAdministrateurs.Insert(0, clsAdministrateursErreur);
                clsObjetRetour.OR_BOOLEEN = false;

            }
            finally
            {
                // The argument is false only when the last business call completed with OR_BOOLEEN
                // true and no exception followed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Only the first list item is returned: the error after an exception, otherwise the
            // first success. The list is empty when Objets is empty or when every pvgMiseajour
            // call left OR_BOOLEEN false, and the fallback then reports GNE0001 naming Objets.
            return clsListclsAdministrateurs.Count > 0 ? clsListclsAdministrateurs[0] : new DTO.clsAdministrateurs { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Liste des Administrateurs
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsAdministrateurs> pvgListeAdministrateurs(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Same order of steps as pvgListeAchatSujetsCombo: settings onto clsDonnee, fr-FR
            // culture, a check of every entry, then one transaction with a pvgChargerDansDataSet
            // call for each entry.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<DTO.clsAdministrateurs> clsListclsAdministrateurs = new List<DTO.clsAdministrateurs>();
            //ini culture info
            CultureInfo culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            //verification de l'envoi du parametre
            foreach (DTO.Common.clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // Only clsObjetEnvoi and TYPEOPERATION are required here; OE_PARAM is not checked
                // and is passed on as it is.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                    clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                    clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                    return clsListclsAdministrateurs;
                }
                else
                {
                    if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        return clsListclsAdministrateurs;
                    }
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    // lancement de la methode pour remplir la dataset avec la liste des objets

                    clsAdministrateursWSBLL clsAdministrateursWSBLL = new clsAdministrateursWSBLL();

                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // This method calls pvgChargerDansDataSet rather than the combo variant, and
                    // its rows must include id_utilisateur, since all three columns are read
                    // below.
                    clsObjetRetour.SetValue(true, clsAdministrateursWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsAdministrateurs clsAdministrateurs = new DTO.clsAdministrateurs();
                                clsAdministrateurs.clsResultat = new DTO.Common.clsResultat();
                                // id_admin, privilèges and id_utilisateur are copied from the row
                                // as strings. A column missing from Tables[0] throws, and the
                                // general catch ends the loop with an error item.
                                clsAdministrateurs.id_admin = dr["id_admin"].ToString();
clsAdministrateurs.privilèges = dr["privilèges"].ToString();
clsAdministrateurs.id_utilisateur = dr["id_utilisateur"].ToString();

                                clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAdministrateurs.clsResultat.SL_RESULTAT = "TRUE";
                                clsAdministrateurs.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsListclsAdministrateurs.Add(clsAdministrateurs);
                            }
                        }
                        else
                        {
                            DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                            clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                            // An entry with no rows adds one GNE0280 item, so a single list can
                            // hold data rows for some entries and not-found items for others.
                            clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN produces the same GNE0280 item as an empty table.
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                    }
                }


            }
            catch (SqlException ex)
            {
                // The exception item is appended after rows already mapped, with no
                // SL_CODEMESSAGE, and entries after the failing one are not processed.
                DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateursErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAdministrateurs.Add(clsAdministrateursErreur);
            }
            catch (Exception ex)
            {
                DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateursErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAdministrateurs.Add(clsAdministrateursErreur);
            }
            finally
            {
                // As in the other list methods, the catch blocks leave OR_BOOLEEN alone, so this
                // argument comes from the last SetValue call that completed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Callers must check SL_RESULTAT on each item, since row items and error items share
            // one list.
            return clsListclsAdministrateurs;
        }

        /// <summary>
        /// Liste des Administrateurs pour combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsAdministrateurs> pvgListeAdministrateursCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Same steps as pvgListeAdministrateurs; only the business call and the columns mapped
            // from each row differ.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<DTO.clsAdministrateurs> clsListclsAdministrateurs = new List<DTO.clsAdministrateurs>();
            //ini culture info
            CultureInfo culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            //verification de l'envoi du parametre
            foreach (DTO.Common.clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // The first entry missing clsObjetEnvoi or TYPEOPERATION ends the call before the
                // transaction, with a one-item GNE0001 list.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                    clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                    clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                    return clsListclsAdministrateurs;
                }
                else
                {
                    if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        return clsListclsAdministrateurs;
                    }
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    // lancement de la methode pour remplir la dataset avec la liste des objets

                    clsAdministrateursWSBLL clsAdministrateursWSBLL = new clsAdministrateursWSBLL();

                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo supplies the rows here, and each row must
                    // carry id_admin and privilèges for the mapping below.
                    clsObjetRetour.SetValue(true, clsAdministrateursWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsAdministrateurs clsAdministrateurs = new DTO.clsAdministrateurs();
                                clsAdministrateurs.clsResultat = new DTO.Common.clsResultat();
                                // Only id_admin and privilèges are mapped, so id_utilisateur stays
                                // unset on every combo item, even if the row has that column.
                                clsAdministrateurs.id_admin = dr["id_admin"].ToString();
clsAdministrateurs.privilèges = dr["privilèges"].ToString();

                                clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAdministrateurs.clsResultat.SL_RESULTAT = "TRUE";
                                clsAdministrateurs.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsListclsAdministrateurs.Add(clsAdministrateurs);
                            }
                        }
                        else
                        {
                            // An entry whose table has no rows adds a single GNE0280 item in place
                            // of rows.
                            DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                            clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                            clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                        }
                    }
                    else
                    {
                        DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                        clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                        clsAdministrateursErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateursErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsListclsAdministrateurs.Add(clsAdministrateursErreur);
                    }
                }


            }
            catch (SqlException ex)
            {
                // An exception here is handled as in the other list methods: the error item is
                // appended without SL_CODEMESSAGE, and the remaining entries are skipped.
                DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateursErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAdministrateurs.Add(clsAdministrateursErreur);
            }
            catch (Exception ex)
            {
                DTO.clsAdministrateurs clsAdministrateursErreur = new DTO.clsAdministrateurs();
                clsAdministrateursErreur.clsResultat = new DTO.Common.clsResultat();
                clsAdministrateursErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateursErreur.clsResultat.SL_MESSAGE = ex.Message;
                clsListclsAdministrateurs.Add(clsAdministrateursErreur);
            }
            finally
            {
                // The transaction is ended with the negation of OR_BOOLEEN from the last completed
                // SetValue, whether or not an exception was caught.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // The list can hold combo rows, GNE0280 items and one exception item together, in the
            // order the entries were processed.
            return clsListclsAdministrateurs;
        }

    }
}
