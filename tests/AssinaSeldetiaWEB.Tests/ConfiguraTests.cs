/*
 * Opens frmConfigura for the sample login, fills its controls found by name, calls its private OK
 * handler by reflection, and reads the saved row back through Config.GetConfig. The constructor
 * deletes that login's configuration, so every test starts with nothing saved. The first test
 * covers the insert path and checks that the saved values appear again when the form is reopened.
 * The second saves twice to cover the update path and checks that reading the configuration leaves
 * no extra open descriptor on the SQLite file.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>
	/// frmConfigura as frmPrincipal opens it (Sistema > Configurar), for its active login. Its Load
	/// and OK handlers are called directly, so no dialog is shown.
	/// </summary>
	public class ConfiguraTests
	{
		private const string ASSINANTE = "JOAO DA SILVA:12345678909";
		private readonly LoginInfo login;

		public ConfiguraTests()
		{
			Ambiente.Preparar();
			login = Ambiente.LoginExemplo();
			frmPrincipal.GetInstance().SetaLoginAtivo(login);
			// Removes any saved row, so the first btnOK_Click of each test inserts a new one.
			new Config().Excluir(login.Id);
		}

		private static void Chamar(frmConfigura f, string metodo)
		{
			// Handlers are given the form itself as sender and empty event arguments, as WinForms
			// would pass them.
			typeof(frmConfigura).GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
		}

		private static frmConfigura Abrir()
		{
			frmConfigura f = new frmConfigura();
			Chamar(f, "frmConfigura_Load");
			return f;
		}

		private static T C<T>(Form f, string nome) where T : Control
		{
			// Searches nested containers too; a missing name gives an empty array, and indexing it
			// throws IndexOutOfRangeException.
			return (T)f.Controls.Find(nome, true)[0];
		}

		/// <summary>How many descriptors of this process point at the database file.</summary>
		private static int AbertosNoBanco()
		{
			// Lists /proc/<pid>/fd, which exists only on Linux; each line of ls -l ends with the
			// link target, so lines ending in the database file name are counted.
			Process ls = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
			string saida = ls.StandardOutput.ReadToEnd();
			ls.WaitForExit();
			return saida.Split('\n').Count(l => l.EndsWith("SLAssinaWEB.sqlite"));
		}

		[Fact]
		public void PrimeiraConfiguracaoEGravadaEReaberta()
		{
			frmConfigura f = Abrir();
			C<CheckBox>(f, "chkUsaCarimbo").Checked = true;
			C<TextBox>(f, "txtCarimboUrl").Text = "http://localhost:56754/WSAssinaSeldeTia/Carimbo.ashx";
			C<CheckBox>(f, "chkAssVisivel").Checked = true;
			C<ComboBox>(f, "cboPagina").SelectedIndex = 2;
			C<TextBox>(f, "txtMotivo").Text = "Laudo conferido";
			C<CheckBox>(f, "chkAssCustom").Checked = true;
			// Items 0 and 8 come back as the two names in AssCustomFields, joined by ';' in list
			// order.
			C<CheckedListBox>(f, "clbCampos").SetItemChecked(0, true);
			C<CheckedListBox>(f, "clbCampos").SetItemChecked(8, true);
			C<RadioButton>(f, "rbPFX").Checked = true;
			C<TextBox>(f, "txtCertificadoPFX").Text = "/tmp/signer.pfx";
			Chamar(f, "btnOK_Click");

			Assert.Equal(DialogResult.OK, f.DialogResult);
			ConfigInfo c = Config.GetConfig(login.Id);
			Assert.True(c.UsaCarimboTempo && c.AssinaturaVisivel);
			Assert.Equal("http://localhost:56754/WSAssinaSeldeTia/Carimbo.ashx", c.CarimboTempoUrl);
			Assert.Equal(2, c.AssinaturaPagina);
			Assert.Equal("S", c.AssCustom);
			Assert.Equal("FCertificate.SubjectName.CommonName;URL de Validação", c.AssCustomFields);
			Assert.Equal("PFX", c.TipoCertificado);
			Assert.Equal("/tmp/signer.pfx", c.NomeCertificado);
			// The test never touches the font field, so 9 is the value the form saves on its own.
			Assert.Equal(9, c.AssFonteTitulo);

			frmConfigura g = Abrir();
			Assert.Equal("Laudo conferido", C<TextBox>(g, "txtMotivo").Text);
			Assert.True(C<CheckedListBox>(g, "clbCampos").GetItemChecked(8));
			Assert.True(C<RadioButton>(g, "rbPFX").Checked);
		}

		[Fact]
		public void OkComConfiguracaoGravadaAlteraALinha()
		{
			frmConfigura f = Abrir();
			// A name typed into the combo is saved as NomeCertificado with type WIN, as the second
			// read shows.
			C<ComboBox>(f, "cboCertificado").Text = ASSINANTE;
			Chamar(f, "btnOK_Click");

			frmConfigura g = Abrir();
			Assert.Equal(ASSINANTE, C<ComboBox>(g, "cboCertificado").Text);
			C<CheckBox>(g, "chkSelecionaCertificado").Checked = true;
			// A second OK on a saved configuration updates the row; AssCustom is still N because
			// chkAssCustom was never checked.
			Chamar(g, "btnOK_Click");

			Assert.Equal(DialogResult.OK, g.DialogResult);
			// Counted right before GetConfig, so only that read can change the count.
			int abertos = AbertosNoBanco();
			ConfigInfo c = Config.GetConfig(login.Id);
			// The reader closes its connection: the read leaves no handle on the database.
			Assert.Equal(abertos, AbertosNoBanco());
			Assert.True(c.SelecionaCertificado);
			Assert.Equal("WIN", c.TipoCertificado);
			Assert.Equal(ASSINANTE, c.NomeCertificado);
			Assert.Equal("N", c.AssCustom);
		}
	}
}
