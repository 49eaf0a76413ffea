namespace AssinaSeldetiaWEB
{
    partial class frmConfigura
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabProxy;
        private System.Windows.Forms.TabPage tabCarimbo;
        private System.Windows.Forms.TabPage tabAssinatura;
        private System.Windows.Forms.TabPage tabCertificado;
        private System.Windows.Forms.CheckBox chkUsarProxy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProxyUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numProxyPorta;
        private System.Windows.Forms.CheckBox chkProxyAutenticacao;
        private System.Windows.Forms.CheckBox chkAutIntegradaWin;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtProxyUsuario;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtProxySenha;
        private System.Windows.Forms.CheckBox chkUsaCarimbo;
        private System.Windows.Forms.CheckBox chkCarimboSsl;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCarimboUrl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numCarimboPorta;
        private System.Windows.Forms.CheckBox chkCarimboAutenticado;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtCarimboUsuario;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtCarimboSenha;
        private System.Windows.Forms.CheckBox chkAssVisivel;
        private System.Windows.Forms.CheckBox chkCertificar;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cboPagina;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtMotivo;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtLocal;
        private System.Windows.Forms.CheckBox chkPersonalizada;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown numPosX;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown numPosY;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown numLargura;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown numAltura;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numFonteTitulo;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown numFonteTimeStamp;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.NumericUpDown numFonteSubtitulo;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.NumericUpDown numFonteTexto;
        private System.Windows.Forms.CheckBox chkAssCustom;
        private System.Windows.Forms.CheckedListBox clbCampos;
        private System.Windows.Forms.CheckBox chkSelecionaCertificado;
        private System.Windows.Forms.RadioButton rbPFX;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtCertificadoPFX;
        private System.Windows.Forms.Button btnProcurar;
        private System.Windows.Forms.RadioButton rbRepositorio;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.ComboBox cboCertificado;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancelar;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProxy = new System.Windows.Forms.TabPage();
            this.tabCarimbo = new System.Windows.Forms.TabPage();
            this.tabAssinatura = new System.Windows.Forms.TabPage();
            this.tabCertificado = new System.Windows.Forms.TabPage();
            this.chkUsarProxy = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProxyUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numProxyPorta = new System.Windows.Forms.NumericUpDown();
            this.chkProxyAutenticacao = new System.Windows.Forms.CheckBox();
            this.chkAutIntegradaWin = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtProxyUsuario = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtProxySenha = new System.Windows.Forms.TextBox();
            this.chkUsaCarimbo = new System.Windows.Forms.CheckBox();
            this.chkCarimboSsl = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCarimboUrl = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numCarimboPorta = new System.Windows.Forms.NumericUpDown();
            this.chkCarimboAutenticado = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtCarimboUsuario = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCarimboSenha = new System.Windows.Forms.TextBox();
            this.chkAssVisivel = new System.Windows.Forms.CheckBox();
            this.chkCertificar = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cboPagina = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtMotivo = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtLocal = new System.Windows.Forms.TextBox();
            this.chkPersonalizada = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.numPosX = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.numPosY = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.numLargura = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.numAltura = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.numFonteTitulo = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.numFonteTimeStamp = new System.Windows.Forms.NumericUpDown();
            this.label18 = new System.Windows.Forms.Label();
            this.numFonteSubtitulo = new System.Windows.Forms.NumericUpDown();
            this.label19 = new System.Windows.Forms.Label();
            this.numFonteTexto = new System.Windows.Forms.NumericUpDown();
            this.chkAssCustom = new System.Windows.Forms.CheckBox();
            this.clbCampos = new System.Windows.Forms.CheckedListBox();
            this.chkSelecionaCertificado = new System.Windows.Forms.CheckBox();
            this.rbPFX = new System.Windows.Forms.RadioButton();
            this.label20 = new System.Windows.Forms.Label();
            this.txtCertificadoPFX = new System.Windows.Forms.TextBox();
            this.btnProcurar = new System.Windows.Forms.Button();
            this.rbRepositorio = new System.Windows.Forms.RadioButton();
            this.label21 = new System.Windows.Forms.Label();
            this.cboCertificado = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancelar = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabControl1.SuspendLayout();
            this.tabProxy.SuspendLayout();
            this.tabCarimbo.SuspendLayout();
            this.tabAssinatura.SuspendLayout();
            this.tabCertificado.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabProxy);
            this.tabControl1.Controls.Add(this.tabCarimbo);
            this.tabControl1.Controls.Add(this.tabAssinatura);
            this.tabControl1.Controls.Add(this.tabCertificado);
            this.tabControl1.Location = new System.Drawing.Point(8, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(460, 376);
            // 
            // tabProxy
            // 
            this.tabProxy.Controls.Add(this.chkUsarProxy);
            this.tabProxy.Controls.Add(this.label1);
            this.tabProxy.Controls.Add(this.txtProxyUrl);
            this.tabProxy.Controls.Add(this.label2);
            this.tabProxy.Controls.Add(this.numProxyPorta);
            this.tabProxy.Controls.Add(this.chkProxyAutenticacao);
            this.tabProxy.Controls.Add(this.chkAutIntegradaWin);
            this.tabProxy.Controls.Add(this.label3);
            this.tabProxy.Controls.Add(this.txtProxyUsuario);
            this.tabProxy.Controls.Add(this.label4);
            this.tabProxy.Controls.Add(this.txtProxySenha);
            this.tabProxy.Name = "tabProxy";
            this.tabProxy.Text = "Proxy";
            this.tabProxy.UseVisualStyleBackColor = true;
            // 
            // tabCarimbo
            // 
            this.tabCarimbo.Controls.Add(this.chkUsaCarimbo);
            this.tabCarimbo.Controls.Add(this.chkCarimboSsl);
            this.tabCarimbo.Controls.Add(this.label5);
            this.tabCarimbo.Controls.Add(this.txtCarimboUrl);
            this.tabCarimbo.Controls.Add(this.label6);
            this.tabCarimbo.Controls.Add(this.numCarimboPorta);
            this.tabCarimbo.Controls.Add(this.chkCarimboAutenticado);
            this.tabCarimbo.Controls.Add(this.label7);
            this.tabCarimbo.Controls.Add(this.txtCarimboUsuario);
            this.tabCarimbo.Controls.Add(this.label8);
            this.tabCarimbo.Controls.Add(this.txtCarimboSenha);
            this.tabCarimbo.Name = "tabCarimbo";
            this.tabCarimbo.Text = "Carimbo de Tempo";
            this.tabCarimbo.UseVisualStyleBackColor = true;
            // 
            // tabAssinatura
            // 
            this.tabAssinatura.Controls.Add(this.chkAssVisivel);
            this.tabAssinatura.Controls.Add(this.chkCertificar);
            this.tabAssinatura.Controls.Add(this.label9);
            this.tabAssinatura.Controls.Add(this.cboPagina);
            this.tabAssinatura.Controls.Add(this.label10);
            this.tabAssinatura.Controls.Add(this.txtMotivo);
            this.tabAssinatura.Controls.Add(this.label11);
            this.tabAssinatura.Controls.Add(this.txtLocal);
            this.tabAssinatura.Controls.Add(this.chkPersonalizada);
            this.tabAssinatura.Controls.Add(this.label12);
            this.tabAssinatura.Controls.Add(this.numPosX);
            this.tabAssinatura.Controls.Add(this.label13);
            this.tabAssinatura.Controls.Add(this.numPosY);
            this.tabAssinatura.Controls.Add(this.label14);
            this.tabAssinatura.Controls.Add(this.numLargura);
            this.tabAssinatura.Controls.Add(this.label15);
            this.tabAssinatura.Controls.Add(this.numAltura);
            this.tabAssinatura.Controls.Add(this.label16);
            this.tabAssinatura.Controls.Add(this.numFonteTitulo);
            this.tabAssinatura.Controls.Add(this.label17);
            this.tabAssinatura.Controls.Add(this.numFonteTimeStamp);
            this.tabAssinatura.Controls.Add(this.label18);
            this.tabAssinatura.Controls.Add(this.numFonteSubtitulo);
            this.tabAssinatura.Controls.Add(this.label19);
            this.tabAssinatura.Controls.Add(this.numFonteTexto);
            this.tabAssinatura.Controls.Add(this.chkAssCustom);
            this.tabAssinatura.Controls.Add(this.clbCampos);
            this.tabAssinatura.Name = "tabAssinatura";
            this.tabAssinatura.Text = "Assinatura";
            this.tabAssinatura.UseVisualStyleBackColor = true;
            // 
            // tabCertificado
            // 
            this.tabCertificado.Controls.Add(this.chkSelecionaCertificado);
            this.tabCertificado.Controls.Add(this.rbPFX);
            this.tabCertificado.Controls.Add(this.label20);
            this.tabCertificado.Controls.Add(this.txtCertificadoPFX);
            this.tabCertificado.Controls.Add(this.btnProcurar);
            this.tabCertificado.Controls.Add(this.rbRepositorio);
            this.tabCertificado.Controls.Add(this.label21);
            this.tabCertificado.Controls.Add(this.cboCertificado);
            this.tabCertificado.Name = "tabCertificado";
            this.tabCertificado.Text = "Certificado";
            this.tabCertificado.UseVisualStyleBackColor = true;
            // 
            // chkUsarProxy
            // 
            this.chkUsarProxy.AutoSize = true;
            this.chkUsarProxy.Location = new System.Drawing.Point(12, 12);
            this.chkUsarProxy.Name = "chkUsarProxy";
            this.chkUsarProxy.Text = "Utilizar servidor proxy";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Text = "Endereço:";
            // 
            // txtProxyUrl
            // 
            this.txtProxyUrl.Location = new System.Drawing.Point(110, 41);
            this.txtProxyUrl.Name = "txtProxyUrl";
            this.txtProxyUrl.Size = new System.Drawing.Size(320, 20);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 70);
            this.label2.Name = "label2";
            this.label2.Text = "Porta:";
            // 
            // numProxyPorta
            // 
            this.numProxyPorta.Location = new System.Drawing.Point(110, 67);
            this.numProxyPorta.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numProxyPorta.Name = "numProxyPorta";
            this.numProxyPorta.Size = new System.Drawing.Size(80, 20);
            // 
            // chkProxyAutenticacao
            // 
            this.chkProxyAutenticacao.AutoSize = true;
            this.chkProxyAutenticacao.Location = new System.Drawing.Point(12, 100);
            this.chkProxyAutenticacao.Name = "chkProxyAutenticacao";
            this.chkProxyAutenticacao.Text = "O proxy requer autenticação";
            // 
            // chkAutIntegradaWin
            // 
            this.chkAutIntegradaWin.AutoSize = true;
            this.chkAutIntegradaWin.Location = new System.Drawing.Point(12, 124);
            this.chkAutIntegradaWin.Name = "chkAutIntegradaWin";
            this.chkAutIntegradaWin.Text = "Utilizar a autenticação integrada do Windows";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 156);
            this.label3.Name = "label3";
            this.label3.Text = "Usuário:";
            // 
            // txtProxyUsuario
            // 
            this.txtProxyUsuario.Location = new System.Drawing.Point(110, 153);
            this.txtProxyUsuario.Name = "txtProxyUsuario";
            this.txtProxyUsuario.Size = new System.Drawing.Size(200, 20);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 182);
            this.label4.Name = "label4";
            this.label4.Text = "Senha:";
            // 
            // txtProxySenha
            // 
            this.txtProxySenha.Location = new System.Drawing.Point(110, 179);
            this.txtProxySenha.Name = "txtProxySenha";
            this.txtProxySenha.PasswordChar = '*';
            this.txtProxySenha.Size = new System.Drawing.Size(200, 20);
            // 
            // chkUsaCarimbo
            // 
            this.chkUsaCarimbo.AutoSize = true;
            this.chkUsaCarimbo.Location = new System.Drawing.Point(12, 12);
            this.chkUsaCarimbo.Name = "chkUsaCarimbo";
            this.chkUsaCarimbo.Text = "Utilizar carimbo de tempo na assinatura";
            // 
            // chkCarimboSsl
            // 
            this.chkCarimboSsl.AutoSize = true;
            this.chkCarimboSsl.Location = new System.Drawing.Point(12, 36);
            this.chkCarimboSsl.Name = "chkCarimboSsl";
            this.chkCarimboSsl.Text = "Conexão segura (SSL)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 68);
            this.label5.Name = "label5";
            this.label5.Text = "Servidor (URL):";
            // 
            // txtCarimboUrl
            // 
            this.txtCarimboUrl.Location = new System.Drawing.Point(110, 65);
            this.txtCarimboUrl.Name = "txtCarimboUrl";
            this.txtCarimboUrl.Size = new System.Drawing.Size(320, 20);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 94);
            this.label6.Name = "label6";
            this.label6.Text = "Porta:";
            // 
            // numCarimboPorta
            // 
            this.numCarimboPorta.Location = new System.Drawing.Point(110, 91);
            this.numCarimboPorta.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.numCarimboPorta.Name = "numCarimboPorta";
            this.numCarimboPorta.Size = new System.Drawing.Size(80, 20);
            // 
            // chkCarimboAutenticado
            // 
            this.chkCarimboAutenticado.AutoSize = true;
            this.chkCarimboAutenticado.Location = new System.Drawing.Point(12, 124);
            this.chkCarimboAutenticado.Name = "chkCarimboAutenticado";
            this.chkCarimboAutenticado.Text = "O servidor requer autenticação";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 156);
            this.label7.Name = "label7";
            this.label7.Text = "Usuário:";
            // 
            // txtCarimboUsuario
            // 
            this.txtCarimboUsuario.Location = new System.Drawing.Point(110, 153);
            this.txtCarimboUsuario.Name = "txtCarimboUsuario";
            this.txtCarimboUsuario.Size = new System.Drawing.Size(200, 20);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 182);
            this.label8.Name = "label8";
            this.label8.Text = "Senha:";
            // 
            // txtCarimboSenha
            // 
            this.txtCarimboSenha.Location = new System.Drawing.Point(110, 179);
            this.txtCarimboSenha.Name = "txtCarimboSenha";
            this.txtCarimboSenha.PasswordChar = '*';
            this.txtCarimboSenha.Size = new System.Drawing.Size(200, 20);
            // 
            // chkAssVisivel
            // 
            this.chkAssVisivel.AutoSize = true;
            this.chkAssVisivel.Location = new System.Drawing.Point(12, 12);
            this.chkAssVisivel.Name = "chkAssVisivel";
            this.chkAssVisivel.Text = "Assinatura visível no documento";
            // 
            // chkCertificar
            // 
            this.chkCertificar.AutoSize = true;
            this.chkCertificar.Location = new System.Drawing.Point(250, 12);
            this.chkCertificar.Name = "chkCertificar";
            this.chkCertificar.Text = "Certificar o documento";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 42);
            this.label9.Name = "label9";
            this.label9.Text = "Página:";
            // 
            // cboPagina
            // 
            this.cboPagina.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPagina.Items.AddRange(new object[] {
            "Primeira página",
            "Última página",
            "Todas as páginas"});
            this.cboPagina.Location = new System.Drawing.Point(110, 39);
            this.cboPagina.Name = "cboPagina";
            this.cboPagina.Size = new System.Drawing.Size(160, 21);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 68);
            this.label10.Name = "label10";
            this.label10.Text = "Motivo:";
            // 
            // txtMotivo
            // 
            this.txtMotivo.Location = new System.Drawing.Point(110, 65);
            this.txtMotivo.Name = "txtMotivo";
            this.txtMotivo.Size = new System.Drawing.Size(320, 20);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 94);
            this.label11.Name = "label11";
            this.label11.Text = "Local:";
            // 
            // txtLocal
            // 
            this.txtLocal.Location = new System.Drawing.Point(110, 91);
            this.txtLocal.Name = "txtLocal";
            this.txtLocal.Size = new System.Drawing.Size(320, 20);
            // 
            // chkPersonalizada
            // 
            this.chkPersonalizada.AutoSize = true;
            this.chkPersonalizada.Location = new System.Drawing.Point(12, 120);
            this.chkPersonalizada.Name = "chkPersonalizada";
            this.chkPersonalizada.Text = "Posição e tamanho personalizados";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(12, 148);
            this.label12.Name = "label12";
            this.label12.Text = "X:";
            // 
            // numPosX
            // 
            this.numPosX.Location = new System.Drawing.Point(32, 146);
            this.numPosX.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numPosX.Name = "numPosX";
            this.numPosX.Size = new System.Drawing.Size(60, 20);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(100, 148);
            this.label13.Name = "label13";
            this.label13.Text = "Y:";
            // 
            // numPosY
            // 
            this.numPosY.Location = new System.Drawing.Point(120, 146);
            this.numPosY.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numPosY.Name = "numPosY";
            this.numPosY.Size = new System.Drawing.Size(60, 20);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(192, 148);
            this.label14.Name = "label14";
            this.label14.Text = "Largura:";
            // 
            // numLargura
            // 
            this.numLargura.Location = new System.Drawing.Point(252, 146);
            this.numLargura.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numLargura.Name = "numLargura";
            this.numLargura.Size = new System.Drawing.Size(60, 20);
            this.numLargura.Value = new decimal(new int[] { 260, 0, 0, 0 });
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(322, 148);
            this.label15.Name = "label15";
            this.label15.Text = "Altura:";
            // 
            // numAltura
            // 
            this.numAltura.Location = new System.Drawing.Point(374, 146);
            this.numAltura.Maximum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.numAltura.Name = "numAltura";
            this.numAltura.Size = new System.Drawing.Size(60, 20);
            this.numAltura.Value = new decimal(new int[] { 80, 0, 0, 0 });
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(12, 178);
            this.label16.Name = "label16";
            this.label16.Text = "Fonte do título:";
            // 
            // numFonteTitulo
            // 
            this.numFonteTitulo.DecimalPlaces = 1;
            this.numFonteTitulo.Location = new System.Drawing.Point(140, 176);
            this.numFonteTitulo.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.numFonteTitulo.Name = "numFonteTitulo";
            this.numFonteTitulo.Size = new System.Drawing.Size(60, 20);
            this.numFonteTitulo.Value = new decimal(new int[] { 9, 0, 0, 0 });
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(222, 178);
            this.label17.Name = "label17";
            this.label17.Text = "Fonte da data/hora:";
            // 
            // numFonteTimeStamp
            // 
            this.numFonteTimeStamp.DecimalPlaces = 1;
            this.numFonteTimeStamp.Location = new System.Drawing.Point(374, 176);
            this.numFonteTimeStamp.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.numFonteTimeStamp.Name = "numFonteTimeStamp";
            this.numFonteTimeStamp.Size = new System.Drawing.Size(60, 20);
            this.numFonteTimeStamp.Value = new decimal(new int[] { 8, 0, 0, 0 });
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(12, 204);
            this.label18.Name = "label18";
            this.label18.Text = "Fonte do subtítulo:";
            // 
            // numFonteSubtitulo
            // 
            this.numFonteSubtitulo.DecimalPlaces = 1;
            this.numFonteSubtitulo.Location = new System.Drawing.Point(140, 202);
            this.numFonteSubtitulo.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.numFonteSubtitulo.Name = "numFonteSubtitulo";
            this.numFonteSubtitulo.Size = new System.Drawing.Size(60, 20);
            this.numFonteSubtitulo.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(222, 204);
            this.label19.Name = "label19";
            this.label19.Text = "Fonte do texto:";
            // 
            // numFonteTexto
            // 
            this.numFonteTexto.DecimalPlaces = 1;
            this.numFonteTexto.Location = new System.Drawing.Point(374, 202);
            this.numFonteTexto.Maximum = new decimal(new int[] { 72, 0, 0, 0 });
            this.numFonteTexto.Name = "numFonteTexto";
            this.numFonteTexto.Size = new System.Drawing.Size(60, 20);
            this.numFonteTexto.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // chkAssCustom
            // 
            this.chkAssCustom.AutoSize = true;
            this.chkAssCustom.Location = new System.Drawing.Point(12, 232);
            this.chkAssCustom.Name = "chkAssCustom";
            this.chkAssCustom.Text = "Campos personalizados:";
            // 
            // clbCampos
            // 
            this.clbCampos.CheckOnClick = true;
            this.clbCampos.ColumnWidth = 180;
            this.clbCampos.Items.AddRange(new object[] {
            "Nome do titular",
            "País",
            "E-mail",
            "Organização",
            "Unidade organizacional",
            "Número de série",
            "Válido de",
            "Válido até",
            "URL de Validação"});
            this.clbCampos.Location = new System.Drawing.Point(12, 254);
            this.clbCampos.MultiColumn = true;
            this.clbCampos.Name = "clbCampos";
            this.clbCampos.Size = new System.Drawing.Size(422, 84);
            // 
            // chkSelecionaCertificado
            // 
            this.chkSelecionaCertificado.AutoSize = true;
            this.chkSelecionaCertificado.Location = new System.Drawing.Point(12, 12);
            this.chkSelecionaCertificado.Name = "chkSelecionaCertificado";
            this.chkSelecionaCertificado.Text = "Selecionar o certificado a cada assinatura";
            // 
            // rbPFX
            // 
            this.rbPFX.AutoSize = true;
            this.rbPFX.Location = new System.Drawing.Point(12, 44);
            this.rbPFX.Name = "rbPFX";
            this.rbPFX.Text = "Certificado em arquivo PFX";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(28, 72);
            this.label20.Name = "label20";
            this.label20.Text = "Caminho:";
            // 
            // txtCertificadoPFX
            // 
            this.txtCertificadoPFX.Location = new System.Drawing.Point(100, 69);
            this.txtCertificadoPFX.Name = "txtCertificadoPFX";
            this.txtCertificadoPFX.Size = new System.Drawing.Size(300, 20);
            // 
            // btnProcurar
            // 
            this.btnProcurar.Location = new System.Drawing.Point(404, 67);
            this.btnProcurar.Name = "btnProcurar";
            this.btnProcurar.Size = new System.Drawing.Size(28, 23);
            this.btnProcurar.Text = "...";
            this.btnProcurar.Click += new System.EventHandler(this.btnProcurar_Click);
            // 
            // rbRepositorio
            // 
            this.rbRepositorio.AutoSize = true;
            this.rbRepositorio.Checked = true;
            this.rbRepositorio.Location = new System.Drawing.Point(12, 104);
            this.rbRepositorio.Name = "rbRepositorio";
            this.rbRepositorio.Text = "Certificado do repositório pessoal (nome comum)";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(28, 132);
            this.label21.Name = "label21";
            this.label21.Text = "Nome:";
            // 
            // cboCertificado
            // 
            this.cboCertificado.Location = new System.Drawing.Point(100, 129);
            this.cboCertificado.Name = "cboCertificado";
            this.cboCertificado.Size = new System.Drawing.Size(332, 21);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(156, 392);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 27);
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancelar
            // 
            this.btnCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancelar.Location = new System.Drawing.Point(241, 392);
            this.btnCancelar.Name = "btnCancelar";
            this.btnCancelar.Size = new System.Drawing.Size(75, 27);
            this.btnCancelar.Text = "&Cancelar";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Certificado PFX (*.pfx;*.p12)|*.pfx;*.p12|Todos os arquivos (*.*)|*.*";
            // 
            // frmConfigura
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(190, 224, 222);
            this.CancelButton = this.btnCancelar;
            this.ClientSize = new System.Drawing.Size(476, 428);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancelar);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigura";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configuração do Sistema";
            this.Load += new System.EventHandler(this.frmConfigura_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabProxy.ResumeLayout(false);
            this.tabProxy.PerformLayout();
            this.tabCarimbo.ResumeLayout(false);
            this.tabCarimbo.PerformLayout();
            this.tabAssinatura.ResumeLayout(false);
            this.tabAssinatura.PerformLayout();
            this.tabCertificado.ResumeLayout(false);
            this.tabCertificado.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
