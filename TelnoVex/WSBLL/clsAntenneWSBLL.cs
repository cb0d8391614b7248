/*
 * Persistence for antenne rows through the supplied clsDonnee: pvgMiseajour inserts, updates or
 * deletes one row chosen by TYPEOPERATION and returns an_codeantenne, and the two loaders fill
 * DataSets for a detail view and a list. Values are bound by position to @p0, @p1 and onward, so
 * argument order must match the placeholder numbers. No state is kept between calls.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsAntenneWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'antenne, "1" modifie la ligne, "2" la supprime (cle : AN_CODEANTENNE).
        ///   Renvoie AN_CODEANTENNE de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsAntenne clsAntenne, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsAntenne.TYPEOPERATION)
            {
                case "0":
                    // Nine values map to @p0..@p8 in the column order written; an_codeantenne is
                    // left out, so the database supplies it and RETURNING hands it back.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO antenne (ag_codeagent, et_codeetablissement, an_libelleantenne, an_contact, an_email, an_motdepasseemail, an_adressegeographique, an_datecreation, an_datesaisie) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) RETURNING an_codeantenne",
                        clsAntenne.AG_CODEAGENT, clsAntenne.ET_CODEETABLISSEMENT, clsAntenne.AN_LIBELLEANTENNE, clsAntenne.AN_CONTACT, clsAntenne.AN_EMAIL, clsAntenne.AN_MOTDEPASSEEMAIL, clsAntenne.AN_ADRESSEGEOGRAPHIQUE, clsAntenne.AN_DATECREATION, clsAntenne.AN_DATESAISIE);
                case "1":
                    // an_codeantenne goes first as @p0 for the WHERE clause, shifting the nine SET
                    // values to @p1..@p9.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE antenne SET ag_codeagent = @p1, et_codeetablissement = @p2, an_libelleantenne = @p3, an_contact = @p4, an_email = @p5, an_motdepasseemail = @p6, an_adressegeographique = @p7, an_datecreation = @p8, an_datesaisie = @p9 " +
                        "WHERE an_codeantenne = @p0 RETURNING an_codeantenne",
                        clsAntenne.AN_CODEANTENNE, clsAntenne.AG_CODEAGENT, clsAntenne.ET_CODEETABLISSEMENT, clsAntenne.AN_LIBELLEANTENNE, clsAntenne.AN_CONTACT, clsAntenne.AN_EMAIL, clsAntenne.AN_MOTDEPASSEEMAIL, clsAntenne.AN_ADRESSEGEOGRAPHIQUE, clsAntenne.AN_DATECREATION, clsAntenne.AN_DATESAISIE);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM antenne WHERE an_codeantenne = @p0 RETURNING an_codeantenne",
                        clsAntenne.AN_CODEANTENNE);
                // Unlike several sibling classes, an unknown TYPEOPERATION runs no statement here.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] AN_CODEANTENNE ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter disables the filter; otherwise the code is compared as
            // text, so "3" matches code 3.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM antenne WHERE COALESCE(@p0, '') = '' OR an_codeantenne::text = @p0 ORDER BY an_codeantenne",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label rather than by code, for display in a list.
            return clsDonnee.pvgExecuterRequete(
                "SELECT an_codeantenne, an_libelleantenne FROM antenne ORDER BY an_libelleantenne");
        }
    }
}
