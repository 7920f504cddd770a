namespace SFAdministrationTool.UI
{
    partial class ResultDetailForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.button_OK = new System.Windows.Forms.Button();
            this.button_SaveXML = new System.Windows.Forms.Button();
            this.Column_IPAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_ErrorNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_ErrorDetail = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_IPAddress,
            this.Column_Result,
            this.Column_Status,
            this.Column_ErrorNo,
            this.Column_ErrorDetail});
            this.dataGridView.Location = new System.Drawing.Point(16, 23);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.RowTemplate.Height = 21;
            this.dataGridView.Size = new System.Drawing.Size(964, 278);
            this.dataGridView.StandardTab = true;
            this.dataGridView.TabIndex = 1;
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.AutoSize = true;
            this.button_OK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_OK.Location = new System.Drawing.Point(890, 309);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 27);
            this.button_OK.TabIndex = 0;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_Return_Click);
            // 
            // button_SaveXML
            // 
            this.button_SaveXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_SaveXML.AutoSize = true;
            this.button_SaveXML.Location = new System.Drawing.Point(794, 309);
            this.button_SaveXML.Name = "button_SaveXML";
            this.button_SaveXML.Size = new System.Drawing.Size(90, 27);
            this.button_SaveXML.TabIndex = 2;
            this.button_SaveXML.Text = "Save";
            this.button_SaveXML.UseVisualStyleBackColor = true;
            this.button_SaveXML.Click += new System.EventHandler(this.button_SaveXML_Click);
            // 
            // Column_IPAddress
            // 
            this.Column_IPAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_IPAddress.HeaderText = "Column1";
            this.Column_IPAddress.Name = "Column_IPAddress";
            this.Column_IPAddress.ReadOnly = true;
            // 
            // Column_Result
            // 
            this.Column_Result.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Result.FillWeight = 50F;
            this.Column_Result.HeaderText = "Column1";
            this.Column_Result.Name = "Column_Result";
            this.Column_Result.ReadOnly = true;
            // 
            // Column_Status
            // 
            this.Column_Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Status.HeaderText = "Column1";
            this.Column_Status.Name = "Column_Status";
            this.Column_Status.ReadOnly = true;
            // 
            // Column_ErrorNo
            // 
            this.Column_ErrorNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_ErrorNo.FillWeight = 50F;
            this.Column_ErrorNo.HeaderText = "Column1";
            this.Column_ErrorNo.Name = "Column_ErrorNo";
            this.Column_ErrorNo.ReadOnly = true;
            // 
            // Column_ErrorDetail
            // 
            this.Column_ErrorDetail.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_ErrorDetail.FillWeight = 180F;
            this.Column_ErrorDetail.HeaderText = "Column1";
            this.Column_ErrorDetail.Name = "Column_ErrorDetail";
            this.Column_ErrorDetail.ReadOnly = true;
            // 
            // ResultDetailForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 348);
            this.Controls.Add(this.button_SaveXML);
            this.Controls.Add(this.button_OK);
            this.Controls.Add(this.dataGridView);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ResultDetailForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ResultDetail";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Button button_SaveXML;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_IPAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ErrorNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_ErrorDetail;
    }
}
