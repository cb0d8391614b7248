/*
 * Exposes two service operations that turn parent records into lists of clsParents, each item
 * carrying a clsResultat status. Both follow one path: copy two app settings onto clsDonnee, set
 * the thread culture to fr-FR, validate every request entry, then open a transaction and run one
 * clsParentsWSBLL query per entry, mapping each returned row to a clsParents. pvgListeParents also
 * runs a clsUtilisateursWSBLL query per parent row to attach the linked user, while
 * pvgListeParentsCombo maps only the id and profession. Empty results and exceptions come back as
 * extra list items rather than being thrown, and the finally block closes the transaction using
 * the last query's flag.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading;
using System.Configuration;
using clsParents = TelnoVex.DTO.clsParents;
using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;

/// <summary>
/// Espace de noms pour service web.
/// </summary>
namespace TelnoVex.WCF
{
    /// <summary>
    /// Classe utilisée pour les fonctions du service web.
    /// </summary>
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region Propriétés

        #region parent

        #region pvgListeParents
        /// <summary>
        /// Fonction exposée pour retourner la liste des parents
        /// </summary>
        /// <param name="Objets"> liste de parents retournée par le service web</param>
        /// <returns>Retourne une liste de parents</returns>   
        public List<clsParents> pvgListeParents(List<clsObjetEnvoiListe> Objets)
        {
            // clsObjetRetour lives for the whole call: each entry's query overwrites it, and the
            // finally block reads its last OR_BOOLEEN, so it is declared outside the try.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            // Both settings are read from appSettings and copied onto clsDonnee before any query,
            // because the per-entry clsObjetEnvoi built later carries only OE_PARAM; a missing key
            // yields null.
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsParents> Parentss = new List<clsParents>();
            // Setting fr-FR on the current thread makes the culture-sensitive ToString calls
            // below, such as on DateTime column values, use French formatting; the culture is not
            // restored when the method returns.
            System.Globalization.CultureInfo customCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;
            // All entries are checked before the transaction starts, so a bad entry anywhere in
            // the list stops the call without any query running; a null Objets throws here,
            // outside the try, and an empty list runs no query and returns an empty list.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // The first failing entry ends the call with a one-item list holding only the
                // GNE0001 status; entries after it are not inspected.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsParents clsParents = new clsParents();
                    clsParents.clsResultat = new clsResultat();
                    clsParents.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParents.clsResultat.SL_RESULTAT = "FALSE";
                    clsParents.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Parentss.Add(clsParents);
                    return Parentss;
                }

                // TYPEOPERATION must be non-empty to pass this check, yet it is not copied into
                // the query object below; only OE_PARAM is.
                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParents clsParents = new clsParents();
                    clsParents.clsResultat = new clsResultat();
                    clsParents.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParents.clsResultat.SL_RESULTAT = "FALSE";
                    clsParents.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Parentss.Add(clsParents);
                    return Parentss;
                }
            }

            try
            {
                // Opened only after validation has passed; if this call or anything after it
                // throws, the finally block still calls pvgTerminerTransaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    // A fresh clsObjetEnvoi for each entry, carrying only that entry's OE_PARAM,
                    // so parameters from one entry cannot carry over to the next.
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsParentsWSBLL x = new clsParentsWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // SetValue receives true, the returned DataSet and a success message;
                    // OR_BOOLEEN and OR_DATASET are then read back, and the same clsObjetRetour is
                    // reused for every entry.
                    clsObjetRetour.SetValue(true,
                    x.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi),
                    "Opération effectuée avec succès !!!");

                    // If OR_BOOLEEN reads false, the entry yields a single GNE0280 item; otherwise
                    // only Tables[0] of the DataSet is read.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        /// <summary>   pour la liste des elements   </summary>
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one clsParents; values go through ToString, so a
                            // DBNull column becomes an empty string rather than null, and a column
                            // name missing from the table throws and is caught below.
                            foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParents clsParents = new clsParents();

                                clsParents.clsResultat = new clsResultat();
                                clsParents.id_parent = dataRow["id_parent"].ToString();
                                clsParents.id_utilisateur_parent = dataRow["id_utilisateur_parent"].ToString();
                                clsParents.profession = dataRow["profession"].ToString();
                                clsParents.nbre_enfants = dataRow["nbre_enfants"].ToString();
                                clsParents.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsParents.clsResultat.SL_RESULTAT = "TRUE";
                                clsParents.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                /// <summary> ALIMENTATION DE  clsUtilisateurs  --  pour le elements   </summary>
                                clsObjetEnvoi clsObjetEnvoiUtilisateurs = new TelnoVex.BOJ.clsObjetEnvoi();
                                clsObjetRetour clsObjetRetourUtilisateurs = new clsObjetRetour();
                                clsUtilisateursWSBLL clsUtilisateursWSBLL = new clsUtilisateursWSBLL();
                                // The linked user is looked up with the parent's
                                // id_utilisateur_parent as the only parameter, one extra query per
                                // parent row through the same clsDonnee; its own clsObjetRetour
                                // keeps this lookup from changing the flag read in finally.
                                clsObjetEnvoiUtilisateurs.OE_PARAM = new string[] { clsParents.id_utilisateur_parent };
                                clsObjetRetourUtilisateurs.SetValue(true,
                                    clsUtilisateursWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoiUtilisateurs),
                                    "Opération effectuée avec succès !!!");

                                if (clsObjetRetourUtilisateurs.OR_BOOLEEN)
                                {
                                    if (clsObjetRetourUtilisateurs.OR_DATASET.Tables[0].Rows.Count > 0)
                                    {
                                        // If several user rows come back, each pass replaces
                                        // clsParents.clsUtilisateurs, so the parent ends up
                                        // holding the user built from the last row.
                                        foreach (DataRow drUtilisateurs in clsObjetRetourUtilisateurs.OR_DATASET.Tables[0].Rows)
                                        {
                                            clsUtilisateurs clsUtilisateurs = new clsUtilisateurs();
                                            // The empty instance assigned here is replaced by the
                                            // filled clsUtilisateurs at the end of the same pass.
                                            clsParents.clsUtilisateurs = new clsUtilisateurs();
                                            clsUtilisateurs.clsResultat = new clsResultat();
                                            clsUtilisateurs.id_utilisateur = drUtilisateurs["id_utilisateur"].ToString();
                                            clsUtilisateurs.identifiant = drUtilisateurs["identifiant"].ToString();
                                            clsUtilisateurs.nom_prenom = drUtilisateurs["nom_prenom"].ToString();
                                            // pvgFormaterDate receives the column's ToString text,
                                            // which follows the fr-FR culture set above when the
                                            // column holds a DateTime.
                                            clsUtilisateurs.date_naissance = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(drUtilisateurs["date_naissance"].ToString());
                                            clsUtilisateurs.telephone = drUtilisateurs["telephone"].ToString();
                                            clsUtilisateurs.email = drUtilisateurs["email"].ToString();
                                            clsUtilisateurs.telephone2 = drUtilisateurs["telephone2"].ToString();
                                            clsUtilisateurs.id_pays = drUtilisateurs["id_pays"].ToString();
                                            clsUtilisateurs.id_ville = drUtilisateurs["id_ville"].ToString();
                                            clsUtilisateurs.quartier = drUtilisateurs["quartier"].ToString();
                                            clsUtilisateurs.genre = drUtilisateurs["genre"].ToString();
                                            clsUtilisateurs.top_user = drUtilisateurs["top_user"].ToString();
                                            clsUtilisateurs.top_actif = drUtilisateurs["top_actif"].ToString();
                                            clsUtilisateurs.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(drUtilisateurs["created_at"].ToString());
                                            clsUtilisateurs.url_photo = drUtilisateurs["url_photo"].ToString();

                                            clsUtilisateurs.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                            clsUtilisateurs.clsResultat.SL_RESULTAT = "TRUE";
                                            clsUtilisateurs.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                            clsParents.clsUtilisateurs = clsUtilisateurs;
                                        }
                                    }
                                    else
                                    {
                                        // With no user row the parent is still returned with
                                        // SUCCESS on its own clsResultat; the GNE0280 status sits
                                        // only on the attached clsUtilisateurs, so callers must
                                        // check both levels.
                                        clsUtilisateurs clsUtilisateurs = new clsUtilisateurs();
                                        clsParents.clsUtilisateurs = new clsUtilisateurs();
                                        clsUtilisateurs.clsResultat = new clsResultat();
                                        clsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                        clsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                        clsUtilisateurs.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                        clsParents.clsUtilisateurs = clsUtilisateurs;
                                    }
                                }
                                else
                                {
                                    // The same not-found marker is attached when the user lookup's
                                    // OR_BOOLEEN reads false.
                                    clsUtilisateurs clsUtilisateurs = new clsUtilisateurs();
                                    clsParents.clsUtilisateurs = new clsUtilisateurs();
                                    clsUtilisateurs.clsResultat = new clsResultat();
                                    clsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                    clsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                    clsUtilisateurs.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                    clsParents.clsUtilisateurs = clsUtilisateurs;
                                }
                                /// <summary>  FIN ALIMENTATION DE  clsUtilisateurs </summary>

                                Parentss.Add(clsParents);
                            }
                        }
                        else
                        {
                            // An entry with no rows adds one GNE0280 item, so a multi-entry
                            // request can return success rows mixed with not-found markers, one
                            // per empty entry.
                            clsParents clsParents = new clsParents();
                            clsParents.clsResultat = new clsResultat();
                            clsParents.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsParents.clsResultat.SL_RESULTAT = "FALSE";
                            clsParents.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Parentss.Add(clsParents);
                        }
                    }
                    else
                    {
                        clsParents clsParents = new clsParents();
                        clsParents.clsResultat = new clsResultat();
                        clsParents.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsParents.clsResultat.SL_RESULTAT = "FALSE";
                        clsParents.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Parentss.Add(clsParents);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // An exception ends the loop: items already added stay in the list, later entries
                // are skipped, and one item with FALSE and the exception message, but no
                // SL_CODEMESSAGE, is appended.
                clsParents clsParents = new clsParents();
                clsParents.clsResultat = new clsResultat();
                clsParents.clsResultat.SL_RESULTAT = "FALSE";
                clsParents.clsResultat.SL_MESSAGE = e.Message;
                Parentss.Add(clsParents);
            }
            catch (Exception e)
            {
                // Any other exception is reported in the same shape; SqlException is listed first
                // because a more specific catch must precede the general one.
                clsParents clsParents = new clsParents();
                clsParents.clsResultat = new clsResultat();
                clsParents.clsResultat.SL_RESULTAT = "FALSE";
                clsParents.clsResultat.SL_MESSAGE = e.Message;
                Parentss.Add(clsParents);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last set, so it reflects only the
                // most recent entry's query; if the first query throws before SetValue runs, it is
                // whatever a new clsObjetRetour holds.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Parentss;
        }
        #endregion

        #region pvgListeParentsCombo

        /// <summary>
        /// Fonction exposée pour retourner la liste des parents
        /// </summary>
        /// <param name="Objets"> liste de parents retournée par le service web</param>
        /// <returns>Retourne une liste de parents</returns>   
        public List<clsParents> pvgListeParentsCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Shares setup, validation, transaction handling and error reporting with
            // pvgListeParents; only the query called and the columns mapped differ.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            // As above, clsDonnee gets both settings here because the per-entry query objects
            // built later carry only OE_PARAM.
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsParents> Parentss = new List<clsParents>();
            // The thread culture is switched to fr-FR for the rest of the call and is not restored
            // afterwards.
            System.Globalization.CultureInfo customCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;
            // As in pvgListeParents, the first invalid entry returns a one-item GNE0001 list
            // before the transaction opens, and an empty list skips straight to an empty result.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsParents clsParents = new clsParents();
                    clsParents.clsResultat = new clsResultat();
                    clsParents.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParents.clsResultat.SL_RESULTAT = "FALSE";
                    clsParents.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Parentss.Add(clsParents);
                    return Parentss;
                }

                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsParents clsParents = new clsParents();
                    clsParents.clsResultat = new clsResultat();
                    clsParents.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsParents.clsResultat.SL_RESULTAT = "FALSE";
                    clsParents.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Parentss.Add(clsParents);
                    return Parentss;
                }
            }

            try
            {
                // Started only after every entry has passed validation; the finally block closes
                // it even when an exception is thrown.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsParentsWSBLL x = new clsParentsWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo is called instead of pvgChargerDansDataSet,
                    // with the same per-entry OE_PARAM and the same reuse of clsObjetRetour.
                    clsObjetRetour.SetValue(true,
                    x.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi),
                    "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        /// <summary>   pour la liste des elements   </summary>
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Only id_parent and profession are read and no user lookup runs, so
                            // id_utilisateur_parent, nbre_enfants and clsUtilisateurs stay unset
                            // on each item.
                            foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsParents clsParents = new clsParents();

                                clsParents.clsResultat = new clsResultat();
                                clsParents.id_parent = dataRow["id_parent"].ToString();
                                clsParents.profession = dataRow["profession"].ToString();
                                clsParents.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsParents.clsResultat.SL_RESULTAT = "TRUE";
                                clsParents.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                Parentss.Add(clsParents);
                            }
                        }
                        else
                        {
                            // One GNE0280 item per entry that returned no rows, mixed in with the
                            // success items of other entries.
                            clsParents clsParents = new clsParents();
                            clsParents.clsResultat = new clsResultat();
                            clsParents.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsParents.clsResultat.SL_RESULTAT = "FALSE";
                            clsParents.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Parentss.Add(clsParents);
                        }
                    }
                    else
                    {
                        clsParents clsParents = new clsParents();
                        clsParents.clsResultat = new clsResultat();
                        clsParents.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsParents.clsResultat.SL_RESULTAT = "FALSE";
                        clsParents.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Parentss.Add(clsParents);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // The loop stops at the exception; items already collected are kept and one FALSE
                // item with the message is appended.
                clsParents clsParents = new clsParents();
                clsParents.clsResultat = new clsResultat();
                clsParents.clsResultat.SL_RESULTAT = "FALSE";
                clsParents.clsResultat.SL_MESSAGE = e.Message;
                Parentss.Add(clsParents);
            }
            catch (Exception e)
            {
                clsParents clsParents = new clsParents();
                clsParents.clsResultat = new clsResultat();
                clsParents.clsResultat.SL_RESULTAT = "FALSE";
                clsParents.clsResultat.SL_MESSAGE = e.Message;
                Parentss.Add(clsParents);
            }
            finally
            {
                // As in pvgListeParents, only the last entry's OR_BOOLEEN decides the argument
                // passed here.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Parentss;
        }
        #endregion

        #endregion

        
        #endregion

    }
}
