using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using AssinaSeldetiaWEBCore;
using System.Data.SQLite;
using System.IO;
using Microsoft.Win32;
using AssinaSeldetiaWEBCore.DAO;

namespace AssinaSeldetiaWEB.Tests
{
	/// <summary>
	/// One install folder for the whole test run, as the start script makes one for the program:
	/// the registry values, the database from the Core's schema, the sample login and the test PKI. The Core
	/// reads the folder once per process (SQLiteHelper.CONN_STRING, LogApp), so every test class
	/// calls Preparar before it touches the Core.
	/// </summary>
	public static class Ambiente
	{
		public const string CHAVE = "CLI001";
		public const string SENHA = "senha123";
		public const string NOME = "Clinica Exemplo";

		private static readonly object trava = new object();
		private static string pasta;

		public static string Pasta { get { Preparar(); return pasta; } }

		/// <summary>The folder of the repository's stubs/.</summary>
		public static string Stubs
		{
			get
			{
				DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
				while (!Directory.Exists(Path.Combine(d.FullName, "stubs"))) d = d.Parent;
				return Path.Combine(d.FullName, "stubs");
			}
		}

		public static void Preparar()
		{
			Tela.Iniciar();
			lock (trava)
			{
				if (pasta != null) return;
				// The test host does not read the program's App.config: its web-service address is set
				// from there into the Core's settings.
				ExeConfigurationFileMap mapa = new ExeConfigurationFileMap();
				mapa.ExeConfigFilename = typeof(Ambiente).Assembly.Location + ".config";
				ClientSettingsSection secao = (ClientSettingsSection)ConfigurationManager.OpenMappedExeConfiguration(mapa, ConfigurationUserLevel.None)
					.GetSectionGroup("applicationSettings").Sections["AssinaSeldetiaWEBCore.Properties.Settings"];
				ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(ServicoWS).Assembly.GetType("AssinaSeldetiaWEBCore.Properties.Settings").GetProperty("Default").GetValue(null);
				foreach (SettingElement e in secao.Settings) settings[e.Name] = e.Value.ValueXml.InnerText;
				string p = Path.Combine(Path.GetTempPath(), "assina-testes-" + Guid.NewGuid().ToString("N").Substring(0, 8));
				Directory.CreateDirectory(p);
				using (RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SeldeTia\Assina SeldeTia Web"))
				{
					k.SetValue("Caminho Inst", p);
					k.SetValue("Versao", "1.0.0");
				}
				string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SLAssinaWEB.sql"));
				using (SQLiteConnection c = new SQLiteConnection("Data Source=" + Path.Combine(p, "SLAssinaWEB.sqlite") + ";Version=3;"))
				{
					c.Open();
					using (SQLiteCommand cmd = new SQLiteCommand(schema, c)) cmd.ExecuteNonQuery();
				}
				pasta = p;
				if (!Directory.Exists(Path.Combine(Stubs, "pki", "out")))
					System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("bash", "\"" + Path.Combine(Stubs, "pki", "gerar.sh") + "\"") { UseShellExecute = false }).WaitForExit();
				LoginInfo login = new LoginInfo();
				login.Chave = CHAVE;
				login.Senha = SENHA;
				login.Nome = NOME;
				new Login().Incluir(login);
			}
		}

		private static bool servico;

		/// <summary>Starts the web-service stand-in once (stubs/WSAssinaSeldeTia/iniciar.sh is idempotent).</summary>
		public static void GarantirServico()
		{
			lock (trava)
			{
				if (servico) return;
				System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("bash", "\"" + Path.Combine(Stubs, "WSAssinaSeldeTia", "iniciar.sh") + "\"") { UseShellExecute = false });
				p.WaitForExit();
				servico = p.ExitCode == 0;
			}
		}

		/// <summary>The sample login's configuration row, stored with plain values when absent.</summary>
		public static ConfigInfo GarantirConfig(LoginInfo login)
		{
			GarantirServico();
			ConfigInfo cfg = Config.GetConfig(login.Id);
			if (cfg != null) return cfg;
			cfg = new ConfigInfo();
			cfg.Id = login.Id;
			cfg.TipoCertificado = "PFX";
			cfg.NomeCertificado = "";
			cfg.AssCustom = "N";
			cfg.AssCustomFields = "";
			new Config().Incluir(cfg);
			return Config.GetConfig(login.Id);
		}

		/// <summary>The text of a message box (Mono's MessageBoxForm keeps it in a private field).</summary>
		public static string TextoDaCaixa(Form caixa)
		{
			return (string)caixa.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(caixa);
		}

		/// <summary>Runs acao on its own STA thread; each message box it opens is closed (not "Sim"/OK) and its text returned.</summary>
		public static System.Collections.Generic.List<string> Caixas(Action acao)
		{
			System.Collections.Generic.List<string> caixas = new System.Collections.Generic.List<string>();
			Exception erro = null;
			Thread t = new Thread(() =>
			{
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms)
						if (f.GetType().Name == "MessageBoxForm")
						{
							caixas.Add(TextoDaCaixa(f));
							f.Close();
							break;
						}
				};
				timer.Start();
				try { acao(); }
				catch (Exception ex) { erro = ex; }
				timer.Dispose();
			});
			t.IsBackground = true;
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			if (!t.Join(TimeSpan.FromSeconds(90))) throw new TimeoutException("uma caixa ficou aberta");
			if (erro != null) throw erro;
			return caixas;
		}

		/// <summary>The sample login as stored (its Id set).</summary>
		public static LoginInfo LoginExemplo()
		{
			Preparar();
			return new Login().ObterLoginPeloChave(CHAVE);
		}
	}

	/// <summary>
	/// The one STA thread of every window in the test run. Mono posts each BackgroundWorker's completion
	/// to the thread that made the first control, so that thread must live and pump for the whole run:
	/// Iniciar has to come before any control is made.
	/// </summary>
	internal static class Tela
	{
		private static readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();
		private static Thread thread;

		public static void Iniciar()
		{
			lock (fila)
			{
				if (thread != null) return;
				ManualResetEventSlim pronta = new ManualResetEventSlim();
				thread = new Thread(() =>
				{
					new Control().Dispose();
					pronta.Set();
					foreach (Action a in fila.GetConsumingEnumerable()) a();
				});
				thread.IsBackground = true;
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				pronta.Wait();
			}
		}

		/// <summary>Runs acao on that thread; false when it has not ended within the limit.</summary>
		public static bool Executa(Action acao, TimeSpan limite)
		{
			Iniciar();
			Exception erro = null;
			ManualResetEventSlim feito = new ManualResetEventSlim();
			fila.Add(() => { try { acao(); } catch (Exception ex) { erro = ex; } finally { feito.Set(); } });
			if (!feito.Wait(limite)) return false;
			if (erro != null) throw erro;
			return true;
		}
	}
}
