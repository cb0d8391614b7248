/*
 * A detail entry under a movement type (id_type_mouvement), with its own label and abbreviation.
 */
namespace TelnoVex.BOJ
{
    public class clsType_mouvement_detail
    {
        public string id_type_mouvement_detail { get; set; }
        public string id_type_mouvement { get; set; }
        public string libelle_type_mouvement_detail { get; set; }
        public string abreviation_type_mouvement_detail { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
