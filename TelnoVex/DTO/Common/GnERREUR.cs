namespace TelnoVex.DTO.Common
{
    /// <summary>Codes de message des reponses (clsResultat.SL_CODEMESSAGE).</summary>
    public enum GnERREUR
    {
        GNE0001,
        GNE0280
    }
}
