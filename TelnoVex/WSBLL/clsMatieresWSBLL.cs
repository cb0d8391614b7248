using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsMatieresWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la matiere, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de la matiere creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsMatieres clsMatieres, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsMatieres.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO matieres (libelle, top_primaire, top_secondaire, top_superieur, top_actif) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING id_matiere",
                        clsMatieres.libelle, clsMatieres.top_primaire, clsMatieres.top_secondaire, clsMatieres.top_superieur, clsMatieres.top_actif);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE matieres SET libelle = @p1, top_primaire = @p2, top_secondaire = @p3, top_superieur = @p4, top_actif = @p5 " +
                        "WHERE id_matiere = @p0 RETURNING id_matiere",
                        clsMatieres.id_matiere, clsMatieres.libelle, clsMatieres.top_primaire, clsMatieres.top_secondaire,
                        clsMatieres.top_superieur, clsMatieres.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM matieres WHERE id_matiere = @p0 RETURNING id_matiere", clsMatieres.id_matiere);
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsMatieres.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_matiere, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_matiere, libelle, top_primaire, top_secondaire, top_superieur, top_actif FROM matieres " +
                "WHERE COALESCE(@p0, '') = '' OR id_matiere::text = @p0 ORDER BY id_matiere",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Matieres composees dans un examen, avec l'auteur, la duree et les points de leur epreuve
        ///   (table sujets : id_examen, id_matiere, id_utilisateur, duree, point_total ; table examen : id_niveau).
        ///   OE_PARAM : [0] id_examen, [1] id_niveau de l'examen ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetMatiereSelonExamen(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT m.id_matiere, m.libelle, m.top_primaire, m.top_secondaire, m.top_superieur, m.top_actif, " +
                "s.id_utilisateur, COALESCE(s.duree::numeric, 0) AS Ep_Duree, COALESCE(s.point_total::numeric, 0) AS EPpoints " +
                "FROM matieres m JOIN sujets s ON s.id_matiere = m.id_matiere " +
                "JOIN examen e ON e.id_examen = s.id_examen " +
                "WHERE (COALESCE(@p0, '') = '' OR e.id_examen::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR e.id_niveau::text = @p1) ORDER BY m.libelle",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete("SELECT id_matiere, libelle FROM matieres ORDER BY libelle");
        }

        /// <summary>
        ///   Matieres enseignees a un niveau : celles qui ont au moins un chapitre de ce niveau.
        ///   OE_PARAM : [0] id_niveau.
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboSelonNiveau(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT m.id_matiere, m.libelle FROM matieres m " +
                "WHERE EXISTS (SELECT 1 FROM chapitres c WHERE c.id_matiere = m.id_matiere AND c.id_niveau::text = @p0) " +
                "ORDER BY m.libelle",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Matieres de langue vivante 2 : celles dont le libelle porte la mention "LV2".
        ///   OE_PARAM : aucun.
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboLV2(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_matiere, libelle FROM matieres WHERE libelle ILIKE '%LV2%' ORDER BY libelle");
        }
    }
}
