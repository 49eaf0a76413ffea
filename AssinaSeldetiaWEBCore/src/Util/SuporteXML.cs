/*
 * Helpers for XML exchanged with the service: validating text against a schema file, copying a
 * node into a standalone document with a namespace, reading error replies, formatting values for
 * attributes, and building an inserers request template. The template is built in steps.
 * CriaXmlInsereRS writes the root with empty attributes and adds one inserersexame through
 * IncluiNOrsexame. Callers can then add more entries and attach infors children by index with
 * IncluiNOinfors before filling in the values.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Xml.Schema;


namespace AssinaSeldetiaWEBCore.Util
{
    public class SuporteXML
    {
        /// <summary>
        /// Every call shares this field through the static callback; ValidaEstruturaXML resets it
        /// at the start of each run.
        /// </summary>
        static string _erro;

        /// <summary>
        /// Returns true when the text reads to the end with no validation event. The schema file is
        /// nome_xsd plus -comunica.xsd in the Schema folder under the application path, and its
        /// namespace is urn:, then nome_xsd, then -comunica-schema. A missing schema file or
        /// malformed text lands in the catch, and its message is returned in erro.
        /// </summary>
        public static bool ValidaEstruturaXML(string texto_xml, string nome_xsd,  ref string erro)
        {
            try
            {
                _erro = "";
                XmlSchemaSet schemas = new XmlSchemaSet();
                StringReader sr = new StringReader(texto_xml);

                schemas.Add("urn:" + nome_xsd + "-comunica-schema", (Configuracoes.PegaCaminhoApp() + @"\Schema\" + nome_xsd + "-comunica.xsd"));
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas = schemas;
                settings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

                // Reading the whole document drives validation. The callback throws on the first
                // event, which ends the loop and reaches the catch, so erro then holds that
                // event's message and false is returned.
                XmlReader reader = XmlReader.Create(sr, settings);
                while (reader.Read());

                erro = _erro;

                if(string.IsNullOrEmpty(erro))
                   return true;
                else
                   return false;

            }
            catch (Exception ErrorException)
            {
                erro = ErrorException.Message;
                return false;
            }

        }

        // Display any warnings or errors.
        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            _erro = "Validation Error: {0}" + args.Message;
            // Throwing stops validation at the first warning or error instead of collecting them
            // all.
            throw new Exception(args.Message);
        }

        /// <summary>
        /// Copies node into a fresh document under a root named noroot. The root takes node's
        /// attributes, and each child becomes a new element with the same name, attributes and
        /// inner markup, so deeper descendants come across as markup text. The serialized result is
        /// written to textxml.
        /// </summary>
        public static void MontaXMLEnvio(string versao, XmlNode node, string noroot, ref string textxml)
        {
            try
            {
                XmlDocument notaXmlDoc = new XmlDocument();
                // A declaration created with empty arguments still gets version 1.0.
                XmlNode xmlNode = notaXmlDoc.CreateNode(System.Xml.XmlNodeType.XmlDeclaration, "", "");
                notaXmlDoc.AppendChild(xmlNode);
                string xmltag = "<" + noroot;
                string xmlns = "xmlns=" + @"""urn:" + noroot + "-schema" + @"""";
                XmlElement xmlRoot = notaXmlDoc.CreateElement(noroot);
                foreach (XmlAttribute nodeAttribute in node.Attributes)
                {
                    XmlAttribute xmlRootAttribute = notaXmlDoc.CreateAttribute(nodeAttribute.Name);
                    xmlRootAttribute.Value = nodeAttribute.Value;
                    xmlRoot.Attributes.Append(xmlRootAttribute);
                }
                notaXmlDoc.AppendChild(xmlRoot);
                if (node.HasChildNodes)
                {
                    foreach (XmlNode nostruturaxml in node.ChildNodes)
                    {
                        XmlElement xmlNodeV = notaXmlDoc.CreateElement(nostruturaxml.Name);
                        xmlNodeV.InnerXml = nostruturaxml.InnerXml;
                        foreach (XmlAttribute nodeAttribute in nostruturaxml.Attributes)
                        {
                            XmlAttribute xmlAttribute = notaXmlDoc.CreateAttribute(nodeAttribute.Name);
                            xmlAttribute.Value = nodeAttribute.Value;
                            xmlNodeV.Attributes.Append(xmlAttribute);
                        }
                        // notaXmlDoc[noroot] looks up by name the root element appended above.
                        notaXmlDoc[noroot].AppendChild(xmlNodeV);
                    }
                }
                textxml = notaXmlDoc.InnerXml;
                // The default namespace is added by text replacement after serialization,
                // replacing every occurrence of the opening-tag text; for noroot lote the output
                // starts with lote xmlns="urn:lote-schema".
                textxml = textxml.Replace(xmltag, xmltag + " " + xmlns);                

            }
            catch (Exception e)
            {
                // Callers get a plain Exception with the same message, not the original exception
                // type.
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Reads an error reply: the first erro element's codigo and mensagem children become
        /// codigo, then " : ", then mensagem. For example, codigo 042 and mensagem Falha give "42 :
        /// Falha", because the code passes through int.Parse. Malformed XML, a missing element or a
        /// non-numeric code returns text starting with the function name instead of throwing.
        /// </summary>
        public static string trataErro(string xmlerro)
        {
            string erro = "";
            int codigo = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external references in the reply are not resolved.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xmlerro);
                XmlNode node = xmlDoc.GetElementsByTagName("erro")[0];
                codigo = int.Parse(node["codigo"].InnerText);
                erro = node["mensagem"].InnerText;
                return codigo.ToString() + " : " + erro;
            }
            catch (Exception e)
            {
                return "Função trataErro : " + e.Message;
            }
        }

        /// <summary>
        /// Formata uma string contendo dados xml para ser posterior serializada como Xml.
        /// Uma string de formato XML será tratada como tal e a serialização deverá embutir tags contendo os caracteres '<' , '>' etc, 
        /// dessa forma será necessário que sejam definidas contantes para os valores de inicio e fonm de uma string contendo dados xml
        /// </summary>
        /// <param name="texto">Texto a ser formatado</param>
        /// <returns>texto formatado</returns>
        public static string FormataTextoXML(string texto)
        {

            // The text goes inside a CDATA section unchanged; when the result is assigned to
            // InnerXml, it becomes a CDATA node holding the raw text.
            StringBuilder raiz = new StringBuilder();
            raiz.Append("<![CDATA[" + texto + "]]>");
            return raiz.ToString();

        }

        public static string ConverterParaDateTimeXml(DateTime dateTime)
        {
            // MinValue stands for no date and gives an empty string. Other values use 24-hour
            // local time with no offset or fractions; for example, nine seconds after five past
            // two in the afternoon gives a time part of T14:05:09.
            if (dateTime != DateTime.MinValue)
            {
                return dateTime.ToString("yyyy-MM-ddTHH:mm:ss");
            }
            else
                return "";
        }

        public static XmlDocument MontaXmlInsereRSExame()
        {
            try
            {
                // This wraps the private builder; the catch throws the same exception object
                // again.
                return CriaXmlInsereRS();

            }
            catch (Exception erro)
            {
                throw erro;
            }
        }

        /// <summary>
        /// The first argument is parsed by LoadXml as XML text, not read as a file, and the
        /// reserialized markup is appended to sb. Parse errors reach the caller.
        /// </summary>
        internal static void MontaTXTEnvioSE(string XmlfileName, ref StringBuilder sb)
        {
            // Create a new XmlDocument
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

                // Load data
                doc.LoadXml(XmlfileName);

                // Save data
              sb.Append(doc.InnerXml);            
           
        }

        #region PrivteMethods


        /// <summary>
        /// Writes the root inserers with versao, chavesolicitante, codigose and codigors all empty,
        /// loads that text into a document and adds one empty inserersexame entry.
        /// </summary>
        private static XmlDocument CriaXmlInsereRS()
        {
            XmlDocument xmlDoc = new XmlDocument();

            TextWriter tw = new StringWriter();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(tw);
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='ISO-8859-1'");

            xmlTextWriter.WriteStartElement("inserers");
            xmlTextWriter.WriteAttributeString("versao", "");
            xmlTextWriter.WriteAttributeString("chavesolicitante", "");
            xmlTextWriter.WriteAttributeString("codigose", "");
            xmlTextWriter.WriteAttributeString("codigors", "");
            xmlTextWriter.Close();

            xmlDoc.LoadXml(tw.ToString());

            SuporteXML.IncluiNOrsexame(ref xmlDoc);

            return xmlDoc;
        }


        /// <summary>
        /// Each call adds another inserersexame after the existing ones, under the first inserers
        /// element. Without that root, the lookup gives null and AppendChild throws.
        /// </summary>
        public static void IncluiNOrsexame(ref XmlDocument xmlDoc)
        {
            XmlNode node = xmlDoc.GetElementsByTagName("inserers")[0];
            XmlNode noinserersexame = SuporteXML.CriaNOinserersexame(xmlDoc);
            node.AppendChild(noinserersexame);            

        }
        /// <summary>
        /// indice is zero-based over all inserersexame elements in document order; an index past
        /// the last one gives null, and the append throws.
        /// </summary>
        public static void IncluiNOinfors(int indice, ref XmlDocument xmlDoc)
        {
            XmlNode noinserersexame = xmlDoc.GetElementsByTagName("inserersexame")[indice];
            XmlNode noinfors = SuporteXML.CriaNOinfors(xmlDoc);
            noinserersexame.AppendChild(noinfors);
        }

        /// <summary>
        /// Creates an entry without attaching it; all eight attributes are empty placeholders for
        /// the caller to fill.
        /// </summary>
        public static XmlNode CriaNOinserersexame(XmlDocument xmlDoc)
        {
            XmlElement inserersexame = xmlDoc.CreateElement("inserersexame");
            inserersexame.SetAttribute("codexame", "");
            inserersexame.SetAttribute("codexamesuperior", "");
            inserersexame.SetAttribute("unidadeexame", "");
            inserersexame.SetAttribute("datarecebeumat", "");
            inserersexame.SetAttribute("datasituacao", "");
            inserersexame.SetAttribute("codsituacao", "");
            inserersexame.SetAttribute("descrsituacao", "");
            inserersexame.SetAttribute("dataliberacao", "");
            return inserersexame;
        }

        /// <summary>
        /// Returns an unattached infors element with an empty tipoinfors attribute and an empty
        /// textoinfors child to hold the text.
        /// </summary>
        public static XmlNode CriaNOinfors(XmlDocument xmlDoc)
        {
            XmlElement noinfors = xmlDoc.CreateElement("infors");
            noinfors.SetAttribute("tipoinfors", "");
            XmlElement textoinfors = xmlDoc.CreateElement("textoinfors");
            noinfors.AppendChild(textoinfors);
            return noinfors;
        }

        #endregion
    }
}
