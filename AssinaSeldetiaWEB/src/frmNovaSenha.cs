using System;
using System.Windows.Forms;
using AssinaSeldetiaWEBCore.DAO;
using AssinaSeldetiaWEBCore.Util;

namespace AssinaSeldetiaWEB
{
    /// <summary>
    /// Changes the password of the active login: the current one must match it and the new one
    /// must be typed twice alike.
    /// </summary>
    public partial class frmNovaSenha : Form
    {
        public frmNovaSenha()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                AlteraSenha();
                MessageBox.Show("Senha alterada com sucesso!", MensagensExcecao.MSG_ALERTA, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MensagensExcecao.MSG_ALERTA, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        internal void AlteraSenha()
        {
            ValidaCampo(txtSenhaAtual, "Senha Atual");
            ValidaCampo(txtNovaSenha, "Nova Senha");
            ValidaCampo(txtConfirmaSenha, "Confirmar Nova Senha");

            LoginInfo login = frmPrincipal.GetInstance().LoginAtivo;
            if (txtSenhaAtual.Text != login.Senha)
            {
                throw new Exception("A senha atual não confere!");
            }
            if (txtNovaSenha.Text != txtConfirmaSenha.Text)
            {
                throw new Exception("A nova senha e a confirmação não conferem!");
            }

            new Login().AlterarSenha(new LoginInfo { Id = login.Id, Senha = txtNovaSenha.Text });
            login.Senha = txtNovaSenha.Text;
        }

        private static void ValidaCampo(TextBox campo, string nome)
        {
            if (campo.Text == "")
            {
                throw new CampoObrigatorioException(string.Format(MensagensExcecao.MSG_CAMPO_OBRIGATORIO, nome));
            }
        }
    }
}
