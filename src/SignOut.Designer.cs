namespace CalneZa
{
    partial class SignOut
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonSignout = new FlatButton();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(26, 46);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(403, 20);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "Do you want to sign out?";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buttonSignout
            // 
            this.buttonSignout.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.buttonSignout.BackColor = System.Drawing.SystemColors.Window;
            this.buttonSignout.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(156)))), ((int)(((byte)(156)))));
            this.buttonSignout.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonSignout.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonSignout.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSignout.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSignout.Location = new System.Drawing.Point(170, 120);
            this.buttonSignout.Name = "buttonSignout";
            this.buttonSignout.Size = new System.Drawing.Size(113, 30);
            this.buttonSignout.TabIndex = 1;
            this.buttonSignout.Text = "Sign out";
            this.buttonSignout.UseVisualStyleBackColor = false;
            // 
            // SignOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonSignout);
            this.Name = "SignOut";
            this.Size = new System.Drawing.Size(453, 180);
            this.ResumeLayout(false);

        }

        #endregion

        internal FlatButton buttonSignout;
        private System.Windows.Forms.Label labelStatus;
    }
}
