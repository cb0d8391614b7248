// Stand-in for the namespace CrystalDecisions.ReportSource (SAP Crystal Reports runtime), which
// src/CalnoNiaServices.12.svc.cs and src/TelnoVex.WCFTelnoVex.WCFTelnoVex.WCFTelnoVex.WCF.cs import
// without using any of its types: ICachedReport, empty, only so that the namespace exists.
namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
    }
}
