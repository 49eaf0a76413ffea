/*
 * Defines the six columns of the document list and replaces any existing columns with them.
 */
using System.Windows.Forms;
namespace AssinaSeldetiaWEBCore.Services
{
    public class ColunasListView
    {
        public static void GetColunas(ListView listview)
        {
            // The first column is blank and narrow because it holds the item's own text. Row
            // subitems therefore start at index 1 with the type.
            ColumnHeader columnHeader1 = new ColumnHeader();
            columnHeader1.Text = "";
            columnHeader1.Width = 26;
            columnHeader1.TextAlign = HorizontalAlignment.Center;

            ColumnHeader columnHeader2 = new ColumnHeader();
            columnHeader2.Text = "Tipo";
            columnHeader2.Width = 40;

            ColumnHeader columnHeader3 = new ColumnHeader();
            columnHeader3.Text = "Codigo Documento";
            columnHeader3.TextAlign = HorizontalAlignment.Right;
            columnHeader3.Width = 140;

            ColumnHeader columnHeader4 = new ColumnHeader();
            columnHeader4.Text = "Titulo";
            columnHeader4.TextAlign = HorizontalAlignment.Left;
            columnHeader4.Width = 400;

            ColumnHeader columnHeader5 = new ColumnHeader();
            columnHeader5.Text = "Data de Inclusão";
            columnHeader5.TextAlign = HorizontalAlignment.Center;
            columnHeader5.Width = 140;

            ColumnHeader columnHeader6 = new ColumnHeader();
            columnHeader6.Text = "Pronto p/Assinar e Enviar";
            columnHeader6.TextAlign = HorizontalAlignment.Center;
            columnHeader6.Width = 160;

            // Clearing before adding lets the method run on every load without duplicating
            // columns. The column order must match the subitem order in CarregaArquivos.
            listview.Tag = "";
            listview.Columns.Clear();
            listview.Columns.AddRange(new ColumnHeader[6]
            {
                columnHeader1,
                columnHeader2,
                columnHeader3,
                columnHeader4,
                columnHeader5,
                columnHeader6
            });
        }
    }
}
