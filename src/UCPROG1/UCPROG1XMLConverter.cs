/*
 * Translates between the XML text that crosses a UC-PROG1 channel and the connect and transaction
 * objects used on the DTM side. Every incoming document goes through Parse. Parse yields the root
 * element only when the text is well-formed and the root has the expected name, so the request
 * converters return null for anything else. Every outgoing document is a single element: Create
 * builds it with its commRef, the caller adds attributes and text, and Write turns it into a
 * string.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using CWGenericBase;

namespace SELBERO.DTM.UCPROG1
{
    /// <summary>
    /// Reads and writes the documents that cross the channel UC-PROG1:
    /// &lt;ConnectRequest deviceType="UDC"/&gt;,
    /// &lt;TransactionRequest commRef="..." command="READ_MTYPE" data="..." timeout="1000"/&gt;
    /// (data and timeout optional) and &lt;DisconnectRequest commRef="..."/&gt;, and their
    /// responses.
    /// </summary>
    [ComVisible(false)]
    public class UCPROG1XMLConverter : CWXMLConverter
    {
        #region Connect/Disconnect
        /// <summary>
        /// An absent deviceType attribute gives an empty string, since GetAttribute returns empty
        /// for missing attributes.
        /// </summary>
        public override BaseConnectInfo ConvertConnectRequest(string xml)
        {
            XmlElement request = Parse(xml, "ConnectRequest");
            return request == null ? null : new UCPROG1ConnectInfo(request.GetAttribute("deviceType"));
        }

        /// <summary>
        /// Example: CommRef "abc" and false give an empty ConnectResponse element with commRef
        /// "abc" and result "false".
        /// </summary>
        public override string ConvertConnectResponse(BaseConnectInfo info, bool result)
        {
            return Result("ConnectResponse", info.CommRef, result);
        }

        public override string ConvertDisconnectRequest(string xml)
        {
            XmlElement request = Parse(xml, "DisconnectRequest");
            // A DisconnectRequest without commRef yields an empty string, not null; null means the
            // document was not a DisconnectRequest at all.
            return request == null ? null : request.GetAttribute("commRef");
        }

        public override string ConvertDisconnectResponse(string commRef, bool result)
        {
            return Result("DisconnectResponse", commRef, result);
        }
        #endregion

        #region Transaction
        /// <summary>
        /// Null when the document is no transaction request, its connection is not the
        /// channel's, its command is unknown or its timeout is no whole number.
        /// </summary>
        public UCPROG1TransactionInfo ConvertTransactionRequest(CWChannel channel, string invokeId, string fieldbusFrame)
        {
            XmlElement request = Parse(fieldbusFrame, "TransactionRequest");
            // Stays the default when the document has no timeout attribute, because TryParse only
            // runs, and overwrites it, when the attribute is present.
            int timeout = UCPROG1TransactionInfo.CDEFAULT_TIMEOUT;
            // The checks short-circuit left to right, so the channel lookup runs only on a parsed
            // request. The command must match a UCPROG1CMD member name exactly, case included,
            // because IsDefined with a string compares names only. With NumberStyles.Integer a
            // timeout of " 1000 " or "-5" parses, while "1e3" or an empty value makes the whole
            // request null.
            if (request == null || channel.GetCommInfo(request.GetAttribute("commRef")) == null
                || !Enum.IsDefined(typeof(UCPROG1CMD), request.GetAttribute("command"))
                || (request.HasAttribute("timeout") && !int.TryParse(request.GetAttribute("timeout"), NumberStyles.Integer, CultureInfo.InvariantCulture, out timeout)))
            {
                return null;
            }
            // Data keeps an absent attribute (null) apart from an empty one (empty string).
            return new UCPROG1TransactionInfo(
                request.GetAttribute("commRef"),
                invokeId,
                (UCPROG1CMD)Enum.Parse(typeof(UCPROG1CMD), request.GetAttribute("command")),
                request.HasAttribute("data") ? request.GetAttribute("data") : null,
                timeout);
        }

        /// <summary>
        /// Writes the answer into FieldbusFrameResponse: the error and the answer's lines
        /// joined by CR.
        /// </summary>
        public bool ConvertTransactionResponse(UCPROG1TransactionInfo info)
        {
            XmlElement response = Create("TransactionResponse", info.CommRef);
            response.SetAttribute("command", info.Cmd.ToString());
            response.SetAttribute("error", info.CommError.ToString());
            // Any CR in the answer survives because Write entitizes it; a plain CR in text would
            // be normalized to LF by the receiving XML parser.
            response.InnerText = info.CmdResponseData;
            // The result travels in info; the return value is always true.
            info.FieldbusFrameResponse = Write(response);
            return true;
        }
        #endregion

        #region Helper
        private static XmlElement Parse(string xml, string element)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // Only XmlException is turned into null; other exceptions from LoadXml reach the
                // caller.
                doc.LoadXml(xml);
            }
            catch (XmlException)
            {
                return null;
            }
            // Name includes any prefix and is compared case-sensitively, so p:ConnectRequest or
            // connectRequest is rejected.
            return doc.DocumentElement.Name == element ? doc.DocumentElement : null;
        }

        private static XmlElement Create(string element, string commRef)
        {
            // The element is never appended to its document; WriteTo serializes it on its own, so
            // it needs no parent.
            XmlElement root = new XmlDocument().CreateElement(element);
            root.SetAttribute("commRef", commRef);
            return root;
        }

        private static string Result(string element, string commRef, bool result)
        {
            XmlElement response = Create(element, commRef);
            // Written explicitly in lower case, as bool.ToString would give True or False.
            response.SetAttribute("result", result ? "true" : "false");
            return Write(response);
        }

        /// <summary>
        /// CR stays CR: it is written as a character reference.
        /// </summary>
        private static string Write(XmlElement element)
        {
            StringWriter text = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            // Entitize writes a CR in text or attribute values as a character reference such as
            // &#xD;, which XML parsers keep as CR.
            settings.NewLineHandling = NewLineHandling.Entitize;
            // Disposing the writer flushes it into the StringWriter; reading the text before that
            // could miss buffered output.
            using (XmlWriter writer = XmlWriter.Create(text, settings))
            {
                element.WriteTo(writer);
            }
            return text.ToString();
        }
        #endregion
    }
}
