namespace AssinaSeldetiaWEB
{
	using System;
	using System.Windows.Forms;
	using AssinaSeldetiaWEBCore.DAO;

	static class Program
	{
		/// <summary>
		/// Opens the login whose chave is the first argument. When none is stored and a senha and
		/// a nome follow the chave, the login is stored first.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			LoginInfo login = null;
			try
			{
				Login dao = new Login();
				if (args.Length > 0)
				{
					login = dao.ObterLoginPeloChave(args[0]);
					if (login == null && args.Length > 2)
					{
						LoginInfo novo = new LoginInfo();
						novo.Chave = args[0];
						novo.Senha = args[1];
						novo.Nome = args[2];
						dao.Incluir(novo);
						login = dao.ObterLoginPeloChave(args[0]);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (login == null)
			{
				MessageBox.Show("Login não encontrado! Informe a chave, a senha e o nome do cliente.", "Atenção", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			frmPrincipal.GetInstance().SetaLoginAtivo(login);
			Application.Run(frmPrincipal.GetInstance());
		}
	}
}
