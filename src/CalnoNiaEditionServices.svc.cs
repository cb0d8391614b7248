/*
 * Builds report files for a service: each public method takes a list of request items, checks
 * required fields on every item before any database work, then asks a business-layer class for a
 * DataSet per item and turns the outcome into result objects. Every method first copies the OE_D
 * and OE_X app settings onto the shared clsDonnee, so those settings must exist before a call.
 * When the first table has rows, CrystalReport.RenderReport produces the report and its returned
 * string is handed back in URL_ETAT. Errors raised inside each method's try become result entries
 * instead of exceptions. pvgControlerCheminEtat rejects report folder/name pairs that resolve
 * outside the Etats directory.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using TelnoVex.WCF.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Configuration;
using TelnoVex.WCF.Controllers;

namespace TelnoVex.WCF
{
    /// <summary>
    /// Implements ICalnoNiaEditionServices. Every public method follows one pattern: copy settings
    /// onto the shared clsDonnee, validate all items, then inside try/catch/finally load data per
    /// item and build result objects. Outcomes are reported only through clsResultat fields:
    /// SL_CODEMESSAGE, SL_RESULTAT as the strings "TRUE" or "FALSE", and SL_MESSAGE. Callers must
    /// inspect those fields, because a failed call still returns a normal list. The first entry of
    /// that list is usually the only one.
    /// </summary>
    public class CalnoNiaEditionServices : ICalnoNiaEditionServices
    {
        /// <summary>
        /// One clsDonnee is created with the instance and reused by every method. Each call writes
        /// vogCleCryptage and vogUtilisateur onto it and runs its connection or transaction calls
        /// through it. Two calls running at the same time on one instance therefore work on the
        /// same object and the same settings.
        /// </summary>
        clsDonnee _clsDonnee = new clsDonnee();
        //** Logger File Public Datas *******
        private LogController Logger = new LogController();

        /// <summary>
        /// The methods reach the shared object through this property, not through the field.
        /// Assigning another clsDonnee here changes the object every later call configures and uses
        /// for its database work.
        /// </summary>
        public clsDonnee clsDonnee
        {
            get { return _clsDonnee; }
            set { _clsDonnee = value; }
        }

        /// <summary>
        /// Throws ArgumentException unless folder vppDossier plus name vppNomEtat resolves inside
        /// the Etats directory under the application base. Both paths pass through GetFullPath, so
        /// ".." segments are resolved before the comparison. Example with base C:\app\: folder
        /// "/Compta" and name "Journal.rpt" give C:\app\Etats\Compta\Journal.rpt, which starts with
        /// C:\app\Etats\ and passes. Folder "..\.." resolves to C:\ plus the name and fails.
        /// Callers invoke it inside their try, so the generic catch turns the exception into a
        /// result entry carrying "Chemin d'état invalide !!!".
        /// </summary>
        private static void pvgControlerCheminEtat(String vppDossier, String vppNomEtat)
        {
            // The comparison root is the Etats folder next to the application's base directory. It
            // is made absolute with GetFullPath so that it and the candidate path below are
            // compared in the same normalized form.
            String vlsRacine = System.IO.Path.GetFullPath(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Etats"));
            // Leading '/' and '\' are stripped because Path.Combine drops everything before a
            // rooted part. Without the trim, "/Compta" would replace the Etats root instead of
            // extending it and resolve to C:\Compta\.... A rooted vppNomEtat such as "\x.rpt"
            // still replaces the earlier parts, resolves outside the root, and is then rejected by
            // the prefix test.
            String vlsChemin = System.IO.Path.GetFullPath(System.IO.Path.Combine(vlsRacine, vppDossier.TrimStart('/', '\\'), vppNomEtat));
            // The prefix ends with exactly one separator, and TrimEnd avoids doubling it if the
            // root already ends with one. The separator keeps sibling folders out:
            // C:\app\EtatsBis\x.rpt starts with C:\app\Etats but not with C:\app\Etats\, so it
            // fails. A path equal to the root itself also fails, since it lacks the trailing
            // separator.
            String vlsPrefixe = vlsRacine.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // The comparison is ordinal and ignores case, matching Windows path casing.
            // C:\APP\etats\Compta\x.rpt therefore counts as inside C:\app\Etats\, and
            // culture-specific casing rules cannot change the result.
            if (!vlsChemin.StartsWith(vlsPrefixe, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Chemin d'état invalide !!!");
        }

        #region etat
        /// <summary>
        /// Loads the list of report descriptions. For each item, clsEtatWSBLL.pvgChargerDansDataSet
        /// runs with that item's OE_PARAM, and every row of the first returned table becomes a
        /// clsEtat marked SUCCESS. Unlike the report methods below, entries from all items are
        /// appended to one list. The work runs inside a transaction started and ended on clsDonnee,
        /// not a plain connection. An item whose result has no rows, or whose OR_BOOLEEN is false,
        /// adds a single GNE0280 entry.
        /// </summary>
        public List<clsEtat> pvgChargerDansDataSetListeEtat(
                                List<clsObjetEnvoiListe> Objets)
        {
            //' Déclaration des variables
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // The settings are copied onto clsDonnee before validation runs. A request rejected by
            // the checks below still leaves both values written on the shared object. A missing
            // key yields null in both the settings object and clsDonnee.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsEtat> vobjEtats = new List<clsEtat>();
            // fr-FR becomes the current culture of the executing thread. The ToString calls on
            // DataRow values below use it, so a decimal 1234.5 becomes "1234,5" and dates follow
            // French day/month order. The culture stays on the thread after this method returns,
            // so later culture-sensitive work on the same thread also uses it.
            System.Globalization.CultureInfo cultFr = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultFr;
            // This validation pass runs over every item before the transaction starts. The first
            // item with no clsObjetEnvoi, or with an empty TYPEOPERATION, ends the call with a
            // one-entry GNE0001 list, and no item is loaded. Only these two fields are checked
            // here. The loading loop further down reads nothing from Item except OE_PARAM.
            foreach (clsObjetEnvoiListe Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    clsEtat vobjEtat = new clsEtat();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vobjEtats.Add(vobjEtat);
                    // Returning from inside the loop means items after the failing one are never
                    // examined. The caller sees only the first problem, named in SL_MESSAGE.
                    return vobjEtats;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtat vobjEtat = new clsEtat();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vobjEtats.Add(vobjEtat);
                    return vobjEtats;
                }
            }
            try
            {
                // The transaction starts inside the try, so the finally block that ends it runs
                // even when starting the transaction throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Item in Objets)
                {
                    // Each item gets a fresh clsObjetEnvoi that carries only OE_PARAM. The
                    // settings-based object built at the top is dropped at this point; its two
                    // values were already copied onto clsDonnee. A new clsEtatWSBLL is also
                    // created for every item.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsEtatWSBLL clsEtatWSBLL = new clsEtatWSBLL();
                    //' Affectation des paramètres
                    clsObjetEnvoi.OE_PARAM = Item.OE_PARAM;
                    // The result of pvgChargerDansDataSet goes through SetValue on the single
                    // clsObjetRetour reused for all items. The branch below then reads OR_BOOLEEN
                    // and OR_DATASET from that object. The finally block reads whatever OR_BOOLEEN
                    // it holds after the last item processed.
                    clsObjetRetour.SetValue(true, clsEtatWSBLL.pvgChargerDansDataSet(
                        clsDonnee,
                        clsObjetEnvoi),
                        "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read. If OR_DATASET has no tables, or is null,
                        // this line throws. The generic catch then adds an error entry after those
                        // already collected.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one clsEtat: every listed column is copied as text
                            // and the entry is marked SUCCESS/"TRUE". A first table of 5 rows
                            // therefore adds 5 entries for this item, in row order. A column name
                            // absent from the table makes the indexer throw ArgumentException, and
                            // the catch below records its message.
                            foreach (DataRow Dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtat vobjEtat = new clsEtat();
                                vobjEtat.clsResultat = new clsResultat();
                                vobjEtat.ET_INDEX = Dr["ET_INDEX"].ToString();
                                vobjEtat.ET_NOMGROUPE = Dr["ET_NOMGROUPE"].ToString();
                                vobjEtat.ET_NOMETAT = Dr["ET_NOMETAT"].ToString();
                                vobjEtat.ET_LIBELLEETAT = Dr["ET_LIBELLEETAT"].ToString();
                                vobjEtat.ET_AFFICHER = Dr["ET_AFFICHER"].ToString();
                                vobjEtat.ET_AFFICHER = Dr["ET_AFFICHER"].ToString();
                                vobjEtat.ET_DOSSIER = Dr["ET_DOSSIER"].ToString();
                                vobjEtat.TS_CODETYPESCHEMACOMPTABLE = Dr["TS_CODETYPESCHEMACOMPTABLE"].ToString();
                                vobjEtat.ET_TYPEETAT = Dr["ET_TYPEETAT"].ToString();
                                vobjEtat.OD_APERCU = Dr["OD_APERCU"].ToString();
                                vobjEtat.ET_AFFICHERCOLNOMETATPORTRAIRE = Dr["ET_AFFICHERCOLNOMETATPORTRAIRE"].ToString();
                                vobjEtat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                                vobjEtat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vobjEtats.Add(vobjEtat);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 "Aucun élément trouvé" entry
                            // for this item. The loop then moves to the next item, so a list can
                            // mix success entries and not-found entries.
                            clsEtat vobjEtat = new clsEtat();
                            vobjEtat.clsResultat = new clsResultat();
                            vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                            vobjEtat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vobjEtats.Add(vobjEtat);
                        }
                    }
                    else
                    {

                        // When OR_BOOLEEN is false, the item gets the same GNE0280 entry as an
                        // empty result. Callers cannot tell the two cases apart from the code or
                        // the message.
                        clsEtat vobjEtat = new clsEtat();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vobjEtats.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Error entries set SL_RESULTAT and SL_MESSAGE but leave SL_CODEMESSAGE unset.
                // They are appended after the entries of items already processed. The loop stops
                // at the failing item, so later items contribute nothing.
                clsEtat vobjEtat = new clsEtat();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtats.Add(vobjEtat);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a missing column or a missing table, produces the
                // same shape as a SqlException: appended, "FALSE", exception message, no code.
                clsEtat vobjEtat = new clsEtat();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtats.Add(vobjEtat);
            }
            finally
            {
                // The transaction ends with the negation of the last OR_BOOLEEN held by
                // clsObjetRetour. If SetValue was never reached, because Objets was empty or the
                // first call threw, the value is whatever a newly constructed clsObjetRetour
                // holds.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // The list holds, in order, the entries of every processed item followed by at most
            // one error entry. An empty Objets list yields an empty list.
            return vobjEtats;
        }
        #endregion

        #region edition des etats comptabilite
        /// <summary>
        /// Produces the journal report. After validation, each item is passed with the shared
        /// settings object to clsEditionEtatComptabiliteWSBLL.pvgInsertIntoDatasetEtatJournal. When
        /// the first returned table has rows, the report named ET_NOMETAT in Etats/ET_DOSSIER is
        /// rendered from that DataSet with the item's formula names and values. The rendered URL
        /// comes back in URL_ETAT of an entry coded "00". No rows gives code "99" with "Aucun
        /// enregistrement trouvé".
        /// </summary>
        public List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatJournal(
                                List<clsEditionEtatComptabilite> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatComptabilite> vclsEditionEtatComptabilites = new
                                                        List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vclsEtatcomptables = new
                                                        clsEditionEtatComptabilite();
            // This object is built once and shared by every item's business-layer call. Its
            // OE_PARAM is set to an empty array before the loop, so it carries no per-item values;
            // the item itself is passed next to it.
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee receives both settings before validation and before the connection call.
            // Missing keys leave null in both places.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // Every item is checked before the connection is opened, in this order: clsObjetEnvoi
            // present, TYPEOPERATION, AN_CODEANTENNE, AG_CODEAGENT, ET_DOSSIER, ET_NOMETAT, then
            // equal formula array lengths. The first failure returns a list holding one GNE0001
            // entry whose message names the field.
            foreach (clsEditionEtatComptabilite Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                // Formula names and values are paired by position when rendering, so the two
                // arrays must have the same length. Two names with two values pass; two names with
                // one value fail with GNE0001. A null array throws here, outside the try, so that
                // exception reaches the caller instead of becoming an entry.
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
            }

            // One empty parameter array is set on the shared object before the loop and is never
            // changed per item.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // The connection call sits inside the try, so pvgDeConnectionBase in the finally
                // block runs after it even if connecting throws.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite Item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL clsEditionEtatComptabiliteWSBLL = new clsEditionEtatComptabiliteWSBLL();
                    // A new business-layer object is created per item. The DataSet it returns
                    // replaces dsFacture, so each render uses only the current item's data. The
                    // item carries the antenna, agent and other fields validated above.
                    dsFacture = clsEditionEtatComptabiliteWSBLL.pvgInsertIntoDatasetEtatJournal(
                        clsDonnee,
                        Item, clsObjetEnvoi);
                    // The result list is recreated on every pass. With three valid items all three
                    // reports are rendered, but the returned list holds only the third item's
                    // entry.
                    vclsEditionEtatComptabilites =
                       new List<clsEditionEtatComptabilite>();
                    // Whether anything is rendered depends on the row count of the first table. A
                    // DataSet without tables makes this indexer throw, and the generic catch
                    // reports it with code "99".
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // The folder/name pair is checked before any path is built from it. A pair
                        // resolving outside Etats stops the loop with ArgumentException. The
                        // generic catch turns that into a single "99" entry with message "Chemin
                        // d'état invalide !!!".
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        // This is a virtual path from the application root: ET_DOSSIER "Compta"
                        // gives "~/Etats/Compta". It corresponds to the Etats folder under the
                        // base directory that the check above resolved.
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // RenderReport receives the virtual folder, the report name, an empty file
                        // name, the item's DataSet, empty parameter and extra-DataSet arrays, and
                        // the paired formula arrays. Its string result becomes URL_ETAT of the
                        // entry returned to the caller.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT,
                                        NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.URL_ETAT = UrlFichier;
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        // Success uses code "00" with SL_RESULTAT "TRUE". The report-list loader
                        // above uses "SUCCESS" instead, so callers handling both must accept
                        // either code.
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                    else
                    {
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        // No rows gives code "99" with SL_RESULTAT "FALSE", the same code used for
                        // exceptions. Only SL_MESSAGE separates "no data" from a failure.
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                }
            }
            catch (SqlException ex)
            {
                // On a SqlException the list built so far is discarded and replaced by one "99"
                // entry holding the exception message. A failure on any item hides the outcome of
                // earlier ones, although their reports may already have been rendered.
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            catch (Exception ex)
            {
                // Other exceptions, including the ArgumentException from the path check and a
                // missing first table, produce the same single "99" entry.
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            finally
            {
                // This runs whether the loop completed or an exception was caught. Every call that
                // got past validation therefore also makes the disconnect call.
                clsDonnee.pvgDeConnectionBase();
            }
            // On success the list holds one entry, for the last item. After an error it holds the
            // single error entry. An empty Objets list returns an empty list.
            return vclsEditionEtatComptabilites;
        }

        /// <summary>
        /// Same flow as the journal method, but for the result report. It additionally requires
        /// DATEDEBUT and DATEFIN on the item's own clsObjetEnvoi. It calls
        /// pvgInsertIntoDatasetEtatResultat with clsDonnee, the item and the shared settings
        /// object.
        /// </summary>
        public List<clsEditionEtatComptabilite>
            pvgInsertIntoDatasetEtatResultat(
                               List<clsEditionEtatComptabilite> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatComptabilite> vclsEditionEtatComptabilites =
                                                new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vclsEtatcomptables = new
                                                clsEditionEtatComptabilite();
            // Shared settings object: it carries OE_D and OE_X, then an empty OE_PARAM, and is
            // never filled from any item.
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatComptabilite Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                // The dates are only tested for being non-empty strings; their format and order
                // are not checked, so a start after the end passes. They sit on the item's
                // clsObjetEnvoi, which reaches the business layer only as part of the item.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                // As in the journal method, unequal formula arrays are rejected before connecting,
                // and a null array throws here instead of returning an entry.
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                
            }

            // The empty parameter array is assigned once, before the try, for all items.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet vdsResultat = new DataSet();

            try
            {
                // Inside the try, so the finally block's disconnect runs even if this call throws.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite Item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL clsEditionEtatComptabiliteWSBLL = new
                                                    clsEditionEtatComptabiliteWSBLL();
                    // The returned DataSet replaces vdsResultat on each pass. It feeds both the
                    // row test and the render call for the same item.
                    vdsResultat = clsEditionEtatComptabiliteWSBLL.pvgInsertIntoDatasetEtatResultat(
                        clsDonnee,
                        Item, clsObjetEnvoi);
                    // The list is recreated for each item, so only the last item's entry is
                    // returned when no error occurs.
                    vclsEditionEtatComptabilites =
                       new List<clsEditionEtatComptabilite>();
                    if (vdsResultat.Tables[0].Rows.Count > 0)
                    {
                        // The path check runs first. A rejected pair ends the loop, and the
                        // generic catch replaces the list with a single "99" entry.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // The rendered URL goes to URL_ETAT. The formula arrays validated above
                        // are passed unchanged, paired by index.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT,
                                        NomEtat
                                        , NomFichier
                                        , vdsResultat
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.URL_ETAT = UrlFichier;
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                    else
                    {
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                }
               }
            catch (SqlException ex)
            {
                // Same error shape as the journal method: code "99", the exception text in
                // SL_MESSAGE, and all earlier entries dropped.
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            catch (Exception ex)
            {
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            finally
            {
                // Completes the pairing with the pvgConnectionBase call at the top of the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatComptabilites;
        }

        /// <summary>
        /// Chart-of-accounts report. Validation needs only clsObjetEnvoi, TYPEOPERATION,
        /// ET_DOSSIER, ET_NOMETAT and matching formula arrays. The business-layer call receives
        /// clsDonnee and the shared settings object but not the item. Every item therefore triggers
        /// the same load, and items differ only in the report folder, name and formulas used to
        /// render it.
        /// </summary>
        public List<clsEditionEtatComptabilite>
            pvgInsertIntoDatasetEtatPlancomptable(
                               List<clsEditionEtatComptabilite> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatComptabilite> vclsEditionEtatComptabilites =
                                                new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vclsEtatcomptables = new
                                                clsEditionEtatComptabilite();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatComptabilite Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                // No antenna, agent or date fields are checked here. Apart from the report
                // location and the formulas, nothing from the item is used below.
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
            }

            // OE_PARAM is empty. Since the call below receives only this object besides clsDonnee,
            // no value from the request reaches the data load.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet vdsResultat = new DataSet();

            try
            {
                // The connection call sits inside the try so that the finally block pairs with it
                // in every case.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite Item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL clsEditionEtatComptabiliteWSBLL = new
                                                    clsEditionEtatComptabiliteWSBLL();
                    // Called once per item with the same arguments each time. N valid items make N
                    // identical calls, and only Item's folder, name and formulas differ between
                    // the renders.
                    vdsResultat = clsEditionEtatComptabiliteWSBLL.pvgInsertIntoDatasetEtatPlancomptable(
                        clsDonnee,
                        clsObjetEnvoi);
                    vclsEditionEtatComptabilites =
                       new List<clsEditionEtatComptabilite>();
                    // An empty first table skips rendering and yields a "99" entry for this item.
                    if (vdsResultat.Tables[0].Rows.Count > 0)
                    {
                        // Checks ET_DOSSIER and ET_NOMETAT before the virtual path is built. The
                        // ArgumentException on failure is reported by the generic catch.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // Renders from the loaded DataSet. The returned string becomes URL_ETAT of
                        // a "00" entry.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT,
                                        NomEtat
                                        , NomFichier
                                        , vdsResultat
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.URL_ETAT = UrlFichier;
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                    else
                    {
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A SqlException from connecting or loading becomes the only entry returned.
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            catch (Exception ex)
            {
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            finally
            {
                // Always paired with the pvgConnectionBase call at the top of the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatComptabilites;
        }

        /// <summary>
        /// Collective-account variant of the chart-of-accounts report, with identical validation
        /// and flow. Data comes from pvgInsertIntoDatasetEtatPlancomptableCompteCollectif, which
        /// also receives only clsDonnee and the shared settings object.
        /// </summary>
        public List<clsEditionEtatComptabilite>
            pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(
                               List<clsEditionEtatComptabilite> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatComptabilite> vclsEditionEtatComptabilites =
                                                new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vclsEtatcomptables = new
                                                clsEditionEtatComptabilite();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // Validation stops at the first item missing clsObjetEnvoi, TYPEOPERATION, ET_DOSSIER
            // or ET_NOMETAT, or having unequal formula arrays. It returns one GNE0001 entry naming
            // the field.
            foreach (clsEditionEtatComptabilite Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatcomptables = new clsEditionEtatComptabilite();
                    vclsEtatcomptables.clsResultat = new clsResultat();
                    vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatcomptables.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    return vclsEditionEtatComptabilites;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet vdsResultat = new DataSet();

            try
            {
                // Connection setup inside the try; the finally block disconnects in every case.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite Item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL clsEditionEtatComptabiliteWSBLL = new
                                                    clsEditionEtatComptabiliteWSBLL();
                    // The same arguments are passed for every item, so per-item differences appear
                    // only in the report file and the formulas.
                    vdsResultat = clsEditionEtatComptabiliteWSBLL.pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(
                        clsDonnee,
                        clsObjetEnvoi);
                    // The list restarts on each item, so the caller receives only the last item's
                    // outcome.
                    vclsEditionEtatComptabilites =
                       new List<clsEditionEtatComptabilite>();
                    if (vdsResultat.Tables[0].Rows.Count > 0)
                    {
                        // The folder and name are confined to the Etats directory before the
                        // virtual path is built from them.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // The string returned by the renderer is passed back unchanged in
                        // URL_ETAT.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , vdsResultat
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.URL_ETAT = UrlFichier;
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                    else
                    {
                        vclsEtatcomptables = new clsEditionEtatComptabilite();
                        vclsEtatcomptables.clsResultat = new clsResultat();
                        vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatcomptables.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Database errors replace the list with one "99" entry holding the SqlException
                // message.
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            catch (Exception ex)
            {
                // Other exceptions, including the ArgumentException from the path check, produce
                // the same single "99" entry.
                vclsEtatcomptables = new clsEditionEtatComptabilite();
                vclsEtatcomptables.clsResultat = new clsResultat();
                vclsEtatcomptables.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatcomptables.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatcomptables.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatComptabilites = new
                                    List<clsEditionEtatComptabilite>();
                vclsEditionEtatComptabilites.Add(vclsEtatcomptables);
            }
            finally
            {
                // Disconnects whether the loop completed or an exception was caught.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatComptabilites;
        }
        #endregion

        #region caisse
        /// <summary>
        /// fet la fiche de suivi de compte par date
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFichedeSuivi(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Builds the account follow-up sheet for a date range. Validation requires, in order:
            // clsObjetEnvoi, TYPEOPERATION, AN_CODEANTENNE, AG_CODEAGENT, AC_CODEACTEUR,
            // CO_CODECOMPTE, DATEDEBUT, DATEFIN, ET_DOSSIER, ET_NOMETAT and equal formula array
            // lengths. Result codes match the other report methods: "00" with a URL, "99" for no
            // rows or errors, GNE0001 for validation.
            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // All items are validated before the connection. The first failing item returns a
            // one-entry GNE0001 list naming the missing field.
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                // Among the caisse-type report methods, only this one requires the actor and
                // account codes.
                if (String.IsNullOrEmpty(Item.AC_CODEACTEUR))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AC_CODEACTEUR";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.CO_CODECOMPTE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! CO_CODECOMPTE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                // Both dates only need to be non-empty strings; this method does not parse or
                // compare them.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            // The shared settings object gets an empty parameter array, and dsFacture starts as a
            // new, empty DataSet.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // Connection setup inside the try, paired with the disconnect in finally.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    // The list is reset for each item, so only the last item's entry reaches the
                    // caller.
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // Virtual report folder under ~/Etats, for example "~/Etats/Caisse" for
                        // ET_DOSSIER "Caisse".
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // Same arguments as the other render calls: an empty file name, empty
                        // parameter and extra-data arrays, and formula names and values paired by
                        // index.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        // Success entry: code "00", SL_RESULTAT "TRUE", and the renderer's string
                        // in URL_ETAT.
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // Errors replace the list with a single "99" entry carrying the exception message.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects on every path that entered the try.
                clsDonnee.pvgDeConnectionBase();
            }
            // Holds one entry: the last item's outcome or the error entry.
            return vclsEditionEtatCaisses;
        }

        /// <summary>
        /// imprime une fiche
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFacture(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Prints one invoice. Validation requires clsObjetEnvoi, TYPEOPERATION,
            // FA_CODEFACTURATION, ET_DOSSIER, ET_NOMETAT and equal formula arrays, with no
            // antenna, agent or date fields. Each item goes, with the shared settings object, to
            // clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatFacture. A non-empty first table
            // is rendered into the report the caller named.
            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                // FA_CODEFACTURATION is the only record selector checked. It reaches the business
                // layer inside the item, since the shared object's OE_PARAM is empty.
                if (String.IsNullOrEmpty(Item.FA_CODEFACTURATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! FA_CODEFACTURATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // The connection call runs inside the try so that the finally block always pairs
                // with it.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    // The DataSet returned for this item replaces dsFacture before the row test
                    // and the render.
                    dsFacture = clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatFacture(
                        clsDonnee,
                        Item,
                       clsObjetEnvoi);
                    // The list restarts for each item; the caller gets the last item's entry.
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // The check comes after the local strings are built but before
                        // RenderReport, the only step that uses them. A rejected pair therefore
                        // renders nothing and ends in the generic catch with code "99".
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        // Argument order matches the other report methods: virtual folder, report
                        // name, empty file name, data, empty parameter and extra-data arrays, then
                        // formula names and values.
                        UrlFichier = CrystalReport.RenderReport(URL_ETAT, NomEtat, NomFichier, dsFacture, lstParam, lstrptData, Item.vappNomFormule, Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // A SqlException leaves only this "99" entry in the returned list.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects whether the loop completed or failed.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatCaisses;
        }
        #endregion

        #region Bulletin
        /// <summary>
        /// Prints a bulletin. Validation requires clsObjetEnvoi, TYPEOPERATION, id_examen,
        /// se_codessission, id_utilisateur, ET_DOSSIER, ET_NOMETAT and equal formula arrays. Data
        /// comes from clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatBulletin. The report
        /// actually rendered is named by the FB_NOM column of the first returned row, not by the
        /// ET_NOMETAT the caller sent.
        /// </summary>
        public List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatBulletin(
                               List<clsEditionEtatBulletin> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatBulletin> vclsEditionEtatBulletins = new
                                                List<clsEditionEtatBulletin>();
            clsEditionEtatBulletin vclsEtatFacture = new clsEditionEtatBulletin();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatBulletin Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                // The three identifiers are checked only for being non-empty strings. They reach
                // the business layer inside the item.
                if (String.IsNullOrEmpty(Item.id_examen))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! id_examen";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.se_codessission))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! se_codessission";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.id_utilisateur))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! id_utilisateur";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // The connection call sits inside the try so the finally block disconnects in
                // every case.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatBulletin Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    // The caisse business-layer class also serves bulletins. It receives
                    // clsDonnee, the item and the shared settings object.
                    dsFacture = clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatBulletin(
                        clsDonnee,
                        Item,
                       clsObjetEnvoi);
                    vclsEditionEtatBulletins = new List<clsEditionEtatBulletin>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is used, because the loop breaks after one pass. If
                        // the rows have FB_NOM "A.rpt" then "B.rpt", "A.rpt" is rendered. The
                        // value overwrites ET_NOMETAT on the item held in Objets. A table without
                        // an FB_NOM column throws ArgumentException, which the generic catch
                        // reports.
                        foreach (DataRow dr in dsFacture.Tables[0].Rows)
                        {
                            Item.ET_NOMETAT = dr["FB_NOM"].ToString();
                            break;
                        }
                        // The check runs after the overwrite, so it validates the name taken from
                        // FB_NOM, which is the name actually rendered. A name from the data that
                        // resolves outside Etats is rejected like one from the request.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // Renders the FB_NOM report from the same DataSet that supplied the name.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatBulletin();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatBulletin();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // Errors discard any earlier entry and return this single "99" entry.
                vclsEtatFacture = new clsEditionEtatBulletin();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatBulletins = new
                                    List<clsEditionEtatBulletin>();
                vclsEditionEtatBulletins.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatBulletin();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatBulletins = new
                                    List<clsEditionEtatBulletin>();
                vclsEditionEtatBulletins.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects on every path that entered the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatBulletins;
        }

        /// <summary>
        /// edition résultat de test
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatResultatTest(
                               List<clsEditionEtatBulletin> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Test-result report. It follows the bulletin method's flow, with ts_codeTest and
            // id_utilisateur as the required identifiers and pvgInsertIntoDatasetEtatResultatTest
            // as the data source. The rendered report name again comes from FB_NOM of the first
            // returned row.
            List<clsEditionEtatBulletin> vclsEditionEtatBulletins =
                                            new List<clsEditionEtatBulletin>();
            clsEditionEtatBulletin vclsEtatFacture = new clsEditionEtatBulletin();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatBulletin Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                // ts_codeTest takes the place of the exam and session codes required by the
                // bulletin method.
                if (String.IsNullOrEmpty(Item.ts_codeTest))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ts_codeTest";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.id_utilisateur))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! id_utilisateur";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatBulletin Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    // Loaded per item, with the item and the shared settings object.
                    dsFacture = clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatResultatTest(
                        clsDonnee,
                        Item,
                    clsObjetEnvoi);
                    vclsEditionEtatBulletins = new List<clsEditionEtatBulletin>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // The first row's FB_NOM overwrites ET_NOMETAT. The ET_NOMETAT sent by the
                        // caller only had to be non-empty to pass validation and is never rendered
                        // when rows exist.
                        foreach (DataRow dr in dsFacture.Tables[0].Rows)
                        {
                            Item.ET_NOMETAT = dr["FB_NOM"].ToString();
                            break;
                        }
                        // Checked after the overwrite, so the validated name is the one rendered.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // Renders with the data-supplied name and the caller's formulas; the
                        // resulting string becomes URL_ETAT.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatBulletin();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatBulletin();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // Error handling matches the other methods: one "99" entry, with earlier entries
                // dropped.
                vclsEtatFacture = new clsEditionEtatBulletin();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatBulletins = new
                                    List<clsEditionEtatBulletin>();
                vclsEditionEtatBulletins.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatBulletin();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatBulletins = new
                                    List<clsEditionEtatBulletin>();
                vclsEditionEtatBulletins.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects whether the loop completed or an exception was caught.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatBulletins;
        }

        /// <summary>
        /// edition relevé de compte
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatReleve(
                               List<clsEditionEtatBulletin> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Account statement. Requires clsObjetEnvoi, TYPEOPERATION, DATEDEBUT, DATEFIN,
            // ET_DOSSIER, ET_NOMETAT and equal formula arrays. Each item is then loaded through
            // pvgInsertIntoDatasetEtatReleve and rendered under the report name the caller sent,
            // with no FB_NOM substitution.
            List<clsEditionEtatBulletin> vclsEditionEtatBulletins =
                                            new List<clsEditionEtatBulletin>();
            clsEditionEtatBulletin vclsEtatFacture = new clsEditionEtatBulletin();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatBulletin Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                // Both dates must be present on the item's clsObjetEnvoi. No antenna or agent code
                // is needed for this report.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatBulletin();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    return vclsEditionEtatBulletins;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatBulletin Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    // The statement data is loaded with the item and the shared settings object.
                    dsFacture = clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatReleve(
                        clsDonnee,
                        Item,
                         clsObjetEnvoi);
                    vclsEditionEtatBulletins = new List<clsEditionEtatBulletin>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // Path check on the caller's ET_DOSSIER and ET_NOMETAT before rendering.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // The rendered string becomes URL_ETAT of a "00" entry, replacing any
                        // entry from an earlier item.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatBulletin();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatBulletin();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatBulletins.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // A SqlException replaces the list with one "99" entry.
                vclsEtatFacture = new clsEditionEtatBulletin();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatBulletins = new
                                    List<clsEditionEtatBulletin>();
                vclsEditionEtatBulletins.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatBulletin();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatBulletins = new
                                    List<clsEditionEtatBulletin>();
                vclsEditionEtatBulletins.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects on every path that entered the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatBulletins;
        }
        #endregion

        #region Autres etats
        /// <summary>
        /// imprime les autres états
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAutres(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Prints other reports. Validation requires, in order: clsObjetEnvoi, TYPEOPERATION,
            // AN_CODEANTENNE, AG_CODEAGENT, DATEDEBUT, DATEFIN, ET_DOSSIER, ET_NOMETAT and equal
            // formula arrays. The first failing item returns one GNE0001 entry before any
            // connection is made.
            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                // Antenna and agent codes are required here, unlike the statement and bulletin
                // methods.
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                
                // The date strings only need to be non-empty.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            // An empty parameter array and an empty DataSet are prepared before the try.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // Connection setup inside the try, so the finally block disconnects in every case.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // Virtual folder built from ET_DOSSIER under ~/Etats.
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // Errors collapse the result to one "99" entry with the exception message.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects whether the loop completed or failed.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatCaisses;
        }

        /// <summary>
        /// Édition d'un guide de répartition
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatGuideRepartition(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Distribution-guide report. It has the same required fields as the other-reports
            // method (antenna, agent, both dates, report folder and name, equal formula arrays)
            // and the same result codes: "00", "99" and GNE0001.
            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                
                // DATEDEBUT and DATEFIN are read from the item's own clsObjetEnvoi and need only
                // be non-empty.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // Connection setup inside the try, paired with the disconnect in finally.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // Virtual report folder under ~/Etats, built from the validated
                        // ET_DOSSIER.
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // A SqlException replaces the list with one "99" entry.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects on every path that entered the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatCaisses;
        }

        /// <summary>
        /// Édition de l'avancement des travaux
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAvancementDesTraveaux(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            // Work-progress report. Its validation order and result codes are identical to the
            // distribution-guide method.
            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                
                // Dates must be non-empty on the item's clsObjetEnvoi; nothing else about them is
                // checked.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // Connection setup inside the try so the finally block always pairs with it.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        // Success entry: code "00" and the renderer's string in URL_ETAT.
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                // Any other exception also yields a single "99" entry with its message.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects whether the loop completed or an exception was caught.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatCaisses;
        }
        #endregion

        #region FACTURATION
        /// <summary>
        /// Invoicing list report. It uses the same validation set as the other caisse-list reports:
        /// antenna, agent, both dates, report folder and name, and equal formula arrays.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgChargerDansDataSetFacturatipnListe(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                // Both dates are required on the item's clsObjetEnvoi and are only tested for
                // emptiness.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // Connection setup inside the try, paired with the disconnect in finally.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        // Success entry: code "00", SL_RESULTAT "TRUE", and the URL from the
                        // renderer.
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // Errors replace the list with one "99" entry carrying the exception message.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects on every path that entered the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatCaisses;
        }
        #endregion

        #region rapport stock etat
        /// <summary>
        /// Stock situation report. Its required fields and result codes are the same as the
        /// invoicing list.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgChargerDansDataSetSituationStock(
                               List<clsEditionEtatCaisse> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatCaisse> vclsEditionEtatCaisses = new
                                                List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vclsEtatFacture = new clsEditionEtatCaisse();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatCaisse Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AN_CODEANTENNE";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                // The date range must be present as non-empty strings on the item's clsObjetEnvoi.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatCaisse();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    return vclsEditionEtatCaisses;
                }
            }

            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                // Connection setup inside the try so the finally block always pairs with it.
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse Item in Objets)
                {
                    clsEditionEtatCaisseWSBLL clsEditionEtatCaisseWSBLL = new
                                                    clsEditionEtatCaisseWSBLL();
                    vclsEditionEtatCaisses = new List<clsEditionEtatCaisse>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        // Success entry with code "00" and the rendered URL.
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatCaisse();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatCaisses.Add(vclsEtatFacture);
                    }
                }

            }
            catch (SqlException ex)
            {
                // A SqlException leaves only this "99" entry in the returned list.
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatCaisse();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatCaisses = new
                                    List<clsEditionEtatCaisse>();
                vclsEditionEtatCaisses.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects whether the loop completed or failed.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclsEditionEtatCaisses;
        }
        #endregion

        #region etat etablissement
        /// <summary>
        /// Establishment report. Validation requires clsObjetEnvoi, TYPEOPERATION, AG_CODEAGENT,
        /// both dates, ET_DOSSIER, ET_NOMETAT and equal formula arrays. ET_CODEETABLISSEMENT is
        /// also required when TYPEOPERATION is "ANT". Data comes from
        /// clsEditionEtatEtablissementWSBLL.pvgInsertIntoDatasetEtatEtablissement, followed by the
        /// path check and rendering.
        /// </summary>
        public List<clsEditionEtatEtablissement> pvgInsertIntoDatasetEtatEtablissement(
                               List<clsEditionEtatEtablissement> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatEtablissement> vclclsEditionEtatEtablissements = new
                                                List<clsEditionEtatEtablissement>();
            clsEditionEtatEtablissement vclsEtatFacture = new clsEditionEtatEtablissement();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatEtablissement Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                // ET_CODEETABLISSEMENT is required only when TYPEOPERATION is exactly "ANT". With
                // "ANT" and an empty code, the call fails with GNE0001. With any other value, an
                // empty code passes, including "ant", because == on strings is ordinal and
                // case-sensitive.
                if (String.IsNullOrEmpty(Item.ET_CODEETABLISSEMENT) && Item.clsObjetEnvoi.TYPEOPERATION == "ANT")
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                // AG_CODEAGENT is required whatever the operation type. No antenna code is checked
                // in this method.
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatEtablissement();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    return vclclsEditionEtatEtablissements;
                }
            }

            // Empty parameter array on the shared settings object, set once before the try.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatEtablissement Item in Objets)
                {
                    clsEditionEtatEtablissementWSBLL clsEditionEtatEtablissementWSBLL = new
                                                    clsEditionEtatEtablissementWSBLL();
                    // Loads the establishment data with clsDonnee, the item and the shared
                    // settings object.
                    dsFacture = clsEditionEtatEtablissementWSBLL.pvgInsertIntoDatasetEtatEtablissement(
                        clsDonnee,
                        Item, clsObjetEnvoi);
                    // The list is recreated per item, so only the last item's entry is returned.
                    vclclsEditionEtatEtablissements = new List<clsEditionEtatEtablissement>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // Folder and name are confined to Etats before the virtual path is built.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // Renders the caller-named report; the returned string becomes URL_ETAT.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatEtablissement();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatEtablissement();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Errors collapse the result to one "99" entry.
                vclsEtatFacture = new clsEditionEtatEtablissement();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclclsEditionEtatEtablissements = new
                                    List<clsEditionEtatEtablissement>();
                vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                vclsEtatFacture = new clsEditionEtatEtablissement();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclclsEditionEtatEtablissements = new
                                    List<clsEditionEtatEtablissement>();
                vclclsEditionEtatEtablissements.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects on every path that entered the try.
                clsDonnee.pvgDeConnectionBase();
            }
            return vclclsEditionEtatEtablissements;
        }
        #endregion
        #region edition etat ArticlePrestation
        /// <summary>
        /// Article/service report. Validation requires clsObjetEnvoi, TYPEOPERATION, AG_CODEAGENT,
        /// both dates, ET_DOSSIER, ET_NOMETAT and equal formula arrays. Data comes from
        /// clsEditionEtatArticlePrestationWSBLL and is rendered after the path check.
        /// </summary>
        public List<clsEditionEtatArticlePrestation> pvgInsertIntoDatasetEtatArticlePrestation(
                               List<clsEditionEtatArticlePrestation> Objets)
        {
            //' Déclaration des variables
            List<clsObjetRetour> ObjRetours = new List<clsObjetRetour>();

            List<clsEditionEtatArticlePrestation> vclsEditionEtatArticlePrestations = new
                                                List<clsEditionEtatArticlePrestation>();
            clsEditionEtatArticlePrestation vclsEtatFacture = new clsEditionEtatArticlePrestation();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            foreach (clsEditionEtatArticlePrestation Item in Objets)
            {
                if (Item.clsObjetEnvoi == null )
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }

                // AG_CODEAGENT is the only organisational code required here; no antenna code is
                // checked.
                if (String.IsNullOrEmpty(Item.AG_CODEAGENT))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! AG_CODEAGENT";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEDEBUT))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEDEBUT";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.DATEFIN))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! DATEFIN";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
                if (String.IsNullOrEmpty(Item.ET_DOSSIER))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_DOSSIER";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
                if (String.IsNullOrEmpty(Item.ET_NOMETAT))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! ET_NOMETAT";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
                if (!(Item.vappNomFormule.Length == Item.vappValeurFormule.Length))
                {
                    vclsEtatFacture = new clsEditionEtatArticlePrestation();
                    vclsEtatFacture.clsResultat = new clsResultat();
                    vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                    vclsEtatFacture.clsResultat.SL_MESSAGE =
                        "Saisie obligatoire !!! vappNomFormule";
                    vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    return vclsEditionEtatArticlePrestations;
                }
            }

            // The shared settings object gets an empty parameter array, so item values reach the
            // business layer only through the item.
            String[] ClsParam = new String[0];
            clsObjetEnvoi.OE_PARAM = ClsParam;
            DataSet dsFacture = new DataSet();

            try
            {
                clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatArticlePrestation Item in Objets)
                {
                    clsEditionEtatArticlePrestationWSBLL clsEditionEtatArticlePresWSBLL = new
                                                    clsEditionEtatArticlePrestationWSBLL();
                    // A new business-layer object per item. Its DataSet replaces dsFacture before
                    // the row test.
                    dsFacture = clsEditionEtatArticlePresWSBLL.pvgInsertIntoDatasetEtatArticlePrestation(
                        clsDonnee,
                        Item, clsObjetEnvoi);
                    // The list restarts for each item; the caller receives only the last item's
                    // outcome.
                    vclsEditionEtatArticlePrestations = new List<clsEditionEtatArticlePrestation>();
                    if (dsFacture.Tables[0].Rows.Count > 0)
                    {
                        // The path check runs before rendering. Its ArgumentException ends the
                        // loop in the generic catch.
                        pvgControlerCheminEtat(Item.ET_DOSSIER, Item.ET_NOMETAT);
                        String URL_ETAT = "~/Etats/" + Item.ET_DOSSIER;
                        String NomEtat = Item.ET_NOMETAT;
                        String NomFichier = "";
                        String UrlFichier = "";
                        String[] lstParam = new String[0];
                        DataSet[] lstrptData = new DataSet[0];
                        // Formula names and values, validated to equal length, are passed by
                        // index. The returned string becomes URL_ETAT.
                        UrlFichier = CrystalReport.RenderReport(
                                        URL_ETAT
                                        , NomEtat
                                        , NomFichier
                                        , dsFacture
                                        , lstParam
                                        , lstrptData
                                        , Item.vappNomFormule
                                        , Item.vappValeurFormule);
                        vclsEtatFacture = new clsEditionEtatArticlePrestation();
                        vclsEtatFacture.URL_ETAT = UrlFichier;
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "00";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "TRUE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Opération réalisée avec succès !!!";
                        vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    }
                    else
                    {
                        vclsEtatFacture = new clsEditionEtatArticlePrestation();
                        vclsEtatFacture.clsResultat = new clsResultat();
                        vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                        vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                        vclsEtatFacture.clsResultat.SL_MESSAGE =
                            "Aucun enregistrement trouvé !!!";
                        vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A SqlException replaces the list with one "99" entry holding its message.
                vclsEtatFacture = new clsEditionEtatArticlePrestation();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatArticlePrestations = new
                                    List<clsEditionEtatArticlePrestation>();
                vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
            }
            catch (Exception ex)
            {
                // Other exceptions, including a rejected report path, produce the same single "99"
                // entry.
                vclsEtatFacture = new clsEditionEtatArticlePrestation();
                vclsEtatFacture.clsResultat = new clsResultat();
                vclsEtatFacture.clsResultat.SL_CODEMESSAGE = "99";
                vclsEtatFacture.clsResultat.SL_MESSAGE = ex.Message;
                vclsEtatFacture.clsResultat.SL_RESULTAT = "FALSE";
                vclsEditionEtatArticlePrestations = new
                                    List<clsEditionEtatArticlePrestation>();
                vclsEditionEtatArticlePrestations.Add(vclsEtatFacture);
            }
            finally
            {
                // Disconnects whether the loop completed or an exception was caught.
                clsDonnee.pvgDeConnectionBase();
            }
            // Returns one entry on the normal path, or the single error entry after a caught
            // exception.
            return vclsEditionEtatArticlePrestations;
        }
        #endregion

    }
}
