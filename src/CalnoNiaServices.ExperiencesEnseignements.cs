/*
 * Provides batch write and list operations for two reference record types, experiences and
 * teaching entries, on the partial CalnoNiaServices class. Each public method starts the same way.
 * It copies two app settings onto the shared clsDonnee object, switches the current thread to the
 * fr-FR culture, and validates every request item before any data is touched. It then opens a
 * transaction on clsDonnee and calls a WSBLL object once per item. Write methods map each DTO onto
 * a BOJ object for pvgMiseajour and return one result, while list methods pass OE_PARAM to a
 * loader and turn each row of the first returned table into a DTO. Outcomes reach the caller as
 * clsResultat code, TRUE/FALSE and message values rather than as exceptions, and every method ends
 * its transaction in a finally block.
 */
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Threading;
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using Newtonsoft.Json;
using clsExperiences = TelnoVex.DTO.clsExperiences;
using clsEnseignement = TelnoVex.DTO.clsEnseignement;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region expériences

        /// <summary>
        /// Validates the whole batch first and stops at the first invalid item, so an invalid batch
        /// writes nothing and never starts a transaction. Only after that does it write every item
        /// inside one transaction. The result is always a single clsExperiences whose clsResultat
        /// reports the outcome.
        /// </summary>
        public clsExperiences pvgMajExperiences(List<clsExperiences> Objets)
        {
            clsObjetRetour vpaObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vpaProperties = new clsObjetEnvoi();

            List<clsExperiences> listeRetour = new List<clsExperiences>();

            // Both settings are stored on the shared clsDonnee object, because the BLL calls below
            // receive clsDonnee rather than this local send object.
            vpaProperties.OE_D = ConfigurationManager.AppSettings["OE_D"];

            vpaProperties.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vpaProperties.OE_D;

            clsDonnee.vogUtilisateur = vpaProperties.OE_X;



            // Setting CurrentCulture changes culture-sensitive formatting and parsing on this
            // thread, such as number and date ToString calls. The change stays on the thread after
            // the method returns.
            CultureInfo cul = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cul;


            // This pass only validates input; nothing is sent to the BLL until every item has
            // passed. Example: with three items where the second has TYPEOPERATION "2" and an
            // empty id_experience, the call returns the GNE0001 id_experience error. The first
            // item is not written either.
            foreach (clsExperiences vpaObjetProperties in Objets)
            {
                // This check must come first, because every later check dereferences
                // clsObjetEnvoi.
                if (vpaObjetProperties.clsObjetEnvoi == null)
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }
                // TYPEOPERATION is compared only to the string values "0", "1" and "2" below. Any
                // other non-empty value passes validation with no field checks and is handed to
                // the BLL as is.
                if (string.IsNullOrEmpty(vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }


                // An id is required for TYPEOPERATION "1" and "2" but not for "0". So an item with
                // TYPEOPERATION "0" and no id_experience passes this check.
                if (string.IsNullOrEmpty(vpaObjetProperties.id_experience) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_experience";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }

                // libelle and top_actif are required only for "0" and "1". An item with
                // TYPEOPERATION "2" needs just its id_experience to pass validation.
                if (string.IsNullOrEmpty(vpaObjetProperties.libelle) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "0" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }

                if (string.IsNullOrEmpty(vpaObjetProperties.top_actif) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "0" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }


            }

            // vlbErreur records whether any item threw, independently of OR_BOOLEEN. This matters
            // because the catch blocks run before OR_BOOLEEN is set for the failing item.
            bool vlbErreur = false;
            try
            {
                // The transaction is opened after validation and before the loop, so all items
                // share it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsExperiences vpaObjetProperties in Objets)
                {
                    // Each item gets a fresh send object. The OE_D and OE_X values set on the
                    // first instance are not carried over, but clsDonnee already holds them.
                    vpaProperties = new clsObjetEnvoi();

                    clsExperiencesWSBLL vpaExperiencesWSBLL = new clsExperiencesWSBLL();

                    BOJ.clsExperiences vpaExperiences = new BOJ.clsExperiences();

                    // Only these three fields and TYPEOPERATION are copied to the BOJ object. Any
                    // other DTO property does not reach pvgMiseajour.
                    vpaExperiences.id_experience = vpaObjetProperties.id_experience;
                    vpaExperiences.libelle = vpaObjetProperties.libelle;
                    vpaExperiences.top_actif = vpaObjetProperties.top_actif;

                    vpaExperiences.TYPEOPERATION = vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION;

                    // The return value of pvgMiseajour is wrapped with SetValue, and the loop then
                    // tests OR_BOOLEEN on the shared vpaObjetRetour. That object is reused across
                    // items, so after the loop it reflects only the last item.
                    vpaObjetRetour.SetValue(true, vpaExperiencesWSBLL.pvgMiseajour(clsDonnee, vpaExperiences, vpaProperties), "Opération effectuée avec succès !!!");

                    // An item whose call does not report success adds no entry, and the loop moves
                    // on to the next item.
                    if (vpaObjetRetour.OR_BOOLEEN)
                    {
                        // Le message de retour avec le code du message à présenter à l'utilisateur
                        clsExperiences resultat = new clsExperiences();
                        resultat.clsResultat = new DTO.Common.clsResultat();

                        resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        resultat.clsResultat.SL_RESULTAT = "TRUE";
                        resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listeRetour.Add(resultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException vpaSqlException)
            {
                // Flagging the error here makes the finally block pass true to
                // pvgTerminerTransaction, even if an earlier SetValue left OR_BOOLEEN true.
                vlbErreur = true;
                // Clearing discards any SUCCESS entries collected for earlier items, so the error
                // entry becomes the first and only entry. SL_CODEMESSAGE is not set on error
                // entries, so SL_RESULTAT "FALSE" and the exception message are what identify
                // them.
                listeRetour.Clear();
                clsExperiences resultat = new clsExperiences();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = vpaSqlException.Message;
                listeRetour.Add(resultat);
            }
            catch (Exception ex)
            {
                vlbErreur = true;
                listeRetour.Clear();
                clsExperiences resultat = new clsExperiences();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = ex.Message;
                listeRetour.Add(resultat);
            }
            finally
            {
                // The transaction is ended without commit when any item threw or when the most
                // recent SetValue did not report success.
                clsDonnee.pvgTerminerTransaction(vlbErreur || !vpaObjetRetour.OR_BOOLEEN);
            }

            // Only the first collected entry is returned. With several successful items the caller
            // sees one SUCCESS, and an error replaces any earlier entries so it is the one returned.
            return listeRetour.Count > 0 ? listeRetour[0] : new clsExperiences { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };

        }

        /// <summary>
        /// Runs one load per request item inside one transaction and concatenates all results into
        /// a single list. Example: two items where the first query returns 3 rows and the second
        /// returns none give 4 entries, three SUCCESS and then one GNE0280.
        /// </summary>
        public List<clsExperiences> pvgListeExperiences(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vpaObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vpaProperties = new clsObjetEnvoi();

            List<clsExperiences> listeRetour = new List<clsExperiences>();

            vpaProperties.OE_D = ConfigurationManager.AppSettings["OE_D"];

            vpaProperties.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vpaProperties.OE_D;

            clsDonnee.vogUtilisateur = vpaProperties.OE_X;


            CultureInfo cul = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cul;

            // Only clsObjetEnvoi and TYPEOPERATION are checked here. Neither OE_PARAM nor the
            // TYPEOPERATION value is validated any further.
            foreach (clsObjetEnvoiListe vpaObjetProperties in Objets)
            {
                if (vpaObjetProperties.clsObjetEnvoi == null)
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeRetour.Add(resultat);
                    return listeRetour;
                }
                if (string.IsNullOrEmpty(vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeRetour.Add(resultat);
                    return listeRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe vpaObjetProperties in Objets)
                {
                    // The loader receives a fresh send object carrying only this item's OE_PARAM.
                    // TYPEOPERATION is checked above but is not passed on.
                    vpaProperties = new clsObjetEnvoi();
                    clsExperiencesWSBLL vplmExperiencesWSBLL = new clsExperiencesWSBLL();
                    vpaProperties.OE_PARAM = vpaObjetProperties.OE_PARAM;
                    // The loaded data is read back through OR_DATASET. Only Tables[0] is used
                    // below, so any further tables in the result are ignored.
                    vpaObjetRetour.SetValue(true, vplmExperiencesWSBLL.pvgChargerDansDataSet(clsDonnee, vpaProperties), "Opération effectuée avec succès !!!");
                    if (vpaObjetRetour.OR_BOOLEEN)
                    {
                        if (vpaObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own DTO, each with its own SUCCESS clsResultat,
                            // so callers check the result per entry rather than once per list.
                            foreach (System.Data.DataRow row in vpaObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsExperiences resultat = new clsExperiences();
                                resultat.clsResultat = new DTO.Common.clsResultat();

                                // ToString on a DBNull column value gives an empty string, so a
                                // null column becomes an empty string here. A missing column
                                // throws, and the general catch below turns that into an error
                                // entry.
                                resultat.id_experience = row["id_experience"].ToString();
                                resultat.libelle = row["libelle"].ToString();
                                resultat.top_actif = row["top_actif"].ToString();


                                resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                resultat.clsResultat.SL_RESULTAT = "TRUE";
                                resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeRetour.Add(resultat);
                            }
                        }
                        else
                        {
                            // An empty first table and a failed load both add the same GNE0280
                            // entry. The caller therefore cannot tell the two apart from the
                            // result.
                            clsExperiences resultat = new clsExperiences();
                            resultat.clsResultat = new DTO.Common.clsResultat();
                            resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            resultat.clsResultat.SL_RESULTAT = "FALSE";
                            resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeRetour.Add(resultat);
                        }
                    }
                    else
                    {
                        clsExperiences resultat = new clsExperiences();
                        resultat.clsResultat = new DTO.Common.clsResultat();
                        resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        resultat.clsResultat.SL_RESULTAT = "FALSE";
                        resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeRetour.Add(resultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException vpaSqlException)
            {
                // Unlike the write methods, the list is not cleared, so the error entry is
                // appended after any rows already collected for earlier items.
                clsExperiences resultat = new clsExperiences();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = vpaSqlException.Message;
                listeRetour.Add(resultat);
            }
            catch (Exception ex)
            {
                clsExperiences resultat = new clsExperiences();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = ex.Message;
                listeRetour.Add(resultat);
            }
            finally
            {
                // The list methods keep no separate error flag. The argument depends only on
                // OR_BOOLEEN as left by the last SetValue that ran.
                clsDonnee.pvgTerminerTransaction(!vpaObjetRetour.OR_BOOLEEN);
            }
            return listeRetour;
        }

        /// <summary>
        /// Follows the same flow as pvgListeExperiences but calls the combo loader, and each entry
        /// carries only id_experience and libelle.
        /// </summary>
        public List<clsExperiences> pvgListeExperiencesCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vpaObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vpaProperties = new clsObjetEnvoi();

            List<clsExperiences> listeRetour = new List<clsExperiences>();

            vpaProperties.OE_D = ConfigurationManager.AppSettings["OE_D"];

            vpaProperties.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vpaProperties.OE_D;

            clsDonnee.vogUtilisateur = vpaProperties.OE_X;


            CultureInfo cul = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cul;

            foreach (clsObjetEnvoiListe vpaObjetProperties in Objets)
            {
                if (vpaObjetProperties.clsObjetEnvoi == null)
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeRetour.Add(resultat);
                    return listeRetour;
                }
                if (string.IsNullOrEmpty(vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExperiences resultat = new clsExperiences();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeRetour.Add(resultat);
                    return listeRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe vpaObjetProperties in Objets)
                {
                    vpaProperties = new clsObjetEnvoi();
                    clsExperiencesWSBLL vplmExperiencesWSBLL = new clsExperiencesWSBLL();
                    vpaProperties.OE_PARAM = vpaObjetProperties.OE_PARAM;
                    // The combo loader gets the same single-parameter send object as the full list
                    // does. Only the BLL method differs.
                    vpaObjetRetour.SetValue(true, vplmExperiencesWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vpaProperties), "Opération effectuée avec succès !!!");
                    if (vpaObjetRetour.OR_BOOLEEN)
                    {
                        if (vpaObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in vpaObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsExperiences resultat = new clsExperiences();
                                resultat.clsResultat = new DTO.Common.clsResultat();

                                // top_actif is not copied, so it keeps whatever default a new
                                // clsExperiences has.
                                resultat.id_experience = row["id_experience"].ToString();
                                resultat.libelle = row["libelle"].ToString();

                                resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                resultat.clsResultat.SL_RESULTAT = "TRUE";
                                resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeRetour.Add(resultat);
                            }
                        }
                        else
                        {
                            // An empty result still yields one GNE0280 entry, so the returned list
                            // is never empty once at least one item has been processed.
                            clsExperiences resultat = new clsExperiences();
                            resultat.clsResultat = new DTO.Common.clsResultat();
                            resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            resultat.clsResultat.SL_RESULTAT = "FALSE";
                            resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeRetour.Add(resultat);
                        }
                    }
                    else
                    {
                        clsExperiences resultat = new clsExperiences();
                        resultat.clsResultat = new DTO.Common.clsResultat();
                        resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        resultat.clsResultat.SL_RESULTAT = "FALSE";
                        resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeRetour.Add(resultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException vpaSqlException)
            {
                clsExperiences resultat = new clsExperiences();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = vpaSqlException.Message;
                listeRetour.Add(resultat);
            }
            catch (Exception ex)
            {
                clsExperiences resultat = new clsExperiences();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = ex.Message;
                listeRetour.Add(resultat);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!vpaObjetRetour.OR_BOOLEEN);
            }

            return listeRetour;
        }

        #endregion expériences

        #region enseignement


        /// <summary>
        /// Mirrors pvgMajExperiences for teaching entries and adds statut as a required field. It
        /// validates the whole batch first, then writes every item in one transaction and returns a
        /// single result.
        /// </summary>
        public clsEnseignement pvgMajEnseignement(List<clsEnseignement> Objets)
        {
            clsObjetRetour vpaObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vpaProperties = new clsObjetEnvoi();

            List<clsEnseignement> listeRetour = new List<clsEnseignement>();

            vpaProperties.OE_D = ConfigurationManager.AppSettings["OE_D"];

            vpaProperties.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vpaProperties.OE_D;

            clsDonnee.vogUtilisateur = vpaProperties.OE_X;



            CultureInfo cul = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cul;


            // The first invalid item ends the call before any transaction begins. Example: item
            // one is valid and item two has TYPEOPERATION "0" with an empty statut. The call
            // returns the statut error and neither item is written.
            foreach (clsEnseignement vpaObjetProperties in Objets)
            {
                if (vpaObjetProperties.clsObjetEnvoi == null)
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }
                if (string.IsNullOrEmpty(vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }


                // The same per-code rules as for experiences apply here. id_enseignement is
                // required for "1" and "2", and statut, libelle and top_actif are required for "0"
                // and "1".
                if (string.IsNullOrEmpty(vpaObjetProperties.id_enseignement) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_enseignement";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }

                // statut is checked before libelle. An item missing both fields therefore reports
                // statut.
                if (string.IsNullOrEmpty(vpaObjetProperties.statut) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "0" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! statut";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }

                if (string.IsNullOrEmpty(vpaObjetProperties.libelle) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "0" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }

                if (string.IsNullOrEmpty(vpaObjetProperties.top_actif) && (vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "0" || vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    listeRetour.Add(resultat);
                    return listeRetour[0];
                }


            }

            // All items share one transaction, which the finally block ends according to the
            // outcome of the batch.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsEnseignement vpaObjetProperties in Objets)
                {
                    // The per-item send object is new and empty. clsDonnee carries the settings
                    // copied at the start of the method.
                    vpaProperties = new clsObjetEnvoi();

                    clsEnseignementWSBLL vpaEnseignementWSBLL = new clsEnseignementWSBLL();

                    BOJ.clsEnseignement vpaEnseignement = new BOJ.clsEnseignement();

                    vpaEnseignement.id_enseignement = vpaObjetProperties.id_enseignement;
                    vpaEnseignement.libelle = vpaObjetProperties.libelle;
                    vpaEnseignement.top_actif = vpaObjetProperties.top_actif;
                    // statut is the one field copied here that the experience mapping does not
                    // have.
                    vpaEnseignement.statut = vpaObjetProperties.statut;

                    vpaEnseignement.TYPEOPERATION = vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION;

                    // The shared vpaObjetRetour is overwritten on each pass, so after the loop
                    // OR_BOOLEEN reflects only the last item.
                    vpaObjetRetour.SetValue(true, vpaEnseignementWSBLL.pvgMiseajour(clsDonnee, vpaEnseignement, vpaProperties), "Opération effectuée avec succès !!!");

                    if (vpaObjetRetour.OR_BOOLEEN)
                    {
                        // Le message de retour avec le code du message à présenter à l'utilisateur
                        clsEnseignement resultat = new clsEnseignement();
                        resultat.clsResultat = new DTO.Common.clsResultat();

                        resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        resultat.clsResultat.SL_RESULTAT = "TRUE";
                        resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listeRetour.Add(resultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException vpaSqlException)
            {
                vlbErreur = true;
                // Clearing removes any SUCCESS entries from earlier items, so the returned first
                // entry is this error.
                listeRetour.Clear();
                clsEnseignement resultat = new clsEnseignement();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = vpaSqlException.Message;
                listeRetour.Add(resultat);
            }
            catch (Exception ex)
            {
                vlbErreur = true;
                listeRetour.Clear();
                clsEnseignement resultat = new clsEnseignement();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = ex.Message;
                listeRetour.Add(resultat);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(vlbErreur || !vpaObjetRetour.OR_BOOLEEN);
            }

            // Only the first collected entry is returned. An error replaces any earlier entries in
            // the same batch, so it is the entry returned.
            return listeRetour.Count > 0 ? listeRetour[0] : new clsEnseignement { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };

        }

        /// <summary>
        /// Loads teaching entries once per request item and concatenates the rows from all items
        /// into one list. A not-found entry is added for each item that yields nothing.
        /// </summary>
        public List<clsEnseignement> pvgListeEnseignement(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vpaObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vpaProperties = new clsObjetEnvoi();

            List<clsEnseignement> listeRetour = new List<clsEnseignement>();

            vpaProperties.OE_D = ConfigurationManager.AppSettings["OE_D"];

            vpaProperties.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vpaProperties.OE_D;

            clsDonnee.vogUtilisateur = vpaProperties.OE_X;


            CultureInfo cul = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cul;

            // Validation here requires only clsObjetEnvoi and a non-empty TYPEOPERATION on every
            // item before any query runs.
            foreach (clsObjetEnvoiListe vpaObjetProperties in Objets)
            {
                if (vpaObjetProperties.clsObjetEnvoi == null)
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listeRetour.Add(resultat);
                    return listeRetour;
                }
                if (string.IsNullOrEmpty(vpaObjetProperties.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEnseignement resultat = new clsEnseignement();
                    resultat.clsResultat = new DTO.Common.clsResultat();
                    resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    resultat.clsResultat.SL_RESULTAT = "FALSE";
                    resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listeRetour.Add(resultat);
                    return listeRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe vpaObjetProperties in Objets)
                {
                    vpaProperties = new clsObjetEnvoi();
                    clsEnseignementWSBLL vplmEnseignementWSBLL = new clsEnseignementWSBLL();
                    vpaProperties.OE_PARAM = vpaObjetProperties.OE_PARAM;
                    // The result is read back through OR_DATASET, and only its first table is
                    // converted.
                    vpaObjetRetour.SetValue(true, vplmEnseignementWSBLL.pvgChargerDansDataSet(clsDonnee, vpaProperties), "Opération effectuée avec succès !!!");
                    if (vpaObjetRetour.OR_BOOLEEN)
                    {
                        if (vpaObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row's four columns are copied as strings. A DBNull value
                            // becomes an empty string, and a missing column throws into the
                            // general catch.
                            foreach (System.Data.DataRow row in vpaObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEnseignement resultat = new clsEnseignement();
                                resultat.clsResultat = new DTO.Common.clsResultat();

                                resultat.id_enseignement = row["id_enseignement"].ToString();
                                resultat.libelle = row["libelle"].ToString();
                                resultat.top_actif = row["top_actif"].ToString();
                                resultat.statut = row["statut"].ToString();


                                resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                resultat.clsResultat.SL_RESULTAT = "TRUE";
                                resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listeRetour.Add(resultat);
                            }
                        }
                        else
                        {
                            // An empty table and a failed load both produce this same GNE0280
                            // entry.
                            clsEnseignement resultat = new clsEnseignement();
                            resultat.clsResultat = new DTO.Common.clsResultat();
                            resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            resultat.clsResultat.SL_RESULTAT = "FALSE";
                            resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listeRetour.Add(resultat);
                        }
                    }
                    else
                    {
                        clsEnseignement resultat = new clsEnseignement();
                        resultat.clsResultat = new DTO.Common.clsResultat();
                        resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        resultat.clsResultat.SL_RESULTAT = "FALSE";
                        resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listeRetour.Add(resultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException vpaSqlException)
            {
                // The error entry is appended without clearing, so rows from earlier items stay
                // ahead of it in the list.
                clsEnseignement resultat = new clsEnseignement();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = vpaSqlException.Message;
                listeRetour.Add(resultat);
            }
            catch (Exception ex)
            {
                clsEnseignement resultat = new clsEnseignement();
                resultat.clsResultat = new DTO.Common.clsResultat();
                resultat.clsResultat.SL_RESULTAT = "FALSE";
                resultat.clsResultat.SL_MESSAGE = ex.Message;
                listeRetour.Add(resultat);
            }
            finally
            {
                // The flag comes only from OR_BOOLEEN as last set, not from whether an exception
                // was caught.
                clsDonnee.pvgTerminerTransaction(!vpaObjetRetour.OR_BOOLEEN);
            }
            // The list can mix SUCCESS rows, GNE0280 entries and a trailing error entry. Callers
            // should check SL_RESULTAT on each entry.
            return listeRetour;
        }

        #endregion enseignement
    }
}
