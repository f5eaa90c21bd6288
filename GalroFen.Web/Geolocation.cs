namespace GalroFen.Web.geo
{
    /// <summary>
    /// Named only as the target of the wizard's GCHandle slots (Module1.GetGeolocation); the code
    /// uses no member of it.
    /// </summary>
    public class Geolocation
    {
    }
}
