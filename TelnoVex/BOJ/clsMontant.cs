/*
 * A preset amount label. Unlike most classes here, its top_recharge, top_transfert and top_actif
 * flags are ints.
 */
namespace TelnoVex.BOJ
{
    public class clsMontant
    {
        public string id_montant { get; set; }
        public string libelle_montant { get; set; }
        public int top_recharge { get; set; }
        public int top_transfert { get; set; }
        public int top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
