/*
 * Shows the Mainlist's mstK table in a grid that fills the window. The grid is bound directly to
 * the DataTable, so edits made in it change mstK itself. frmMain and Ft must be set before the
 * form loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace WhenWasThat
{
    public class Kmst : Form
    {
        internal Mainlist frmMain;
        internal Font Ft;
        public Kmst()
        {
            InitializeComponent();
        }
        private void Kmst_Load(object sender, EventArgs e)
        {
            dataGridView1.Font = Ft;
            dataGridView1.DataSource = frmMain.wwtDataSet.mstK;
        }

        private IContainer components = null;
        private DataGridView dataGridView1;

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
            this.dataGridView1 = new DataGridView();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.TabIndex = 0;
            // 
            // Kmst
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(600, 360);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Kmst";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "事柄マスタ編集";
            this.Load += new EventHandler(this.Kmst_Load);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
