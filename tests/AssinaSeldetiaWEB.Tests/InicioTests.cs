/*
 * Checks start-up and two helpers. The launch test saves the example login, runs iniciar.sh
 * through bash with ASSINA_INST set to the test folder, and looks for the titled window in the X
 * window tree once a second. The process is killed afterwards. The other tests call Conversor's
 * parsers and ListViewColumnSorter.Compare directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	public class InicioTests
	{
		public InicioTests() { Ambiente.Preparar(); }

		/// <summary>The program started by iniciar.sh for the stored login, in its own process, on the test's display.</summary>
		[Fact]
		public void InicioComLoginGuardadoMostraNomeNoTitulo()
		{
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
			// The script is one folder above Stubs, and its path is quoted; CHAVE is its only
			// argument.
			ProcessStartInfo psi = new ProcessStartInfo("bash", "\"" + Path.Combine(Ambiente.Stubs, "..", "iniciar.sh") + "\" " + Ambiente.CHAVE);
			psi.UseShellExecute = false;
			psi.EnvironmentVariables["ASSINA_INST"] = Ambiente.Pasta;
			Process programa = Process.Start(psi);
			try
			{
				bool achou = false;
				// Polling ends at the first match, after 60 tries, or when the program exits; an
				// early exit leaves achou false, so the assertion fails.
				for (int i = 0; i < 60 && !achou && !programa.HasExited; i++)
				{
					Thread.Sleep(1000);
					Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
					// The quotes around the expected title mean the whole window name must match,
					// not just a prefix.
					achou = xwininfo.StandardOutput.ReadToEnd().Contains("\"Assina SeldeTia Web - " + Ambiente.NOME + "\"");
					xwininfo.WaitForExit();
				}
				Assert.True(achou, "a janela \"Assina SeldeTia Web - " + Ambiente.NOME + "\" não apareceu");
			}
			finally
			{
				if (!programa.HasExited) programa.Kill();
			}
		}

		[Fact]
		public void ConversorLeTextosDaListaEDoBanco()
		{
			Assert.Equal(new DateTime(2026, 3, 9), Conversor.ConverterParaData("09/03/2026"));
			Assert.Equal(new DateTime(2026, 3, 9, 14, 5, 7), Conversor.ConverterParaData("2026-03-09 14:05:07"));
			Assert.Equal(0, Conversor.ConverterParaInteiro(DBNull.Value));
			Assert.Equal("", Conversor.ConverterParaString(DBNull.Value));
			Assert.False(Conversor.ConverterParaBoolean(DBNull.Value));
			Assert.True(Conversor.ConverterParaBoolean("True"));
			Assert.True(Conversor.ConverterParaBoolean(1L));
		}

		[Fact]
		public void OrdenadorComparaDatasComoDatasETextoComoTexto()
		{
			ListViewItem a = new ListViewItem(new[] { "", "10/02/2026" });
			ListViewItem b = new ListViewItem(new[] { "", "09/03/2026" });
			ListViewColumnSorter s = new ListViewColumnSorter();
			s.SortColumn = 1;
			s.Order = SortOrder.Ascending;
			s.SortDataType = ListViewColumnSorter.ColumnDataType.LCDate;
			// Read day-first as dates, the first item is a month earlier and sorts first. As text,
			// its leading '1' sorts after '0', which flips the sign. Descending then flips it
			// back.
			Assert.True(s.Compare(a, b) < 0);
			s.SortDataType = ListViewColumnSorter.ColumnDataType.LCString;
			Assert.True(s.Compare(a, b) > 0);
			s.Order = SortOrder.Descending;
			Assert.True(s.Compare(a, b) < 0);
		}
	}
}
