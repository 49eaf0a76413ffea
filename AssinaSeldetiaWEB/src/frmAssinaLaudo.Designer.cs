namespace AssinaSeldetiaWEB
{
    partial class frmAssinaLaudo
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnProcurarPFX;
        private System.Windows.Forms.TextBox txtSenhaCertificadoPFX;
        private System.Windows.Forms.TextBox txtCertificadoPFX;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkCertificadoPFX;
        private System.Windows.Forms.Button btnLCR;
        private System.Windows.Forms.Button btnAtualizar;
        private System.Windows.Forms.Button btnExibirCertificado;
        private System.Windows.Forms.Button btnAssinar;
        private System.Windows.Forms.Button btnFechar;
        private System.Windows.Forms.ListView lvCertificados;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ImageList imageListAssina;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lblKeyUsage;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssinaLaudo));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblKeyUsage = new System.Windows.Forms.Label();
            this.lvCertificados = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.imageListAssina = new System.Windows.Forms.ImageList(this.components);
            this.btnProcurarPFX = new System.Windows.Forms.Button();
            this.txtSenhaCertificadoPFX = new System.Windows.Forms.TextBox();
            this.txtCertificadoPFX = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkCertificadoPFX = new System.Windows.Forms.CheckBox();
            this.btnLCR = new System.Windows.Forms.Button();
            this.btnAtualizar = new System.Windows.Forms.Button();
            this.btnExibirCertificado = new System.Windows.Forms.Button();
            this.btnAssinar = new System.Windows.Forms.Button();
            this.btnFechar = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.lblKeyUsage);
            this.groupBox1.Controls.Add(this.lvCertificados);
            this.groupBox1.Controls.Add(this.btnProcurarPFX);
            this.groupBox1.Controls.Add(this.txtSenhaCertificadoPFX);
            this.groupBox1.Controls.Add(this.txtCertificadoPFX);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.chkCertificadoPFX);
            this.groupBox1.Controls.Add(this.btnLCR);
            this.groupBox1.Controls.Add(this.btnAtualizar);
            this.groupBox1.Controls.Add(this.btnExibirCertificado);
            this.groupBox1.Location = new System.Drawing.Point(7, 4);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(517, 342);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Certificados";
            // 
            // lblKeyUsage
            // 
            this.lblKeyUsage.BackColor = System.Drawing.Color.Transparent;
            this.lblKeyUsage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblKeyUsage.Location = new System.Drawing.Point(6, 151);
            this.lblKeyUsage.Name = "lblKeyUsage";
            this.lblKeyUsage.Size = new System.Drawing.Size(504, 48);
            this.lblKeyUsage.TabIndex = 13;
            this.lblKeyUsage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lvCertificados
            // 
            this.lvCertificados.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.lvCertificados.FullRowSelect = true;
            this.lvCertificados.GridLines = true;
            this.lvCertificados.Location = new System.Drawing.Point(6, 19);
            this.lvCertificados.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lvCertificados.MultiSelect = false;
            this.lvCertificados.Name = "lvCertificados";
            this.lvCertificados.Size = new System.Drawing.Size(505, 127);
            this.lvCertificados.SmallImageList = this.imageListAssina;
            this.lvCertificados.TabIndex = 12;
            this.lvCertificados.UseCompatibleStateImageBehavior = false;
            this.lvCertificados.View = System.Windows.Forms.View.Details;
            this.lvCertificados.SelectedIndexChanged += new System.EventHandler(this.lvCertificados_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "...";
            this.columnHeader1.Width = 23;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Emitido Para";
            this.columnHeader2.Width = 213;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Emitido Por";
            this.columnHeader3.Width = 143;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Valido até";
            this.columnHeader4.Width = 118;
            // 
            // imageListAssina
            // 
            this.imageListAssina.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListAssina.ImageStream")));
            this.imageListAssina.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListAssina.Images.SetKeyName(0, "cd.jpg");
            this.imageListAssina.Images.SetKeyName(1, "icp.jpg");
            // 
            // btnProcurarPFX
            // 
            this.btnProcurarPFX.Location = new System.Drawing.Point(474, 276);
            this.btnProcurarPFX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnProcurarPFX.Name = "btnProcurarPFX";
            this.btnProcurarPFX.Size = new System.Drawing.Size(28, 23);
            this.btnProcurarPFX.TabIndex = 11;
            this.btnProcurarPFX.Text = "...";
            this.btnProcurarPFX.UseVisualStyleBackColor = true;
            this.btnProcurarPFX.Click += new System.EventHandler(this.btnProcurarPFX_Click);
            // 
            // txtSenhaCertificadoPFX
            // 
            this.txtSenhaCertificadoPFX.Location = new System.Drawing.Point(62, 301);
            this.txtSenhaCertificadoPFX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtSenhaCertificadoPFX.Name = "txtSenhaCertificadoPFX";
            this.txtSenhaCertificadoPFX.PasswordChar = '*';
            this.txtSenhaCertificadoPFX.Size = new System.Drawing.Size(100, 20);
            this.txtSenhaCertificadoPFX.TabIndex = 10;
            // 
            // txtCertificadoPFX
            // 
            this.txtCertificadoPFX.Location = new System.Drawing.Point(62, 277);
            this.txtCertificadoPFX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtCertificadoPFX.Name = "txtCertificadoPFX";
            this.txtCertificadoPFX.Size = new System.Drawing.Size(409, 20);
            this.txtCertificadoPFX.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 304);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Senha:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 280);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = "Caminho:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chkCertificadoPFX
            // 
            this.chkCertificadoPFX.AutoSize = true;
            this.chkCertificadoPFX.Location = new System.Drawing.Point(11, 253);
            this.chkCertificadoPFX.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chkCertificadoPFX.Name = "chkCertificadoPFX";
            this.chkCertificadoPFX.Size = new System.Drawing.Size(203, 20);
            this.chkCertificadoPFX.TabIndex = 6;
            this.chkCertificadoPFX.Text = "Utilizar certificado no formato PFX";
            this.chkCertificadoPFX.UseVisualStyleBackColor = true;
            this.chkCertificadoPFX.CheckedChanged += new System.EventHandler(this.chkCertificadoPFX_CheckedChanged);
            // 
            // btnLCR
            // 
            this.btnLCR.Location = new System.Drawing.Point(295, 211);
            this.btnLCR.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnLCR.Name = "btnLCR";
            this.btnLCR.Size = new System.Drawing.Size(63, 27);
            this.btnLCR.TabIndex = 5;
            this.btnLCR.Text = "&LCR";
            this.btnLCR.UseVisualStyleBackColor = true;
            this.btnLCR.Click += new System.EventHandler(this.btnLCR_Click);
            // 
            // btnAtualizar
            // 
            this.btnAtualizar.Location = new System.Drawing.Point(226, 211);
            this.btnAtualizar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAtualizar.Name = "btnAtualizar";
            this.btnAtualizar.Size = new System.Drawing.Size(63, 27);
            this.btnAtualizar.TabIndex = 4;
            this.btnAtualizar.Text = "&Atualizar";
            this.btnAtualizar.UseVisualStyleBackColor = true;
            this.btnAtualizar.Click += new System.EventHandler(this.btnAtualizar_Click);
            // 
            // btnExibirCertificado
            // 
            this.btnExibirCertificado.Location = new System.Drawing.Point(158, 211);
            this.btnExibirCertificado.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnExibirCertificado.Name = "btnExibirCertificado";
            this.btnExibirCertificado.Size = new System.Drawing.Size(63, 27);
            this.btnExibirCertificado.TabIndex = 3;
            this.btnExibirCertificado.Text = "&Exibir";
            this.btnExibirCertificado.UseVisualStyleBackColor = true;
            this.btnExibirCertificado.Click += new System.EventHandler(this.btnExibirCertificado_Click);
            // 
            // btnAssinar
            // 
            this.btnAssinar.Location = new System.Drawing.Point(187, 360);
            this.btnAssinar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnAssinar.Name = "btnAssinar";
            this.btnAssinar.Size = new System.Drawing.Size(75, 27);
            this.btnAssinar.TabIndex = 1;
            this.btnAssinar.Text = "&Assinar";
            this.btnAssinar.UseVisualStyleBackColor = true;
            this.btnAssinar.Click += new System.EventHandler(this.btnAssinar_Click);
            // 
            // btnFechar
            // 
            this.btnFechar.Location = new System.Drawing.Point(268, 360);
            this.btnFechar.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnFechar.Name = "btnFechar";
            this.btnFechar.Size = new System.Drawing.Size(75, 27);
            this.btnFechar.TabIndex = 2;
            this.btnFechar.Text = "&Fechar";
            this.btnFechar.UseVisualStyleBackColor = true;
            this.btnFechar.Click += new System.EventHandler(this.btnFechar_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // frmAssinaLaudo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(190, 224, 222);
            this.ClientSize = new System.Drawing.Size(531, 399);
            this.Controls.Add(this.btnFechar);
            this.Controls.Add(this.btnAssinar);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmAssinaLaudo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assinar Documento";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAssinaLaudo_FormClosing);
            this.Load += new System.EventHandler(this.frmAssinaLaudo_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
