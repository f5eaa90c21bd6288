using System;
using System.Xml;
using GalroFen.Utilities;

namespace GalroFen.Web
{
    /// <summary>
    /// One customer notice: a &lt;Notice&gt; node of a NotificationResponse, or a stored notice file
    /// whose document element is the same &lt;Notice&gt;. Each property is read from the child element
    /// of the same name (dates and durations in XML schema form), except Message, which is the
    /// Data/Text the notice shows. Every element but UniqueID may be left out.
    /// </summary>
    public class Notice
    {
        #region Fields

        public static readonly Version MaxVersion = new Version(Int32.MaxValue, Int32.MaxValue, Int32.MaxValue, Int32.MaxValue);

        private XmlNode m_noticeNode;

        #endregion

        #region Properties

        public string UniqueID { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string MessageUrl { get; private set; }
        public string RecallNotice { get; private set; }
        public TimeSpan DisplayFrequency { get; private set; }
        public bool DisplayOnce { get; private set; }
        public DateTime ExpiryStartDate { get; private set; }
        public DateTime ExpiryEndDate { get; private set; }
        public Version VersionFrom { get; private set; }
        public Version VersionTo { get; private set; }
        public decimal BuildFrom { get; private set; }
        public decimal BuildTo { get; private set; }
        public ClsConfigProduct.Product Product { get; private set; }
        public int Type { get; private set; }

        #endregion

        #region Interface

        /// <summary>
        /// Reads a stored notice file. A file that is not a notice throws.
        /// </summary>
        public void ReadResults(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            SetResponseNode(doc.DocumentElement);
        }

        public void SetResponseNode(XmlNode noticeNode)
        {
            if (noticeNode.Name != "Notice" || String.IsNullOrEmpty(Value(noticeNode, "UniqueID")))
            {
                throw new XmlException("Not a <Notice> with a <UniqueID>: <" + noticeNode.Name + ">");
            }

            UniqueID = Value(noticeNode, "UniqueID");
            Title = Value(noticeNode, "Title");
            Message = Value(noticeNode, "Data/Text");
            MessageUrl = Value(noticeNode, "MessageUrl");
            RecallNotice = Value(noticeNode, "RecallNotice");
            string text = Value(noticeNode, "DisplayFrequency");
            DisplayFrequency = text == null ? TimeSpan.Zero : XmlConvert.ToTimeSpan(text);
            text = Value(noticeNode, "DisplayOnce");
            DisplayOnce = text != null && XmlConvert.ToBoolean(text);
            text = Value(noticeNode, "ExpiryStartDate");
            ExpiryStartDate = text == null ? DateTime.MinValue : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            text = Value(noticeNode, "ExpiryEndDate");
            ExpiryEndDate = text == null ? DateTime.MaxValue : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            text = Value(noticeNode, "VersionFrom");
            VersionFrom = text == null ? new Version() : new Version(text);
            text = Value(noticeNode, "VersionTo");
            VersionTo = text == null ? MaxVersion : new Version(text);
            text = Value(noticeNode, "BuildFrom");
            BuildFrom = text == null ? 0 : XmlConvert.ToDecimal(text);
            text = Value(noticeNode, "BuildTo");
            BuildTo = text == null ? 0 : XmlConvert.ToDecimal(text);
            text = Value(noticeNode, "Product");
            Product = text == null ? ClsConfigProduct.Product.All : (ClsConfigProduct.Product)Enum.Parse(typeof(ClsConfigProduct.Product), text, true);
            text = Value(noticeNode, "Type");
            Type = text == null ? 0 : XmlConvert.ToInt32(text);
            m_noticeNode = noticeNode;
        }

        /// <summary>
        /// The &lt;Data&gt; node (Text, Details) of the notice, or null when it has none.
        /// </summary>
        public XmlNode Data()
        {
            return m_noticeNode.SelectSingleNode("Data");
        }

        #endregion

        private static string Value(XmlNode node, string path)
        {
            XmlNode child = node.SelectSingleNode(path);
            return child == null ? null : child.InnerText.Trim();
        }
    }
}
