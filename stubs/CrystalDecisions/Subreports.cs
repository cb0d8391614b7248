// Stand-in for CrystalDecisions.CrystalReports.Engine.Subreports (SAP Crystal Reports runtime):
// the sub-reports of a ReportDocument, by index. A sub-report is created when first asked for.
using System.Collections.Generic;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Subreports
    {
        private readonly List<ReportDocument> _sousEtats = new List<ReportDocument>();

        public int Count => _sousEtats.Count;

        public ReportDocument this[int index]
        {
            get
            {
                while (_sousEtats.Count <= index) _sousEtats.Add(new ReportDocument());
                return _sousEtats[index];
            }
        }
    }
}
