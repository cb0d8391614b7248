/*
 * Describes one money movement: its type and label, the user, the credited and debited users, and
 * an exam and CinetPay transaction it can refer to. Debit and credit amounts are separate doubles.
 */
namespace TelnoVex.BOJ
{
    public class clsMouvement
    {
        public string id_type_mouvement { get; set; }
        public string libelle_mouvement { get; set; }
        public string id_utilisateur { get; set; }
        public string id_utilisateurCredit { get; set; }
        public string id_utilisateurDebit { get; set; }
        public string id_examen { get; set; }
        public double montant_debit_mouvement { get; set; }
        public double montant_credit_mouvement { get; set; }
        public string id_cinetrans { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
