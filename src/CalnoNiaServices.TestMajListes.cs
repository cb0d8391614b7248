/*
 * Exposes three service operations on test records: one writes a batch of tests, and two read
 * lists of tests, the second of which also returns a per-student identifier. Each operation copies
 * the OE_D and OE_X application settings into the shared clsDonnee instance, sets the thread
 * culture to fr-FR, and checks every input item before any transaction is opened. It then starts a
 * transaction on clsDonnee, calls a TelnoVex.WSBLL.clsTestWSBLL method once per item, turns each
 * outcome into DTO clsTest objects carrying a clsResultat status, and ends the transaction in a
 * finally block. Status codes are GNE0001 for a missing input, GNE0280 when nothing comes back,
 * and SUCCESS otherwise; caught exceptions carry only FALSE and the exception message.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;
using TelnoVex.BOJ;
using System.Configuration;
using clsTest = TelnoVex.DTO.clsTest;
using Common = TelnoVex.DTO.Common;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Enregistre ou modifie un test
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsTest pvgMajTest(List<clsTest> Objets)
        {

            // Writes a batch of tests in one transaction and returns a single status object. Every
            // item is checked first, so a bad item anywhere in the list stops the call before any
            // database work. After the write loop, the returned object is the last entry appended
            // to clsTests. clsObjetRetour is declared before the try because the finally block
            // reads it again.
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();

            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is instance state shared by every operation in this class and handed to
            // each BLL call as this.clsDonnee. It is overwritten on each request with the same two
            // settings.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;


            // Collects status entries. The validation loop returns its first entry, and the write
            // loop appends one entry per successful item.
            List<clsTest> clsTests = new List<clsTest>();

            // fr-FR governs every DateTime.Parse and Double.Parse below. Dates are read in
            // day/month/year order and decimals need a comma, so '12,5' becomes 12.5.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = culture;


            // Validation pass. A null Objets list throws here, outside the try, so no transaction
            // is opened and no status object is returned. An empty list skips both loops and
            // reaches the fallback return at the end.
            foreach (clsTest clsTest in Objets)
            {
                // Each check returns at once with a single GNE0001 entry naming the missing field.
                // clsTests is still empty at this point, so clsTests[0] is always that new entry.
                // Items that passed earlier are not written.
                if (clsTest.clsObjetEnvoi == null)
                {

                    // A fresh result object is built for each failure, so none of the input item's
                    // fields are echoed back to the caller.
                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }



                // TYPEOPERATION selects which fields are required below. "1" and "2" need
                // ts_codeTest, "0" and "1" need all the descriptive fields, and any other
                // non-empty value passes with no field checks.
                if (string.IsNullOrEmpty(clsTest.clsObjetEnvoi.TYPEOPERATION))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }




                // For "0" the code may be empty, so an item with TYPEOPERATION "0" and no
                // ts_codeTest passes. An item with "2" needs only ts_codeTest, which is checked
                // here.
                if (string.IsNullOrEmpty(clsTest.ts_codeTest) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "1") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "2")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                // From here on every check applies only to TYPEOPERATION "0" or "1". The checks
                // run in field order, so an item missing both id_niveau and id_matiere reports
                // only id_niveau.
                if (string.IsNullOrEmpty(clsTest.id_niveau) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau ou top_secondaire ou top_superieur";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.id_matiere) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_matiere";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.id_serie) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_serie";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.id_utilisateur) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.ts_libelleTest) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_libelleTest";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                // Only emptiness is checked here. A non-empty value that DateTime.Parse cannot
                // read under fr-FR passes validation, then fails inside the try and comes back as
                // a FALSE entry carrying the parse error's message.
                if (string.IsNullOrEmpty(clsTest.ts_datePublication) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_datePublication";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                // ts_ordreAffichage is later parsed with int.Parse, so a value such as '2,5'
                // passes this check but throws during the write loop.
                if (string.IsNullOrEmpty(clsTest.ts_ordreAffichage) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_ordreAffichage";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.ts_points) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_points";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.ts_statutTest) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_statutTest";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.ts_descriptionTest) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_descriptionTest";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                // ts_prix, ts_nbrequestin and ts_duree are later parsed with Double.Parse; at this
                // point they only have to be non-empty.
                if (string.IsNullOrEmpty(clsTest.ts_prix) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_prix";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.ts_nbrequestin) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_nbrequestin";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

                if (string.IsNullOrEmpty(clsTest.ts_duree) && ((clsTest.clsObjetEnvoi.TYPEOPERATION == "0") || (clsTest.clsObjetEnvoi.TYPEOPERATION == "1")))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_duree";
                    clsTests.Add(clsTestExeption);
                    return clsTests[0];

                }

            }

            // Set only by the catch blocks. It makes the transaction-ending call in finally
            // receive true even when clsObjetRetour.OR_BOOLEEN was left true by an earlier item,
            // because that call passes !OR_BOOLEEN || vlbEchec.
            bool vlbEchec = false;

            try
            {

                // On démarre la transaction

                clsDonnee.pvgDemarrerTransaction();


                // Second pass over the same validated items. Each item is copied into a BOJ
                // clsTest and sent to pvgMiseajour in turn, all inside one transaction. An
                // exception on item n skips the remaining items and lands in a catch after n-1
                // success entries.
                foreach (var objet in Objets)
                {

                    // On instancie l'objet
                    clsObjetEnvoi = new clsObjetEnvoi();

                    // On appelle le BLL
                    var clsTestWSBLL = new TelnoVex.WSBLL.clsTestWSBLL();

                    // clsObjetEnvoi has just been replaced by a new instance with no fields set in
                    // this method, so pvgMiseajour receives the operation type only through
                    // TestBOJ.TYPEOPERATION.
                    var TestBOJ = new TelnoVex.BOJ.clsTest();

                    // Fields are copied one by one from the DTO to the BOJ class. String fields
                    // pass through unchanged, including an empty ts_codeTest when TYPEOPERATION is
                    // "0".
                    TestBOJ.ts_codeTest = objet.ts_codeTest;
                    TestBOJ.id_niveau = objet.id_niveau;
                    TestBOJ.id_matiere = objet.id_matiere;
                    TestBOJ.id_serie = objet.id_serie;
                    TestBOJ.ts_libelleTest = objet.ts_libelleTest;
                    TestBOJ.ts_points = objet.ts_points;
                    TestBOJ.ts_statutTest = objet.ts_statutTest;
                    TestBOJ.ts_descriptionTest = objet.ts_descriptionTest;
                    TestBOJ.id_utilisateur = objet.id_utilisateur;
                    // Empty strings map to default(DateTime) or 0. These defaults can only reach
                    // the BLL for TYPEOPERATION values other than "0" and "1", since those two
                    // require every one of these fields. Non-empty values are parsed under fr-FR,
                    // and a parse failure jumps to the general catch.
                    TestBOJ.ts_datePublication = string.IsNullOrEmpty(objet.ts_datePublication) ? default(DateTime) : DateTime.Parse(objet.ts_datePublication);
                    TestBOJ.ts_ordreAffichage = string.IsNullOrEmpty(objet.ts_ordreAffichage) ? 0 : int.Parse(objet.ts_ordreAffichage);
                    TestBOJ.ts_prix = string.IsNullOrEmpty(objet.ts_prix) ? 0 : Double.Parse(objet.ts_prix);
                    TestBOJ.ts_nbrequestin = string.IsNullOrEmpty(objet.ts_nbrequestin) ? 0 : Double.Parse(objet.ts_nbrequestin);
                    TestBOJ.ts_duree = string.IsNullOrEmpty(objet.ts_duree) ? 0 : Double.Parse(objet.ts_duree);



                    // Read from the input item rather than from the fresh clsObjetEnvoi, which has
                    // no TYPEOPERATION set.
                    TestBOJ.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;

                    // On effectue le traitement
                    clsObjetRetour.SetValue(true, clsTestWSBLL.pvgMiseajour(this.clsDonnee, TestBOJ, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Si tout c'est bien passé, l'exception n'est pas levée
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // One success entry is appended per item whose call left OR_BOOLEEN true.
                        // The method returns only the last entry, so for three successful items
                        // the caller sees a single SUCCESS object.
                        var clsTestResultat = new TelnoVex.DTO.clsTest();
                        clsTestResultat.clsResultat = new Common.clsResultat();
                        clsTestResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsTestResultat.clsResultat.SL_RESULTAT = "TRUE";
                        clsTestResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsTests.Add(clsTestResultat);
                    }

                }



            }
            catch (System.Data.SqlClient.SqlException clsSqlException)
            {
                // The SQL catch and the general catch build the same entry: SL_RESULTAT FALSE, the
                // exception message, and no SL_CODEMESSAGE. This entry is appended last, so it is
                // what the method returns, even if earlier items produced success entries.
                vlbEchec = true;
                var clsTestExeption = new TelnoVex.DTO.clsTest();
                clsTestExeption.clsResultat = new Common.clsResultat();
                clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                clsTestExeption.clsResultat.SL_MESSAGE = clsSqlException.Message;
                clsTests.Add(clsTestExeption);
            }
            catch (Exception clsException)
            {
                // Catches everything else, including FormatException from the parses above and
                // anything thrown by pvgDemarrerTransaction, which is also inside the try.
                vlbEchec = true;
                var clsTestExeption = new TelnoVex.DTO.clsTest();
                clsTestExeption.clsResultat = new Common.clsResultat();
                clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                clsTestExeption.clsResultat.SL_MESSAGE = clsException.Message;
                clsTests.Add(clsTestExeption);
            }
            finally
            {

                // On ferme dans tous les cas la transaction
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbEchec);
            }


            // Returns the last appended entry: the final success, or the exception entry if a
            // catch ran. For example, two items where the second throws give [SUCCESS, FALSE], and
            // the FALSE entry is returned. When Objets is empty, neither loop adds anything and
            // the GNE0001 'Objets' entry is built here instead.
            return clsTests.Count > 0 ? clsTests[clsTests.Count - 1] : new clsTest { clsResultat = new Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };


        }


        /// <summary>
        /// Liste des tests
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsTest> pvgListeTest(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {

            // Reads test lists. Each input item's OE_PARAM is passed to pvgChargerDansDataSet, and
            // the rows from every item are appended to one result list in input order. Unlike
            // pvgMajTest, the whole list is returned, so SUCCESS rows, GNE0280 entries and a
            // trailing exception entry can appear together.
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();

            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;


            List<clsTest> clsTests = new List<clsTest>();

            // Here fr-FR controls how decimal column values are turned into strings and parsed
            // back in the row mapping below.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = culture;


            // Only the envelope of each item is checked. The first item with a null clsObjetEnvoi
            // or an empty TYPEOPERATION returns a one-entry list, and TYPEOPERATION is not used
            // afterwards. A null Objets list throws here before any transaction starts.
            foreach (DTO.Common.clsObjetEnvoiListe clsTest in Objets)
            {
                if (clsTest.clsObjetEnvoi == null)
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsTests.Add(clsTestExeption);
                    return clsTests;

                }



                if (string.IsNullOrEmpty(clsTest.clsObjetEnvoi.TYPEOPERATION))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsTests.Add(clsTestExeption);
                    return clsTests;

                }

            }


            try
            {

                // On démarre la transaction

                clsDonnee.pvgDemarrerTransaction();

                // Each item gets a fresh clsObjetEnvoi whose only field set here is OE_PARAM. That
                // object does not carry OE_D or OE_X; those values reach the BLL through
                // clsDonnee.
                foreach (var objet in Objets)
                {

                    // On instancie l'objet
                    clsObjetEnvoi = new clsObjetEnvoi();

                    // On appelle le BLL
                    var clsTestWSBLL = new TelnoVex.WSBLL.clsTestWSBLL();


                    // On paramètre l'objet
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;


                    // On effectue le traitement
                    clsObjetRetour.SetValue(true, clsTestWSBLL.pvgChargerDansDataSet(this.clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Si tout c'est bien passé, l'exception n'est pas levée
                    if (clsObjetRetour.OR_BOOLEEN)
                    {

                        // Only the first table of the returned DataSet is read. Each row becomes
                        // one SUCCESS entry, and an empty table adds a single GNE0280 entry for
                        // that item. For example, two items where the first matches three rows and
                        // the second none give four entries.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            // On charge les données retournées dans les objets
                            foreach (System.Data.DataRow clsDataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // On instancie un objet
                                var clsTestResultat = new TelnoVex.DTO.clsTest();
                                // Columns are read by name. A missing column throws
                                // ArgumentException, which the general catch turns into a trailing
                                // FALSE entry after any rows already mapped.
                                clsTestResultat.clsResultat = new Common.clsResultat();

                                // ToString on a DBNull column yields an empty string, so null
                                // identifiers and labels come back as ''.
                                clsTestResultat.ts_codeTest = clsDataRow["ts_codeTest"].ToString();
                                clsTestResultat.id_niveau = clsDataRow["id_niveau"].ToString();
                                clsTestResultat.libelleNiveau = clsDataRow["libelleNiveau"].ToString();
                                clsTestResultat.id_matiere = clsDataRow["id_matiere"].ToString();
                                clsTestResultat.libelleMatiere = clsDataRow["libelleMatiere"].ToString();
                                clsTestResultat.id_serie = clsDataRow["id_serie"].ToString();
                                clsTestResultat.libelleSerie = clsDataRow["libelleSerie"].ToString();
                                clsTestResultat.ts_libelleTest = clsDataRow["ts_libelleTest"].ToString();

                                // Numeric columns are round-tripped through Double.Parse and back
                                // to string under fr-FR, which drops trailing zeros: a value
                                // rendered as '12,50' comes back as '12,5'. A null column gives ''
                                // and is reported as '0'.
                                if (clsDataRow["ts_points"].ToString() != "")
                                    clsTestResultat.ts_points = Double.Parse(clsDataRow["ts_points"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_points = "0";

                                if (clsDataRow["ts_prix"].ToString() != "")
                                    clsTestResultat.ts_prix = Double.Parse(clsDataRow["ts_prix"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_prix = "0";

                                if (clsDataRow["ts_nbrequestin"].ToString() != "")
                                    clsTestResultat.ts_nbrequestin = Double.Parse(clsDataRow["ts_nbrequestin"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_nbrequestin = "0";

                                if (clsDataRow["ts_duree"].ToString() != "")
                                    clsTestResultat.ts_duree = Double.Parse(clsDataRow["ts_duree"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_duree = "0";


                                clsTestResultat.ts_statutTest = clsDataRow["ts_statutTest"].ToString();
                                clsTestResultat.ts_descriptionTest = clsDataRow["ts_descriptionTest"].ToString();
                                clsTestResultat.id_utilisateur = clsDataRow["id_utilisateur"].ToString();
                                // The raw column text is handed to pvgFormaterDate.
                                // ts_ordreAffichage, unlike the numeric columns, is copied as-is
                                // and stays '' when null.
                                clsTestResultat.ts_datePublication = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(clsDataRow["ts_datePublication"].ToString());
                                clsTestResultat.ts_ordreAffichage = clsDataRow["ts_ordreAffichage"].ToString();
                                clsTestResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTestResultat.clsResultat.SL_RESULTAT = "TRUE";
                                clsTestResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsTests.Add(clsTestResultat);
                            }
                        }
                        else
                        {

                            // Generation de l'exception : aucun élément trouvé
                            var clsTestExeption = new TelnoVex.DTO.clsTest();
                            clsTestExeption.clsResultat = new Common.clsResultat();
                            // GNE0280 is added per item, not once per call, so the list can hold
                            // several such entries alongside rows from other items.
                            clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                            clsTestExeption.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsTests.Add(clsTestExeption);


                        }

                    }
                    else
                    {

                        // Generation de l'exception : aucun élément trouvé
                        var clsTestExeption = new TelnoVex.DTO.clsTest();
                        // Reached when the BLL call leaves OR_BOOLEEN false. It produces the same
                        // GNE0280 entry as an empty table, so the two cases cannot be told apart
                        // from the result.
                        clsTestExeption.clsResultat = new Common.clsResultat();
                        clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                        clsTestExeption.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsTests.Add(clsTestExeption);


                    }


                }


            }
            catch (System.Data.SqlClient.SqlException clsSqlException)
            {
                // An exception ends the loop. Entries already mapped stay in the list, and this
                // FALSE entry, with no SL_CODEMESSAGE, is appended after them.
                var clsTestExeption = new TelnoVex.DTO.clsTest();
                clsTestExeption.clsResultat = new Common.clsResultat();
                clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                clsTestExeption.clsResultat.SL_MESSAGE = clsSqlException.Message;
                clsTests.Add(clsTestExeption);
            }
            catch (Exception clsException)
            {
                // Also covers a parse failure on a numeric column and a missing column name in the
                // mapping above.
                var clsTestExeption = new TelnoVex.DTO.clsTest();
                clsTestExeption.clsResultat = new Common.clsResultat();
                clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                clsTestExeption.clsResultat.SL_MESSAGE = clsException.Message;
                clsTests.Add(clsTestExeption);
            }
            finally
            {

                // On ferme dans tous les cas la transaction
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }


            // Returns every entry collected; for an empty Objets list this is an empty list,
            // because no fallback entry is added here. The finally block ends the transaction with
            // !OR_BOOLEEN alone. A caught exception therefore does not change that argument; only
            // the flag as last set by a BLL call does.
            return clsTests;


        }
        #region CALNONIA

        #region Test Caméléon



        /// <summary>
        /// Follows the same flow as pvgListeTest, but each OE_PARAM goes to
        /// pvgChargerDansDataSetTesteleve and each row also maps id_test_eleve. Validation, GNE0280
        /// handling, exception entries and the transaction argument all match pvgListeTest.
        /// </summary>
        public List<clsTest> pvgListeTestEleveCompo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {

            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();

            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;


            List<clsTest> clsTests = new List<clsTest>();

            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = culture;


            // Validation again checks only the envelope of each item. TYPEOPERATION must be
            // non-empty even though this method never reads it afterwards.
            foreach (DTO.Common.clsObjetEnvoiListe clsTest in Objets)
            {
                if (clsTest.clsObjetEnvoi == null)
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsTests.Add(clsTestExeption);
                    return clsTests;

                }



                if (string.IsNullOrEmpty(clsTest.clsObjetEnvoi.TYPEOPERATION))
                {

                    var clsTestExeption = new TelnoVex.DTO.clsTest();
                    clsTestExeption.clsResultat = new Common.clsResultat();
                    clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                    clsTestExeption.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsTests.Add(clsTestExeption);
                    return clsTests;

                }

            }


            try
            {

                // On démarre la transaction

                clsDonnee.pvgDemarrerTransaction();

                // One BLL call is made per input item, each with only OE_PARAM set on a fresh
                // clsObjetEnvoi. The results of all items go into the same list in input order.
                foreach (var objet in Objets)
                {

                    // On instancie l'objet
                    clsObjetEnvoi = new clsObjetEnvoi();

                    // On appelle le BLL
                    var clsTestWSBLL = new TelnoVex.WSBLL.clsTestWSBLL();


                    // On paramètre l'objet
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;


                    // On effectue le traitement
                    clsObjetRetour.SetValue(true, clsTestWSBLL.pvgChargerDansDataSetTesteleve(this.clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Si tout c'est bien passé, l'exception n'est pas levée
                    if (clsObjetRetour.OR_BOOLEEN)
                    {

                        // Only Tables[0] is mapped; an empty table yields one GNE0280 entry for
                        // this item.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            // On charge les données retournées dans les objets
                            foreach (System.Data.DataRow clsDataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // On instancie un objet
                                var clsTestResultat = new TelnoVex.DTO.clsTest();
                                clsTestResultat.clsResultat = new Common.clsResultat();

                                clsTestResultat.ts_codeTest = clsDataRow["ts_codeTest"].ToString();
                                // id_test_eleve is the one column read here that pvgListeTest does
                                // not read. A result set without it throws ArgumentException,
                                // which ends the loop through the general catch.
                                clsTestResultat.id_test_eleve = clsDataRow["id_test_eleve"].ToString();
                                clsTestResultat.id_niveau = clsDataRow["id_niveau"].ToString();
                                clsTestResultat.libelleNiveau = clsDataRow["libelleNiveau"].ToString();
                                clsTestResultat.id_matiere = clsDataRow["id_matiere"].ToString();
                                clsTestResultat.libelleMatiere = clsDataRow["libelleMatiere"].ToString();
                                clsTestResultat.id_serie = clsDataRow["id_serie"].ToString();
                                clsTestResultat.libelleSerie = clsDataRow["libelleSerie"].ToString();
                                clsTestResultat.ts_libelleTest = clsDataRow["ts_libelleTest"].ToString();

                                // Same round-trip as in pvgListeTest: '' becomes '0', and a value
                                // rendered as '3,00' comes back as '3'.
                                if (clsDataRow["ts_points"].ToString() != "")
                                    clsTestResultat.ts_points = Double.Parse(clsDataRow["ts_points"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_points = "0";

                                if (clsDataRow["ts_prix"].ToString() != "")
                                    clsTestResultat.ts_prix = Double.Parse(clsDataRow["ts_prix"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_prix = "0";

                                if (clsDataRow["ts_nbrequestin"].ToString() != "")
                                    clsTestResultat.ts_nbrequestin = Double.Parse(clsDataRow["ts_nbrequestin"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_nbrequestin = "0";

                                if (clsDataRow["ts_duree"].ToString() != "")
                                    clsTestResultat.ts_duree = Double.Parse(clsDataRow["ts_duree"].ToString()).ToString();
                                else
                                    clsTestResultat.ts_duree = "0";


                                clsTestResultat.ts_statutTest = clsDataRow["ts_statutTest"].ToString();
                                clsTestResultat.ts_descriptionTest = clsDataRow["ts_descriptionTest"].ToString();
                                clsTestResultat.id_utilisateur = clsDataRow["id_utilisateur"].ToString();
                                // The date text goes through pvgFormaterDate, while
                                // ts_ordreAffichage is copied unparsed.
                                clsTestResultat.ts_datePublication = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(clsDataRow["ts_datePublication"].ToString());
                                clsTestResultat.ts_ordreAffichage = clsDataRow["ts_ordreAffichage"].ToString();
                                clsTestResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTestResultat.clsResultat.SL_RESULTAT = "TRUE";
                                clsTestResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsTests.Add(clsTestResultat);
                            }
                        }
                        else
                        {

                            // Generation de l'exception : aucun élément trouvé
                            var clsTestExeption = new TelnoVex.DTO.clsTest();
                            clsTestExeption.clsResultat = new Common.clsResultat();
                            clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                            clsTestExeption.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsTests.Add(clsTestExeption);


                        }

                    }
                    else
                    {

                        // Generation de l'exception : aucun élément trouvé
                        var clsTestExeption = new TelnoVex.DTO.clsTest();
                        // A false flag from the BLL produces the same GNE0280 entry as an empty
                        // table.
                        clsTestExeption.clsResultat = new Common.clsResultat();
                        clsTestExeption.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                        clsTestExeption.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsTests.Add(clsTestExeption);


                    }


                }


            }
            catch (System.Data.SqlClient.SqlException clsSqlException)
            {
                // A caught exception appends a FALSE entry with the message and no SL_CODEMESSAGE,
                // after any rows already added.
                var clsTestExeption = new TelnoVex.DTO.clsTest();
                clsTestExeption.clsResultat = new Common.clsResultat();
                clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                clsTestExeption.clsResultat.SL_MESSAGE = clsSqlException.Message;
                clsTests.Add(clsTestExeption);
            }
            catch (Exception clsException)
            {
                var clsTestExeption = new TelnoVex.DTO.clsTest();
                clsTestExeption.clsResultat = new Common.clsResultat();
                clsTestExeption.clsResultat.SL_RESULTAT = "FALSE";
                clsTestExeption.clsResultat.SL_MESSAGE = clsException.Message;
                clsTests.Add(clsTestExeption);
            }
            finally
            {

                // On ferme dans tous les cas la transaction
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }


            // Returns all collected entries. Each entry's clsResultat has to be checked, since one
            // list can mix SUCCESS rows, GNE0280 entries and a trailing FALSE entry.
            return clsTests;


        }

        #endregion
        #endregion

    }
}
