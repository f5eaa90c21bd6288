using System;
using System.Collections;
using System.Xml;
using System.Web.Services.Protocols;
using GalroFen.Utilities;

namespace GalroFen.Web
{
    /// <summary>
    /// Builds a NotificationRequest with a Language parameter and a Products list, sends it through
    /// the CustomerNotifications proxy, and reads Notice nodes from the NotificationResponse.
    /// </summary>
    public class Notificiations : WebRequestBase
    {
        #region Fields

        private XmlNode m_productsNode;
        private CustomerNotifications mNotificationService;

        #endregion

        #region Constructors

        public Notificiations()
            : base()
        {
            mNotificationService = new CustomerNotifications();
        }

        #endregion

        #region WebRequestBase Overrides

        internal override string RequestNodeName
        {
            get { return "NotificationRequest"; }
        }

        internal override string ResponseNodeName
        {
            get { return "NotificationResponse"; }
        }

        internal override SoapHttpClientProtocol WebService
        {
            get { return mNotificationService; }
        }

        internal override string GetOverriddenUrl()
        {
            return Registry.RevokeServiceURL;
        }

        internal override Byte[] CallRequest(Byte[] xmlText)
        {
            return mNotificationService.GetNotifications(xmlText);
        }
        #endregion
        #region Interface

        public void AddLanguageParam(string language)
        {
            AddParameter("Language", language);
        }

        public void AddProductDetails(string product, Version version, string lastAccess)
        {
            // The Products element is created on the first call only, so all products share one
            // parent. With no products added, the request has no Products element.
            if (m_productsNode == null)
            {
                m_productsNode = CreateElement("Products");
                m_xmlRequestNode.AppendChild(m_productsNode);
            }

            XmlElement productElement = CreateElement("Product");
            productElement.SetAttribute("name", product);
            // Only Major.Minor goes here and Build goes separately; Revision is dropped. For
            // example, 4.2.1234.5 gives version "4.2" and build "1234". A null version throws.
            productElement.SetAttribute("version", String.Format("{0}.{1}", version.Major, version.Minor));
            productElement.SetAttribute("build", version.Build.ToString());
            // The lastaccess attribute is left out when the value is null or empty.
            if (!String.IsNullOrEmpty(lastAccess))
            {
                productElement.SetAttribute("lastaccess", lastAccess);
            }

            m_productsNode.AppendChild(productElement);
        }

        /// <summary>
        /// Get all Notices from Server Response, each notice in Response is identified by the &lt;Notice&gt; node name <br></br>
        /// Each Notice could have the following sub-nodes: &lt;Text&gt;, &lt;Details&gt;, &lt;Messages&gt;, &lt;Ok&gt; and &lt;Cancel&gt; <br></br>
        /// &lt;Text&gt; can be used as a msg in the MessageBox and &lt;Details&gt; can be used in SeltetorMessageBox in Details field, these nodes have a parent node called &lt;Data&gt;
        /// Use Notice(Notice).Data() to get the &lt;Data&gt; node
        /// <returns>Notices as an IEnumerable with each value is a Notice</returns>
        /// </summary>
        public IEnumerable Notices()
        {
            // The body runs lazily, so the response must be loaded when enumerating, not when
            // calling Notices(). Each pass creates new Notice objects, and no matching nodes gives
            // an empty sequence.
            foreach (XmlNode n in m_xmlResponseDoc.SelectNodes(ResponseNodeName + "/Notice"))
            {
                Notice notice = new Notice();
                notice.SetResponseNode(n);
                yield return notice;
            }
        }

        #endregion
    }
}
