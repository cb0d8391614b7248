/*
 * A série with a libelle, string flags for seconde, première and terminale, and a top_actif flag.
 */
namespace TelnoVex.BOJ
{
    public class clsSeries
    {
        public string id_serie { get; set; }
        public string libelle { get; set; }
        public string top_seconde { get; set; }
        public string top_premiere { get; set; }
        public string top_terminale { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
