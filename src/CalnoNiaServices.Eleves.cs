/*
 * Returns pupil records as lists of clsEleves, and each entry carries its own clsResultat status.
 * The three operations follow the same path. Each copies two app settings onto the shared
 * clsDonnee, switches the thread culture to French and checks every request element before
 * touching the database. Each then opens a transaction on clsDonnee, asks clsElevesWSBLL for a
 * DataSet per element and turns the rows of its first table into result objects. The first two
 * operations also load each pupil's user record through clsUtilisateursWSBLL inside the same
 * transaction, while the combo operation keeps only two columns per row. Errors are not rethrown
 * to the caller; they come back as FALSE entries in the list, and the transaction is closed in a
 * finally block.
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
using System.ServiceModel;
using System.Threading;
using clsDate = WEB.WSTOOLS.clsDate;
using clsEleves = TelnoVex.DTO.clsEleves;
using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        /// <summary>
        /// Returns one clsEleves per row found, each with its linked user account attached, by
        /// calling clsElevesWSBLL.pvgChargerDansDataSet once per request element. Results from all
        /// elements are joined in request order, so the output does not map one to one to the
        /// input. For example, if the first of two elements yields three rows and the second none,
        /// the list holds three SUCCESS entries followed by one GNE0280 entry.
        /// </summary>
        public List<clsEleves> pvgListeEleves(List<clsObjetEnvoiListe> Objets)
        {
            // This object is shared across every loop iteration, so after the loop it holds the
            // outcome of the last SetValue call, and that is what the finally block uses when
            // closing the transaction.
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            // The two settings are stored on clsDonnee, which the three operations here share.
            // loObjetEnvoi itself is replaced inside the loop, so these values survive only on
            // clsDonnee.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;
            List<clsEleves> loEleves = new List<clsEleves>();

            // Sets the French culture on the current thread, and it stays in effect after this
            // call returns. ToString on date values in the rows below then produces day-first text
            // before that text reaches pvgFormaterDate.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation runs over the whole list before any transaction is opened, so a bad
            // element stops the call without touching the database. An empty list passes straight
            // through: it opens and closes a transaction and returns an empty list.
            foreach (clsObjetEnvoiListe loObjet in Objets)
            {
                // Elements are checked in order and the first failure wins. The returned list then
                // holds only this single GNE0001 entry, even if earlier elements were valid.
                if (loObjet.clsObjetEnvoi == null)
                {
                    //
                    // Si l'objet en entrée est vide
                    // On quitte
                    //
                    clsEleves loEleve = new clsEleves();
                    loEleve.clsResultat = new clsResultat();
                    loEleve.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loEleve.clsResultat.SL_RESULTAT = "FALSE";
                    loEleve.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loEleves.Add(loEleve);
                    return loEleves;
                }
                // TYPEOPERATION only has to be non-null and non-empty to pass this check.
                if(string.IsNullOrEmpty(loObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    //
                    // Si la type d'operation est invalide
                    // On quitte
                    //
                    clsEleves loEleve = new clsEleves();
                    loEleve.clsResultat = new clsResultat();
                    loEleve.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loEleve.clsResultat.SL_RESULTAT = "FALSE";
                    loEleve.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loEleves.Add(loEleve);
                    return loEleves;
                }
            }

            // Everything from here on runs inside one transaction on clsDonnee. Exceptions are
            // turned into FALSE entries rather than rethrown, so the caller gets a list back.
            try
            {
                //
                // On demarre la transaction
                //
                clsDonnee.pvgDemarrerTransaction();

                // Each element gets its own clsElevesWSBLL and request object. Nothing carries
                // over between iterations apart from loObjetRetour and the growing result list.
                foreach (clsObjetEnvoiListe loObjet in Objets)
                {
                    // This is a fresh request object per element. Only OE_PARAM from the element
                    // is forwarded to the business layer, not the element's clsObjetEnvoi.
                    loObjetEnvoi = new clsObjetEnvoi();

                    clsElevesWSBLL loElevesWSBLL = new clsElevesWSBLL();

                    loObjetEnvoi.OE_PARAM = loObjet.OE_PARAM;

                    // The returned DataSet is wrapped in loObjetRetour. Both the branch below and
                    // the later transaction close read its OR_BOOLEEN.
                    loObjetRetour.SetValue(true, loElevesWSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, the else branch records one GNE0280 entry and the
                    // loop moves on to the next element rather than stopping.
                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. A DataSet with no tables
                        // raises an exception, which the general catch below turns into a FALSE
                        // entry.
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEleves loEleve = new clsEleves();
                                loEleve.clsResultat = new clsResultat();

                                // Each column is converted with ToString, so a database NULL
                                // (DBNull) becomes an empty string rather than null. A missing
                                // column name throws, which ends the loop through the catch.
                                loEleve.id_eleve = row["id_eleve"].ToString();
                                loEleve.id_utilisateur_eleve = row["id_utilisateur_eleve"].ToString();
                                loEleve.id_enseignement = row["id_enseignement"].ToString();
                                loEleve.id_niveau = row["id_niveau"].ToString();

                                loEleve.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loEleve.clsResultat.SL_RESULTAT = "TRUE";
                                loEleve.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                // For every pupil row, a second query loads the linked user
                                // account by its id, inside the same transaction and through the
                                // same clsDonnee.
                                clsObjetEnvoi loObjetEnvoi2 = new clsObjetEnvoi();
                                clsObjetRetour loObjetRetour2 = new clsObjetRetour();
                                clsUtilisateursWSBLL loUtilisateursWSBLL = new clsUtilisateursWSBLL();
                                // The user query gets exactly one parameter, the
                                // id_utilisateur_eleve read above. An id that came from a NULL
                                // column is sent as an empty string.
                                loObjetEnvoi2.OE_PARAM = new string[] { loEleve.id_utilisateur_eleve };
                                loObjetRetour2.SetValue(true, loUtilisateursWSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi2), "Opération effectuée avec succès !!!");
                                if (loObjetRetour2.OR_BOOLEEN)
                                {
                                    if (loObjetRetour2.OR_DATASET.Tables[0].Rows.Count > 0)
                                    {
                                        // If several user rows come back, each pass replaces
                                        // loEleve.clsUtilisateurs, so only the last row stays
                                        // attached.
                                        foreach (DataRow row2 in loObjetRetour2.OR_DATASET.Tables[0].Rows)
                                        {
                                            clsUtilisateurs loUtilisateur = new clsUtilisateurs();
                                            loEleve.clsUtilisateurs = new clsUtilisateurs();
                                            loUtilisateur.clsResultat = new clsResultat();

                                            loUtilisateur.id_utilisateur = row2["id_utilisateur"].ToString();
                                            loUtilisateur.identifiant = row2["identifiant"].ToString();
                                            loUtilisateur.nom_prenom = row2["nom_prenom"].ToString();
                                            // Date columns are turned into text under the French
                                            // thread culture set earlier, and that text is what
                                            // pvgFormaterDate receives.
                                            loUtilisateur.date_naissance = clsDate.ClasseDate.pvgFormaterDate(row2["date_naissance"].ToString());
                                            loUtilisateur.telephone = row2["telephone"].ToString();
                                            loUtilisateur.email = row2["email"].ToString();
                                            loUtilisateur.telephone2 = row2["telephone2"].ToString();
                                            loUtilisateur.id_pays = row2["id_pays"].ToString();
                                            loUtilisateur.id_ville = row2["id_ville"].ToString();
                                            loUtilisateur.quartier = row2["quartier"].ToString();
                                            loUtilisateur.genre = row2["genre"].ToString();
                                            loUtilisateur.top_user = row2["top_user"].ToString();
                                            loUtilisateur.top_actif = row2["top_actif"].ToString();
                                            loUtilisateur.created_at = clsDate.ClasseDate.pvgFormaterDate(row2["created_at"].ToString());
                                            loUtilisateur.url_photo = row2["url_photo"].ToString();

                                            loUtilisateur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                            loUtilisateur.clsResultat.SL_RESULTAT = "TRUE";
                                            loUtilisateur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                            loEleve.clsUtilisateurs = loUtilisateur;
                                        }
                                    }
                                    else
                                    {
                                        // When no user row is found, the pupil is still returned
                                        // with SUCCESS on its own clsResultat. Only the attached
                                        // clsUtilisateurs carries GNE0280, so callers must check
                                        // both levels.
                                        clsUtilisateurs loUtilisateur = new clsUtilisateurs();
                                        loEleve.clsUtilisateurs = new clsUtilisateurs();
                                        loUtilisateur.clsResultat = new clsResultat();

                                        loUtilisateur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                        loUtilisateur.clsResultat.SL_RESULTAT = "FALSE";
                                        loUtilisateur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                        loEleve.clsUtilisateurs = loUtilisateur;
                                    }
                                }
                                else
                                {
                                    // Reached when the user load reports failure. The outcome is
                                    // the same nested GNE0280 entry as for an empty result.
                                    clsUtilisateurs loUtilisateur = new clsUtilisateurs();
                                    loEleve.clsUtilisateurs = new clsUtilisateurs();
                                    loUtilisateur.clsResultat = new clsResultat();

                                    loUtilisateur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                    loUtilisateur.clsResultat.SL_RESULTAT = "FALSE";
                                    loUtilisateur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                    loEleve.clsUtilisateurs = loUtilisateur;
                                }

                                // The pupil is added whatever the outcome of the user lookup, so
                                // every pupil row produces exactly one entry.
                                loEleves.Add(loEleve);
                            }
                        }
                        else
                        {
                            // An element with no matching rows still adds one GNE0280 entry, which
                            // keeps its place in the joined output.
                            clsEleves loEleve = new clsEleves();
                            loEleve.clsResultat = new clsResultat();

                            loEleve.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loEleve.clsResultat.SL_RESULTAT = "FALSE";
                            loEleve.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loEleves.Add(loEleve);
                        }
                    }
                    else
                    {
                        // This is the same GNE0280 code and message as for an empty result, so
                        // callers cannot tell an empty result from a failed load by the code
                        // alone.
                        clsEleves loEleve = new clsEleves();
                        loEleve.clsResultat = new clsResultat();

                        loEleve.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loEleve.clsResultat.SL_RESULTAT = "FALSE";
                        loEleve.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loEleves.Add(loEleve);
                    }

                }
            }
            catch (SqlException sqlException)
            {
                // Handle exception.
                clsEleves loEleve = new clsEleves();
                loEleve.clsResultat = new clsResultat();

                // The error entry is appended after any entries already built, so a failure
                // partway through returns the earlier results plus one FALSE entry with the
                // database message. SL_CODEMESSAGE is not set here.
                loEleve.clsResultat.SL_RESULTAT = "FALSE";
                loEleve.clsResultat.SL_MESSAGE = sqlException.Message;
                loEleves.Add(loEleve);
            }
            catch (System.Exception ex)
            {
                // Handle exception
                clsEleves loEleve = new clsEleves();
                loEleve.clsResultat = new clsResultat();

                // This catch must stay after the SqlException catch, because C# rejects a general
                // catch placed before a more specific one. It also catches missing columns and
                // missing tables from the reads above.
                loEleve.clsResultat.SL_RESULTAT = "FALSE";
                loEleve.clsResultat.SL_MESSAGE = ex.Message;
                loEleves.Add(loEleve);
            }
            finally
            {
                // Runs on every path out of the try and passes the negation of the last OR_BOOLEEN
                // stored in loObjetRetour.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // The list is never empty when at least one element was sent. Each element adds one or
            // more entries, or an error entry ends the loop.
            return loEleves;
        }

        /// <summary>
        /// Same flow as pvgListeEleves, except that rows come from
        /// clsElevesWSBLL.pvgChargerDansDataSetListe, with each element's OE_PARAM passed as is.
        /// Each row still gets its user account loaded in the same transaction.
        /// </summary>
        public List<clsEleves> pvgListeElevesSelonParent(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            // These settings overwrite the values on the shared clsDonnee on each call, as in the
            // other operations.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;
            List<clsEleves> loEleves = new List<clsEleves>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Same validation pass as above. It completes before the transaction starts and
            // returns a single GNE0001 entry for the first bad element.
            foreach (clsObjetEnvoiListe loObjet in Objets)
            {
                if (loObjet.clsObjetEnvoi == null)
                {
                    //
                    // Si l'objet en entrée est vide
                    // On quitte
                    //
                    clsEleves loEleve = new clsEleves();
                    loEleve.clsResultat = new clsResultat();
                    loEleve.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loEleve.clsResultat.SL_RESULTAT = "FALSE";
                    loEleve.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loEleves.Add(loEleve);
                    return loEleves;
                }
                if (string.IsNullOrEmpty(loObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    //
                    // Si la type d'operation est invalide
                    // On quitte
                    //
                    clsEleves loEleve = new clsEleves();
                    loEleve.clsResultat = new clsResultat();
                    loEleve.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loEleve.clsResultat.SL_RESULTAT = "FALSE";
                    loEleve.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loEleves.Add(loEleve);
                    return loEleves;
                }
            }

            try
            {
                //
                // On demarre la transaction
                //
                clsDonnee.pvgDemarrerTransaction();

                // One business call is made per element, and rows from all elements are appended
                // to one list in request order.
                foreach (clsObjetEnvoiListe loObjet in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();

                    clsElevesWSBLL loElevesWSBLL = new clsElevesWSBLL();

                    loObjetEnvoi.OE_PARAM = loObjet.OE_PARAM;

                    // Only the business method differs from pvgListeEleves. The returned first
                    // table must still carry id_eleve, id_utilisateur_eleve, id_enseignement and
                    // id_niveau, or the reads below throw into the general catch.
                    loObjetRetour.SetValue(true, loElevesWSBLL.pvgChargerDansDataSetListe(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEleves loEleve = new clsEleves();
                                loEleve.clsResultat = new clsResultat();

                                loEleve.id_eleve = row["id_eleve"].ToString();
                                loEleve.id_utilisateur_eleve = row["id_utilisateur_eleve"].ToString();
                                loEleve.id_enseignement = row["id_enseignement"].ToString();
                                loEleve.id_niveau = row["id_niveau"].ToString();

                                loEleve.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loEleve.clsResultat.SL_RESULTAT = "TRUE";
                                loEleve.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsObjetEnvoi loObjetEnvoi2 = new clsObjetEnvoi();
                                clsObjetRetour loObjetRetour2 = new clsObjetRetour();
                                clsUtilisateursWSBLL loUtilisateursWSBLL = new clsUtilisateursWSBLL();
                                // Same per-row user lookup as above, so N pupil rows cost N extra
                                // queries in the open transaction.
                                loObjetEnvoi2.OE_PARAM = new string[] { loEleve.id_utilisateur_eleve };
                                loObjetRetour2.SetValue(true, loUtilisateursWSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi2), "Opération effectuée avec succès !!!");
                                if (loObjetRetour2.OR_BOOLEEN)
                                {
                                    if (loObjetRetour2.OR_DATASET.Tables[0].Rows.Count > 0)
                                    {
                                        // The last user row wins here too, because each pass
                                        // overwrites loEleve.clsUtilisateurs.
                                        foreach (DataRow row2 in loObjetRetour2.OR_DATASET.Tables[0].Rows)
                                        {
                                            clsUtilisateurs loUtilisateur = new clsUtilisateurs();
                                            loEleve.clsUtilisateurs = new clsUtilisateurs();
                                            loUtilisateur.clsResultat = new clsResultat();

                                            loUtilisateur.id_utilisateur = row2["id_utilisateur"].ToString();
                                            loUtilisateur.identifiant = row2["identifiant"].ToString();
                                            loUtilisateur.nom_prenom = row2["nom_prenom"].ToString();
                                            loUtilisateur.date_naissance = clsDate.ClasseDate.pvgFormaterDate(row2["date_naissance"].ToString());
                                            loUtilisateur.telephone = row2["telephone"].ToString();
                                            loUtilisateur.email = row2["email"].ToString();
                                            loUtilisateur.telephone2 = row2["telephone2"].ToString();
                                            loUtilisateur.id_pays = row2["id_pays"].ToString();
                                            loUtilisateur.id_ville = row2["id_ville"].ToString();
                                            loUtilisateur.quartier = row2["quartier"].ToString();
                                            loUtilisateur.genre = row2["genre"].ToString();
                                            loUtilisateur.top_user = row2["top_user"].ToString();
                                            loUtilisateur.top_actif = row2["top_actif"].ToString();
                                            loUtilisateur.created_at = clsDate.ClasseDate.pvgFormaterDate(row2["created_at"].ToString());
                                            loUtilisateur.url_photo = row2["url_photo"].ToString();

                                            loUtilisateur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                            loUtilisateur.clsResultat.SL_RESULTAT = "TRUE";
                                            loUtilisateur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                            loEleve.clsUtilisateurs = loUtilisateur;
                                        }
                                    }
                                    else
                                    {
                                        // A missing user still leaves the pupil entry marked
                                        // SUCCESS; only the nested object carries GNE0280.
                                        clsUtilisateurs loUtilisateur = new clsUtilisateurs();
                                        loEleve.clsUtilisateurs = new clsUtilisateurs();
                                        loUtilisateur.clsResultat = new clsResultat();

                                        loUtilisateur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                        loUtilisateur.clsResultat.SL_RESULTAT = "FALSE";
                                        loUtilisateur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                        loEleve.clsUtilisateurs = loUtilisateur;
                                    }
                                }
                                else
                                {
                                    clsUtilisateurs loUtilisateur = new clsUtilisateurs();
                                    loEleve.clsUtilisateurs = new clsUtilisateurs();
                                    loUtilisateur.clsResultat = new clsResultat();

                                    loUtilisateur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                    loUtilisateur.clsResultat.SL_RESULTAT = "FALSE";
                                    loUtilisateur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                    loEleve.clsUtilisateurs = loUtilisateur;
                                }

                                loEleves.Add(loEleve);
                            }
                        }
                        else
                        {
                            // An empty result for an element gives one GNE0280 entry, just as a
                            // failed load does below.
                            clsEleves loEleve = new clsEleves();
                            loEleve.clsResultat = new clsResultat();

                            loEleve.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loEleve.clsResultat.SL_RESULTAT = "FALSE";
                            loEleve.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loEleves.Add(loEleve);
                        }
                    }
                    else
                    {
                        clsEleves loEleve = new clsEleves();
                        loEleve.clsResultat = new clsResultat();

                        loEleve.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loEleve.clsResultat.SL_RESULTAT = "FALSE";
                        loEleve.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loEleves.Add(loEleve);
                    }

                }
            }
            catch (SqlException sqlException)
            {
                // Handle exception.
                clsEleves loEleve = new clsEleves();
                loEleve.clsResultat = new clsResultat();

                // A database error appends one FALSE entry after the results already built, with
                // no SL_CODEMESSAGE.
                loEleve.clsResultat.SL_RESULTAT = "FALSE";
                loEleve.clsResultat.SL_MESSAGE = sqlException.Message;
                loEleves.Add(loEleve);
            }
            catch (System.Exception ex)
            {
                // Handle exception
                clsEleves loEleve = new clsEleves();
                loEleve.clsResultat = new clsResultat();

                loEleve.clsResultat.SL_RESULTAT = "FALSE";
                loEleve.clsResultat.SL_MESSAGE = ex.Message;
                loEleves.Add(loEleve);
            }
            finally
            {
                // Closes the transaction on every path, using the negated OR_BOOLEEN of the last
                // business call.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            return loEleves;
        }

        /// <summary>
        /// The lightest of the three operations. It calls pvgChargerDansDataSetPourCombo per
        /// element and keeps only id_eleve and etablissement for each row. There is no user lookup,
        /// so clsUtilisateurs is not assigned on any entry built here.
        /// </summary>
        public List<clsEleves> pvgListeElevesCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;
            List<clsEleves> loEleves = new List<clsEleves>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation matches the other operations and ends the call before the database is
            // reached.
            foreach (clsObjetEnvoiListe loObjet in Objets)
            {
                if (loObjet.clsObjetEnvoi == null)
                {
                    //
                    // Si l'objet en entrée est vide
                    // On quitte
                    //
                    clsEleves loEleve = new clsEleves();
                    loEleve.clsResultat = new clsResultat();
                    loEleve.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loEleve.clsResultat.SL_RESULTAT = "FALSE";
                    loEleve.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loEleves.Add(loEleve);
                    return loEleves;
                }
                if (string.IsNullOrEmpty(loObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    //
                    // Si la type d'operation est invalide
                    // On quitte
                    //
                    clsEleves loEleve = new clsEleves();
                    loEleve.clsResultat = new clsResultat();
                    loEleve.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loEleve.clsResultat.SL_RESULTAT = "FALSE";
                    loEleve.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loEleves.Add(loEleve);
                    return loEleves;
                }
            }

            try
            {
                //
                // On demarre la transaction
                //
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe loObjet in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();

                    clsElevesWSBLL loElevesWSBLL = new clsElevesWSBLL();

                    loObjetEnvoi.OE_PARAM = loObjet.OE_PARAM;

                    // The combo query's first table must expose id_eleve and etablissement
                    // columns, or the reads below throw into the general catch.
                    loObjetRetour.SetValue(true, loElevesWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEleves loEleve = new clsEleves();
                                loEleve.clsResultat = new clsResultat();

                                // Only these two fields are filled; the other clsEleves fields are
                                // not assigned here.
                                loEleve.id_eleve = row["id_eleve"].ToString();
                                loEleve.etablissement = row["etablissement"].ToString();

                                loEleve.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loEleve.clsResultat.SL_RESULTAT = "TRUE";
                                loEleve.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loEleves.Add(loEleve);
                            }
                        }
                        else
                        {
                            // Both an empty table and a failed load produce the same GNE0280 entry
                            // for the element.
                            clsEleves loEleve = new clsEleves();
                            loEleve.clsResultat = new clsResultat();

                            loEleve.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loEleve.clsResultat.SL_RESULTAT = "FALSE";
                            loEleve.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loEleves.Add(loEleve);
                        }
                    }
                    else
                    {
                        clsEleves loEleve = new clsEleves();
                        loEleve.clsResultat = new clsResultat();

                        loEleve.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loEleve.clsResultat.SL_RESULTAT = "FALSE";
                        loEleve.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loEleves.Add(loEleve);
                    }

                }
            }
            catch (SqlException sqlException)
            {
                // Handle exception.
                clsEleves loEleve = new clsEleves();
                loEleve.clsResultat = new clsResultat();

                // Appended after earlier entries with the database message. This catch is only
                // reachable because it comes before the general one.
                loEleve.clsResultat.SL_RESULTAT = "FALSE";
                loEleve.clsResultat.SL_MESSAGE = sqlException.Message;
                loEleves.Add(loEleve);
            }
            catch (System.Exception ex)
            {
                // Handle exception
                clsEleves loEleve = new clsEleves();
                loEleve.clsResultat = new clsResultat();

                loEleve.clsResultat.SL_RESULTAT = "FALSE";
                loEleve.clsResultat.SL_MESSAGE = ex.Message;
                loEleves.Add(loEleve);
            }
            finally
            {
                // Same closing call as the other operations: it runs on every path and passes the
                // negation of the last stored OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // Entries come back per element in request order, with any exception entry last.
            return loEleves;
        }

    }
}
