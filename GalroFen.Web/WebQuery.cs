using GalroFen.Web.CLSLicensing;
using GalroFen.Utilities;
using System;
using System.Web.Services.Protocols;

namespace GalroFen.Web
{
	/// <summary>
	/// This class represents a license query request.
	/// </summary>
	public class WebQuery : WebRequestBase
	{
		#region Private Members

		private CLSLicensing.CLSLicensing m_CLSLicensing;

		#endregion

		#region Constructor
		public WebQuery() 
		{
			try
			{
				//Create Web reference 
				m_CLSLicensing = new CLSLicensing.CLSLicensing();
			}
			catch(System.Exception e)
			{
				// Construction failures reach the caller as WebRequestException, with the cause
				// kept as the inner exception.
				throw new WebRequestException("Exception in WebQuery: new CLSLicensing.CLSLicensing() -> " + e.Message, e);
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
			// A query is sent as a key file update, while the reply is read from the same
			// "Licensing" element as activation.
			get {return "KeyfileUpdate";}
		}

		/// <summary>
		/// The name of the xml element, in the response, that houses the response for this 
		/// request type. eg <WebLicensing>, or <MobileLicensing>. etc.
		/// </summary>
		internal override string ResponseNodeName
		{
			get{ return "Licensing"; }
		}

		internal override SoapHttpClientProtocol WebService
		{
			get{ return m_CLSLicensing ;} 
		}
	
		/// <summary>
		/// Returns the url to be used, that has overridden the default setting.
		/// null indicates that no override has taken place and the default Url
		/// setting should be used.
		/// </summary>
		/// <returns>The Url string to use to accces service else null</returns>
		internal override string GetOverriddenUrl()
		{
			return ClsConfig.LicenseServiceURL;
		}

		internal override byte[] CallRequest(byte[] xmlText)
		{
			// Goes to the service's Query operation, unlike activation, which calls Activate.
			return m_CLSLicensing.Query(xmlText);
		}

		#endregion

		#region Public Methods

		public void AddDongleCodeParam(ulong dongleCode)
		{
			AddParameter("DongleCode", dongleCode.ToString());
		}
	
		/// <summary>
		/// Add a dongle type paramater to the request
		/// </summary>
		/// <param name="type"></param>
		public void AddDongleCodeTypeParam(int type)
		{
			AddParameter("DongleType", type.ToString());
		}

		public void AddExpiryParam(DateTime date)
		{
			// The date is sent as eight digits with no time part, for example 5 March 2024 becomes
			// "20240305". The invariant culture keeps these Gregorian digits under any current culture.
			AddParameter("Expiry", date.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
		}
		#endregion
	}
}
