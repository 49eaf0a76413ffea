namespace AssinaSeldetiaWEB
{
    partial class frmAssinaDocumentos
    {
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label lblProcessName;
        public System.Windows.Forms.Label lblStatus;
        public System.Windows.Forms.ProgressBar ProgressBarDoWork;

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
            this.lblProcessName = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.ProgressBarDoWork = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblProcessName
            // 
            this.lblProcessName.BackColor = System.Drawing.Color.Transparent;
            this.lblProcessName.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProcessName.Location = new System.Drawing.Point(12, 10);
            this.lblProcessName.Name = "lblProcessName";
            this.lblProcessName.Size = new System.Drawing.Size(396, 18);
            this.lblProcessName.TabIndex = 0;
            this.lblProcessName.Text = "Aguarde...";
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.Location = new System.Drawing.Point(12, 32);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(396, 18);
            this.lblStatus.TabIndex = 1;
            // 
            // ProgressBarDoWork
            // 
            this.ProgressBarDoWork.Location = new System.Drawing.Point(12, 56);
            this.ProgressBarDoWork.Name = "ProgressBarDoWork";
            this.ProgressBarDoWork.Size = new System.Drawing.Size(396, 20);
            this.ProgressBarDoWork.TabIndex = 2;
            // 
            // frmAssinaDocumentos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(190, 224, 222);
            this.ClientSize = new System.Drawing.Size(420, 88);
            this.ControlBox = false;
            this.Controls.Add(this.ProgressBarDoWork);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblProcessName);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmAssinaDocumentos";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Assina SeldeTia Web";
            this.ResumeLayout(false);
        }
    }
}
