/*
 * Dialog that lists a device's version entries in a read-only two-column grid. The constructor
 * stores the device and builds the controls. It then localizes the title, button and headers and
 * fills the grid once from the device's Versions. OK closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SFAdministrationTool.Data;

namespace SFAdministrationTool.UI
{
    public class VersionInfoForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_OK;
        /// <summary>
        /// Both columns fill the grid's width in a 70:130 ratio, so Name gets 35% and Version 65%.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column_Version;
        private ScanFront _ScanFront;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.button_OK = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Column_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column_Version = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // button_OK
            // 
            this.button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button_OK.Location = new System.Drawing.Point(490, 356);
            this.button_OK.Name = "button_OK";
            this.button_OK.Size = new System.Drawing.Size(90, 27);
            this.button_OK.TabIndex = 1;
            this.button_OK.Text = "OK";
            this.button_OK.UseVisualStyleBackColor = true;
            this.button_OK.Click += new System.EventHandler(this.button_Return_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column_Name,
            this.Column_Version});
            this.dataGridView1.Location = new System.Drawing.Point(12, 12);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(568, 338);
            this.dataGridView1.StandardTab = true;
            this.dataGridView1.TabIndex = 0;
            // 
            // Column_Name
            // 
            this.Column_Name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Name.FillWeight = 70F;
            this.Column_Name.HeaderText = "Name";
            this.Column_Name.Name = "Column_Name";
            this.Column_Name.ReadOnly = true;
            // 
            // Column_Version
            // 
            this.Column_Version.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column_Version.FillWeight = 130F;
            this.Column_Version.HeaderText = "Version";
            this.Column_Version.Name = "Column_Version";
            this.Column_Version.ReadOnly = true;
            // 
            // VersionInfoForm
            // 
            this.AcceptButton = this.button_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 395);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.button_OK);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "VersionInfoForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "VersionInfoForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        protected void InitializeForm()
        {
            this.Text = TorvidexLoc.GetLoc().Loc("Version Info");
        }

        private void button_Return_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected void InitializeButton()
        {
            this.button_OK.Text = TorvidexLoc.GetLoc().Loc("OK");
        }

        protected void InitializeGridView()
        {
            this.Column_Name.HeaderText = TorvidexLoc.GetLoc().Loc("Name");
            this.Column_Version.HeaderText = TorvidexLoc.GetLoc().Loc("Version");
        }

        protected void UpdateGridView()
        {
            // The current sort column and direction are saved before the rows are cleared. They
            // are re-applied after the refill, so a refresh keeps the user's sort.
            DataGridViewColumn sorted_col = this.dataGridView1.SortedColumn;
            SortOrder sorted_ord = this.dataGridView1.SortOrder;

            this.dataGridView1.Rows.Clear();

            foreach (SFVersion ver in _ScanFront.Versions)
            {
                // String.Contains is case-sensitive, so only names containing "App", "OS" or
                // "ProductVersion" are listed. An entry named "os" would be skipped.
                if (ver.Name.Contains("App")
                    || ver.Name.Contains("OS")
                    || ver.Name.Contains("ProductVersion")
                   )
                {
                    this.dataGridView1.Rows.Add(ver.Name, ver.Version);
                }
            }
            // With no sorted column, rows stay in the order they appear in Versions.
            if (sorted_col != null)
            {
                System.ComponentModel.ListSortDirection order;
                // A sorted column with SortOrder.None is treated as ascending.
                if (sorted_ord == SortOrder.None)
                {
                    order = ListSortDirection.Ascending;
                }
                else if (sorted_ord == SortOrder.Ascending)
                {
                    order = ListSortDirection.Ascending;
                }
                else
                {
                    order = ListSortDirection.Descending;
                }

                this.dataGridView1.Sort(sorted_col, order);
            }
        }

        public VersionInfoForm(ScanFront sf)
        {
            _ScanFront = sf;

            InitializeComponent();

            InitializeForm();
            InitializeButton();
            InitializeGridView();
            // Must follow InitializeComponent, which creates the grid it fills. On this first call
            // no column is sorted yet.
            UpdateGridView();
            if (Utility.isLayoutRightToLeftEnv())
            {
                this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                this.RightToLeftLayout = true;
            }
        }
    }
}
