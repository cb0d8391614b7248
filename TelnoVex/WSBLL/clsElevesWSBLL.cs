using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsElevesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'eleve, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant (id_eleve) de l'eleve cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsEleves clsEleves, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsEleves.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO eleves (id_utilisateur_eleve, id_utilisateur_parent, id_enseignement, id_niveau) VALUES (@p0, @p1, @p2, @p3) RETURNING id_eleve",
                        clsEleves.id_utilisateur_eleve, clsEleves.id_utilisateur_parent, clsEleves.id_enseignement, clsEleves.id_niveau);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE eleves SET id_utilisateur_eleve = @p1, id_utilisateur_parent = @p2, id_enseignement = @p3, id_niveau = @p4 WHERE id_eleve = @p0 RETURNING id_eleve",
                        clsEleves.id_eleve, clsEleves.id_utilisateur_eleve, clsEleves.id_utilisateur_parent, clsEleves.id_enseignement, clsEleves.id_niveau);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM eleves WHERE id_eleve = @p0 RETURNING id_eleve", clsEleves.id_eleve);
            }
        }

        /// <summary>OE_PARAM : [0] id_eleve, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM eleves WHERE COALESCE(@p0, '') = '' OR id_eleve::text = @p0 ORDER BY id_eleve",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Eleves d'un parent. OE_PARAM : [0] id_utilisateur du parent (id_utilisateur_parent),
        ///   facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetListe(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM eleves WHERE COALESCE(@p0, '') = '' OR id_utilisateur_parent = @p0 ORDER BY id_eleve",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_eleve, etablissement FROM eleves ORDER BY id_eleve");
        }

        /// <summary>
        ///   Decompte des inscrits par type d'examen. OE_PARAM : [0] code de la session d'examen
        ///   (se_codessission), facultatif (vide : toutes).
        ///   Une ligne : le nombre d'eleves distincts inscrits (examen_eleve) a un examen dont le type
        ///   est le CEP (libelle commencant par CEP : CEP, CEPE), le BEPC et le BAC (libelle commencant par BAC).
        /// </summary>
        public DataSet pvgChargerDansDataSetDecompte(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT COUNT(DISTINCT CASE WHEN UPPER(TRIM(t.libelle_typeexamen)) LIKE 'CEP%' THEN ee.id_utilisateur::text END) AS NOMBREINSCRITCEP, " +
                "COUNT(DISTINCT CASE WHEN UPPER(TRIM(t.libelle_typeexamen)) = 'BEPC' THEN ee.id_utilisateur::text END) AS NOMBREINSCRITBPC, " +
                "COUNT(DISTINCT CASE WHEN UPPER(TRIM(t.libelle_typeexamen)) LIKE 'BAC%' THEN ee.id_utilisateur::text END) AS NOMBREINSCRITBAC " +
                "FROM examen_eleve ee " +
                "JOIN examen x ON x.id_examen::text = ee.id_examen::text " +
                "JOIN type_examen t ON t.id_typeexamen::text = x.id_typeexamen::text " +
                "WHERE COALESCE(@p0, '') = '' OR x.se_codessission::text = @p0",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
