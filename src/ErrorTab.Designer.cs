namespace CalneZa
{
    partial class ErrorTab
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelError = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonError = new FlatButton();
            this.labelRegisterNow = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // labelError
            // 
            this.labelError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelError.AutoEllipsis = true;
            this.labelError.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelError.Location = new System.Drawing.Point(26, 46);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(403, 15);
            this.labelError.TabIndex = 25;
            this.labelError.Text = "Error description";
            this.labelError.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelStatus
            // 
            this.labelStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelStatus.BackColor = System.Drawing.Color.White;
            this.labelStatus.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelStatus.Location = new System.Drawing.Point(26, 23);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(403, 20);
            this.labelStatus.TabIndex = 23;
            this.labelStatus.Text = "Sign in error";
            this.labelStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buttonError
            // 
            this.buttonError.BackColor = System.Drawing.SystemColors.Window;
            this.buttonError.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(156)))), ((int)(((byte)(156)))), ((int)(((byte)(156)))));
            this.buttonError.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            this.buttonError.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonError.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonError.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.buttonError.Location = new System.Drawing.Point(171, 120);
            this.buttonError.Name = "buttonError";
            this.buttonError.Size = new System.Drawing.Size(113, 30);
            this.buttonError.TabIndex = 24;
            this.buttonError.Text = "Ok";
            this.buttonError.UseVisualStyleBackColor = false;
            // 
            // labelRegisterNow
            // 
            this.labelRegisterNow.ActiveLinkColor = System.Drawing.Color.Maroon;
            this.labelRegisterNow.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRegisterNow.Font = new System.Drawing.Font("Segoe UI", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelRegisterNow.Location = new System.Drawing.Point(29, 79);
            this.labelRegisterNow.Name = "labelRegisterNow";
            this.labelRegisterNow.Size = new System.Drawing.Size(400, 19);
            this.labelRegisterNow.TabIndex = 26;
            this.labelRegisterNow.TabStop = true;
            this.labelRegisterNow.Text = "Sign up now";
            this.labelRegisterNow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelRegisterNow.Visible = false;
            this.labelRegisterNow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelRegisterNow_LinkClicked);
            // 
            // ErrorTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelRegisterNow);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonError);
            this.Name = "ErrorTab";
            this.Size = new System.Drawing.Size(453, 180);
            this.Resize += new System.EventHandler(this.ErrorTab_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        internal FlatButton buttonError;
        internal System.Windows.Forms.LinkLabel labelRegisterNow;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Label labelStatus;
    }
}
