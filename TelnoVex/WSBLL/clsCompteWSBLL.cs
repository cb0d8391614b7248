using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCompteWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le compte, "1" modifie la ligne, "2" la supprime (cle : CO_CODECOMPTE).
        ///   Renvoie CO_CODECOMPTE de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCompte clsCompte, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCompte.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO compte (cl_codecomptecollectif, co_libellecompte, co_numerocompte) " +
                        "VALUES (@p0, @p1, @p2) RETURNING co_codecompte",
                        clsCompte.CL_CODECOMPTECOLLECTIF, clsCompte.CO_LIBELLECOMPTE, clsCompte.CO_NUMEROCOMPTE);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE compte SET cl_codecomptecollectif = @p1, co_libellecompte = @p2, co_numerocompte = @p3 " +
                        "WHERE co_codecompte = @p0 RETURNING co_codecompte",
                        clsCompte.CO_CODECOMPTE, clsCompte.CL_CODECOMPTECOLLECTIF, clsCompte.CO_LIBELLECOMPTE, clsCompte.CO_NUMEROCOMPTE);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM compte WHERE co_codecompte = @p0 RETURNING co_codecompte",
                        clsCompte.CO_CODECOMPTE);
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] CO_CODECOMPTE ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM compte WHERE COALESCE(@p0, '') = '' OR co_codecompte::text = @p0 ORDER BY co_codecompte",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT co_codecompte, co_libellecompte, co_numerocompte FROM compte ORDER BY co_numerocompte");
        }

        /// <summary>
        ///   Comptes d'une nature de tiers : la nature est le compte collectif qui regroupe les comptes
        ///   de ces tiers (clients, fournisseurs, ...).
        ///   OE_PARAM : [0] CL_CODECOMPTECOLLECTIF, facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboSelonNatureTiers(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT co_codecompte, co_libellecompte, co_numerocompte FROM compte " +
                "WHERE COALESCE(@p0, '') = '' OR cl_codecomptecollectif::text = @p0 ORDER BY co_numerocompte",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
