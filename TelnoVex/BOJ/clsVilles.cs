/*
 * A city within a country (id_pays), with a name and an int top_actif flag.
 */
namespace TelnoVex.BOJ
{
    public class clsVilles
    {
        public string id_ville { get; set; }
        public string id_pays { get; set; }
        public string nom_ville { get; set; }
        public int top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
