/*
 * Validates a batch of teacher records, each with its own user account, and then writes them
 * through the user and teacher business layers inside one database transaction. Every item is
 * checked first, and the first missing required field ends the call with a GNE0001 result before
 * any transaction starts. Items are then written in list order. For most items the user is saved
 * first and the id it yields goes onto the teacher record; a user operation of type "2" handles
 * the teacher before the user. The thread culture is set to fr-FR beforehand, so every date and
 * number parse reads French formats, and the caller receives only the first result object, which
 * is an error whenever an exception was caught.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using DTO = TelnoVex.DTO;
using System.Configuration;

/// <summary>
/// Cette classe regroupe tous les services associés à l'application TelnoVex
/// </summary>
namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region "Méthodes Publiques"

        #region Transactions Enseignants

/// <summary>
/// méthode de transaction des professeurs
/// </summary>
/// <param name="Objets">liste des enseignants à mettre à jour</param>
/// <returns>résultat de la transaction</returns>
public DTO.clsEnseignants pvgMajEnseignants(List<DTO.clsEnseignants> Objets)
{
    //Déclaration des variables
    clsObjetRetour objObjetRetour = new clsObjetRetour();
    // This first send object only carries the OE_D and OE_X application settings into the shared
    // clsDonnee. Each business call later gets a fresh, empty clsObjetEnvoi, so these two values
    // reach the business layer only through clsDonnee.
    clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();
    objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
    objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
    // clsDonnee is the object later passed to the transaction start, to every business-layer call
    // and to the transaction end, so these two settings travel with it rather than with the
    // per-item send objects.
    clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
    clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;
    // Collects every result: validation errors, per-item successes and caught exceptions. The
    // method returns element 0, so the order of this list decides what the caller sees. A null
    // Objets has no guard: Objets.Count in the loop below throws before the try block, and the
    // exception goes to the caller of this method.
    List<DTO.clsEnseignants> lstLstEnseignants = new List<DTO.clsEnseignants>();
    // Under fr-FR, DateTime.Parse reads day before month, so "05/03" is the fifth day of the third
    // month, and double.Parse and Int32.Parse use French separators. The culture is set on the
    // current thread and stays in place after this method returns.
    CultureInfo culture = new CultureInfo("fr-FR");
    Thread.CurrentThread.CurrentCulture = culture;

    //Vérification des paramètres de saisie obligatoires
    for (int objEnseignantcontrol = 0; objEnseignantcontrol < Objets.Count; objEnseignantcontrol++)
    {
        // Each item is checked in a fixed order: the two nested objects, the teacher operation
        // type, the teacher fields, then the user operation type and the user fields. The first
        // missing value builds a one-element GNE0001 result that names the field and returns at
        // once. Nothing has been written and no transaction is open at that point, and items after
        // the failing one are not examined.
        if (Objets[objEnseignantcontrol].clsObjetEnvoi == null)
        {
            DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
            objEnseignants.clsResultat = new DTO.Common.clsResultat();
            objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
            objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
            objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
            lstLstEnseignants.Add(objEnseignants);
            return lstLstEnseignants[0];
        }
                // clsUtilisateurs is required for every item whatever its operation type, because
                // the write loop always copies from it.
                if (Objets[objEnseignantcontrol].clsUtilisateurs == null)
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsUtilisateurs";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
        //Identification type opération
        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION))
        {
            // The teacher type must be present because the field checks that follow compare it
            // against "0", "1" and "2". Any other non-empty value passes all of them.
            DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
            objEnseignants.clsResultat = new DTO.Common.clsResultat();
            objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
            objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
            objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
            lstLstEnseignants.Add(objEnseignants);
            return lstLstEnseignants[0];
        }

        // The teacher id is required only for types "1" and "2". Type "0" may leave it empty.
        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].id_enseignant)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "2"))
        {
            DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
            objEnseignants.clsResultat = new DTO.Common.clsResultat();
            objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
            objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
            objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_enseignant";
            lstLstEnseignants.Add(objEnseignants);
            return lstLstEnseignants[0];
        }
                // From here to the end of the teacher checks the rule changes: each field is
                // required for types "0" and "1" and optional for "2". For example, a type "2"
                // item with only id_enseignant filled passes every teacher check.
                // id_utilisateur_enseignant is demanded here even though, when the user type is
                // not "2", the write loop replaces it with the id returned by the user save.
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].id_utilisateur_enseignant)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_enseignant";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].id_enseignement)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_enseignement";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].id_matiere)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_matiere";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].etablissement)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! etablissement";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].id_experience)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_experience";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].id_typepiece)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typepiece";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].num_piece)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! num_piece";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                // The piece dates are only checked for presence. Their format is first tested when
                // DateTime.Parse runs inside the transaction, and a bad value is then reported
                // through the catch blocks.
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].date_delivrance_piece)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_delivrance_piece";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].date_expiration_piece)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_expiration_piece";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                // fichier_piece and fichier_cv are only tested as non-empty text and are passed on
                // unchanged. Nothing here opens or checks the files they name.
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].fichier_piece)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! fichier_piece";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].fichier_cv)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! fichier_cv";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                // The top_ flags are checked as non-empty strings only and are copied to the
                // teacher business object as they are.
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].top_infos_perso)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_infos_perso";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].top_piece)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_piece";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].top_cv)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_cv";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].top_diplome)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_diplome";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].top_profil)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_profil";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }
                if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].top_publication)
                    &&
                    (Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
                    objEnseignants.clsResultat = new DTO.Common.clsResultat();
                    objEnseignants.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
                    objEnseignants.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_publication";
                    lstLstEnseignants.Add(objEnseignants);
                    return lstLstEnseignants[0];
                }

                                    // The user part has its own clsObjetEnvoi and TYPEOPERATION,
                                    // validated separately from the teacher's. It is this user
                                    // type, not the teacher's, that later chooses the write order.
                                    // A null clsUtilisateurs.clsObjetEnvoi is not checked and
                                    // throws here, outside the try block.
                                    if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION))
                    {
                        DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                        objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                        objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                        objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                        lstLstEnseignants.Add(objclsUtilisateurs);
                        return lstLstEnseignants[0];
                    }

                                        // Same pattern as the teacher: id_utilisateur is needed
                                        // for user types "1" and "2", and the remaining user
                                        // fields for "0" and "1".
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.id_utilisateur)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "2"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.identifiant)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! identifiant";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.nom_prenom)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_prenom";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        // date_naissance is only tested for presence. For other
                                        // user types it may be empty, and the write loop allows
                                        // that by skipping its parse.
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.date_naissance)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_naissance";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.email)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! email";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.telephone)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        // telephone2 is required for types "0" and "1" just like
                                        // telephone, so a user without a second number fails
                                        // validation for those types.
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.telephone2)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! telephone2";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.id_pays)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.id_ville)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_ville";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.quartier)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! quartier";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.genre)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! genre";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.mdp)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! mdp";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        // top_user must be non-empty for types "0" and "1", but
                                        // the write loop ignores the value supplied and always
                                        // sends "3".
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.top_user)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_user";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.top_actif)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.created_at)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }
                                        // remember_token closes the user checks. url_photo is the
                                        // one user field the write loop copies that is never
                                        // checked here.
                                        if (string.IsNullOrEmpty(Objets[objEnseignantcontrol].clsUtilisateurs.remember_token)
                                        &&
                                        (Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "0" || Objets[objEnseignantcontrol].clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION == "1"))
                                        {
                                            DTO.clsEnseignants objclsUtilisateurs = new DTO.clsEnseignants();
                                            objclsUtilisateurs.clsResultat = new DTO.Common.clsResultat();
                                            objclsUtilisateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                                            objclsUtilisateurs.clsResultat.SL_RESULTAT = "FALSE";
                                            objclsUtilisateurs.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! remember_token";
                                            lstLstEnseignants.Add(objclsUtilisateurs);
                                            return lstLstEnseignants[0];
                                        }

    }

    //Action sur l'entité
    bool vlbErreur = false;
    // vlbErreur records that an exception was caught. Together with the last OR_BOOLEEN, it
    // decides the flag passed to pvgTerminerTransaction in the finally block.
    try
    {
        // One transaction covers the whole batch. Every item's writes go through the same
        // clsDonnee, and a failure on a later item ends the same transaction that already holds
        // the earlier items' writes.
        clsDonnee.pvgDemarrerTransaction();

        // When a business call leaves OR_BOOLEEN unset, that item adds no result and the loop
        // moves on to the next item. Only an exception stops the loop early.
        foreach (DTO.clsEnseignants objEnseignants in Objets)
        {
            // A fresh, empty send object for this item's calls. The instance built at the top,
            // which held the settings, is not used again.
            objObjetEnvoi = new clsObjetEnvoi();
            clsUtilisateursWSBLL objclsUtilisateursWSBLL  = new clsUtilisateursWSBLL();
            // The user business object is filled before the branch because both paths send it:
            // first on the usual path, and after the teacher on the type "2" path.
            clsUtilisateurs objclsUtilisateurs = new clsUtilisateurs();



                                                            // Strings are copied as given. Only date_naissance,
                                                            // top_actif and created_at are converted, and each
                                                            // conversion is skipped when its source is empty, so
                                                            // those properties then keep whatever default
                                                            // clsUtilisateurs gives them.
                                                            objclsUtilisateurs.id_utilisateur = objEnseignants.clsUtilisateurs.id_utilisateur;
                                                                objclsUtilisateurs.identifiant = objEnseignants.clsUtilisateurs.identifiant;
                                                                objclsUtilisateurs.nom_prenom = objEnseignants.clsUtilisateurs.nom_prenom;
                                                                if (!string.IsNullOrEmpty(objEnseignants.clsUtilisateurs.date_naissance))
                                                                    objclsUtilisateurs.date_naissance = DateTime.Parse(objEnseignants.clsUtilisateurs.date_naissance);
                                                                objclsUtilisateurs.telephone = objEnseignants.clsUtilisateurs.telephone;
                                                                objclsUtilisateurs.email = objEnseignants.clsUtilisateurs.email;
                                                                objclsUtilisateurs.telephone2 = objEnseignants.clsUtilisateurs.telephone2;
                                                                objclsUtilisateurs.id_pays = objEnseignants.clsUtilisateurs.id_pays;
                                                                objclsUtilisateurs.id_ville = objEnseignants.clsUtilisateurs.id_ville;
                                                                objclsUtilisateurs.quartier = objEnseignants.clsUtilisateurs.quartier;
                                                                objclsUtilisateurs.genre = objEnseignants.clsUtilisateurs.genre;
                                                                objclsUtilisateurs.mdp = objEnseignants.clsUtilisateurs.mdp;
                                                                // Every user saved through this method is marked
                                                                // with top_user "3", whatever top_user value was
                                                                // checked during validation.
                                                                objclsUtilisateurs.top_user = "3";
                                                                // Int32.Parse throws FormatException on non-numeric
                                                                // text such as "oui". The catch blocks then report
                                                                // it as the first result.
                                                                if (!string.IsNullOrEmpty(objEnseignants.clsUtilisateurs.top_actif))
                                                                    objclsUtilisateurs.top_actif = Int32.Parse(objEnseignants.clsUtilisateurs.top_actif);
                                                                if (!string.IsNullOrEmpty(objEnseignants.clsUtilisateurs.created_at))
                                                                    objclsUtilisateurs.created_at = DateTime.Parse(objEnseignants.clsUtilisateurs.created_at);
                                                                objclsUtilisateurs.remember_token = objEnseignants.clsUtilisateurs.remember_token;
                                                                objclsUtilisateurs.url_photo = objEnseignants.clsUtilisateurs.url_photo;
                                                                 // The user's own operation type is what the business
                                                                 // layer receives, and it also chooses the branch
                                                                 // just below.
                                                                 objclsUtilisateurs.TYPEOPERATION = objEnseignants.clsUtilisateurs.clsObjetEnvoi.TYPEOPERATION;


            // Any user type other than "2", including an unknown value that passed validation,
            // saves the user first and then the teacher, because the teacher record takes the user
            // id produced by that save. Type "2" reverses the order.
            if (objclsUtilisateurs.TYPEOPERATION != "2")
            {
                            // Every business call passes its result through SetValue on the same
                            // objObjetRetour. The lines that follow read OR_BOOLEEN and OR_STRING
                            // from it, and the finally block reads OR_BOOLEEN as the last call
                            // left it.
                            objObjetRetour.SetValue(true, objclsUtilisateursWSBLL.pvgMiseajour(clsDonnee, objclsUtilisateurs, objObjetEnvoi), "Opération effectuée avec succès !!!");


                if (objObjetRetour.OR_BOOLEEN)
                {
                    // The teacher write gets its own send object and business instances, built
                    // only after the user save has reported success.
                    objObjetEnvoi = new clsObjetEnvoi();
                clsEnseignantsWSBLL objclsEnseignantsWSBLL  = new clsEnseignantsWSBLL();
                clsEnseignants objclsEnseignants = new clsEnseignants();
                    objclsEnseignants.id_enseignant = objEnseignants.id_enseignant;
                    // OR_STRING from the user save is taken as the teacher's user id and replaces
                    // whatever id_utilisateur_enseignant the caller sent.
                    objclsEnseignants.id_utilisateur_enseignant = objObjetRetour.OR_STRING;
                    // Also written back onto the incoming DTO, because the success result below
                    // reads the id from objEnseignants, not from objclsEnseignants.
                    objEnseignants.id_utilisateur_enseignant = objObjetRetour.OR_STRING;
                    objclsEnseignants.id_enseignement = objEnseignants.id_enseignement;
                    objclsEnseignants.id_matiere = objEnseignants.id_matiere;
                    objclsEnseignants.etablissement = objEnseignants.etablissement;
                    objclsEnseignants.id_experience = objEnseignants.id_experience;
                    objclsEnseignants.id_typepiece = objEnseignants.id_typepiece;
                    objclsEnseignants.num_piece = objEnseignants.num_piece;
                    // These two dates have no empty guard, unlike the user dates. An empty or
                    // unreadable value throws here, after the user has already been written in
                    // this transaction, and is reported through the catch blocks.
                    objclsEnseignants.date_delivrance_piece = DateTime.Parse(objEnseignants.date_delivrance_piece);
                    objclsEnseignants.date_expiration_piece = DateTime.Parse(objEnseignants.date_expiration_piece);
                    objclsEnseignants.fichier_piece = objEnseignants.fichier_piece;
                    objclsEnseignants.fichier_cv = objEnseignants.fichier_cv;
                    objclsEnseignants.top_infos_perso = objEnseignants.top_infos_perso;
                    objclsEnseignants.top_piece = objEnseignants.top_piece;
                    objclsEnseignants.top_cv = objEnseignants.top_cv;
                    objclsEnseignants.top_diplome = objEnseignants.top_diplome;
                    objclsEnseignants.top_profil = objEnseignants.top_profil;
                    objclsEnseignants.top_publication = objEnseignants.top_publication;
                    // The teacher's own type is sent, and it can differ from the user type that
                    // chose this branch.
                    objclsEnseignants.TYPEOPERATION = objEnseignants.clsObjetEnvoi.TYPEOPERATION;


                    objObjetRetour.SetValue(true, objclsEnseignantsWSBLL.pvgMiseajour(clsDonnee, objclsEnseignants, objObjetEnvoi), "Opération effectuée avec succès !!!");


                    // A success entry is added only when both the user save and the teacher save
                    // report OR_BOOLEEN. If the teacher save does not, the item adds nothing, and
                    // the finally flag reflects that failure unless a later item's calls set
                    // objObjetRetour again.
                    if (objObjetRetour.OR_BOOLEEN)
                    {
                        DTO.clsEnseignants objEnseignants0 = new DTO.clsEnseignants();
                        objEnseignants0.clsResultat = new DTO.Common.clsResultat();
                        // double.Parse followed by ToString normalizes the id text: "0042" becomes
                        // "42". A value that is not numeric under fr-FR throws and is reported
                        // through the catch blocks.
                        objEnseignants0.id_utilisateur_enseignant = double.Parse(objEnseignants.id_utilisateur_enseignant).ToString();
                                            objEnseignants0.clsUtilisateurs = new DTO.clsUtilisateurs();
                        clsUtilisateurs objclsUtilisateurs0 = new clsUtilisateurs();
                        // The normalized id is the only OE_PARAM element given to pvgTableLibelle,
                        // which reads the user back through clsDonnee inside the same transaction.
                        BOJ.clsObjetEnvoi objObjetEnvoi0 = new BOJ.clsObjetEnvoi();
                        objObjetEnvoi0.OE_PARAM = new string[] { objEnseignants0.id_utilisateur_enseignant};
                        objclsUtilisateurs0 = objclsUtilisateursWSBLL.pvgTableLibelle(clsDonnee, objObjetEnvoi0);
                        // Only identifiant and mdp from the user read back are put into the
                        // response's clsUtilisateurs. Its other properties stay unset.
                        objEnseignants0.clsUtilisateurs.identifiant = objclsUtilisateurs0.identifiant;
                        objEnseignants0.clsUtilisateurs.mdp = objclsUtilisateurs0.mdp;
                        objEnseignants0.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objEnseignants0.clsResultat.SL_RESULTAT = "TRUE";
                        objEnseignants0.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        // Appended, not inserted, so with several items the first successful one
                        // stays at element 0 and is the result the caller gets back.
                        lstLstEnseignants.Add(objEnseignants0);
                    }
                }
            }
            else
            {
                // For user type "2" the teacher is sent first. Only the three ids and the type are
                // copied, so the remaining teacher fields stay unset on the business object.
                objObjetEnvoi = new clsObjetEnvoi();
                clsEnseignantsWSBLL objclsEnseignantsWSBLL  = new clsEnseignantsWSBLL();
                clsEnseignants objclsEnseignants = new clsEnseignants();
                    objclsEnseignants.id_enseignant = objEnseignants.id_enseignant;
                    objclsEnseignants.id_utilisateur_enseignant = objEnseignants.id_utilisateur_enseignant;
                    objclsEnseignants.id_enseignement = objEnseignants.id_enseignement;
                    // The teacher's own type is used here, as on the other path, even though the
                    // user type "2" is what chose this branch.
                    objclsEnseignants.TYPEOPERATION = objEnseignants.clsObjetEnvoi.TYPEOPERATION;


                    // On this path the teacher call runs before the user call, so the teacher row
                    // that carries id_utilisateur_enseignant is handled while the user it refers
                    // to has not yet been sent.
                    objObjetRetour.SetValue(true, objclsEnseignantsWSBLL.pvgMiseajour(clsDonnee, objclsEnseignants, objObjetEnvoi), "Opération effectuée avec succès !!!");

                if (objObjetRetour.OR_BOOLEEN)
                {
                            // The user object built before the branch, with its type "2", goes
                            // through the same objObjetEnvoi instance the teacher call has just
                            // used.
                            objObjetRetour.SetValue(true, objclsUtilisateursWSBLL.pvgMiseajour(clsDonnee, objclsUtilisateurs, objObjetEnvoi), "Opération effectuée avec succès !!!");


                    if (objObjetRetour.OR_BOOLEEN)
                    {
                        DTO.clsEnseignants objEnseignants0 = new DTO.clsEnseignants();
                        objEnseignants0.clsResultat = new DTO.Common.clsResultat();
                        // Here the id comes from the caller's id_utilisateur_enseignant, not from
                        // a save result, and is normalized the same way. An empty value, which
                        // validation allows for teacher type "2", throws and is reported through
                        // the catch blocks.
                        objEnseignants0.id_utilisateur_enseignant = double.Parse(objEnseignants.id_utilisateur_enseignant).ToString();
                        // This path returns no user details: clsUtilisateurs on the result is left
                        // unset.
                        objEnseignants0.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objEnseignants0.clsResultat.SL_RESULTAT = "TRUE";
                        objEnseignants0.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstLstEnseignants.Add(objEnseignants0);
                    }
                }
            }

        }
    }
    catch (SqlException ex)
    {
        // An SQL error stops the loop. The error result is inserted at position 0 so that it,
        // rather than any earlier success, is what the caller gets back. SL_CODEMESSAGE is left
        // unset here, unlike in the validation errors.
        vlbErreur = true;
        DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
        objEnseignants.clsResultat = new DTO.Common.clsResultat();
        objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
        objEnseignants.clsResultat.SL_MESSAGE = ex.Message;
        lstLstEnseignants.Insert(0, objEnseignants);
    }
    catch (Exception ex)
    {
        // Any other exception, including a FormatException from the parses above, is handled the
        // same way. SqlException must be caught first because it derives from Exception, and C#
        // rejects a specific catch placed after a general one.
        vlbErreur = true;
        DTO.clsEnseignants objEnseignants = new DTO.clsEnseignants();
        objEnseignants.clsResultat = new DTO.Common.clsResultat();
        objEnseignants.clsResultat.SL_RESULTAT = "FALSE";
        objEnseignants.clsResultat.SL_MESSAGE = ex.Message;
        lstLstEnseignants.Insert(0, objEnseignants);
    }
    finally
    {
        // The flag is true when an exception was caught or when the last OR_BOOLEEN is false,
        // marking the batch as failed. This runs whether the loop finished, stopped on an
        // exception, or had no items to process.
        clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN || vlbErreur);
    }
    // The list is empty when the input list is empty, or when every item's business calls left
    // OR_BOOLEEN unset without throwing. Both cases return a GNE0001 error that names Objets.
    return lstLstEnseignants.Count > 0 ? lstLstEnseignants[0] : new DTO.clsEnseignants { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
}

#endregion

#endregion
}
}
