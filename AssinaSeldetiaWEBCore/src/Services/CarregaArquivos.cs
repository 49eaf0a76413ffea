/*
 * Fills a WinForms list view with the documents the web service reports for a login, a date range
 * and a document code, one row per document. Execute authenticates to get a token, requests the
 * list as JSON, deserializes it into DocumentoDTO objects sorted by id, rebuilds the columns
 * through ColunasListView and adds the rows. A row is marked "OK!" when a PDF for its code already
 * exists in the temp directory, where BuscarLaudos writes them, and the count label sums up the
 * totals. Errors are shown in message boxes instead of being thrown.
 */
using AssinaSeldetiaWEBCore.DAO;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Web.Script.Serialization;

namespace AssinaSeldetiaWEBCore.Services
{
    public class CarregaArquivos
    {
        private LoginInfo _login;
        private ListView _listview;
        private Label _lblnumarq;
        private Label _lblstatus;
        private string _codDoc;

        private DateTime _dataInicio = DateTime.MinValue;
        private DateTime _dataFim = DateTime.MinValue;

        CommandHandler _core = new CommandHandler();

        public CarregaArquivos(LoginInfo login, ListView listview,Label lblnumarq, Label lblstatus, DateTime dataInicio, DateTime dataFim, string CodDoc)
        {
            this._login = login;
            this._listview = listview;
            this._lblnumarq = lblnumarq;
            this._lblstatus = lblstatus;
            this._dataInicio = dataInicio;
            this._dataFim = dataFim;
            this._codDoc = CodDoc;
        }

        public void Execute()
        {
            string tkn = "";
            string erro = "";

            string versao = Configuracoes.PegaVersaoApp();

            string listaJSON = "";
            int itPendentes = 0;
            int itAssinados = 0;

            try
            {
                // When no configuration exists for this login, the method shows zero documents and
                // returns before contacting the service.
                var config = Config.GetConfig(_login.Id);

                if (config == null)
                {
                    _lblnumarq.Text = itPendentes.ToString() + " Documentos a Assinar";
                    return;
                }

                #region Autentica Cliente

                ServicoWS ws = new ServicoWS();
                _lblstatus.Text = "Autenticando Cliente ...";

                // The token written to tkn here is required by the list request below.
                if (!ws.GetInstance(_login.Id).AutenticacaoAssinaWeb(_login.Chave, _login.Senha, versao, ref tkn, ref erro))
                {
                    MessageBox.Show(Configuracoes.trataErro(erro), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                #endregion

                // carrega os pendentes
                _lblstatus.Text = "Recebendo lista de documentos ...";

                var listaDOC = new List<DocumentoDTO>();

                // The '/' in the date format is the current culture's date separator, so the text
                // sent depends on the culture of the running thread. _codDoc must not be null,
                // because Trim is called on it.
                if (!ws.GetInstance(_login.Id).RecebeListaArquivoJSON(tkn,_login.Chave, _login.Senha, _dataInicio.ToString("yyyy/MM/dd"), _dataFim.ToString("yyyy/MM/dd"),_codDoc.Trim(), ref listaJSON, ref erro))
                {
                    // After a failed request the list is emptied, so rows from an earlier load are
                    // not left on screen.
                    _listview.BeginUpdate();
                    _listview.Items.Clear();
                    _listview.EndUpdate();

                    MessageBox.Show(Configuracoes.trataErro(erro), "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    var serializer = new JavaScriptSerializer();
                    // The limit is raised from the serializer default to near Int32.MaxValue so
                    // that long lists can be deserialized.
                    serializer.MaxJsonLength = Int32.MaxValue - 3;

                    listaDOC = serializer.Deserialize<List<DocumentoDTO>>(listaJSON);
                    // Sorting by ascending id fixes the row order, whatever order the service
                    // returns.
                    listaDOC.Sort((x, y) => x.IdDocumento.CompareTo(y.IdDocumento));
                }

                _lblnumarq.Text = listaDOC.Count.ToString() + " Documentos";

                _listview.BeginUpdate();
                _listview.Items.Clear();

                // Columns are rebuilt on every load. The subitem order below must match them and
                // the indices read by GetListaDocumentos.
                ColunasListView.GetColunas(_listview);

                _lblstatus.Text = "Carregando lista de documentos ... Aguarde! ";

                foreach (var item in listaDOC)
                {
                    _lblstatus.Text = "Carregando lista de documentos (" + itPendentes.ToString().Trim() + ") ... Aguarde!";

                    ListViewItem lvItem = new ListViewItem();
                    
                    // The id is stored in Tag as text, and BuscarLaudos parses it back with
                    // long.Parse.
                    lvItem.Tag = item.IdDocumento.ToString(); 
                    lvItem.Checked = false;
                    lvItem.SubItems.Add(item.CodigoServico.Trim());
                    lvItem.SubItems.Add(item.CodigoDocumento);
                    lvItem.SubItems.Add(item.Titulo);
                    lvItem.SubItems.Add(item.DataInclusao.ToString("dd/MM/yyyy"));

                    // Uses the same directory and the same code plus ".PDF" name that
                    // ConverteToPDF writes.
                    FileInfo fi = new FileInfo(Configuracoes.GetPathTempdir() + item.CodigoDocumento + ".PDF");

                    if (fi == null)
                        lvItem.SubItems.Add("");
                    else
                        if (fi.Exists)
                    {
                        lvItem.SubItems.Add("OK!");
                        itAssinados++;
                    }
                    else
                        lvItem.SubItems.Add("");

                    _listview.Items.Add(lvItem);

                    itPendentes++;
                }

                _listview.EndUpdate();

                // The singular wording is used only when exactly one row was loaded. Example: 3
                // rows with 2 existing PDFs show "3 Documentos / 2 à Assinar".
                if (itPendentes > 1 || itPendentes == 0)
                {
                    if (itAssinados > 0)
                        _lblnumarq.Text = itPendentes.ToString() + " Documentos / " + itAssinados.ToString() + " à Assinar";
                    else
                        _lblnumarq.Text = itPendentes.ToString() + " Documentos";
                }
                else
                {
                    if (itAssinados > 0)
                        _lblnumarq.Text = itPendentes.ToString() + " Documento / " + itAssinados.ToString() + " à Assinar";
                    else
                        _lblnumarq.Text = itPendentes.ToString() + " Documento";
                }
            }
            catch (Exception ex)
            {
                _listview.Tag = "";
                _listview.EndUpdate();

                MessageBox.Show(ex.Message, "Erro");
            }
        }
    }
}
