// Stand-in for the namespace CrystalDecisions.ReportSource (SAP Crystal Reports runtime), which
// src/CalnoNiaServices.ChapitresExercicesMaj.cs and src/CalnoNiaServices.AchatSujetsComboAdministrateurs.cs import
// without using any of its types: ICachedReport, empty, only so that the namespace exists.
namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
    }
}
