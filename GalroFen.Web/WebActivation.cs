using GalroFen.Web.CLSLicensing;
using GalroFen.Utilities;
using System;
using System.Xml;
using System.Web.Services.Protocols;


namespace GalroFen.Web
{
	/// <summary>
	/// This class represents a license activation request.
	/// </summary>
	public class WebActivation : WebRequestBase
	{
		#region Private Members

		private CLSLicensing.CLSLicensing m_CLSLicensing;

		#endregion

		#region Constructor
		public WebActivation() 
		{
			try
			{
				//Create Web reference 
			    m_CLSLicensing = new CLSLicensing.CLSLicensing();
			}
			catch(System.Exception e)
			{
				// Wrapping keeps construction failures as WebRequestException so callers handle
				// one exception type; the original exception stays as the inner exception.
				throw new WebRequestException("Exception in WebActivation: new CLSLicensing.CLSLicensing() -> " + e.Message, e);
			}
		}
		#endregion

		#region Overridden Methods

		/// <summary>
		/// The name of the xml element, in the request, that defines and houses this 
		/// request type. eg <SoftwareActivation> or <MobileActivation>. etc.
		/// </summary>
		internal override string RequestNodeName
		{
			// Must match the element name the service expects for activation requests; the
			// response is read from the shared "Licensing" element.
			get {return "LicenseActivation";}
		}

		/// <summary>
		/// The name of the xml element, in the response, that houses the response for this 
		/// request type. eg <WebLicensing>, or <MobileLicensing>. etc.
		/// </summary>
		internal override string ResponseNodeName
		{
			get{ return "Licensing"; }
		}
	
		/// <summary>
		/// Returns the url to be used, that has overridden the default setting.
		/// null indicates that no override has taken place and the default Url
		/// setting should be used.
		/// </summary>
		/// <returns>The Url string to use to accces service else null</returns>
		internal override string GetOverriddenUrl()
		{
			// The address always comes from configuration, so this never returns null here unless
			// the configured value itself is null.
			return ClsConfig.LicenseServiceURL;
		}

		internal override SoapHttpClientProtocol WebService
		{
			get{ return m_CLSLicensing ;} 
		}
	
		internal override byte[] CallRequest(byte[] xmlText)
		{
			// Sends the serialised request bytes to the service's Activate operation and returns
			// its raw reply bytes.
			return m_CLSLicensing.Activate(xmlText);
		}
	
		#endregion

		public void AddDongleCodeParam(ulong dongleCode)
		{
			// The code is written as an unsigned decimal number, so values above the signed 64-bit
			// range are kept as they are.
			AddParameter("DongleCode", dongleCode.ToString());
		}
	
		/// <summary>
		/// Add a dongle type paramater to the request
		/// </summary>
		/// <param name="type">The number of the dongle type</param>
		public void AddDongleCodeTypeParam(int type)
		{
			AddParameter("DongleType", type.ToString());
		}

		/// <summary>
		/// Request elements are created under the given parent node through the base class.
		/// </summary>
		private XmlElement AddNode(String name ,XmlNode parentNode)
		{
			return CreateElement(name,parentNode);
		}
	}
}
