namespace YODA
    {
    partial class F_Intervention
        {
        private YodaLib.RButton buttonClose;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private YodaLib.RButton buttonGSM;
        private YodaLib.RButton buttonCustomers;
        private YodaLib.RButton buttonPrintEtats;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem modifierLinterventionToolStripMenuItem;
        private YodaLib.RButton button1;
        private YodaLib.RButton buttonDeval;

        private System.ComponentModel.IContainer components = null;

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
            this.buttonClose = new YodaLib.RButton();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.buttonGSM = new YodaLib.RButton();
            this.buttonCustomers = new YodaLib.RButton();
            this.buttonPrintEtats = new YodaLib.RButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.modifierLinterventionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new YodaLib.RButton();
            this.buttonDeval = new YodaLib.RButton();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(1754, 406);
            this.buttonClose.Margin = new System.Windows.Forms.Padding(4);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(147, 69);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Quitter";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(23, 23);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(1713, 936);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            // 
            // buttonGSM
            // 
            this.buttonGSM.Location = new System.Drawing.Point(1754, 23);
            this.buttonGSM.Margin = new System.Windows.Forms.Padding(4);
            this.buttonGSM.Name = "buttonGSM";
            this.buttonGSM.Size = new System.Drawing.Size(147, 69);
            this.buttonGSM.TabIndex = 2;
            this.buttonGSM.Text = "Aller vers la gestion des stocks";
            this.buttonGSM.UseVisualStyleBackColor = true;
            this.buttonGSM.Click += new System.EventHandler(this.buttonGSM_Click);
            // 
            // buttonCustomers
            // 
            this.buttonCustomers.Location = new System.Drawing.Point(1754, 100);
            this.buttonCustomers.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCustomers.Name = "buttonCustomers";
            this.buttonCustomers.Size = new System.Drawing.Size(147, 69);
            this.buttonCustomers.TabIndex = 3;
            this.buttonCustomers.Text = "Voir la liste des clients";
            this.buttonCustomers.UseVisualStyleBackColor = true;
            this.buttonCustomers.Click += new System.EventHandler(this.buttonCustomers_Click);
            // 
            // buttonPrintEtats
            // 
            this.buttonPrintEtats.Location = new System.Drawing.Point(1754, 177);
            this.buttonPrintEtats.Margin = new System.Windows.Forms.Padding(4);
            this.buttonPrintEtats.Name = "buttonPrintEtats";
            this.buttonPrintEtats.Size = new System.Drawing.Size(147, 69);
            this.buttonPrintEtats.TabIndex = 4;
            this.buttonPrintEtats.Text = "Imprimer l'état du stock matériel (copieurs)";
            this.buttonPrintEtats.UseVisualStyleBackColor = true;
            this.buttonPrintEtats.Click += new System.EventHandler(this.buttonPrintEtats1_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.modifierLinterventionToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(226, 28);
            // 
            // modifierLinterventionToolStripMenuItem
            // 
            this.modifierLinterventionToolStripMenuItem.Name = "modifierLinterventionToolStripMenuItem";
            this.modifierLinterventionToolStripMenuItem.Size = new System.Drawing.Size(225, 24);
            this.modifierLinterventionToolStripMenuItem.Text = "Modifier l'intervention";
            this.modifierLinterventionToolStripMenuItem.Click += new System.EventHandler(this.resoudreInterventionToolStripMenuItem_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(1754, 252);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(147, 69);
            this.button1.TabIndex = 5;
            this.button1.Text = "Imprimer le récapitulatif des stocks";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.buttonPrintEtats2_Click);
            // 
            // buttonDeval
            // 
            this.buttonDeval.Location = new System.Drawing.Point(1754, 329);
            this.buttonDeval.Margin = new System.Windows.Forms.Padding(4);
            this.buttonDeval.Name = "buttonDeval";
            this.buttonDeval.Size = new System.Drawing.Size(147, 69);
            this.buttonDeval.TabIndex = 6;
            this.buttonDeval.Text = "Dévalorisation des stocks";
            this.buttonDeval.UseVisualStyleBackColor = true;
            this.buttonDeval.Click += new System.EventHandler(this.buttonDeval_Click);
            // 
            // F_Intervention
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1914, 1045);
            this.Controls.Add(this.buttonDeval);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonPrintEtats);
            this.Controls.Add(this.buttonCustomers);
            this.Controls.Add(this.buttonGSM);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.dataGridView1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormIntervention";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Appels";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormIntervention_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            }
        }
    }
