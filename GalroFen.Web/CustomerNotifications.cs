using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace GalroFen.Web
{
    /// <summary>
    /// SOAP proxy of the customer notification service. It names no address: Notificiations sets
    /// Url from the Registry.RevokeServiceURL setting before each call.
    /// </summary>
    [WebServiceBinding(Name = "CustomerNotificationsSoap", Namespace = "urn:CustomerNotifications")]
    public class CustomerNotifications : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("urn:CustomerNotifications/GetNotifications", RequestNamespace = "urn:CustomerNotifications",
            ResponseNamespace = "urn:CustomerNotifications", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] GetNotifications(byte[] xmlText)
        {
            return (byte[])Invoke("GetNotifications", new object[] { xmlText })[0];
        }
    }
}
