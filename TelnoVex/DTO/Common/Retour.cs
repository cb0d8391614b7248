namespace TelnoVex.DTO.Common
{
    /// <summary>Resultat des reponses (clsResultat.SL_RESULTAT).</summary>
    public enum Retour
    {
        TRUE,
        FALSE
    }
}
