// Stand-in for CrystalDecisions.CrystalReports.Engine.DataDefinition, FormulaFieldDefinitions and
// FormulaFieldDefinition (SAP Crystal Reports runtime): the formulas of a report, by name.
// A formula is created when first asked for; the real engine knows them from the template.
using System.Collections;
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class DataDefinition
    {
        public FormulaFieldDefinitions FormulaFields { get; } = new FormulaFieldDefinitions();
    }

    public class FormulaFieldDefinitions : IEnumerable
    {
        private readonly List<FormulaFieldDefinition> _formules = new List<FormulaFieldDefinition>();

        public FormulaFieldDefinition this[string fieldName]
        {
            get
            {
                FormulaFieldDefinition vloFormule = _formules.Find(f => f.Name == fieldName);
                if (vloFormule == null)
                {
                    vloFormule = new FormulaFieldDefinition(fieldName);
                    _formules.Add(vloFormule);
                }
                return vloFormule;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _formules.GetEnumerator();
        }
    }

    public class FormulaFieldDefinition
    {
        internal FormulaFieldDefinition(string vppNom)
        {
            Name = vppNom;
        }

        public string Name { get; }
        public string Text { get; set; }
    }
}
