/*
 * Exposes four service operations for exams and per-student exam records, and all four follow the
 * same sequence. Each reads two AppSettings values into the shared clsDonnee field, switches the
 * thread culture to fr-FR, validates every input item, then opens one transaction, calls the
 * matching WSBLL class once per item and closes the transaction in a finally block. The two list
 * operations turn each row of the first table of the returned DataSet into a DTO carrying a
 * clsResultat. The two update operations build a BOJ object per item and return only the first
 * entry of their result list. Errors raised inside the try block come back as entries with
 * SL_RESULTAT "FALSE" instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        //examen

        public List<DTO.clsExamen>  pvgListeExamenCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // clsRetour is created once and reused for every item, so after the loop it holds only
            // the last item's outcome, which the finally block reads.
            BOJ.clsObjetRetour              clsRetour;
            BOJ.clsObjetEnvoi               clsEnvoi;
            WSBLL.clsExamenWSBLL            clsMetier;
            
            List<DTO.clsExamen>             clsListeRetour;

            clsRetour = new BOJ.clsObjetRetour();
            clsEnvoi = new BOJ.clsObjetEnvoi();

            // The settings are read on every call and copied onto clsDonnee, a field shared by all
            // methods of this partial class. Each call therefore re-sets these two properties
            // before it starts its transaction.
            clsEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;
            
            clsListeRetour = new List<DTO.clsExamen>();
            System.Globalization.CultureInfo    culture;
            
            // Setting the culture on the current thread makes culture-sensitive parsing and
            // formatting during the call use fr-FR conventions. The setting is not restored, so it
            // stays on the thread after the method returns.
            culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // This first pass only validates and runs before any transaction is opened. One bad
            // item anywhere in the list stops the whole call before any item is sent to the
            // business layer.
            foreach (DTO.Common.clsObjetEnvoiListe clsListe in Objets)
            {
                // A missing clsObjetEnvoi returns a list holding a single GNE0001 entry at once.
                // Items after this one are not checked, and no transaction is started. A null
                // Objets list throws on the foreach, outside any try, so that exception reaches
                // the caller.
                if (clsListe.clsObjetEnvoi == null)
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour;
                }

                // TYPEOPERATION must be non-empty for every item even though, further down, only
                // OE_PARAM is handed to the business call.
                if (string.IsNullOrEmpty(clsListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour;
                }
            }

            try
            {
                // One transaction covers the whole batch. It is opened only after every item has
                // passed validation, and the finally block below always closes it. With an empty
                // Objets list the transaction is still opened and closed, and an empty list is
                // returned.
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.Common.clsObjetEnvoiListe clsListe in Objets)
                {
                    // A fresh clsObjetEnvoi is built per item, so the OE_D and OE_X values set on
                    // the first instance do not travel with it. The business call receives only
                    // this item's OE_PARAM plus the shared clsDonnee.
                    clsEnvoi = new BOJ.clsObjetEnvoi();
                    clsMetier = new WSBLL.clsExamenWSBLL();
                    clsEnvoi.OE_PARAM = clsListe.OE_PARAM;

                    // The business result is wrapped in clsRetour through SetValue. OR_BOOLEEN and
                    // OR_DATASET are then read from clsRetour to choose which entries to add.
                    clsRetour.SetValue(true, clsMetier.pvgChargerDansDataSetPourCombo(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");

                    if (clsRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table of the DataSet is read. Entries from all items are
                        // appended to one flat list. For example, two items where the first gives
                        // 3 rows and the second gives none produce 4 entries, the last one being a
                        // GNE0280 entry.
                        if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow    retour in clsRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsExamen    clsDonneeunique;
                                clsDonneeunique = new DTO.clsExamen();
                                clsDonneeunique.clsResultat = new DTO.Common.clsResultat();
                                // Indexing by column name throws if the column is absent, and that
                                // exception is caught by the general catch below. A DBNull value
                                // becomes an empty string through ToString.
                                clsDonneeunique.id_examen = retour["id_examen"].ToString();
clsDonneeunique.titre = retour["titre"].ToString();

                                clsDonneeunique.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsDonneeunique.clsResultat.SL_RESULTAT = "TRUE";
                                clsDonneeunique.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsListeRetour.Add(clsDonneeunique);
                            }
                        }
                        else
                        {
                            // An item whose query returns no rows still adds exactly one entry,
                            // marked GNE0280, so the caller can tell that this item found nothing.
                            DTO.clsExamen    clsDonneeUnique;
                            clsDonneeUnique = new DTO.clsExamen();
                            clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                            clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                            clsDonneeUnique.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsListeRetour.Add(clsDonneeUnique);
                        }
                    }
                    else
                    {
                        // When OR_BOOLEEN is false the same GNE0280 entry is added as for an empty
                        // result, so the caller cannot distinguish the two cases from the code
                        // alone.
                        DTO.clsExamen    clsDonneeUnique;
                        clsDonneeUnique = new DTO.clsExamen();
                        clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                        clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                        clsDonneeUnique.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsListeRetour.Add(clsDonneeUnique);
                    }
                }
            }
            catch (SqlException SQLEx)
            {
                // SqlException is caught before the general Exception handler because it derives
                // from it. The error entry carries only the message, with no SL_CODEMESSAGE, and
                // is appended after any entries already built for earlier items.
                DTO.clsExamen    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = SQLEx.Message;
                clsListeRetour.Add(clsDonneeUnique);
            }
            catch (Exception examen)
            {
                DTO.clsExamen    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = examen.Message;
                clsListeRetour.Add(clsDonneeUnique);
            }
            finally
            {
                // The flag is computed from the OR_BOOLEEN stored by the last SetValue call. Its
                // value is true when that call reported false.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // The list can mix success rows, GNE0280 entries and at most one trailing exception
            // entry, so callers must inspect each entry's clsResultat.
            return clsListeRetour;
        }

        /// <summary>
        /// Validates every exam item, then calls pvgMajGenererBulletin in the business layer once
        /// per item inside one transaction. It returns a single DTO: the first entry of the result
        /// list, or a GNE0001 entry when that list ends up empty.
        /// </summary>
        public DTO.clsExamen    pvgMajGenererBulletin(List<DTO.clsExamen> Objets)
        {
            // vlbErreur records that an exception was caught. The finally block needs it because
            // clsRetour alone may still hold a true OR_BOOLEEN from an earlier item.
            bool                            vlbErreur = false;
            BOJ.clsObjetRetour              clsRetour;
            BOJ.clsObjetEnvoi               clsEnvoi;
            WSBLL.clsExamenWSBLL            clsMetier;
            
            List<DTO.clsExamen>             clsListeRetour;

            clsRetour = new BOJ.clsObjetRetour();
            clsEnvoi = new BOJ.clsObjetEnvoi();

            clsEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;
            
            clsListeRetour = new List<DTO.clsExamen>();
            System.Globalization.CultureInfo    culture;
            
            culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // The checks run in a fixed order and stop at the first missing field of the first
            // failing item. Only that single error entry is returned, and no transaction is
            // opened.
            foreach (DTO.clsExamen clsListe in Objets)
            {
                if (clsListe.clsObjetEnvoi == null)
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }

                if (string.IsNullOrEmpty(clsListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                // id_examen, id_utilisateur, id_niveau and id_serie are required for every
                // TYPEOPERATION value.
                if (string.IsNullOrEmpty(clsListe.id_examen))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_examen";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                if (string.IsNullOrEmpty(clsListe.id_utilisateur))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur ou top_secondaire ou top_superieur";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                // se_codessission is required only when TYPEOPERATION is "0" or "1". Any other
                // non-empty value lets an empty se_codessission through to the business call.
                if (string.IsNullOrEmpty(clsListe.se_codessission) && (clsListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! se_codessission ";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                if (string.IsNullOrEmpty(clsListe.id_niveau))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                if (string.IsNullOrEmpty(clsListe.id_serie))
                {
                    DTO.clsExamen    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_serie";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
            }

            // Everything from here on runs only if every item passed all the checks above.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.clsExamen clsListe in Objets)
                {
                    // A new clsObjetEnvoi is created per item, so the business call does not
                    // receive the OE_D and OE_X values set on the earlier instance. Those reach it
                    // only through clsDonnee.
                    clsEnvoi = new BOJ.clsObjetEnvoi();
                    clsMetier = new WSBLL.clsExamenWSBLL();
                    
                    BOJ.clsExamen    clsEnvoiobjet;
                    
                    clsEnvoiobjet = new BOJ.clsExamen();

                    // The five identifiers are copied as strings into a new BOJ.clsExamen, and
                    // TYPEOPERATION is taken from the item's clsObjetEnvoi.
                    clsEnvoiobjet.id_examen = clsListe.id_examen;
clsEnvoiobjet.se_codessission = clsListe.se_codessission;
clsEnvoiobjet.id_niveau = clsListe.id_niveau;
clsEnvoiobjet.id_serie = clsListe.id_serie;
clsEnvoiobjet.id_utilisateur = clsListe.id_utilisateur;

                    clsEnvoiobjet.TYPEOPERATION = clsListe.clsObjetEnvoi.TYPEOPERATION;

                    // clsRetour is overwritten for each item, so only the last item's result is
                    // left for the finally block.
                    clsRetour.SetValue(true, clsMetier.pvgMajGenererBulletin(clsDonnee, clsEnvoiobjet, clsEnvoi), "Opération effectuée avec succès !!!");

                    // A success entry is added only when OR_BOOLEEN is true. A false result adds
                    // nothing, so it shows up only through the final empty-list fallback or
                    // through the transaction flag.
                    if (clsRetour.OR_BOOLEEN == true)
                    {
                        DTO.clsExamen    clsDonneeunique;
                        clsDonneeunique = new DTO.clsExamen();
                        clsDonneeunique.clsResultat = new DTO.Common.clsResultat();
                        
                        clsDonneeunique.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsDonneeunique.clsResultat.SL_RESULTAT = "TRUE";
                        clsDonneeunique.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        clsListeRetour.Add(clsDonneeunique);
                    }
                }
            }
            catch (SqlException SQLEx)
            {
                // The flag is set before the entry is built so that the finally block sees the
                // failure even when OR_BOOLEEN is still true from earlier items.
                vlbErreur = true;
                DTO.clsExamen    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = SQLEx.Message;
                // Inserting at index 0 makes the error the entry that is returned. For example,
                // three items where the third throws leave two success entries behind the inserted
                // error, and the caller receives the error.
                clsListeRetour.Insert(0, clsDonneeUnique);
            }
            catch (Exception examen)
            {
                vlbErreur = true;
                DTO.clsExamen    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = examen.Message;
                clsListeRetour.Insert(0, clsDonneeUnique);
            }
            finally
            {
                // The flag is true when either the last business result reported false or an
                // exception was caught.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN || vlbErreur);
            }

            // The list is empty when Objets was empty or when no item got a true OR_BOOLEEN. In
            // that case a GNE0001 entry naming Objets is returned instead of throwing on index 0.
            return clsListeRetour.Count > 0 ? clsListeRetour[0] : new DTO.clsExamen { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        //examen_eleve

        public DTO.clsExamen_eleve    pvgMajExamenEleve(List<DTO.clsExamen_eleve> Objets)
        {
            // Plays the same role as in pvgMajGenererBulletin: it keeps an exception visible to
            // the finally block whatever OR_BOOLEEN holds.
            bool                            vlbErreur = false;
            BOJ.clsObjetRetour              clsRetour;
            BOJ.clsObjetEnvoi               clsEnvoi;
            WSBLL.clsExamen_eleveWSBLL            clsMetier;
            
            List<DTO.clsExamen_eleve>             clsListeRetour;

            clsRetour = new BOJ.clsObjetRetour();
            clsEnvoi = new BOJ.clsObjetEnvoi();

            clsEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;
            
            clsListeRetour = new List<DTO.clsExamen_eleve>();
            System.Globalization.CultureInfo    culture;
            
            culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // As in the other update method, the first failing check on the first failing item
            // returns one GNE0001 entry, and no transaction is opened.
            foreach (DTO.clsExamen_eleve clsListe in Objets)
            {
                if (clsListe.clsObjetEnvoi == null)
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }

                if (string.IsNullOrEmpty(clsListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                // id_examen_eleve is required only for TYPEOPERATION "1" or "2". The checks below
                // apply to "0" or "1", so "1" needs all five fields while "2" needs only
                // id_examen_eleve.
                if (string.IsNullOrEmpty(clsListe.id_examen_eleve) && (clsListe.clsObjetEnvoi.TYPEOPERATION == "1" || clsListe.clsObjetEnvoi.TYPEOPERATION =="2"))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_examen_eleve";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                // id_examen, id_utilisateur, top_compo and created_at share the same condition:
                // each is required only when TYPEOPERATION is "0" or "1".
                if (string.IsNullOrEmpty(clsListe.id_examen) && (clsListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_examen ou top_secondaire ou top_superieur";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                if (string.IsNullOrEmpty(clsListe.id_utilisateur) && (clsListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                if (string.IsNullOrEmpty(clsListe.top_compo) && (clsListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_compo";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
                
                // Only emptiness is checked here. Whether the text is a valid date is found out
                // later by DateTime.Parse inside the try block.
                if (string.IsNullOrEmpty(clsListe.created_at) && (clsListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.clsExamen_eleve clsListe in Objets)
                {
                    // A fresh clsObjetEnvoi and a fresh business object are created for every
                    // item, mirroring the exam update method.
                    clsEnvoi = new BOJ.clsObjetEnvoi();
                    clsMetier = new WSBLL.clsExamen_eleveWSBLL();
                    
                    BOJ.clsExamen_eleve    clsEnvoiobjet;
                    
                    clsEnvoiobjet = new BOJ.clsExamen_eleve();

                    // The four string fields are copied unchanged. created_at is the only field
                    // that changes type on the way to the BOJ object.
                    clsEnvoiobjet.id_examen_eleve = clsListe.id_examen_eleve;
clsEnvoiobjet.id_examen = clsListe.id_examen;
clsEnvoiobjet.id_utilisateur = clsListe.id_utilisateur;
clsEnvoiobjet.top_compo = clsListe.top_compo;
// DateTime.Parse uses the thread's fr-FR culture, so day-first text such as 05/03 is read as day 5
// of month 3. Unparsable text throws FormatException, which the general catch turns into an error
// entry. When created_at is empty the property keeps its default value, which is possible for
// TYPEOPERATION values other than "0" and "1".
if (!string.IsNullOrEmpty(clsListe.created_at)) clsEnvoiobjet.created_at = System.DateTime.Parse(clsListe.created_at);

                    clsEnvoiobjet.TYPEOPERATION = clsListe.clsObjetEnvoi.TYPEOPERATION;

                    // pvgMiseajour receives the shared clsDonnee, the filled BOJ object and the
                    // per-item clsObjetEnvoi. Its result goes into clsRetour exactly as in the
                    // other methods.
                    clsRetour.SetValue(true, clsMetier.pvgMiseajour(clsDonnee, clsEnvoiobjet, clsEnvoi), "Opération effectuée avec succès !!!");

                    if (clsRetour.OR_BOOLEEN == true)
                    {
                        DTO.clsExamen_eleve    clsDonneeunique;
                        clsDonneeunique = new DTO.clsExamen_eleve();
                        clsDonneeunique.clsResultat = new DTO.Common.clsResultat();
                        
                        clsDonneeunique.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsDonneeunique.clsResultat.SL_RESULTAT = "TRUE";
                        clsDonneeunique.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        clsListeRetour.Add(clsDonneeunique);
                    }
                }
            }
            catch (SqlException SQLEx)
            {
                vlbErreur = true;
                DTO.clsExamen_eleve    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen_eleve();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = SQLEx.Message;
                // The error is placed at index 0 so that it, and not an earlier success entry, is
                // what the caller receives.
                clsListeRetour.Insert(0, clsDonneeUnique);
            }
            catch (Exception examen_eleve)
            {
                vlbErreur = true;
                DTO.clsExamen_eleve    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen_eleve();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = examen_eleve.Message;
                clsListeRetour.Insert(0, clsDonneeUnique);
            }
            finally
            {
                // Same rule as the exam update: the flag is true when the last result reported
                // false or any exception was caught.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN || vlbErreur);
            }

            // Falls back to a GNE0001 entry naming Objets when no entry was produced, for instance
            // when the list was empty.
            return clsListeRetour.Count > 0 ? clsListeRetour[0] : new DTO.clsExamen_eleve { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Validates the request items, then calls pvgChargerDansDataSet once per item with that
        /// item's OE_PARAM. The rows of every result are gathered into one list of
        /// DTO.clsExamen_eleve.
        /// </summary>
        public List<DTO.clsExamen_eleve>  pvgListeExamenEleve(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour              clsRetour;
            BOJ.clsObjetEnvoi               clsEnvoi;
            WSBLL.clsExamen_eleveWSBLL            clsMetier;
            
            List<DTO.clsExamen_eleve>             clsListeRetour;

            clsRetour = new BOJ.clsObjetRetour();
            clsEnvoi = new BOJ.clsObjetEnvoi();

            clsEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;
            
            clsListeRetour = new List<DTO.clsExamen_eleve>();
            System.Globalization.CultureInfo    culture;
            
            culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // Only clsObjetEnvoi and its TYPEOPERATION are checked. OE_PARAM is passed on as it
            // is, including when empty.
            foreach (DTO.Common.clsObjetEnvoiListe clsListe in Objets)
            {
                if (clsListe.clsObjetEnvoi == null)
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour;
                }

                if (string.IsNullOrEmpty(clsListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsExamen_eleve    clsDonneeUnique;
                    clsDonneeUnique = new DTO.clsExamen_eleve();
                    clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                    clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                    clsDonneeUnique.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsListeRetour.Add(clsDonneeUnique);
                    return clsListeRetour;
                }
            }

            try
            {
                // One transaction spans every query in the batch and is closed in the finally
                // block, even when no item is processed.
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.Common.clsObjetEnvoiListe clsListe in Objets)
                {
                    clsEnvoi = new BOJ.clsObjetEnvoi();
                    clsMetier = new WSBLL.clsExamen_eleveWSBLL();
                    clsEnvoi.OE_PARAM = clsListe.OE_PARAM;

                    // Uses pvgChargerDansDataSet, where the exam list above uses
                    // pvgChargerDansDataSetPourCombo. Both results are read the same way, through
                    // OR_BOOLEEN and OR_DATASET.
                    clsRetour.SetValue(true, clsMetier.pvgChargerDansDataSet(clsDonnee, clsEnvoi), "Opération effectuée avec succès !!!");

                    if (clsRetour.OR_BOOLEEN == true)
                    {
                        if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow    retour in clsRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsExamen_eleve    clsDonneeunique;
                                clsDonneeunique = new DTO.clsExamen_eleve();
                                clsDonneeunique.clsResultat = new DTO.Common.clsResultat();
                                // Each column is read by name and converted with ToString, so
                                // DBNull becomes an empty string. A missing column throws, and
                                // that exception is caught below.
                                clsDonneeunique.id_examen_eleve = retour["id_examen_eleve"].ToString();
clsDonneeunique.id_examen = retour["id_examen"].ToString();
clsDonneeunique.id_utilisateur = retour["id_utilisateur"].ToString();
clsDonneeunique.top_compo = retour["top_compo"].ToString();
// created_at is turned into text with ToString under the fr-FR thread culture, and that text is
// handed to pvgFormaterDate before being stored on the DTO.
clsDonneeunique.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(retour["created_at"].ToString());

                                clsDonneeunique.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsDonneeunique.clsResultat.SL_RESULTAT = "TRUE";
                                clsDonneeunique.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsListeRetour.Add(clsDonneeunique);
                            }
                        }
                        else
                        {
                            // An item whose query returns no rows adds one GNE0280 entry between
                            // the rows of the other items.
                            DTO.clsExamen_eleve    clsDonneeUnique;
                            clsDonneeUnique = new DTO.clsExamen_eleve();
                            clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                            clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                            clsDonneeUnique.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsListeRetour.Add(clsDonneeUnique);
                        }
                    }
                    else
                    {
                        DTO.clsExamen_eleve    clsDonneeUnique;
                        clsDonneeUnique = new DTO.clsExamen_eleve();
                        clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                        clsDonneeUnique.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                        clsDonneeUnique.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsListeRetour.Add(clsDonneeUnique);
                    }
                }
            }
            catch (SqlException SQLEx)
            {
                // The SQL error entry is appended at the end, after rows already gathered for
                // earlier items, unlike the update methods, which insert at index 0.
                DTO.clsExamen_eleve    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen_eleve();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = SQLEx.Message;
                clsListeRetour.Add(clsDonneeUnique);
            }
            catch (Exception examen_eleve)
            {
                DTO.clsExamen_eleve    clsDonneeUnique;
                clsDonneeUnique = new DTO.clsExamen_eleve();
                clsDonneeUnique.clsResultat = new DTO.Common.clsResultat();
                clsDonneeUnique.clsResultat.SL_RESULTAT = "FALSE";
                clsDonneeUnique.clsResultat.SL_MESSAGE = examen_eleve.Message;
                clsListeRetour.Add(clsDonneeUnique);
            }
            finally
            {
                // The flag depends only on the last OR_BOOLEEN set by SetValue, as in
                // pvgListeExamenCombo.
                clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // Callers get every entry, so a single response can hold rows from some items, GNE0280
            // entries for others, and a final error entry.
            return clsListeRetour;
        }
    }
}
