/*
 * Lookup entry pairing a parent-status code with its label.
 */
namespace TelnoVex.BOJ
{
    public class clsStatutparent
    {
        public string Code_statutparent { get; set; }
        public string Libelle_statutparent { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
