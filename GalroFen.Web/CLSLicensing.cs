using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace GalroFen.Web.CLSLicensing
{
    /// <summary>
    /// SOAP proxy of the licensing service. It names no address: WebActivation and WebQuery set
    /// Url from the ClsConfig.LicenseServiceURL setting before each call.
    /// </summary>
    [WebServiceBinding(Name = "CLSLicensingSoap", Namespace = "urn:CLSLicensing")]
    public class CLSLicensing : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("urn:CLSLicensing/Activate", RequestNamespace = "urn:CLSLicensing", ResponseNamespace = "urn:CLSLicensing",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] Activate(byte[] xmlText)
        {
            return (byte[])Invoke("Activate", new object[] { xmlText })[0];
        }

        [SoapDocumentMethod("urn:CLSLicensing/Query", RequestNamespace = "urn:CLSLicensing", ResponseNamespace = "urn:CLSLicensing",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public byte[] Query(byte[] xmlText)
        {
            return (byte[])Invoke("Query", new object[] { xmlText })[0];
        }
    }
}
