/*
 * Builds the dataset for the establishment report by running one of two parameterised SQL queries
 * through clsDonnee. Both queries take their period from the clsObjetEnvoi held by
 * clsEditionEtatEtablissement. That period is converted once by pvgLireDate and reused by
 * whichever query runs. A null bound leaves that side of the period open. The class keeps no state
 * between calls.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    /// <summary>Donnees de l'etat des etablissements et de leurs antennes.</summary>
    public class clsEditionEtatEtablissementWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "ANT" : les antennes de l'etablissement ET_CODEETABLISSEMENT creees sur la periode ;
        ///   sinon : les etablissements crees sur la periode, avec leur nombre d'antennes.
        ///   OE_PARAM : aucun ; clsObjetEnvoi.TYPEOPERATION, ET_CODEETABLISSEMENT ("ANT"),
        ///   periode clsObjetEnvoi.DATEDEBUT / DATEFIN de la demande (vide : sans borne).
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatEtablissement(clsDonnee clsDonnee, clsEditionEtatEtablissement clsEditionEtatEtablissement, clsObjetEnvoi clsObjetEnvoi)
        {
            // The ?. operator means a missing clsObjetEnvoi passes null to pvgLireDate instead of
            // throwing here.
            object vloDebut = WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatEtablissement.clsObjetEnvoi?.DATEDEBUT);
            object vloFin = WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatEtablissement.clsObjetEnvoi?.DATEFIN);
            // Only "ANT" selects the antenna listing; a null clsObjetEnvoi or any other value
            // falls through to the establishment listing. If ET_CODEETABLISSEMENT is null, the
            // comparison with @p0 is never true and no rows come back.
            if (clsEditionEtatEtablissement.clsObjetEnvoi != null && clsEditionEtatEtablissement.clsObjetEnvoi.TYPEOPERATION == "ANT")
                return clsDonnee.pvgExecuterRequete(
                    "SELECT e.et_codeetablissement, e.et_libelleetablissement, a.an_codeantenne, a.an_libelleantenne, a.an_contact, a.an_email, " +
                    "a.an_adressegeographique, a.ag_codeagent, a.an_datecreation " +
                    "FROM antenne a JOIN etablissement e ON e.et_codeetablissement::text = a.et_codeetablissement::text " +
                    "WHERE a.et_codeetablissement::text = @p0 " +
                    "AND (CAST(@p1 AS timestamp) IS NULL OR a.an_datecreation >= @p1) " +
                    "AND (CAST(@p2 AS timestamp) IS NULL OR a.an_datecreation < CAST(@p2 AS timestamp) + interval '1 day') " +
                    "ORDER BY a.an_libelleantenne",
                    clsEditionEtatEtablissement.ET_CODEETABLISSEMENT, vloDebut, vloFin);
            // In both queries the end bound adds one day and uses <, so the whole end day counts.
            // With an end date D, a row created on D at 18:00 is kept and one created at midnight
            // after D is dropped. nombreantennes counts every antenna of the establishment,
            // whatever its creation date. An establishment created in the period with three
            // antennas, one of them added after the period, still shows 3.
            return clsDonnee.pvgExecuterRequete(
                "SELECT e.et_codeetablissement, e.et_libelleetablissement, e.et_contact, e.et_email, e.et_adressegeographique, e.et_datecreation, " +
                "(SELECT COUNT(*) FROM antenne a WHERE a.et_codeetablissement::text = e.et_codeetablissement::text) AS nombreantennes " +
                "FROM etablissement e " +
                "WHERE (CAST(@p0 AS timestamp) IS NULL OR e.et_datecreation >= @p0) " +
                "AND (CAST(@p1 AS timestamp) IS NULL OR e.et_datecreation < CAST(@p1 AS timestamp) + interval '1 day') " +
                "ORDER BY e.et_libelleetablissement",
                vloDebut, vloFin);
        }
    }
}
