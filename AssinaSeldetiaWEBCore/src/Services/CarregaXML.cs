/*
 * Reads XML files from disk and turns each one into a ListViewItem row describing a request or a
 * result, validating the structure before reading any attributes. Each static method loads the
 * file, checks it with SuporteXML.ValidaEstruturaXML against a named structure, stores the full
 * path in the item's Tag, and appends subitems for type, key, codes, file timestamp and file name.
 * The return value reports success. Every failure, including exceptions from loading or from
 * missing attributes, comes back as text through erro instead of being thrown.
 */
using AssinaSeldetiaWEBCore.Util;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace AssinaSeldetiaWEBCore.Services
{
    class CarregaXML
    {
        /// <summary>
        /// Chooses between the "inserers" and "inserera" root elements, adding type "RS" or "RA",
        /// and rejects any other root. A false return can leave the item partly filled, because Tag
        /// and some subitems are set before later steps that can fail.
        /// </summary>
        public static bool CarregaInsereRSExame(string nomeCompleto, ref ListViewItem item, ref string erro)
        {
            XmlDocument arqxml = new XmlDocument();
            try
            {
                arqxml.Load(nomeCompleto);

                // The document indexer looks only at the root element, so these checks select by
                // root name.
                if (arqxml["inserers"] != null)
                {
                    if (!SuporteXML.ValidaEstruturaXML(arqxml.InnerXml, "inserersexame", ref erro))
                    {
                        return false;
                    }

                    item.Tag = nomeCompleto;
                    item.Checked = false;

                    XmlNode node = arqxml.GetElementsByTagName("inserers")[0];

                    if (node == null)
                    {
                        erro = "Estrutura do arquivo invalida.";
                        return false;
                    }

                    item.SubItems.Add("RS");
                    // If an attribute is missing, the indexer returns null and the Value access
                    // throws; the catch turns that into an erro message.
                    item.SubItems.Add(node.Attributes["chavesolicitante"].Value);
                    item.SubItems.Add(node.Attributes["codigose"].Value);
                    item.SubItems.Add(node.Attributes["codigors"].Value);
                }
                else if (arqxml["inserera"] != null)
                {
                    if (!SuporteXML.ValidaEstruturaXML(arqxml.InnerXml, "inserera", ref erro))
                    {
                        return false;
                    }

                    item.Tag = nomeCompleto;
                    item.Checked = false;

                    XmlNode node = arqxml.GetElementsByTagName("inserera")[0];

                    if (node == null)
                    {
                        erro = "Estrutura do arquivo invalida.";
                        return false;
                    }

                    item.SubItems.Add("RA");
                    item.SubItems.Add(node.Attributes["chavesolicitante"].Value);
                    item.SubItems.Add(node.Attributes["codigose"].Value);
                    item.SubItems.Add(node.Attributes["codigors"].Value);
                }
                else
                {
                    erro = "Estrutura do arquivo invalida.";
                    return false;
                }

                FileInfo fi = new FileInfo(nomeCompleto);
                // Only this method records the timestamp in UTC. The other methods use local time.
                item.SubItems.Add(fi.LastWriteTime.ToUniversalTime().ToString());

                item.SubItems.Add(Path.GetFileName(nomeCompleto));

                return true;
            }
            catch (Exception ex)
            {
                erro = ex.TargetSite + " : " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reads a result file. Validation always uses the "recebersexame" structure, and when that
        /// element is absent a "recebera" element is used instead with type "RSA".
        /// </summary>
        public static bool CarregaRecebeRSExame(string nomeCompleto, ref ListViewItem item, ref string erro)
        {
            string tipo = "RS";

            XmlDocument arqxml = new XmlDocument();
            try
            {
                FileInfo fi = new FileInfo(nomeCompleto);
                arqxml.Load(nomeCompleto);

                if (!SuporteXML.ValidaEstruturaXML(arqxml.InnerXml, "recebersexame", ref erro))
                {
                    return false;
                }

                item.Tag = nomeCompleto;
                item.Checked = false;

                XmlNode node = arqxml.GetElementsByTagName("recebersexame")[0];

                if (node == null)
                {
                    node = arqxml.GetElementsByTagName("recebera")[0];

                    if (node == null)
                    {
                        erro = "Estrutura do arquivo invalida.";
                        return false;
                    }

                    tipo = "RSA";
                }

                item.SubItems.Add(tipo);
                item.SubItems.Add(node.Attributes["chaveapoio"].InnerText);
                item.SubItems.Add(node.Attributes["codigose"].InnerText);

                // codigors is optional here. The single space keeps the column count the same as
                // in the other rows.
                if (node.Attributes["codigors"] != null)
                {
                    item.SubItems.Add(node.Attributes["codigors"].InnerText);
                }
                else
                {
                    item.SubItems.Add(" ");
                }

                item.SubItems.Add(fi.LastWriteTime.ToString());
                item.SubItems.Add(Path.GetFileName(nomeCompleto));

                return true;
            }
            catch (Exception ex)
            {
                erro = ex.TargetSite + " : " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Produces an "SE" row from an "inserese" element with the support key, codes and patient
        /// name, giving one more subitem than the RS and RA rows.
        /// </summary>
        public static bool CarregaInsereSolicitacao(string nomeCompleto, ref ListViewItem item, ref string erro)
        {
            XmlDocument arqxml = new XmlDocument();
            try
            {
                FileInfo fi = new FileInfo(nomeCompleto);
                arqxml.Load(nomeCompleto);

                if (!SuporteXML.ValidaEstruturaXML(arqxml.InnerXml, "inserese", ref erro))
                {
                    return false;
                }

                item.Tag = nomeCompleto;
                item.Checked = false;

                XmlNode node = arqxml.GetElementsByTagName("inserese")[0];

                if (node == null)
                {
                    erro = "Estrutura do arquivo invalida.";
                    return false;
                }

                item.SubItems.Add("SE");
                item.SubItems.Add(node.Attributes["chaveapoio"].InnerText);
                item.SubItems.Add(node.Attributes["codigose"].InnerText);
                item.SubItems.Add(node.Attributes["codigors"].InnerText);
                item.SubItems.Add(node.Attributes["nomepaciente"].InnerText);
                item.SubItems.Add(fi.LastWriteTime.ToString());
                item.SubItems.Add(Path.GetFileName(nomeCompleto));

                return true;
            }
            catch (Exception ex)
            {
                erro = ex.TargetSite + " : " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same layout as CarregaInsereSolicitacao, but for a "recebeexame" element, taking the
        /// requester key instead of the support key.
        /// </summary>
        public static bool CarregaRecebeSolicitacao(string nomeCompleto, ref ListViewItem item, ref string erro)
        {
            XmlDocument arqxml = new XmlDocument();
            try
            {
                FileInfo fi = new FileInfo(nomeCompleto);
                arqxml.Load(nomeCompleto);

                if (!SuporteXML.ValidaEstruturaXML(arqxml.InnerXml, "recebeexame", ref erro))
                {
                    return false;
                }

                item.Tag = nomeCompleto;
                item.Checked = false;

                XmlNode node = arqxml.GetElementsByTagName("recebeexame")[0];

                if (node == null)
                {
                    erro = "Estrutura do arquivo invalida.";
                    return false;
                }

                item.SubItems.Add("SE");
                item.SubItems.Add(node.Attributes["chavesolicitante"].InnerText);
                item.SubItems.Add(node.Attributes["codigose"].InnerText);
                item.SubItems.Add(node.Attributes["codigors"].InnerText);
                item.SubItems.Add(node.Attributes["nomepaciente"].InnerText);
                item.SubItems.Add(fi.LastWriteTime.ToString());
                item.SubItems.Add(Path.GetFileName(nomeCompleto));

                return true;
            }
            catch (Exception ex)
            {
                erro = ex.TargetSite + " : " + ex.Message;
                return false;
            }
        }
    }
}
