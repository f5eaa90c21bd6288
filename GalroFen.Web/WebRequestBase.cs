using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Web.Services.Protocols;

namespace GalroFen.Web
{
    /// <summary>
    /// A request to one of the web services: the request document (root RequestNodeName) is built
    /// through AddParameter and CreateElement, sent by SendRequest, and the reply (root
    /// ResponseNodeName) is kept in m_xmlResponseDoc.
    /// </summary>
    public abstract class WebRequestBase
    {
        #region Fields

        protected XmlDocument m_xmlRequestDoc;
        protected XmlElement m_xmlRequestNode;
        protected XmlDocument m_xmlResponseDoc;

        #endregion

        #region Constructors

        protected WebRequestBase()
        {
            // RequestNodeName is a constant in every subclass, so it can be read here.
            m_xmlRequestDoc = new XmlDocument();
            m_xmlRequestNode = m_xmlRequestDoc.CreateElement(RequestNodeName);
            m_xmlRequestDoc.AppendChild(m_xmlRequestNode);
        }

        #endregion

        #region Overridables

        internal abstract string RequestNodeName { get; }
        internal abstract string ResponseNodeName { get; }
        internal abstract SoapHttpClientProtocol WebService { get; }
        internal abstract string GetOverriddenUrl();
        internal abstract Byte[] CallRequest(Byte[] xmlText);

        #endregion

        #region Request building

        protected void AddParameter(string name, string value)
        {
            CreateElement(name, m_xmlRequestNode).InnerText = value;
        }

        protected XmlElement CreateElement(string name)
        {
            return m_xmlRequestDoc.CreateElement(name);
        }

        protected XmlElement CreateElement(string name, XmlNode parentNode)
        {
            return (XmlElement)parentNode.AppendChild(CreateElement(name));
        }

        #endregion

        #region Interface

        /// <summary>
        /// Sends the request and loads the reply. A failed call, a reply that is not a
        /// ResponseNodeName document, or a reply holding an &lt;Error&gt; (the service refused the
        /// request; its text becomes the message) throws WebRequestException.
        /// </summary>
        public void SendRequest()
        {
            try
            {
                string url = GetOverriddenUrl();
                if (url != null)
                {
                    WebService.Url = url;
                }
                Byte[] reply = CallRequest(Encoding.UTF8.GetBytes(m_xmlRequestDoc.OuterXml));
                m_xmlResponseDoc = new XmlDocument();
                m_xmlResponseDoc.Load(new MemoryStream(reply));
            }
            catch (Exception e)
            {
                throw new WebRequestException("Exception in " + GetType().Name + ".SendRequest -> " + e.Message, e);
            }

            if (m_xmlResponseDoc.DocumentElement.Name != ResponseNodeName)
            {
                throw new WebRequestException("Exception in " + GetType().Name + ".SendRequest -> the reply is <"
                    + m_xmlResponseDoc.DocumentElement.Name + ">, not <" + ResponseNodeName + ">", null);
            }
            XmlNode error = m_xmlResponseDoc.DocumentElement.SelectSingleNode("Error");
            if (error != null)
            {
                throw new WebRequestException(error.InnerText, null);
            }
        }

        #endregion
    }
}
