using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using Xunit;

namespace AssinaSeldetiaWEB.Tests
{
	public class InicioTests
	{
		public InicioTests() { Ambiente.Preparar(); }

		[Fact]
		public void InicioComLoginGuardadoMostraNomeNoTituloEListaDoMes()
		{
			Ambiente.GarantirConfig(Ambiente.LoginExemplo());
			string titulo = null;
			int linhas = -1;
			Exception erro = null;
			MethodInfo main = typeof(frmPrincipal).Assembly.GetType("AssinaSeldetiaWEB.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
			Thread t = new Thread(() =>
			{
				try
				{
					frmPrincipal f = frmPrincipal.GetInstance();
					f.Shown += (s, e) =>
					{
						titulo = f.Text;
						linhas = f.listView1.Items.Count;
						f.BeginInvoke(new MethodInvoker(f.Close));
					};
					main.Invoke(null, new object[] { new[] { Ambiente.CHAVE } });
				}
				catch (Exception ex) { erro = ex; }
			});
			t.IsBackground = true;
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			Assert.True(t.Join(TimeSpan.FromSeconds(60)), "a janela principal não abriu");
			typeof(frmPrincipal).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			Assert.Null(erro);
			Assert.Equal("Assina SeldeTia Web - " + Ambiente.NOME, titulo);
			Assert.True(linhas > 0);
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
			Assert.True(s.Compare(a, b) < 0);
			s.SortDataType = ListViewColumnSorter.ColumnDataType.LCString;
			Assert.True(s.Compare(a, b) > 0);
			s.Order = SortOrder.Descending;
			Assert.True(s.Compare(a, b) < 0);
		}
	}
}
