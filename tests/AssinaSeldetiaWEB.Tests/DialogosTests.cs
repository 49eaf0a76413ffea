/*
 * Runs frmPrincipal's menu and toolbar actions inside Tela.Executa with a 90-second limit and
 * plays the user through a WinForms timer. Every 50 ms the timer looks at the most recently opened
 * visible form other than frmPrincipal. A message box is recorded once in caixas and then closed,
 * or accepted when its text contains confirma; any other dialog is handed to the test's responde
 * callback, one at a time, on that form's own queue. Each test calls private members of
 * frmPrincipal by reflection and then asserts on what was captured, on files and on the database.
 * After every run the singleton is disposed and cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using AssinaSeldetiaWEBCore.Util;
using SBX509;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>
	/// Opens each dialog as frmPrincipal does (its private handlers) and answers it through a timer as a
	/// user would; a message box is recorded in caixas and closed.
	/// </summary>
	public class DialogosTests
	{
		/// <summary>
		/// Filled from the timer and from callbacks queued on each form, and read by the asserts
		/// once Executa returns; each entry is the box's title, ': ' and its text.
		/// </summary>
		private readonly List<string> caixas = new List<string>();
		/// <summary>A message box whose text holds this is answered with its default button (OK); others are closed.</summary>
		private string confirma;

		public DialogosTests() { Ambiente.Preparar(); }

		private void Executa(Action<frmPrincipal> acao, Action<Form> responde)
		{
			// fim is false when the run did not finish within the limit, and the test then fails
			// with the boxes seen so far.
			bool fim = Tela.Executa(() =>
			{
				frmPrincipal p = frmPrincipal.GetInstance();
				p.SetaLoginAtivo(Ambiente.LoginExemplo());
				// Keeps a second responde from being queued before the first has run, since the
				// timer keeps firing every 50 ms while a dialog waits for its answer.
				bool ocupado = false;
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (s, e) =>
				{
					// Answered through the form's own queue, not inside Tick: a box may belong to a worker's
					// thread, Mono fires no Tick while one runs, and an answer may open a box to close.
					Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && !(x is frmPrincipal));
					// Message boxes are recognised by the name of their form type.
					if (f != null && f.GetType().Name == "MessageBoxForm")
					{
						// A box seen is marked on itself: a list of them would keep their owners from being collected.
						if (f.Tag != null) return;
						string texto = f.Text + ": " + Ambiente.TextoDaCaixa(f);
						f.Tag = texto;
						caixas.Add(texto);
						// Both choices are queued on the box's own thread; confirma picks the
						// default button, and anything else just closes the box.
						f.BeginInvoke((Action)(confirma != null && texto.Contains(confirma) ? (Action)f.AcceptButton.PerformClick : f.Close));
					}
					else if (f != null && !ocupado)
					{
						ocupado = true;
						f.BeginInvoke((Action)(() =>
						{
							// A responde that throws is recorded as an entry and its form closed,
							// so the modal call returns and the test fails on its assertions
							// instead of hanging until the limit.
							try { responde(f); }
							catch (Exception ex) { caixas.Add(ex.Message); f.Close(); }
							finally { ocupado = false; }
						}));
					}
				};
				timer.Start();
				try { acao(p); }
				finally
				{
					// Runs even when the action throws; clearing _instance makes the next
					// GetInstance build a new frmPrincipal.
					timer.Dispose();
					p.Dispose();
					typeof(frmPrincipal).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
				}
			}, TimeSpan.FromSeconds(90));
			Assert.True(fim, "o diálogo não fechou " + string.Join(" | ", caixas));
		}

		/// <summary>Calls one of frmPrincipal's private members as its menu or toolbar does.</summary>
		private static object Chama(frmPrincipal p, string metodo, params object[] args)
		{
			// Unwraps TargetInvocationException so that Assert.Throws and the test see the
			// member's own exception.
			try { return typeof(frmPrincipal).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p, args); }
			catch (TargetInvocationException ex) { throw ex.InnerException; }
		}

		[Fact]
		public void UltimaExecucaoMostraOArquivoQueLogAppGrava()
		{
			StringBuilder log = new StringBuilder("Concluído! " + Guid.NewGuid());
			// A GUID makes the logged text unique, so the dialog has to show exactly this run's
			// file.
			LogApp.GravaLog(ref log, false);
			string texto = null;
			// Trim allows whitespace or line breaks around the logged text in the dialog.
			Executa(p => Chama(p, "ExibirLogDeExecucao"), f => { texto = ((frmLogExecucao)f).txtLog.Text; f.Close(); });
			Assert.Equal(log.ToString(), texto.Trim());
		}

		[Fact]
		public void RelatorioDeErrosListaAsLinhasDeHojeComAMensagem()
		{
			LoginInfo login = Ambiente.LoginExemplo();
			// A fresh marker tells this run's rows apart from earlier lines in the log; one error
			// and one transaction are written, and only the error may be listed.
			string marca = Guid.NewGuid().ToString("N");
			LogApp.GeraLogErro(login, "JOAO DA SILVA:12345678909", "E" + marca + ".PDF", "falha " + marca);
			LogApp.GeraLogTransacao(login, "JOAO DA SILVA:12345678909", "S" + marca + ".PDF");
			List<string[]> linhas = null;
			string[] colunas = null;
			Executa(p =>
			{
				Chama(p, "ExibirLogDeAssinaturas", frmAbrirLog.tipoJanela.Erros);
				colunas = p.lvwDocumentos.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();
				linhas = p.lvwDocumentos.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
			}, f => f.AcceptButton.PerformClick());
			Assert.Empty(caixas);
			Assert.Equal("Mensagem Erro", colunas.Last());
			string[] linha = linhas.Single(l => l[2] == "E" + marca + ".PDF");
			// From index 3 on, a row holds the signer and the message; index 2 holds the file
			// name, and index 1 starts with today's date.
			Assert.Equal(new[] { "JOAO DA SILVA:12345678909", "falha " + marca }, linha.Skip(3));
			Assert.StartsWith(DateTime.Today.ToString("dd/MM/yyyy "), linha[1]);
			Assert.DoesNotContain(linhas, l => l[2] == "S" + marca + ".PDF");
		}

		[Fact]
		public void FiltroLevaOPeriodoAListaDoServico()
		{
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
			// inicio is the first day of last month, and inicio plus one month minus one day is
			// that month's last day, so the filter covers exactly last month.
			DateTime inicio = SuporteData.GetStartOfCurrentMonth().AddMonths(-1);
			List<string> codigos = null;
			Executa(p =>
			{
				Chama(p, "AbreFiltro");
				codigos = p.lvwDocumentos.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text).OrderBy(c => c).ToList();
			}, f =>
			{
				frmFiltroDocumento filtro = f as frmFiltroDocumento;
				// responde sees every dialog that is not a box; only the filter is answered here.
				if (filtro == null) return;
				filtro.dtpInicio.Value = inicio;
				filtro.dtpFim.Value = inicio.AddMonths(1).AddDays(-1);
				f.AcceptButton.PerformClick();
			});
			Assert.Empty(caixas);
			Assert.Equal(new[] { "L1004", "U1005" }, codigos);
		}

		[Fact]
		public void NovaSenhaRecusaConfirmacaoDiferenteEGravaAIgual()
		{
			LoginInfo login = Ambiente.LoginExemplo();
			int tentativas = 0;
			string ativa = null;
			try
			{
				// ativa is read after the handler returns, to check that the login in memory was
				// changed as well as the stored one.
				Executa(p => { Chama(p, "menuAlterarSenha_Click", null, EventArgs.Empty); ativa = p.LoginAtivo.Senha; }, f =>
				{
					frmNovaSenha n = (frmNovaSenha)f;
					n.txtSenhaAtual.Text = Ambiente.SENHA;
					n.txtNovaSenha.Text = "nova456";
					// The first attempt sends a mismatched confirmation, so the dialog stays open
					// and the timer answers it again with a matching pair; tentativas ends at 2
					// and one box is expected per attempt.
					n.txtConfirmaSenha.Text = (tentativas++ == 0) ? "nova457" : "nova456";
					f.AcceptButton.PerformClick();
				});
				Assert.Equal(2, tentativas);
				Assert.Equal(2, caixas.Count);
				Assert.Equal("nova456", ativa);
				Assert.Equal("nova456", new Login().ObterLoginPeloID(login.Id).Senha);
			}
			finally
			{
				// Writes back the login captured before the test, which still holds the original
				// password, so later tests can authenticate.
				new Login().AlterarSenha(login);
			}
		}

		/// <summary>
		/// The steps of a user who opens Alterar Senha Login, answers its warning, cancels and reloads the list. Under
		/// Mono a dialog left to the finalizer lays itself out there with fonts already freed, and that exception ends
		/// the program; the test host's own config (legacyUnhandledExceptionPolicy) swallows it, so the dialog must be
		/// found disposed when the menu handler returns.
		/// </summary>
		[Fact]
		public void NovaSenhaCanceladaAposAvisoEDescartadaAntesDaRecarga()
		{
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
			// A WeakReference keeps the test from holding the dialog alive, so the disposal check
			// depends on the handler alone.
			WeakReference dialogo = null;
			bool descartado = false;
			int linhas = 0;
			Executa(p =>
			{
				p.Show();
				Chama(p, "menuAlterarSenha_Click", null, EventArgs.Empty);
				// Checked before GC.Collect, so disposal has to come from the handler and not from
				// a finalizer.
				descartado = ((Form)dialogo.Target).IsDisposed;
				// Forcing a collection and its finalizers here would run the finalizer of a dialog
				// left undisposed before the list reloads.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				Chama(p, "ListarDocumentos");
				linhas = p.lvwDocumentos.Items.Count;
			}, f =>
			{
				if (!(f is frmNovaSenha)) return;
				// The first call presses OK with empty fields, which raises the required-field
				// box; the next call, on the dialog that is still open, cancels it.
				bool primeira = dialogo == null;
				dialogo = new WeakReference(f);
				(primeira ? f.AcceptButton : f.CancelButton).PerformClick();
			});
			Assert.Equal(new[] { "Atenção: O campo \"Senha Atual\" é obrigatório." }, caixas);
			Assert.True(descartado, "o diálogo ficou para o finalizador");
			Assert.Equal(3, linhas);
		}

		[Fact]
		public void NovaSenhaRecusaCampoVazioESenhaAtualErrada()
		{
			Executa(p =>
			{
				// The form is created directly and never shown, so responde can be null; a dialog
				// appearing would throw there and be recorded in caixas.
				frmNovaSenha n = new frmNovaSenha();
				n.txtSenhaAtual.Text = Ambiente.SENHA;
				// An empty new password is refused with CampoObrigatorioException even though the
				// current password is filled in.
				Assert.Equal("O campo \"Nova Senha\" é obrigatório.", Assert.Throws<CampoObrigatorioException>(() => n.AlteraSenha()).Message);
				n.txtNovaSenha.Text = n.txtConfirmaSenha.Text = "x";
				n.txtSenhaAtual.Text = "errada";
				// A wrong current password is refused with a plain Exception.
				Assert.Equal("A senha atual não confere!", Assert.Throws<Exception>(() => n.AlteraSenha()).Message);
			}, null);
			// The stored password must be unchanged after both refusals.
			Assert.Equal(Ambiente.SENHA, new Login().ObterLoginPeloChave(Ambiente.CHAVE).Senha);
		}

		[Fact]
		public void CertificadoPfxDaConfiguracaoAbreComASenhaDigitada()
		{
			string pfx = Path.Combine(Ambiente.Stubs, "pki", "out", "signer.pfx");
			TElX509Certificate cert = null;
			// With type PFX the argument is the file path, and frmRequestPassword asks for its
			// password, which responde types in.
			Executa(p => cert = (TElX509Certificate)Chama(p, "CarregaCertificadoPreSelecionado", "PFX", pfx), f =>
			{
				((frmRequestPassword)f).tbInput.Text = "1234";
				f.AcceptButton.PerformClick();
			});
			Assert.Equal("JOAO DA SILVA:12345678909", cert.SubjectName.CommonName);
		}

		[Fact]
		public void SobreMostraAVersaoInstalada()
		{
			string versao = null;
			Executa(p => Chama(p, "menuSobre_Click", null, EventArgs.Empty), f => { versao = ((frmSobre)f).lblVersao.Text; f.Close(); });
			Assert.Equal("Versão 1.0.0", versao);
		}
	
		[Fact]
		public void ListaMarcaTodasOrdenaDatasComoDatasEFecha()
		{
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
			List<bool> marcadas = new List<bool>();
			List<string> datas = null;
			bool fechada = false;
			Executa(p =>
			{
				p.Show();
				// The first click on column 0 checks every row and the second unchecks every row,
				// so marcadas records true and then false.
				Chama(p, "lvwDocumentos_ColumnClick", p.lvwDocumentos, new ColumnClickEventArgs(0));
				marcadas.Add(p.lvwDocumentos.Items.Cast<ListViewItem>().All(i => i.Checked));
				Chama(p, "lvwDocumentos_ColumnClick", p.lvwDocumentos, new ColumnClickEventArgs(0));
				marcadas.Add(p.lvwDocumentos.Items.Cast<ListViewItem>().Any(i => i.Checked));
				Chama(p, "AbreFiltro");
				// Sorting by the date column may come out ascending or descending, so the check
				// below reverses the expected order when the first date does not match.
				Chama(p, "lvwDocumentos_ColumnClick", p.lvwDocumentos, new ColumnClickEventArgs(4));
				datas = p.lvwDocumentos.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text).ToList();
				// The handler is attached before CloseForm so that the actual closing is recorded.
				p.FormClosed += (s, e) => fechada = true;
				Chama(p, "CloseForm");
			}, f =>
			{
				frmFiltroDocumento filtro = f as frmFiltroDocumento;
				if (filtro == null) return;
				filtro.dtpInicio.Value = SuporteData.GetStartOfCurrentMonth().AddMonths(-1);
				f.AcceptButton.PerformClick();
			});
			Assert.Equal(new[] { true, false }, marcadas);
			Assert.Equal(5, datas.Count);
			// Dates are parsed with Conversor so they sort as dates: as strings 01/03 comes before
			// 15/02, but as dates 15 February is earlier.
			List<string> ordem = datas.OrderByDescending(d => Conversor.ConverterParaData(d)).ToList();
			if (datas[0] != ordem[0]) ordem.Reverse();
			Assert.Equal(ordem, datas);
			Assert.True(fechada);
		}

		[Fact]
		public void ExcluirArquivoApagaOBaixadoMarcado()
		{
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
			string pdf = Path.Combine(Ambiente.Pasta, "TEMP", "L1001.PDF");
			Directory.CreateDirectory(Path.GetDirectoryName(pdf));
			File.WriteAllText(pdf, "%PDF-1.4");
			// Boxes whose text contains this are confirmed with OK, so the delete prompt is
			// accepted; every other box is closed.
			confirma = "serão excluidos";
			Executa(p =>
			{
				p.Show();
				p.lvwDocumentos.Items.Cast<ListViewItem>().Single(i => i.SubItems[2].Text == "L1001").Checked = true;
				Chama(p, "ExcluirArquivo");
			}, f => { });
			Assert.False(File.Exists(pdf));
			Assert.Contains(caixas, c => c.Contains("Documento excluido com Sucesso!"));
		}

		[Fact]
		public void VerificarAtualizacaoComAMesmaVersaoNadaOferece()
		{
			// When the installed and offered versions match, only the no-update box is expected.
			Executa(p => Chama(p, "VerificaVersao"), null);
			Assert.Equal(new[] { "Verificar Atualização: Não há atualizações para o Assina SeldeTia Web." }, caixas);
		}
	}
}
