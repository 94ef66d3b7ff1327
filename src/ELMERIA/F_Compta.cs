/*
 * Reconciles open sales in the database against lines imported from bank and payment CSV files.
 * The sales grid is bound through bindingSource1 to unpaid sales (reel = 0), and the bank and
 * expenses grids through bindingSource2 and bindingSource3 to t_bank and t_expenses. RefreshFromDB
 * is the single path that runs a query into a fresh DataTable and swaps it into a BindingSource.
 * Handlers that write open m_GP, do their work, close it and then re-run a refresh, so the grids
 * show the stored state rather than local edits. Linking a bank line to sales, by double-click or
 * right-click, writes the sale IDs onto the bank record and closes each sale. The debt buttons
 * walk companies, add or strip a debt marker in their ca field, and trace each change to the log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Solti;
using YodaLib;

using System.Runtime.InteropServices;
using SoltiDoc;

using SoltiLib;
using SoltiSQL;


namespace ELMERIA
{
    public class F_Compta : Form
    {
        /// <summary>
        /// Database helper shared by every handler. Writers pair Open and Close around a batch of
        /// calls, while RefreshFromDB calls LoadTable1 without an explicit Open.
        /// </summary>
        private LibSQL_YODA m_GP = new LibSQL_YODA();
        /// <summary>
        /// Relative to the current directory. It is deleted at each load and opened by the Logs
        /// button.
        /// </summary>
        const string LOGFILE = ".\\temp\\log.txt";
        /// <summary>
        /// Set by MakeTotal when it skips a row whose vente is "99". DisplayTotal clears it before
        /// a run and reads it afterwards, so it only carries state within a single total.
        /// </summary>
        bool m_Msg99 = false;
        /// <summary>
        /// The column order ID, nom, type, montant, commentaire is relied on by index. Cells 0 to 3
        /// are read in dataGridViewSales_CellDoubleClick, dataRow[4] is written in
        /// UpdateVenteRowFromDB, and column 4 is widened at load. The client, amount and ID filters
        /// repeat this query with one extra condition.
        /// </summary>
        const string ReqYoda = "SELECT t_ventes.ID, nom, type, montant, commentaire from t_ventes, t_societes WHERE (t_societes.id = t_ventes.id_societe) AND (reel = 0)";
        /// <summary>
        /// Has no reel filter, so open and closed sales are listed together. It also has no
        /// commentaire column, so while it is shown a double-click in the sales grid always opens
        /// the contact form.
        /// </summary>
        const string ReqYodaClosed = "SELECT t_ventes.ID, nom, type, montant from t_ventes, t_societes WHERE (t_societes.id = t_ventes.id_societe)";


        #region designer

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.DataGridView dataGridViewSales;
        private System.Windows.Forms.BindingSource bindingSource1;
        private RButton buttonRefresh;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private RButton rButtonLogs;
        private System.Windows.Forms.DataGridView dataGridViewPayzen;
        private RButton rButtonPayzen;
        private System.Windows.Forms.TextBox textBoxPayzen;
        private System.Windows.Forms.TextBox textBoxVenteMontant;
        private System.Windows.Forms.DataGridView dataGridViewBank;
        private RButton rButtonCreateBank;
        private RButton rButtonRefreshBank;
        private System.Windows.Forms.BindingSource bindingSource2;
        private RButton rButtonBank;
        private RButton rButtonVerifYoda1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelClient;
        private System.Windows.Forms.TextBox textBoxClient;
        private System.Windows.Forms.TextBox textBoxClientBank;
        private System.Windows.Forms.Label labelClientBank;
        private System.Windows.Forms.Label labelMontantBank;
        private System.Windows.Forms.TextBox textBoxMontantBank;
        private System.Windows.Forms.GroupBox groupBoxBottom;
        private System.Windows.Forms.GroupBox groupBoxTop;
        private RButton rButtonClose;
        private System.Windows.Forms.TextBox textBoxVenteClient;
        private System.Windows.Forms.Label label2;
        private RButton rButtonExport;
        private RButton rButtonVerifYoda2;
        private RButton rButtonVerifYoda3;
        private RButton rButtonExportVentes;
        private RButton rButtonTotal2;
        private RButton rButtonTotalDettes;
        private System.Windows.Forms.DataGridView dataGridViewExpenses;
        private System.Windows.Forms.BindingSource bindingSource3;
        private RButton rButtonBankAll;
        private RButton rButtonBanckMonthly;
        private RButton rButtonRelance;
        private RButton rButtonClosedSales;
        private RButton rButton1;

        /// <summary>
        /// Every grid has AllowUserToAddRows set to false, so enumerating Rows yields data rows
        /// only. The bank and expenses grids use EditProgrammatically, so their cells change only
        /// from code. rButton1 and rButtonTotal2 both read "Total" but are wired to different
        /// handlers: rButton1 totals expenses and rButtonTotal2 totals bank lines.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewSales = new System.Windows.Forms.DataGridView();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.dataGridViewPayzen = new System.Windows.Forms.DataGridView();
            this.textBoxPayzen = new System.Windows.Forms.TextBox();
            this.textBoxVenteMontant = new System.Windows.Forms.TextBox();
            this.dataGridViewBank = new System.Windows.Forms.DataGridView();
            this.bindingSource2 = new System.Windows.Forms.BindingSource(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.labelClient = new System.Windows.Forms.Label();
            this.textBoxClient = new System.Windows.Forms.TextBox();
            this.textBoxClientBank = new System.Windows.Forms.TextBox();
            this.labelClientBank = new System.Windows.Forms.Label();
            this.labelMontantBank = new System.Windows.Forms.Label();
            this.textBoxMontantBank = new System.Windows.Forms.TextBox();
            this.groupBoxBottom = new System.Windows.Forms.GroupBox();
            this.rButton1 = new YodaLib.RButton();
            this.rButtonBanckMonthly = new YodaLib.RButton();
            this.rButtonBankAll = new YodaLib.RButton();
            this.dataGridViewExpenses = new System.Windows.Forms.DataGridView();
            this.rButtonTotal2 = new YodaLib.RButton();
            this.rButtonExport = new YodaLib.RButton();
            this.rButtonClose = new YodaLib.RButton();
            this.rButtonRefreshBank = new YodaLib.RButton();
            this.rButtonCreateBank = new YodaLib.RButton();
            this.rButtonBank = new YodaLib.RButton();
            this.rButtonLogs = new YodaLib.RButton();
            this.groupBoxTop = new System.Windows.Forms.GroupBox();
            this.rButtonClosedSales = new YodaLib.RButton();
            this.rButtonRelance = new YodaLib.RButton();
            this.rButtonTotalDettes = new YodaLib.RButton();
            this.rButtonExportVentes = new YodaLib.RButton();
            this.rButtonVerifYoda3 = new YodaLib.RButton();
            this.rButtonVerifYoda2 = new YodaLib.RButton();
            this.textBoxVenteClient = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.rButtonVerifYoda1 = new YodaLib.RButton();
            this.buttonRefresh = new YodaLib.RButton();
            this.rButtonPayzen = new YodaLib.RButton();
            this.bindingSource3 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSales)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPayzen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).BeginInit();
            this.groupBoxBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExpenses)).BeginInit();
            this.groupBoxTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewSales
            // 
            this.dataGridViewSales.AllowUserToAddRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridViewSales.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewSales.BackgroundColor = System.Drawing.Color.Azure;
            this.dataGridViewSales.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewSales.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSales.Location = new System.Drawing.Point(115, 51);
            this.dataGridViewSales.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewSales.Name = "dataGridViewSales";
            this.dataGridViewSales.RowHeadersVisible = false;
            this.dataGridViewSales.RowHeadersWidth = 62;
            this.dataGridViewSales.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSales.Size = new System.Drawing.Size(736, 263);
            this.dataGridViewSales.TabIndex = 75;
            this.dataGridViewSales.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSales_CellDoubleClick);
            this.dataGridViewSales.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataGridViewSales_MouseClick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dataGridViewPayzen
            // 
            this.dataGridViewPayzen.AllowUserToAddRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridViewPayzen.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewPayzen.BackgroundColor = System.Drawing.Color.Azure;
            this.dataGridViewPayzen.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewPayzen.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPayzen.Location = new System.Drawing.Point(859, 51);
            this.dataGridViewPayzen.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewPayzen.Name = "dataGridViewPayzen";
            this.dataGridViewPayzen.RowHeadersVisible = false;
            this.dataGridViewPayzen.RowHeadersWidth = 62;
            this.dataGridViewPayzen.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewPayzen.Size = new System.Drawing.Size(359, 263);
            this.dataGridViewPayzen.TabIndex = 94;
            this.dataGridViewPayzen.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPayzen_CellContentDoubleClick);
            // 
            // textBoxPayzen
            // 
            this.textBoxPayzen.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPayzen.Location = new System.Drawing.Point(936, 20);
            this.textBoxPayzen.Name = "textBoxPayzen";
            this.textBoxPayzen.Size = new System.Drawing.Size(88, 26);
            this.textBoxPayzen.TabIndex = 97;
            this.textBoxPayzen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxPayzen_KeyPress);
            // 
            // textBoxVenteMontant
            // 
            this.textBoxVenteMontant.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxVenteMontant.Location = new System.Drawing.Point(440, 15);
            this.textBoxVenteMontant.Name = "textBoxVenteMontant";
            this.textBoxVenteMontant.Size = new System.Drawing.Size(88, 26);
            this.textBoxVenteMontant.TabIndex = 98;
            this.textBoxVenteMontant.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxVenteMontant_KeyPress);
            // 
            // dataGridViewBank
            // 
            this.dataGridViewBank.AllowUserToAddRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridViewBank.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewBank.BackgroundColor = System.Drawing.Color.Azure;
            this.dataGridViewBank.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewBank.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewBank.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewBank.Location = new System.Drawing.Point(137, 51);
            this.dataGridViewBank.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewBank.Name = "dataGridViewBank";
            this.dataGridViewBank.RowHeadersVisible = false;
            this.dataGridViewBank.RowHeadersWidth = 62;
            this.dataGridViewBank.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBank.Size = new System.Drawing.Size(713, 288);
            this.dataGridViewBank.TabIndex = 100;
            this.dataGridViewBank.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewBank_CellDoubleClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(379, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 16);
            this.label1.TabIndex = 105;
            this.label1.Text = "Montant";
            // 
            // labelClient
            // 
            this.labelClient.AutoSize = true;
            this.labelClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelClient.Location = new System.Drawing.Point(219, 21);
            this.labelClient.Name = "labelClient";
            this.labelClient.Size = new System.Drawing.Size(41, 16);
            this.labelClient.TabIndex = 106;
            this.labelClient.Text = "Client";
            // 
            // textBoxClient
            // 
            this.textBoxClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxClient.Location = new System.Drawing.Point(265, 17);
            this.textBoxClient.Name = "textBoxClient";
            this.textBoxClient.Size = new System.Drawing.Size(88, 26);
            this.textBoxClient.TabIndex = 107;
            this.textBoxClient.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxClient_KeyPress);
            // 
            // textBoxClientBank
            // 
            this.textBoxClientBank.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxClientBank.Location = new System.Drawing.Point(439, 10);
            this.textBoxClientBank.Name = "textBoxClientBank";
            this.textBoxClientBank.Size = new System.Drawing.Size(155, 26);
            this.textBoxClientBank.TabIndex = 111;
            this.textBoxClientBank.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxClientBank_KeyPress);
            // 
            // labelClientBank
            // 
            this.labelClientBank.AutoSize = true;
            this.labelClientBank.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelClientBank.Location = new System.Drawing.Point(392, 14);
            this.labelClientBank.Name = "labelClientBank";
            this.labelClientBank.Size = new System.Drawing.Size(41, 16);
            this.labelClientBank.TabIndex = 110;
            this.labelClientBank.Text = "Client";
            // 
            // labelMontantBank
            // 
            this.labelMontantBank.AutoSize = true;
            this.labelMontantBank.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMontantBank.Location = new System.Drawing.Point(142, 14);
            this.labelMontantBank.Name = "labelMontantBank";
            this.labelMontantBank.Size = new System.Drawing.Size(55, 16);
            this.labelMontantBank.TabIndex = 109;
            this.labelMontantBank.Text = "Montant";
            // 
            // textBoxMontantBank
            // 
            this.textBoxMontantBank.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxMontantBank.Location = new System.Drawing.Point(216, 8);
            this.textBoxMontantBank.Name = "textBoxMontantBank";
            this.textBoxMontantBank.Size = new System.Drawing.Size(155, 26);
            this.textBoxMontantBank.TabIndex = 108;
            this.textBoxMontantBank.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMontantBank_KeyPress);
            // 
            // groupBoxBottom
            // 
            this.groupBoxBottom.Controls.Add(this.rButton1);
            this.groupBoxBottom.Controls.Add(this.rButtonBanckMonthly);
            this.groupBoxBottom.Controls.Add(this.rButtonBankAll);
            this.groupBoxBottom.Controls.Add(this.dataGridViewExpenses);
            this.groupBoxBottom.Controls.Add(this.rButtonTotal2);
            this.groupBoxBottom.Controls.Add(this.rButtonExport);
            this.groupBoxBottom.Controls.Add(this.rButtonClose);
            this.groupBoxBottom.Controls.Add(this.dataGridViewBank);
            this.groupBoxBottom.Controls.Add(this.labelMontantBank);
            this.groupBoxBottom.Controls.Add(this.labelClientBank);
            this.groupBoxBottom.Controls.Add(this.textBoxMontantBank);
            this.groupBoxBottom.Controls.Add(this.textBoxClientBank);
            this.groupBoxBottom.Controls.Add(this.rButtonRefreshBank);
            this.groupBoxBottom.Controls.Add(this.rButtonCreateBank);
            this.groupBoxBottom.Controls.Add(this.rButtonBank);
            this.groupBoxBottom.Controls.Add(this.rButtonLogs);
            this.groupBoxBottom.Location = new System.Drawing.Point(13, 345);
            this.groupBoxBottom.Name = "groupBoxBottom";
            this.groupBoxBottom.Size = new System.Drawing.Size(1238, 339);
            this.groupBoxBottom.TabIndex = 112;
            this.groupBoxBottom.TabStop = false;
            this.groupBoxBottom.Text = "Bank";
            // 
            // rButton1
            // 
            this.rButton1.Location = new System.Drawing.Point(1054, 10);
            this.rButton1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButton1.Name = "rButton1";
            this.rButton1.Size = new System.Drawing.Size(84, 29);
            this.rButton1.TabIndex = 120;
            this.rButton1.Text = "Total";
            this.rButton1.UseVisualStyleBackColor = true;
            this.rButton1.Click += new System.EventHandler(this.rButton1_Click);
            // 
            // rButtonBanckMonthly
            // 
            this.rButtonBanckMonthly.Location = new System.Drawing.Point(679, 6);
            this.rButtonBanckMonthly.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonBanckMonthly.Name = "rButtonBanckMonthly";
            this.rButtonBanckMonthly.Size = new System.Drawing.Size(79, 30);
            this.rButtonBanckMonthly.TabIndex = 119;
            this.rButtonBanckMonthly.Text = "Ce mois";
            this.rButtonBanckMonthly.UseVisualStyleBackColor = true;
            this.rButtonBanckMonthly.Click += new System.EventHandler(this.rButtonBanckMonthly_Click);
            // 
            // rButtonBankAll
            // 
            this.rButtonBankAll.Location = new System.Drawing.Point(601, 6);
            this.rButtonBankAll.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonBankAll.Name = "rButtonBankAll";
            this.rButtonBankAll.Size = new System.Drawing.Size(70, 30);
            this.rButtonBankAll.TabIndex = 118;
            this.rButtonBankAll.Text = "Tout";
            this.rButtonBankAll.UseVisualStyleBackColor = true;
            this.rButtonBankAll.Click += new System.EventHandler(this.rButtonBankAll_Click);
            // 
            // dataGridViewExpenses
            // 
            this.dataGridViewExpenses.AllowUserToAddRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dataGridViewExpenses.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewExpenses.BackgroundColor = System.Drawing.Color.Azure;
            this.dataGridViewExpenses.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewExpenses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewExpenses.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewExpenses.Location = new System.Drawing.Point(858, 50);
            this.dataGridViewExpenses.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.dataGridViewExpenses.Name = "dataGridViewExpenses";
            this.dataGridViewExpenses.RowHeadersVisible = false;
            this.dataGridViewExpenses.RowHeadersWidth = 62;
            this.dataGridViewExpenses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewExpenses.Size = new System.Drawing.Size(373, 235);
            this.dataGridViewExpenses.TabIndex = 117;
            // 
            // rButtonTotal2
            // 
            this.rButtonTotal2.Location = new System.Drawing.Point(766, 7);
            this.rButtonTotal2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonTotal2.Name = "rButtonTotal2";
            this.rButtonTotal2.Size = new System.Drawing.Size(84, 29);
            this.rButtonTotal2.TabIndex = 116;
            this.rButtonTotal2.Text = "Total";
            this.rButtonTotal2.UseVisualStyleBackColor = true;
            this.rButtonTotal2.Click += new System.EventHandler(this.rButtonTotalBank_Click);
            // 
            // rButtonExport
            // 
            this.rButtonExport.Location = new System.Drawing.Point(958, 8);
            this.rButtonExport.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonExport.Name = "rButtonExport";
            this.rButtonExport.Size = new System.Drawing.Size(92, 31);
            this.rButtonExport.TabIndex = 115;
            this.rButtonExport.Text = "Export";
            this.rButtonExport.UseVisualStyleBackColor = true;
            this.rButtonExport.Click += new System.EventHandler(this.rButtonExport_Click);
            // 
            // rButtonClose
            // 
            this.rButtonClose.Location = new System.Drawing.Point(1139, 292);
            this.rButtonClose.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonClose.Name = "rButtonClose";
            this.rButtonClose.Size = new System.Drawing.Size(92, 39);
            this.rButtonClose.TabIndex = 114;
            this.rButtonClose.Text = "Quitter";
            this.rButtonClose.UseVisualStyleBackColor = true;
            this.rButtonClose.Click += new System.EventHandler(this.rButtonClose_Click);
            // 
            // rButtonRefreshBank
            // 
            this.rButtonRefreshBank.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonRefreshBank.Location = new System.Drawing.Point(1, 187);
            this.rButtonRefreshBank.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonRefreshBank.Name = "rButtonRefreshBank";
            this.rButtonRefreshBank.Size = new System.Drawing.Size(119, 39);
            this.rButtonRefreshBank.TabIndex = 102;
            this.rButtonRefreshBank.Text = "Rafraichir ";
            this.rButtonRefreshBank.UseVisualStyleBackColor = true;
            this.rButtonRefreshBank.Click += new System.EventHandler(this.rButtonRefreshBank_Click);
            // 
            // rButtonCreateBank
            // 
            this.rButtonCreateBank.Location = new System.Drawing.Point(1, 136);
            this.rButtonCreateBank.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonCreateBank.Name = "rButtonCreateBank";
            this.rButtonCreateBank.Size = new System.Drawing.Size(119, 41);
            this.rButtonCreateBank.TabIndex = 101;
            this.rButtonCreateBank.Text = "Creation";
            this.rButtonCreateBank.UseVisualStyleBackColor = true;
            this.rButtonCreateBank.Click += new System.EventHandler(this.rButtonCreateBank_Click);
            // 
            // rButtonBank
            // 
            this.rButtonBank.BackColor = System.Drawing.Color.Lime;
            this.rButtonBank.Location = new System.Drawing.Point(1, 84);
            this.rButtonBank.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonBank.Name = "rButtonBank";
            this.rButtonBank.Size = new System.Drawing.Size(119, 42);
            this.rButtonBank.TabIndex = 103;
            this.rButtonBank.Text = "BPDA";
            this.rButtonBank.UseVisualStyleBackColor = false;
            this.rButtonBank.Click += new System.EventHandler(this.rButtonBankTable_Click);
            // 
            // rButtonLogs
            // 
            this.rButtonLogs.Location = new System.Drawing.Point(1146, 10);
            this.rButtonLogs.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonLogs.Name = "rButtonLogs";
            this.rButtonLogs.Size = new System.Drawing.Size(92, 29);
            this.rButtonLogs.TabIndex = 92;
            this.rButtonLogs.Text = "Logs";
            this.rButtonLogs.UseVisualStyleBackColor = true;
            this.rButtonLogs.Click += new System.EventHandler(this.rButtonLogs_Click);
            // 
            // groupBoxTop
            // 
            this.groupBoxTop.Controls.Add(this.rButtonClosedSales);
            this.groupBoxTop.Controls.Add(this.rButtonRelance);
            this.groupBoxTop.Controls.Add(this.rButtonTotalDettes);
            this.groupBoxTop.Controls.Add(this.rButtonExportVentes);
            this.groupBoxTop.Controls.Add(this.rButtonVerifYoda3);
            this.groupBoxTop.Controls.Add(this.rButtonVerifYoda2);
            this.groupBoxTop.Controls.Add(this.textBoxVenteClient);
            this.groupBoxTop.Controls.Add(this.label2);
            this.groupBoxTop.Controls.Add(this.dataGridViewPayzen);
            this.groupBoxTop.Controls.Add(this.textBoxPayzen);
            this.groupBoxTop.Controls.Add(this.rButtonVerifYoda1);
            this.groupBoxTop.Controls.Add(this.label1);
            this.groupBoxTop.Controls.Add(this.buttonRefresh);
            this.groupBoxTop.Controls.Add(this.labelClient);
            this.groupBoxTop.Controls.Add(this.textBoxClient);
            this.groupBoxTop.Controls.Add(this.textBoxVenteMontant);
            this.groupBoxTop.Controls.Add(this.rButtonPayzen);
            this.groupBoxTop.Controls.Add(this.dataGridViewSales);
            this.groupBoxTop.Location = new System.Drawing.Point(12, 3);
            this.groupBoxTop.Name = "groupBoxTop";
            this.groupBoxTop.Size = new System.Drawing.Size(1225, 322);
            this.groupBoxTop.TabIndex = 113;
            this.groupBoxTop.TabStop = false;
            this.groupBoxTop.Text = "Yoda";
            // 
            // rButtonClosedSales
            // 
            this.rButtonClosedSales.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonClosedSales.Location = new System.Drawing.Point(2, 287);
            this.rButtonClosedSales.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonClosedSales.Name = "rButtonClosedSales";
            this.rButtonClosedSales.Size = new System.Drawing.Size(105, 27);
            this.rButtonClosedSales.TabIndex = 115;
            this.rButtonClosedSales.Text = "Cloturées";
            this.rButtonClosedSales.UseVisualStyleBackColor = true;
            this.rButtonClosedSales.Click += new System.EventHandler(this.rButtonClosedSales_Click);
            // 
            // rButtonRelance
            // 
            this.rButtonRelance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonRelance.Location = new System.Drawing.Point(0, 241);
            this.rButtonRelance.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonRelance.Name = "rButtonRelance";
            this.rButtonRelance.Size = new System.Drawing.Size(105, 39);
            this.rButtonRelance.TabIndex = 114;
            this.rButtonRelance.Text = "Relance";
            this.rButtonRelance.UseVisualStyleBackColor = true;
            this.rButtonRelance.Click += new System.EventHandler(this.rButtonRelance_Click);
            // 
            // rButtonTotalDettes
            // 
            this.rButtonTotalDettes.Location = new System.Drawing.Point(562, 11);
            this.rButtonTotalDettes.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonTotalDettes.Name = "rButtonTotalDettes";
            this.rButtonTotalDettes.Size = new System.Drawing.Size(59, 35);
            this.rButtonTotalDettes.TabIndex = 113;
            this.rButtonTotalDettes.Text = "Total";
            this.rButtonTotalDettes.UseVisualStyleBackColor = true;
            this.rButtonTotalDettes.Click += new System.EventHandler(this.rButtonTotalDettes_Click);
            // 
            // rButtonExportVentes
            // 
            this.rButtonExportVentes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonExportVentes.Location = new System.Drawing.Point(1, 192);
            this.rButtonExportVentes.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonExportVentes.Name = "rButtonExportVentes";
            this.rButtonExportVentes.Size = new System.Drawing.Size(105, 39);
            this.rButtonExportVentes.TabIndex = 112;
            this.rButtonExportVentes.Text = "Export";
            this.rButtonExportVentes.UseVisualStyleBackColor = true;
            this.rButtonExportVentes.Click += new System.EventHandler(this.rButtonExportVentes_Click);
            // 
            // rButtonVerifYoda3
            // 
            this.rButtonVerifYoda3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonVerifYoda3.Location = new System.Drawing.Point(1, 150);
            this.rButtonVerifYoda3.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonVerifYoda3.Name = "rButtonVerifYoda3";
            this.rButtonVerifYoda3.Size = new System.Drawing.Size(105, 39);
            this.rButtonVerifYoda3.TabIndex = 111;
            this.rButtonVerifYoda3.Text = "Dette 1€";
            this.rButtonVerifYoda3.UseVisualStyleBackColor = true;
            this.rButtonVerifYoda3.Click += new System.EventHandler(this.rButtonVerifYoda3_Click);
            // 
            // rButtonVerifYoda2
            // 
            this.rButtonVerifYoda2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonVerifYoda2.Location = new System.Drawing.Point(1, 107);
            this.rButtonVerifYoda2.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonVerifYoda2.Name = "rButtonVerifYoda2";
            this.rButtonVerifYoda2.Size = new System.Drawing.Size(105, 39);
            this.rButtonVerifYoda2.TabIndex = 110;
            this.rButtonVerifYoda2.Text = "Mise en Dette";
            this.rButtonVerifYoda2.UseVisualStyleBackColor = true;
            this.rButtonVerifYoda2.Click += new System.EventHandler(this.rButtonMiseEnDette_Click);
            // 
            // textBoxVenteClient
            // 
            this.textBoxVenteClient.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxVenteClient.Location = new System.Drawing.Point(157, 17);
            this.textBoxVenteClient.Name = "textBoxVenteClient";
            this.textBoxVenteClient.Size = new System.Drawing.Size(56, 26);
            this.textBoxVenteClient.TabIndex = 109;
            this.textBoxVenteClient.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxVenteClient_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(125, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(21, 16);
            this.label2.TabIndex = 108;
            this.label2.Text = "ID";
            // 
            // rButtonVerifYoda1
            // 
            this.rButtonVerifYoda1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rButtonVerifYoda1.Location = new System.Drawing.Point(1, 64);
            this.rButtonVerifYoda1.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonVerifYoda1.Name = "rButtonVerifYoda1";
            this.rButtonVerifYoda1.Size = new System.Drawing.Size(105, 39);
            this.rButtonVerifYoda1.TabIndex = 104;
            this.rButtonVerifYoda1.Text = "Suppression Dette";
            this.rButtonVerifYoda1.UseVisualStyleBackColor = true;
            this.rButtonVerifYoda1.Click += new System.EventHandler(this.rButtonSupprimeDette_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRefresh.Location = new System.Drawing.Point(1, 21);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(105, 39);
            this.buttonRefresh.TabIndex = 78;
            this.buttonRefresh.Text = "Rafraichir ";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // rButtonPayzen
            // 
            this.rButtonPayzen.BackColor = System.Drawing.Color.Lime;
            this.rButtonPayzen.Location = new System.Drawing.Point(813, 11);
            this.rButtonPayzen.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.rButtonPayzen.Name = "rButtonPayzen";
            this.rButtonPayzen.Size = new System.Drawing.Size(88, 37);
            this.rButtonPayzen.TabIndex = 95;
            this.rButtonPayzen.Text = "Payzen";
            this.rButtonPayzen.UseVisualStyleBackColor = false;
            this.rButtonPayzen.Click += new System.EventHandler(this.rButtonPayzen_Click);
            // 
            // F_Compta
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1257, 696);
            this.Controls.Add(this.groupBoxTop);
            this.Controls.Add(this.groupBoxBottom);
            this.Name = "F_Compta";
            this.Text = "F_Compta";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.F_Compta_Load);
            this.Resize += new System.EventHandler(this.F_Compta_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSales)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPayzen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource2)).EndInit();
            this.groupBoxBottom.ResumeLayout(false);
            this.groupBoxBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExpenses)).EndInit();
            this.groupBoxTop.ResumeLayout(false);
            this.groupBoxTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The grids are bound after InitializeComponent because the controls only exist from that
        /// point. No data is loaded until the Load event.
        /// </summary>
        public F_Compta()
        {
            InitializeComponent();

            this.dataGridViewSales.DataSource = this.bindingSource1;
            dataGridViewBank.DataSource = this.bindingSource2;
            dataGridViewExpenses.DataSource = this.bindingSource3;
            this.Text = "Compta " + "15/09";
        }
        /// <summary>
        /// The new table is bound before the error code is reported, so the grid shows whatever
        /// LoadTable1 left in it even when the query fails. m_GP.Error then handles the code.
        /// </summary>
        private void RefreshFromDB(string Cmd, BindingSource BS)
        {
            DataTable table = new DataTable();
            int error = m_GP.LoadTable1(Cmd, table);
            BS.DataSource = table;
            m_GP.Error(error);
        }
        private void RefreshAllVentes()
        {
            RefreshFromDB(ReqYoda, bindingSource1);
        }
        /// <summary>
        /// Runs on every key press, not only Enter. Quotes in the typed name are doubled so they
        /// stay inside the SQL string literal.
        /// </summary>
        private void textBoxClient_KeyPress(object sender, KeyPressEventArgs e)
        {
            RefreshFromDB("SELECT t_ventes.ID, nom, type, montant, commentaire from t_ventes, t_societes WHERE (t_societes.id = t_ventes.id_societe) AND (reel = 0) AND nom like '%" + textBoxClient.Text.Replace("'", "''") + "%'", bindingSource1);
        }
        /// <summary>
        /// The filter is appended straight after "select * from t_bank ", so it must be empty or
        /// start with WHERE. For example, "WHERE vente='0'" shows only bank lines not yet linked to
        /// a sale. Expenses are always reloaded without a filter.
        /// </summary>
        private void RefreshAllBank(string filter = "")
        {
            string cmd = "select * from t_bank ";
            cmd += filter;
            RefreshFromDB(cmd, bindingSource2);
            cmd = "select * from t_expenses";
            RefreshFromDB(cmd, bindingSource3);
        }
        /// <summary>
        /// Searches only on Enter. The typed text is wrapped in % wildcards, so any montant
        /// containing it matches: "120" also finds 1120.
        /// </summary>
        private void textBoxMontantBank_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;

            RefreshFromDB("select * from t_bank WHERE montant like '%" + textBoxMontantBank.Text.Replace("'", "''") + "%'", bindingSource2);
        }
        /// <summary>
        /// Runs on every key press. It replaces the bank grid's content with lines whose societe
        /// contains the typed text.
        /// </summary>
        private void textBoxClientBank_KeyPress(object sender, KeyPressEventArgs e)
        {
            RefreshFromDB("select * from t_bank WHERE societe like '%" + textBoxClientBank.Text.Replace("'", "''") + "%'", bindingSource2);
        }
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            RefreshAllVentes();
        }
        /// <summary>
        /// Column widths are restored under the same keys that rButtonClose_Click saves.
        /// File.Delete does not throw when the log is absent, but the temp directory must exist.
        /// </summary>
        private void F_Compta_Load(object sender, EventArgs e)
        {
            SoltiGrid.LoadColWidth3(this.dataGridViewSales, "compta");
            SoltiGrid.LoadColWidth3(this.dataGridViewPayzen, "payzen");
            SoltiGrid.LoadColWidth3(this.dataGridViewBank, "bank");

            File.Delete(LOGFILE);

            RefreshAllVentes();
            RefreshAllBank("WHERE vente='0'");

            // Runs after the data load because the columns are generated from the bound table. The
            // guard covers a query that returned fewer columns.
            if (dataGridViewSales.Columns.Count > 4)
                dataGridViewSales.Columns[4].Width = 300;
            CConfig.ChangeAppearance(this);

            // Set after CConfig.ChangeAppearance, so any color it gave these two buttons is
            // replaced.
            rButtonBank.BackColor = Color.Lime;
            rButtonPayzen.BackColor = Color.Lime;

            ToolTip toolTip = new ToolTip();
            toolTip.SetToolTip(this.rButtonExport, "export");
            toolTip.SetToolTip(this.buttonRefresh, "Affiche les ventes YODA en cours");
            toolTip.SetToolTip(this.rButtonVerifYoda1, "RAZ statut DETTE si plus de dette");
            toolTip.SetToolTip(this.rButtonVerifYoda2, "Positionne statut DETTE");
            toolTip.SetToolTip(this.rButtonVerifYoda3, "Statut DETTE symbolique");
            toolTip.SetToolTip(this.rButtonLogs, "Affiche le log");
            toolTip.SetToolTip(this.rButtonExportVentes, "Exporte le fichier Vente");
            toolTip.SetToolTip(this.rButtonPayzen, "Affiche le fichier Payzen\r\nCtrl pour le site");
            toolTip.SetToolTip(this.rButtonBank, "Charge fichier BPDA\r\nCtrl pour le site");
            toolTip.SetToolTip(this.rButtonCreateBank, "RAZ table Recettes et Débits! DANGER!");
            toolTip.SetToolTip(this.rButtonTotal2, "Total des lignes banque selectionnées");
        }
        #region WARNING
        private void ButtonStatusDettes_Click(object sender, EventArgs e)
        {
            int error = 0;

            m_GP.Open();
            List<string> ListSoc = m_GP.GetMyStringList("SELECT nom from t_societes WHERE status like '%ette%'");

            if (ListSoc != null)
                foreach (string sSociete in ListSoc)
                {
                    CSale Vente = new CSale();
                    Vente.montant = 0M;
                    Vente.company = sSociete;
                    Vente.vente = "0";
                    Vente.facture = "";
                    Vente.statut = "";

                    m_GP.Error(error);
                }
            m_GP.Close();

            RefreshAllVentes();
        }
        #endregion

        /// <summary>
        /// The connection is opened before either question. Each table is confirmed and created
        /// separately, so one can be rebuilt without the other. The bank grid is reloaded
        /// afterwards either way.
        /// </summary>
        private void rButtonCreateBank_Click(object sender, EventArgs e)
        {
            m_GP.Open();
            if (Tools.MyQuestion(this, "Etes-vous sûr de créer la banque des crédits ?"))
                m_GP.CreateBankCredit();

            if (Tools.MyQuestion(this, "Etes-vous sûr de créer la banque des dépenses ?"))
                m_GP.CreateBankExpenses();

            m_GP.Close();
            RefreshAllBank("WHERE vente='0'");
        }

        private void rButtonVentes_Click(object sender, EventArgs e)
        {
            int error = 0;

            m_GP.Open();
            string cmd = "SELECT t_ventes.ID, nom, type, montant from t_ventes, t_societes WHERE";
            cmd += " (t_societes.id = t_ventes.id_societe) AND (reel = 0)";

            List<object> result = m_GP.ExecuteReader(cmd);
            int i = 0;
            if (result != null)
            {
                int loop = result.Count / 4;

                while (loop-- > 0)
                {
                    CSale Vente = new CSale();

                    Vente.id = Tools.ConvToInt(result[i++]);
                    Vente.company = result[i++].ToString();
                    Vente.vente = result[i++].ToString();
                    Vente.montant = Tools.ConvToDecimal(result[i++]);
                    Vente.facture = "";
                    Vente.statut = "";

                    m_GP.Error(error);
                }
            }

            m_GP.Close();
            RefreshAllVentes();
        }

        /// <summary>
        /// A Ctrl-click opens the site instead of loading a file. The grid is unbound here: its
        /// three columns are created by hand and filled from the chosen file.
        /// </summary>
        private void rButtonPayzen_Click(object sender, EventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                Tools.Launcher("https://secure.payzen.eu/vads-merchant/");
                return;
            }

            this.openFileDialog1.Filter = "fichier csv (Listing*.csv)|Listing*.csv|All Files|*.*";
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;

            // Rows and columns are cleared so that loading a second file replaces the first rather
            // than appending to it.
            this.dataGridViewPayzen.Rows.Clear();
            this.dataGridViewPayzen.Columns.Clear();
            this.dataGridViewPayzen.Columns.Add("Date", "Date");
            this.dataGridViewPayzen.Columns.Add("Libelle", "Libelle");
            this.dataGridViewPayzen.Columns.Add("Montant", "Montant");

            m_GP.Open();

            string path = openFileDialog1.FileName;

            StreamReader sr = new StreamReader(path);

            while (!sr.EndOfStream)
            {
                string sLine = sr.ReadLine();
                string[] fields = sLine.Split(';');
                // Each line is split on ';'. Lines with three fields or fewer, such as blank
                // lines, are dropped; a header line with four or more fields is added like any
                // other. Fields are placed out of order: "a;b;c;d" becomes Date a, Libelle c,
                // Montant b. SearchInDGV reads the amount from cell 2, and the Libelle cell is
                // looked up as a contact mail.
                if (fields.Length > 3)
                {
                    dataGridViewPayzen.Rows.Add(new object[] { fields[0], fields[2], fields[1] });
                }
            }
            sr.Close();
            m_GP.Close();
        }

        string ComptaToString(DataGridViewRow row)
        {
            string sCompany = row.Cells[1].Value.ToString();
            string sType = row.Cells[2].Value.ToString();
            string sMontant = row.Cells[3].Value.ToString();

            return sCompany + ";" + sType + ";" + sMontant;
        }
        /// <summary>
        /// Patches the in-memory row instead of reloading, so the grid keeps its current filter and
        /// scroll position. It returns early when no sales row is selected or no row has an int ID
        /// equal to Vente.id. The value written takes the form short date, colon, machine name,
        /// colon, Vente.commentaire.
        /// </summary>
        void UpdateVenteRowFromDB(CVente Vente)
        {
            DataGridViewRow row = SoltiLib.DGV.DGV_GetSelectedRow(dataGridViewSales);
            if (row == null)
                return;

            DataTable dataTable = (DataTable) bindingSource1.DataSource;
            dataTable.AcceptChanges();
            DataRow dataRow = null;
            foreach (DataRow dr in dataTable.Rows)
            {
                if (dr[0] == null)
                    return;

                if ((dr[0] is int) == false)
                    continue;
                if ((int)dr[0] == Vente.id)
                {
                    dataRow = dr;
                    break;
                }
            }
            if (dataRow == null)
                return;


            dataRow[4] = DateTime.Now.ToShortDateString() + ":" + Environment.MachineName + ":" + Vente.commentaire;

            // MarqueRafraichir
            dataGridViewSales.Enabled = false;
            dataGridViewSales.Enabled = true;
        }
        /// <summary>
        /// Double-clicking the commentaire column edits the comment. Any other column opens the
        /// contact form for the company name in cell 1. Cells 1 to 3 are read before the branch, so
        /// both paths need them filled.
        /// </summary>
        private void dataGridViewSales_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (row < 0)
                return;
            if (col < 0)
                return;

            DataGridViewRow dgvRow = dataGridViewSales.Rows[row];
            string sCompany = dgvRow.Cells[1].Value.ToString();
            string sType = dgvRow.Cells[2].Value.ToString();
            string sMontant = dgvRow.Cells[3].Value.ToString();


            // The column name comes from the query's field name. Only queries shaped like ReqYoda
            // expose commentaire.
            if (dataGridViewSales.Columns[col].Name == "commentaire")
            {
                SoltiMessageForm MessageForm = new SoltiMessageForm();
                string sComment = dgvRow.Cells[col].Value.ToString();

                // A split limit of 3 leaves everything after the second colon in parts[2]. The "d"
                // pattern with a null provider uses the current culture, which matches the
                // ToShortDateString used when the prefixes are written.
                string[] parts = sComment.Split(new char[] { ':' }, 3);
                // The grid copy starts with date and machine joined by colons, the stored comment
                // with date and machine separated by spaces. Neither prefix is offered for editing,
                // so that saving adds no second one; the comment's own colons are kept.
                if (parts.Length > 2 && DateTime.TryParseExact(parts[0], "d", null, System.Globalization.DateTimeStyles.None, out DateTime d))
                    sComment = parts[2];
                // Runs after the colon pass. A grid value written by UpdateVenteRowFromDB wraps
                // the stored comment, which has its own space-separated prefix, so the two passes
                // in this order remove both prefixes.
                parts = sComment.Split(new char[] { ' ' }, 3);
                if (parts.Length > 2 && DateTime.TryParseExact(parts[0], "d", null, System.Globalization.DateTimeStyles.None, out d))
                    sComment = parts[2];
                MessageForm.m_Cancel = true;
                sComment = MessageForm.GetString("Commentaire", sComment);
                // Nothing is written unless Tools.IsValidString accepts the returned text.
                if (Tools.IsValidString(sComment))
                {
                    // The stored form uses spaces as separators. The in-grid copy built by
                    // UpdateVenteRowFromDB uses colons.
                    sComment = DateTime.Now.ToShortDateString() + " " + Environment.MachineName + " " + sComment;
                    // Requires column 0 to hold an int. Any other type makes the cast throw.
                    int iID = (int)dgvRow.Cells[0].Value;
                    // Error codes from Open and from the update are summed, so any failure gives a
                    // nonzero total. The sale is read back after the update so the grid row shows
                    // the saved comment.
                    int error = m_GP.Open();
                    error += m_GP.UpdateVenteComment(iID, sComment);
                    CVente Vente = m_GP.GetVente(iID);
                    m_GP.Close();
                    m_GP.Error(error);
                    UpdateVenteRowFromDB(Vente);
                }
                return;
            }

            // The form is shown non-modally, and each double-click opens a new one.
            FormContact f = new FormContact();

            f.SetName(sCompany);
            f.Show();
        }

        /// <summary>
        /// Selects every row whose amount in cell 2 lies strictly within ±10% of the typed amount.
        /// For 100 the bounds are 90 and 110, so 95 is selected but 110 is not. Dots in the cell
        /// text are turned into commas before conversion. An amount of 0 gives bounds of 0 and 0,
        /// and a negative amount gives upper below lower, so neither can match anything. The box
        /// turns lime when at least one row matches and yellow when none does.
        /// </summary>
        void SearchInDGV(TextBox TxBox, DataGridView DGV)
        {
            TxBox.BackColor = Color.White;
            decimal montant = Tools.ConvToDecimal(TxBox.Text);
            decimal upper = montant * 1.1M;
            decimal lower = montant * 0.9M;

            int found = 0;
            DGV.ClearSelection();
            foreach (DataGridViewRow row in DGV.Rows)
            {
                string sMontant = row.Cells[2].Value.ToString();
                sMontant = sMontant.Replace(".", ",");
                decimal rowMontant = Tools.ConvToDecimal(sMontant);
                if (rowMontant > lower && rowMontant < upper)
                {
                    row.Selected = true;
                    found++;
                }
            }

            if (found > 0)
                TxBox.BackColor = Color.Lime;
            else
                TxBox.BackColor = Color.Yellow;
        }

        /// <summary>
        /// Opens the session log through Tools.Launcher.
        /// </summary>
        private void rButtonLogs_Click(object sender, EventArgs e)
        {
            Tools.Launcher(LOGFILE);
        }

        private void textBoxBankAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
        }

        /// <summary>
        /// Searches only on Enter, matching amounts in the grid loaded by rButtonPayzen_Click.
        /// </summary>
        private void textBoxPayzen_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
                SearchInDGV(textBoxPayzen, dataGridViewPayzen);
        }

        /// <summary>
        /// Runs on every key press. The typed text is matched as a fragment of montant, with quotes
        /// doubled.
        /// </summary>
        private void textBoxVenteMontant_KeyPress(object sender, KeyPressEventArgs e)
        {
            RefreshFromDB("SELECT t_ventes.ID, nom, type, montant, commentaire from t_ventes, t_societes WHERE (t_societes.id = t_ventes.id_societe) AND (reel = 0) AND montant like '%" + textBoxVenteMontant.Text.Replace("'", "''") + "%'", bindingSource1);
        }

        /// <summary>
        /// Reorders day/month/year text into year/month/day, so dd/mm/yyyy becomes yyyy/mm/dd. A
        /// string whose first part contains "202" is taken as year-first already and returned
        /// unchanged. Any other string without exactly three parts gets the fixed fallback.
        /// </summary>
        string UsDate(string sdate)
        {
            string[] parts = sdate.Split('/');

            if (parts.Length != 3)
                return "2020/31/12";
            if (parts[0].Contains("202"))
                return sdate;
            return parts[2] + "/" + parts[1] + "/" + parts[0];
        }

        /// <summary>
        /// Looks at companies whose ca contains "ET", which includes both the _DET and _DETTE
        /// markers. Companies that still have an open sale are left untouched without a message.
        /// For the others, the user confirms each update. count counts confirmed updates only.
        /// </summary>
        private void rButtonSupprimeDette_Click(object sender, EventArgs e)
        {
            // on efface les dettes sans modifier la date et avec modif du status

            int error = 0;
            int count = 0;

            m_GP.Open();
            List<int> companyIds = m_GP.GetMyIntList("SELECT id from t_societes WHERE ca like '%ET%'");
            // If the list is null, the connection is closed and the method returns without showing
            // the summary message.
            if (companyIds == null)
            {
                m_GP.Close();
                return;
            }

            foreach (int iCompany in companyIds)
            {
                string cmd = "SELECT id from t_ventes where reel = 0 AND id_societe=" + iCompany.ToString();
                List<object> openSales = m_GP.ExecuteReader(cmd);
                if (openSales == null || openSales.Count == 0)
                {
                    CCompany comp = m_GP.GetCompany(iCompany);
                    if (Tools.MyQuestion(this, "Aucune dette pour " + comp.Nom + "\r\nmise à jour"))
                    {
                        string sCa = comp.ca;
                        // "_DETTE" must be removed before "_DET", because removing "_DET" first
                        // would turn "X_DETTE" into "XTE". In this order "X_DETTE" becomes "X" and
                        // "X_DET" becomes "X".
                        sCa = sCa.Replace("_DETTE", "");
                        sCa = sCa.Replace("_DET", "");
                        comp.ca = sCa;
                        m_GP.UpdateCompany(comp);
                        CLog.Trace("Fin DETTE pour la société " + comp.Nom);
                        count++;
                    }
                    m_GP.Error(error);
                }
            }
            m_GP.Close();

            MessageBox.Show(count.ToString() + " suppression(s) du statut DETTE\r\nConsultez les logs");
        }
        /// <summary>
        /// Flags companies that have at least one open sale and no DET in ca: status becomes "1.A
        /// faire" and ca gains "_DET", so "abc" becomes "abc_DET". That marker contains the "ET"
        /// that rButtonSupprimeDette_Click selects on, and it is one of the two forms that handler
        /// strips.
        /// </summary>
        private void rButtonMiseEnDette_Click(object sender, EventArgs e)
        {
            int count = 0;
            int error = 0;

            m_GP.Open();
            string cmd = "SELECT DISTINCT t_societes.id from t_societes, t_ventes ";
            cmd += " WHERE reel = 0 ";
            cmd += " AND t_societes.id = t_ventes.id_societe";
            cmd += " AND t_societes.ca NOT like '%DET%'";

            // Each company with open sales comes back once, however many open sales it has. The
            // count below rises for every returned row.
            List<int> companyIds = m_GP.GetMyIntList(cmd);
            if (companyIds != null)
            {
                foreach (int iCompany in companyIds)
                {
                    CCompany Comp = m_GP.GetCompany(iCompany);
                    // The trace comes before the check, so the log lists every returned company,
                    // whether or not it is updated.
                    CLog.Trace("Mise en DETTE " + Comp.Nom);
                    // The update is skipped when the loaded record already carries "DET".
                    if (Comp.ca.Contains("DET") == false)
                    {
                        Comp.status = "1.A faire";
                        Comp.ca = Comp.ca + "_DET";
                        error = m_GP.UpdateCompany(Comp);
                        m_GP.Error(error);
                    }
                    count++;
                }
            }
            m_GP.Close();

            MessageBox.Show(count.ToString() + " sociétés ont été passées en  DETTE.\r\nConsultez les logs");
        }

        /// <summary>
        /// Read-only. It lists companies with any sale whose montant is exactly 1, open or closed.
        /// Without DISTINCT, a company with two such sales is traced and counted twice.
        /// </summary>
        private void rButtonVerifYoda3_Click(object sender, EventArgs e)
        {
            int count = 0;

            m_GP.Open();
            string cmd = "SELECT t_societes.nom from t_societes, t_ventes ";
            cmd += " WHERE t_ventes.montant = 1";
            cmd += " AND t_societes.id = t_ventes.id_societe";

            List<string> companyNames = m_GP.GetMyStringList(cmd);
            if (companyNames != null)
            {
                foreach (string sCompany in companyNames)
                {
                    CLog.Trace("Il reste une DETTE à 1€ pour la société " + sCompany);
                    count++;
                }
            }
            m_GP.Close();

            MessageBox.Show(count.ToString() + " sociétés ont une DETTE de 1€\r\nConsultez les logs");
        }

        /// <summary>
        /// Exports the sales grid as it is currently filtered, to ExportVentes.csv in the current
        /// directory.
        /// </summary>
        private void rButtonExportVentes_Click(object sender, EventArgs e)
        {
            SoltiLib.DGV.ExportCSV2(true, "ExportVentes.csv", this.dataGridViewSales, false);
            if (Tools.MyQuestion(this, "Ouvrir le fichier"))
                Tools.Launcher("ExportVentes.csv");
        }

        /// <summary>
        /// Loads the bank record by the ID in cell 0 of the given row and stores the
        /// comma-separated sale list in its vente field. Only when that save returns 0 are the
        /// sales closed, one by one: "12,15" leads to CloseVente(12) and then CloseVente(15). A
        /// message is shown for each sale that closes.
        /// </summary>
        void ExecuteVentes(int rowBank, string sVentes)
        {
            DataGridViewRow R = dataGridViewBank.Rows[rowBank];
            m_GP.Open();
            CSale Bank = m_GP.GetSaleBankByID((int)R.Cells[0].Value);
            if (Bank == null)
                MessageBox.Show("Vente introuvable");
            else
            {
                Bank.vente = sVentes;
                int error = m_GP.UpdateSaleBank(Bank);
                m_GP.Error(error);
                if (error == 0)
                {
                    string[] ids = sVentes.Split(',');
                    foreach (string id in ids)
                    {
                        error = m_GP.CloseVente(Tools.ConvToInt(id));
                        if (error == 0)
                            MessageBox.Show("Vente " + id + " terminée");
                    }
                }
                m_GP.Error(error);
            }
            m_GP.Close();
        }

        /// <summary>
        /// Cancelling the prompt aborts the whole operation. Any other answer, even an empty one,
        /// is passed on as the sale list.
        /// </summary>
        void ProcessVente(int rowBank)
        {
            SoltiMessageForm messageForm = new SoltiMessageForm();

            string sVentes = messageForm.GetString("ID,ID,ID vente : (99 = ", "");

            if (messageForm.DialogResult == DialogResult.Cancel)
                return;

            ExecuteVentes(rowBank, sVentes);
        }
        /// <summary>
        /// Flips a yes/no flag on a bank record: an empty value or "non" becomes "oui", and
        /// anything else becomes "non". The record is found through GetSaleBank with the text of
        /// cells 1 and 3, the same pair the import passes as date and company. The grid cell itself
        /// is not edited; the caller's refresh shows the new value.
        /// </summary>
        void ChangeValue(int row, int col)
        {
            DataGridViewRow R = dataGridViewBank.Rows[row];
            m_GP.Open();
            CSale Bank = m_GP.GetSaleBank(R.Cells[1].Value.ToString(), R.Cells[3].Value.ToString());
            string value = "oui";
            string current = R.Cells[col].Value.ToString();
            switch (current)
            {
                case "":
                case "non":
                    value = "oui";
                    break;
                default:
                    value = "non";
                    break;
            }

            // Only columns 5 and 6 reach this switch. Any other column would save the record
            // unchanged.
            switch (col)
            {
                case 5: Bank.upflow = value; break;
                case 6: Bank.payzen = value; break;
            }
            int error = m_GP.UpdateSaleBank(Bank);
            m_GP.Close();
            m_GP.Error(error);
        }

        /// <summary>
        /// Columns are routed by index, so this depends on the column order that "select * from
        /// t_bank" returns. Column 4 links sales, and columns 5 and 6 toggle flags.
        /// </summary>
        private void dataGridViewBank_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (row < 0)
                return;
            if (col < 0)
                return;

            switch (col)
            {
                case 4:
                    ProcessVente(row);
                    break;
                case 5:
                    ChangeValue(row, 5);
                    break;
                case 6:
                    ChangeValue(row, 6);
                    break;
                default:
                    MessageBox.Show("Cliquez sur les colonnes Montant, Upflow ou Payzen");
                    break;
            }
            // The reload always applies the unlinked-only filter. A line that was just linked
            // disappears, and the filter resets even if all lines were being shown.
            RefreshAllBank("WHERE vente='0'");
        }

        /// <summary>
        /// Column widths are saved only through this button. Closing the window any other way keeps
        /// the widths from the previous save.
        /// </summary>
        private void rButtonClose_Click(object sender, EventArgs e)
        {
            SoltiGrid.SaveColWidth3(this.dataGridViewSales, "compta");
            SoltiGrid.SaveColWidth3(this.dataGridViewPayzen, "payzen");
            SoltiGrid.SaveColWidth3(this.dataGridViewBank, "bank");
            this.Close();
        }

        /// <summary>
        /// The Libelle cell is taken as a contact mail address. Only the first matching company is
        /// opened; when nothing matches, nothing happens.
        /// </summary>
        private void dataGridViewPayzen_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (row < 0)
                return;
            if (col < 0)
                return;

            DataGridViewRow R = dataGridViewPayzen.Rows[row];
            string sMail = R.Cells["Libelle"].Value.ToString();
            string cmd = "SELECT t_societes.ID from t_contacts, t_societes WHERE";
            cmd += " t_contacts.mail = '" + sMail.Replace("'", "''") + "' AND t_contacts.id_societe=t_societes.id";

            m_GP.Open();
            List<int> companyIds = m_GP.GetMyIntList(cmd);
            m_GP.Close();
            if (companyIds == null)
                return;
            if (companyIds.Count == 0)
                return;
            CCompany Comp = m_GP.GetCompany(companyIds[0]);
            FormContact f = new FormContact();
            f.Set(Comp);
            f.Show();
        }

        /// <summary>
        /// Acts only on Enter. The company ID is resolved to a name, which is written into
        /// textBoxClient so the name filter there shows what was searched.
        /// </summary>
        private void textBoxVenteClient_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;

            m_GP.Open();
            CCompany Comp = m_GP.GetCompany(Tools.ConvToInt(textBoxVenteClient.Text));
            m_GP.Close();

            textBoxClient.Text = Comp.Nom;

            RefreshFromDB("SELECT t_ventes.ID, nom, type, montant, commentaire from t_ventes, t_societes WHERE (t_societes.id = t_ventes.id_societe) AND (reel = 0) AND nom like '%" + textBoxClient.Text.Replace("'", "''") + "%'", bindingSource1);
        }

        private void checkBoxNew_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The Pays and Client columns are added only while the grid has fewer than 9 columns, so
        /// later exports reuse them. Only selected rows with a vente other than "0" are filled, and
        /// each ID in the list appends its company's country and name followed by a space. For
        /// example, "12,15" appends two companies. Empty pieces of the list are skipped. The whole
        /// grid is then exported.
        /// </summary>
        private void rButtonExport_Click(object sender, EventArgs e)
        {
            if (dataGridViewBank.Columns.Count < 9)
            {
                this.dataGridViewBank.Columns.Add("Pays", "Pays");
                this.dataGridViewBank.Columns.Add("Client", "Client");
            }

            m_GP.Open();

            foreach (DataGridViewRow row in dataGridViewBank.SelectedRows)
            {
                string sVente = row.Cells["Vente"].Value.ToString();
                if (sVente != "0")
                {
                    string[] ventes = sVente.Split(',');

                    foreach (string v in ventes)
                    {
                        if (v != "")
                        {
                            CCompany Comp = GetCompanyFromVente(v);
                            if (Comp == null)
                                MessageBox.Show("La vente " + v + " n'a pas de société");
                            else
                            {
                                DataGridViewCell paysCell = row.Cells["Pays"];
                                paysCell.Value = paysCell.Value?.ToString() + Comp.pays + " ";
                                DataGridViewCell clientCell = row.Cells["Client"];
                                clientCell.Value = clientCell.Value?.ToString() + Comp.Nom + " ";
                            }
                        }
                    }
                }
            }
            m_GP.Close();

            SoltiLib.DGV.ExportCSV2(true, "ExportBanque.csv", this.dataGridViewBank, false);

            if (Tools.MyQuestion(this, "Ouvrir le fichier"))
                Tools.Launcher("ExportBanque.csv");
        }

        /// <summary>
        /// A Ctrl-click opens the site instead of importing. The import uses field 1 as the date,
        /// field 3 as the company and field 6 as the amount. Each amount containing '-' goes to
        /// expenses, and any other amount goes to credits. Lines whose date and company are already
        /// stored are counted as ignored instead of inserted.
        /// </summary>
        private void rButtonBankTable_Click(object sender, EventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                Tools.Launcher("https://www.banquepopulaire.fr");
                return;
            }

            this.openFileDialog1.Filter = "fichier csv (Cyber*.csv)|Cyber*.csv|All Files|*.*";

            if (openFileDialog1.ShowDialog() != DialogResult.OK)
                return;
            int error = 0;

            m_GP.Open();

            string path = openFileDialog1.FileName;
            StreamReader sr = new StreamReader(path);

            int ignored = 0;
            // '0' means no separator has been chosen yet. The first line fixes it as tab if it
            // contains one, otherwise ';', and that choice holds for the rest of the file.
            char splitter = '0';

            while (!sr.EndOfStream)
            {
                string sLine = sr.ReadLine();
                if (splitter == '0')
                {
                    if (sLine.Contains("\t"))
                        splitter = '\t';
                    else
                        splitter = ';';
                }

                string[] fields = sLine.Split(splitter);
                // Lines with six fields or fewer are skipped entirely.
                if (fields.Length > 6)
                {
                    string sMontant = fields[6];
                    CSale Bank = new CSale();
                    Bank.company = Tools.CutString(fields[3], 200);
                    // The stored name carries no apostrophe. The duplicate check below uses the
                    // same altered name, so importing the same file again still finds the earlier
                    // rows.
                    Bank.company = Bank.company.Replace("'", "_");
                    Bank.date = fields[1];
                    Bank.montant = Tools.ConvToDecimal2(fields[6]);
                    Bank.vente = "0";
                    // The header row is detected by "Date" in the date field and skipped before
                    // conversion.
                    if (Bank.date.Contains("Date"))
                    {
                        continue;
                    }

                    // Converted before the duplicate lookup so the comparison uses the stored
                    // year-first form.
                    Bank.date = UsDate(Bank.date);

                    if (sMontant.Contains("-") == false)
                    {
                        if (m_GP.GetSaleBank(Bank.date, Bank.company) == null)
                        {
                            error = m_GP.InsertSaleBank(Bank);
                            if (error != 0)
                                m_GP.Error(error);
                        }
                        else
                            ignored++;
                    }
                    if (sMontant.Contains("-"))
                    {
                        if (m_GP.GetExpenseBank(Bank.date, Bank.company) == null)
                        {
                            error = m_GP.InsertExpenseBank(Bank);
                            if (error != 0)
                                m_GP.Error(error);
                        }
                        else
                            ignored++;
                    }
                }
            }
            sr.Close();
            m_GP.Close();
            RefreshAllBank("WHERE vente='0'");
            MessageBox.Show(ignored.ToString() + " lignes ignorées car déja enregistrées");
        }

        /// <summary>
        /// An empty filter shows every bank line, including those already linked to sales.
        /// </summary>
        private void rButtonRefreshBank_Click(object sender, EventArgs e)
        {
            RefreshAllBank("");
        }
        string GetPaysFromVente(string sVente)
        {
            if (sVente == "0")
                return "";

            // get pays
            string cmd = "SELECT pays FROM t_societes, t_ventes";
            cmd += " WHERE t_societes.ID = t_ventes.id_societe";
            cmd += " AND t_ventes.id = " + Tools.ConvToInt(sVente).ToString();
            List<object> list = m_GP.ExecuteReader(cmd);
            if (list == null)
                return "";
            if (list.Count == 0)
                return "";
            return list[0].ToString();
        }

        /// <summary>
        /// "0" means no sale is linked, so null is returned. The first company ID found is cast to
        /// int, so that column must hold ints. The caller must already have m_GP open.
        /// </summary>
        CCompany GetCompanyFromVente(string sVente)
        {
            if (sVente == "0")
                return null;

            string cmd = "SELECT t_societes.ID FROM t_societes, t_ventes";
            cmd += " WHERE t_societes.ID = t_ventes.id_societe";
            cmd += " AND t_ventes.id = " + Tools.ConvToInt(sVente).ToString();
            List<object> list = m_GP.ExecuteReader(cmd);
            if (list == null)
                return null;
            if (list.Count == 0)
                return null;
            return m_GP.GetCompany((int)list[0]);
        }

        /// <summary>
        /// Each group box gets half the client height minus 10, and each grid is 70 shorter than
        /// its box. For a client height of 700, the boxes are 340 high, the grids 270, and the
        /// bottom box starts at y = 350. Both boxes are centred using the top box's width. The
        /// expenses grid keeps its designer height.
        /// </summary>
        private void F_Compta_Resize(object sender, EventArgs e)
        {
            int boxHeight = this.ClientSize.Height / 2 - 10;

            groupBoxTop.Height = boxHeight;
            groupBoxBottom.Height = boxHeight;

            int gridHeight = boxHeight - 70;

            dataGridViewBank.Height = gridHeight;
            dataGridViewSales.Height = gridHeight;
            dataGridViewPayzen.Height = gridHeight;


            int xBorder = (this.ClientSize.Width - groupBoxTop.Width) / 2;
            groupBoxTop.Location = new Point(xBorder, 10);

            groupBoxBottom.Location = new Point(xBorder, boxHeight + 10);
        }

        /// <summary>
        /// Bank lines linked to "99" add nothing to the sum and set m_Msg99. The row must have
        /// columns named vente and montant.
        /// </summary>
        decimal MakeTotal(DataGridViewRow row)
        {
            if (row.Cells["vente"].Value.ToString() == "99")
            {
                m_Msg99 = true;
                return 0m;
            }
            return Tools.ConvToDecimal(row.Cells["montant"].Value.ToString());
        }
        /// <summary>
        /// Totals the selected rows, or every row when AllRows is true. Rows skipped as "99" are
        /// still counted. For example, selecting 100, 50 and a 99-linked 30 reports 3 lines, a
        /// total of 150, and the note about 99.
        /// </summary>
        void DisplayTotal(DataGridView DGV, bool AllRows = false)
        {
            int count = 0;
            decimal total = 0M;
            m_Msg99 = false;

            m_GP.Open();

            if (AllRows)
                foreach (DataGridViewRow row in DGV.Rows)
                {
                    total += MakeTotal(row);
                    count++;
                }
            else
                foreach (DataGridViewRow row in DGV.SelectedRows)
                {
                    total += MakeTotal(row);
                    count++;
                }

            m_GP.Close();

            string message = count.ToString() + " lignes" + "\r\nTotal: " + total.ToString();
            if (m_Msg99)
                message = "Les ventes 99 sont ignorées\r\n" + message;

            MessageBox.Show(message);
        }
        private void rButtonTotalBank_Click(object sender, EventArgs e)
        {
            DisplayTotal(dataGridViewBank);
        }

        /// <summary>
        /// Sums montant over the selected sales rows only. There is no 99 rule here.
        /// </summary>
        private void rButtonTotalDettes_Click(object sender, EventArgs e)
        {
            int count = 0;
            decimal total = 0M;

            m_GP.Open();
            foreach (DataGridViewRow row in dataGridViewSales.SelectedRows)
            {
                total += Tools.ConvToDecimal(row.Cells["montant"].Value.ToString());
                count++;
            }
            m_GP.Close();

            MessageBox.Show(count.ToString() + " ventes" + "\r\nTotal: " + total.ToString());

        }

        /// <summary>
        /// Reloads every bank line, then totals all rows rather than the selection.
        /// </summary>
        private void rButtonBankAll_Click(object sender, EventArgs e)
        {
            RefreshAllBank("");
            DisplayTotal(dataGridViewBank, true);
        }

        /// <summary>
        /// The month is not zero-padded, so March gives "-3-01". The # delimiters mark a date
        /// literal compared with the jour column.
        /// </summary>
        private void rButtonBanckMonthly_Click(object sender, EventArgs e)
        {
            string sThisMonth = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-01";
            string whereSql = " WHERE jour >= #" + sThisMonth + "#";
            RefreshAllBank(whereSql);
            DisplayTotal(dataGridViewBank, true);
        }

        /// <summary>
        /// Builds the reminder mail from the model file, with mail passed in CDocData. It shows a
        /// message and returns null when BuildOutlook2 returns nonzero. The only shown caller
        /// ignores the result.
        /// </summary>
        public CDocParams CreateMailRelance(CCompany Comp, string mail)
        {
            string Model = "Mail_Relance-Comptable";
            int ret = 1;
            CDocParams Params = new CDocParams(Comp, Model);
            Params = new CDocParams(Comp, "Mail_Relance-Comptable.msg");

            CDocData PrefData = new CDocData("", "", "", "", mail, "", "");
            ret = YODA.F_DocumentChoice.BuildOutlook2(Comp, Params.Model, Params.Path, "DocName.msg", false, PrefData);
            if (ret != 0)
            {
                Solti.Local.MsgBox("Erreur à la création du fichier " + Params.FileName);
                return null;
            }
            return Params;
        }

        /// <summary>
        /// Searches the Doc folder under the current directory for matching spreadsheets. One match
        /// is opened directly, several open a pick list, a null list shows a message, and an empty
        /// list does nothing.
        /// </summary>
        void SearchDocuments(string sCompanyID)
        {
            string sPath = System.Environment.CurrentDirectory + "\\Doc\\";
            string sPattern = "*" + sCompanyID + "_GSM_Facture_*.xlsx";

            List<string> files = SoltiFile.DirToList(sPath, sPattern, true);

            if (files == null)
                MessageBox.Show(sPath, "*" + sCompanyID + sPattern + " Introuvable");
            else
            {
                if (files.Count == 1)
                    Tools.Launcher(sPath + files[0]);
                if (files.Count > 1)
                {
                    SoltiSelectForm SelectForm = new SoltiSelectForm();
                    SelectForm.Set(files);
                    SelectForm.ShowDialog();
                    string sChosenFile = SelectForm.GetString();
                    Tools.Launcher(sPath + sChosenFile);
                }
            }
        }
        /// <summary>
        /// Needs at least one selected sales row, since SelectedRows[0] is read before anything
        /// else. The document search, and any pick list it shows, runs while the connection is
        /// open. Only the company's first contact mail is used, and nothing is built or logged when
        /// the company has no mail.
        /// </summary>
        private void rButtonRelance_Click(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewSales.SelectedRows[0];
            m_GP.Open();

            CVente Vente = m_GP.GetVente((int)row.Cells[0].Value);

            if (Vente == null)
            {
                m_GP.Close();
                return;
            }
            int companyID = Vente.societe;
            string sCompanyID = companyID.ToString();
            SearchDocuments(sCompanyID);


            CCompany Comp = m_GP.GetCompany(companyID);
            List<string> mails = m_GP.GetMyStringList("SELECT mail from t_contacts WHERE id_societe = " + sCompanyID);
            m_GP.Close();
            if (mails == null || mails.Count == 0)
                return;
            string sMail = mails[0];

            CreateMailRelance(Comp, sMail);

            CLog.MyLog("\r\n-----------------" + Environment.MachineName + "\r\nRELANCE: " + Comp.Nom, "Relances.txt");

        }

        /// <summary>
        /// Requires exactly one selected row in each of the two grids and a confirmation. The sale
        /// ID is then passed as a one-item list to ExecuteVentes, the same path a double-click on
        /// column 4 takes.
        /// </summary>
        private void dataGridViewSales_MouseClick(object sender, MouseEventArgs e)
        {
            // Associe ligne vente et ligne banque

            if (e.Button != MouseButtons.Right)
                return;

            if (dataGridViewSales.SelectedRows.Count != 1)
                return;
            if (dataGridViewBank.SelectedRows.Count != 1)
                return;

            DataGridViewRow rowSales = dataGridViewSales.SelectedRows[0];
            DataGridViewRow rowBanque = dataGridViewBank.SelectedRows[0];

            string sCompany = rowSales.Cells["Nom"].Value.ToString();
            string sBanque = rowBanque.Cells["Societe"].Value.ToString();
            if (!Tools.MyQuestion(this, "Associer la vente\r\n" + sCompany + "\r\nà\r\n" + sBanque))
                return;

            string sVente = rowSales.Cells["ID"].Value.ToString();

            ExecuteVentes(rowBanque.Index, sVente);
            RefreshAllBank("WHERE vente='0'");
        }

        /// <summary>
        /// Loads open and closed sales together. The client and amount filters still query open
        /// sales only.
        /// </summary>
        private void rButtonClosedSales_Click(object sender, EventArgs e)
        {
            RefreshFromDB(ReqYodaClosed, bindingSource1);
        }

        /// <summary>
        /// Totals the selected expense rows through the same 99 rule as bank lines, so t_expenses
        /// must expose vente and montant.
        /// </summary>
        private void rButton1_Click(object sender, EventArgs e)
        {
            DisplayTotal(dataGridViewExpenses);
        }
    }
}
