// Stand-in for CrystalDecisions.Shared.ExportFormatType (SAP Crystal Reports runtime):
// only the format that src/CrystalReport.cs asks for.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        PortableDocFormat
    }
}
