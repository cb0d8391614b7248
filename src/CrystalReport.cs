using System;
using System.Configuration;
using System.Data;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace TelnoVex.WCF
{
    /// <summary>
    ///   Production des etats : charge le modele d'etat, lui donne ses donnees, ses parametres et ses formules,
    ///   l'exporte en PDF dans le dossier Etats/Generes du programme et renvoie l'adresse du fichier produit.
    /// </summary>
    public static class CrystalReport
    {
        /// <summary>Dossier des fichiers produits, sous le dossier du programme.</summary>
        private const string DOSSIER_GENERES = "Etats/Generes";

        /// <summary>
        ///   vppUrlEtat : dossier du modele, "~/Etats/&lt;dossier&gt;" ("~" : dossier du programme) ; vppNomEtat : nom du modele ;
        ///   vppNomFichier : nom du fichier a produire (vide : nom du modele suivi d'un identifiant unique) ;
        ///   vppDonnees : donnees de l'etat ; vppParametres : valeurs des parametres, dans l'ordre ;
        ///   vppDonneesSousEtats : donnees des sous-etats, dans l'ordre ; vppNomFormule / vppValeurFormule : formules et valeurs.
        ///   Renvoie le parametre URL_ROOT_DOSSIER_ETAT de App.config suivi du nom du fichier produit,
        ///   ou le chemin du fichier si ce parametre n'est pas defini.
        /// </summary>
        public static String RenderReport(String vppUrlEtat, String vppNomEtat, String vppNomFichier, DataSet vppDonnees,
            String[] vppParametres, DataSet[] vppDonneesSousEtats, String[] vppNomFormule, String[] vppValeurFormule)
        {
            String vlsRacine = AppDomain.CurrentDomain.BaseDirectory;
            String vlsModele = Path.Combine(vlsRacine, vppUrlEtat.TrimStart('~', '/', '\\'), vppNomEtat);

            String vlsNomFichier = String.IsNullOrEmpty(vppNomFichier)
                ? Path.GetFileNameWithoutExtension(vppNomEtat) + "_" + Guid.NewGuid().ToString("N") + ".pdf"
                : Path.GetFileName(vppNomFichier);
            String vlsDossierSortie = Path.Combine(vlsRacine, DOSSIER_GENERES);
            Directory.CreateDirectory(vlsDossierSortie);
            String vlsFichier = Path.Combine(vlsDossierSortie, vlsNomFichier);

            using (ReportDocument vloEtat = new ReportDocument())
            {
                vloEtat.Load(vlsModele);
                vloEtat.SetDataSource(vppDonnees);
                for (int i = 0; vppDonneesSousEtats != null && i < vppDonneesSousEtats.Length; i++)
                    vloEtat.Subreports[i].SetDataSource(vppDonneesSousEtats[i]);
                for (int i = 0; vppParametres != null && i < vppParametres.Length; i++)
                    vloEtat.SetParameterValue(i, vppParametres[i]);
                // Une formule recoit une chaine litterale : la valeur entre guillemets, guillemets doubles.
                for (int i = 0; vppNomFormule != null && i < vppNomFormule.Length; i++)
                    vloEtat.DataDefinition.FormulaFields[vppNomFormule[i]].Text =
                        "\"" + (vppValeurFormule[i] ?? "").Replace("\"", "\"\"") + "\"";
                vloEtat.ExportToDisk(ExportFormatType.PortableDocFormat, vlsFichier);
                vloEtat.Close();
            }

            String vlsUrlRacine = ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_ETAT"];
            return String.IsNullOrEmpty(vlsUrlRacine) ? vlsFichier : vlsUrlRacine + vlsNomFichier;
        }
    }
}
