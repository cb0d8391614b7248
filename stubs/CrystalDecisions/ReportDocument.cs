// Stand-in for CrystalDecisions.CrystalReports.Engine.ReportDocument (SAP Crystal Reports runtime),
// which can't be had here. It renders nothing: ExportToDisk writes, as plain text, the report
// template's path, the formulas, the parameters and the rows of each DataSet it was given.
// Only the members that src/CrystalReport.cs calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : IDisposable
    {
        private string _fichierEtat;
        private DataSet _donnees;
        private readonly List<object> _parametres = new List<object>();

        public DataDefinition DataDefinition { get; } = new DataDefinition();
        public Subreports Subreports { get; } = new Subreports();

        /// <summary>Retient le chemin du modele d'etat (il n'est pas lu).</summary>
        public void Load(string filename)
        {
            _fichierEtat = filename;
        }

        public void SetDataSource(DataSet dataSet)
        {
            _donnees = dataSet;
        }

        public void SetParameterValue(int index, object val)
        {
            while (_parametres.Count <= index) _parametres.Add(null);
            _parametres[index] = val;
        }

        /// <summary>Ecrit le contenu de l'etat en texte dans le fichier fileName.</summary>
        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            StringBuilder vloTexte = new StringBuilder();
            // A missing template only adds a note to the text here. The Crystal Reports
            // ReportDocument instead fails in Load when the file does not exist.
            vloTexte.AppendLine("Etat : " + _fichierEtat + (File.Exists(_fichierEtat) ? "" : " (modele absent)"));
            vloTexte.AppendLine("Format : " + formatType);
            vloTexte.AppendLine("Formules :");
            foreach (FormulaFieldDefinition vloFormule in DataDefinition.FormulaFields)
                vloTexte.AppendLine("  " + vloFormule.Name + " = " + vloFormule.Text);
            vloTexte.AppendLine("Parametres :");
            for (int i = 0; i < _parametres.Count; i++)
                vloTexte.AppendLine("  " + i + " = " + _parametres[i]);
            pvpEcrireDonnees(vloTexte, _donnees, "");
            // Sub-reports are only those whose index has been asked for. Crystal Reports takes
            // them from the template instead.
            for (int i = 0; i < Subreports.Count; i++)
                pvpEcrireDonnees(vloTexte, Subreports[i]._donnees, "Sous-etat " + i + " : ");
            File.WriteAllText(fileName, vloTexte.ToString(), Encoding.UTF8);
        }

        public void Close()
        {
            _donnees = null;
        }

        public void Dispose()
        {
            Close();
        }

        private static void pvpEcrireDonnees(StringBuilder vppTexte, DataSet vppDonnees, string vppPrefixe)
        {
            if (vppDonnees == null) return;
            foreach (DataTable vloTable in vppDonnees.Tables)
            {
                vppTexte.AppendLine(vppPrefixe + "Table " + vloTable.TableName + " (" + vloTable.Rows.Count + " lignes)");
                List<string> vloColonnes = new List<string>();
                foreach (DataColumn vloColonne in vloTable.Columns) vloColonnes.Add(vloColonne.ColumnName);
                vppTexte.AppendLine(string.Join("\t", vloColonnes));
                foreach (DataRow vloLigne in vloTable.Rows)
                {
                    List<string> vloValeurs = new List<string>();
                    foreach (object vloValeur in vloLigne.ItemArray) vloValeurs.Add(Convert.ToString(vloValeur));
                    vppTexte.AppendLine(string.Join("\t", vloValeurs));
                }
            }
        }
    }
}
