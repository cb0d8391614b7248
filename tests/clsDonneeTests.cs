/*
 * Checks that clsDonnee honours how a transaction ends: a row inserted then cancelled cannot be
 * read back, while a kept row can.
 */
using TelnoVex.WSTOOLS;
using Xunit;

namespace TelnoVex.Tests
{
    public class clsDonneeTests
    {
        private static string Ecrire(bool vppAnnuler)
        {
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            string vlsCode = vloDonnee.pvgExecuterRequeteValeur(
                "INSERT INTO etablissement (et_libelleetablissement) VALUES (@p0) RETURNING et_codeetablissement", "Transaction " + vppAnnuler);
            vloDonnee.pvgTerminerTransaction(vppAnnuler);
            return vlsCode;
        }

        private static string Lire(string vppCode)
        {
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            string vlsLibelle = vloDonnee.pvgExecuterRequeteValeur(
                "SELECT et_libelleetablissement FROM etablissement WHERE et_codeetablissement = @p0", vppCode);
            vloDonnee.pvgTerminerTransaction(false);
            return vlsLibelle;
        }

        [Fact]
        public void UneEcritureAnnuleeDisparaitEtUneEcritureValideeReste()
        {
            // The code is still returned after a cancel, but reading it gives an empty string
            // because no row remains.
            Assert.Equal("", Lire(Ecrire(true)));
            Assert.Equal("Transaction False", Lire(Ecrire(false)));
        }
    }
}
