namespace AssinaSeldetiaWEBCore.DAO
{
	/// <summary>
	/// One row of the login table. Cripto is not stored: AutenticaUsuario fills it with the key
	/// that the web service hands back.
	/// </summary>
	public class LoginInfo
	{
		private int _id;
		private string _chave = "";
		private string _senha = "";
		private string _nome = "";
		private string _cripto = "";

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}
		public string Chave
		{
			get { return _chave; }
			set { _chave = value; }
		}
		public string Senha
		{
			get { return _senha; }
			set { _senha = value; }
		}
		public string Nome
		{
			get { return _nome; }
			set { _nome = value; }
		}
		public string Cripto
		{
			get { return _cripto; }
			set { _cripto = value; }
		}
	}
}
