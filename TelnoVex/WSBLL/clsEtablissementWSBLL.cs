/*
 * Maintains and lists rows of the etablissement table through clsDonnee, one parameterised
 * statement per call. pvgMiseajour selects insert, update or delete from TYPEOPERATION and returns
 * et_codeetablissement as reported by RETURNING. The loaders return a full dataset or a combo
 * dataset. No state is kept between calls.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsEtablissementWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'etablissement, "1" le modifie, "2" le supprime.
        ///   Renvoie le code de l'etablissement cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsEtablissement clsEtablissement, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsEtablissement.TYPEOPERATION)
            {
                case "0":
                    // et_codeetablissement is not supplied, so RETURNING is what reports the code
                    // the new row received. Both dates come from the caller.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO etablissement (et_libelleetablissement, et_contact, et_email, et_motdepasseemail, et_adressegeographique, et_datecreation, et_datesaisie) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6) RETURNING et_codeetablissement",
                        clsEtablissement.ET_LIBELLEETABLISSEMENT, clsEtablissement.ET_CONTACT, clsEtablissement.ET_EMAIL, clsEtablissement.ET_MOTDEPASSEEMAIL,
                        clsEtablissement.ET_ADRESSEGEOGRAPHIQUE, clsEtablissement.ET_DATECREATION, clsEtablissement.ET_DATESAISIE);
                case "1":
                    // The code is @p0 for the WHERE clause and the seven columns follow as @p1 to
                    // @p7. et_datecreation and et_datesaisie are overwritten too, so the caller
                    // must resend their current values.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE etablissement SET et_libelleetablissement = @p1, et_contact = @p2, et_email = @p3, et_motdepasseemail = @p4, " +
                        "et_adressegeographique = @p5, et_datecreation = @p6, et_datesaisie = @p7 WHERE et_codeetablissement = @p0 RETURNING et_codeetablissement",
                        clsEtablissement.ET_CODEETABLISSEMENT, clsEtablissement.ET_LIBELLEETABLISSEMENT, clsEtablissement.ET_CONTACT, clsEtablissement.ET_EMAIL,
                        clsEtablissement.ET_MOTDEPASSEEMAIL, clsEtablissement.ET_ADRESSEGEOGRAPHIQUE, clsEtablissement.ET_DATECREATION, clsEtablissement.ET_DATESAISIE);
                default:
                    // Any value other than "0" and "1", null included, deletes the row with that
                    // code.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM etablissement WHERE et_codeetablissement = @p0 RETURNING et_codeetablissement", clsEtablissement.ET_CODEETABLISSEMENT);
            }
        }

        /// <summary>OE_PARAM : [0] code de l'etablissement, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter returns every establishment ordered by code; otherwise the
            // code is matched as text.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM etablissement WHERE COALESCE(@p0, '') = '' OR et_codeetablissement::text = @p0 ORDER BY et_codeetablissement",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Ordered by label for display, with no filter applied.
            return clsDonnee.pvgExecuterRequete(
                "SELECT et_codeetablissement, et_libelleetablissement FROM etablissement ORDER BY et_libelleetablissement");
        }
    }
}
