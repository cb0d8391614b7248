namespace TelnoVex.WCF.Controllers
{
    /// <summary>Journal des services : ses appelants ne font que le creer.</summary>
    public class LogController
    {
    }
}
