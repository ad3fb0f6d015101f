namespace AbstractFormGenerator
{
  partial class AbstractFormGeneratorForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code    
        
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    void InitializeComponent()
    {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbstractFormGeneratorForm));
		this.lblPrimarySite = new System.Windows.Forms.Label();
		this.cmbBoxSites = new System.Windows.Forms.ComboBox();
		this.lblHistology = new System.Windows.Forms.Label();
		this.cmbBoxHistologies = new System.Windows.Forms.ComboBox();
		this.lblDiscriminator = new System.Windows.Forms.Label();
		this.cmbBoxDiscriminators = new System.Windows.Forms.ComboBox();
		this.lblSchemaHeader = new System.Windows.Forms.Label();
		this.lblSchemaValue = new System.Windows.Forms.Label();
		this.btnGenerateTable = new System.Windows.Forms.Button();
		this.btnClear = new System.Windows.Forms.Button();
		this.btnSave = new System.Windows.Forms.Button();
		this.lblTitle = new System.Windows.Forms.Label();
		this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
		this.menuStrip1 = new System.Windows.Forms.MenuStrip();
		this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.directionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.emailTechnicalSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.aboutAbstractFormGeneratorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.openLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.lblDisclaimer = new System.Windows.Forms.Label();
		this.btnClose = new System.Windows.Forms.Button();
		this.abstractTableGeneratorGrid = new AbstractFormGenerator.AbstractFormGeneratorGrid();
		this.menuStrip1.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// lblPrimarySite
		// 
		this.lblPrimarySite.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblPrimarySite.AutoSize = true;
		this.lblPrimarySite.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblPrimarySite.Location = new System.Drawing.Point(129, 17);
		this.lblPrimarySite.Name = "lblPrimarySite";
		this.lblPrimarySite.Size = new System.Drawing.Size(36, 17);
		this.lblPrimarySite.TabIndex = 1;
		this.lblPrimarySite.Text = "Site:";
		// 
		// cmbBoxSites
		// 
		this.cmbBoxSites.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.cmbBoxSites.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
		this.cmbBoxSites.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.cmbBoxSites.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbBoxSites.FormattingEnabled = true;
		this.cmbBoxSites.Location = new System.Drawing.Point(178, 16);
		this.cmbBoxSites.Name = "cmbBoxSites";
		this.cmbBoxSites.Size = new System.Drawing.Size(605, 21);
		this.cmbBoxSites.TabIndex = 2;
		// 
		// lblHistology
		// 
		this.lblHistology.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblHistology.AutoSize = true;
		this.lblHistology.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblHistology.Location = new System.Drawing.Point(95, 49);
		this.lblHistology.Name = "lblHistology";
		this.lblHistology.Size = new System.Drawing.Size(70, 17);
		this.lblHistology.TabIndex = 3;
		this.lblHistology.Text = "Histology:";
		// 
		// cmbBoxHistologies
		// 
		this.cmbBoxHistologies.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.cmbBoxHistologies.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
		this.cmbBoxHistologies.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.cmbBoxHistologies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbBoxHistologies.FormattingEnabled = true;
		this.cmbBoxHistologies.Location = new System.Drawing.Point(178, 48);
		this.cmbBoxHistologies.Name = "cmbBoxHistologies";
		this.cmbBoxHistologies.Size = new System.Drawing.Size(360, 21);
		this.cmbBoxHistologies.TabIndex = 4;
		// 
		// lblDiscriminator
		// 
		this.lblDiscriminator.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblDiscriminator.AutoSize = true;
		this.lblDiscriminator.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblDiscriminator.Location = new System.Drawing.Point(71, 78);
		this.lblDiscriminator.Name = "lblDiscriminator";
		this.lblDiscriminator.Size = new System.Drawing.Size(94, 17);
		this.lblDiscriminator.TabIndex = 5;
		this.lblDiscriminator.Text = "Discriminator:";
		// 
		// cmbBoxDiscriminators
		// 
		this.cmbBoxDiscriminators.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.cmbBoxDiscriminators.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
		this.cmbBoxDiscriminators.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.cmbBoxDiscriminators.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.cmbBoxDiscriminators.FormattingEnabled = true;
		this.cmbBoxDiscriminators.Location = new System.Drawing.Point(178, 77);
		this.cmbBoxDiscriminators.Name = "cmbBoxDiscriminators";
		this.cmbBoxDiscriminators.Size = new System.Drawing.Size(605, 21);
		this.cmbBoxDiscriminators.TabIndex = 6;
		// 
		// lblSchemaHeader
		// 
		this.lblSchemaHeader.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblSchemaHeader.AutoSize = true;
		this.lblSchemaHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblSchemaHeader.Location = new System.Drawing.Point(61, 108);
		this.lblSchemaHeader.Name = "lblSchemaHeader";
		this.lblSchemaHeader.Size = new System.Drawing.Size(104, 17);
		this.lblSchemaHeader.TabIndex = 7;
		this.lblSchemaHeader.Text = "Schema Name:";
		// 
		// lblSchemaValue
		// 
		this.lblSchemaValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblSchemaValue.AutoSize = true;
		this.lblSchemaValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblSchemaValue.ForeColor = System.Drawing.Color.Red;
		this.lblSchemaValue.Location = new System.Drawing.Point(175, 108);
		this.lblSchemaValue.Name = "lblSchemaValue";
		this.lblSchemaValue.Size = new System.Drawing.Size(0, 17);
		this.lblSchemaValue.TabIndex = 8;
		// 
		// btnGenerateTable
		// 
		this.btnGenerateTable.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.btnGenerateTable.Location = new System.Drawing.Point(376, 139);
		this.btnGenerateTable.Name = "btnGenerateTable";
		this.btnGenerateTable.Size = new System.Drawing.Size(110, 23);
		this.btnGenerateTable.TabIndex = 9;
		this.btnGenerateTable.Text = "Generate Table";
		this.btnGenerateTable.UseVisualStyleBackColor = true;
		this.btnGenerateTable.Click += new System.EventHandler(this.btnGenerateTable_Click);
		// 
		// btnClear
		// 
		this.btnClear.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.btnClear.Location = new System.Drawing.Point(361, 522);
		this.btnClear.Name = "btnClear";
		this.btnClear.Size = new System.Drawing.Size(75, 23);
		this.btnClear.TabIndex = 11;
		this.btnClear.Text = "Clear";
		this.btnClear.UseVisualStyleBackColor = true;
		this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
		// 
		// btnSave
		// 
		this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.btnSave.Location = new System.Drawing.Point(488, 522);
		this.btnSave.Name = "btnSave";
		this.btnSave.Size = new System.Drawing.Size(75, 23);
		this.btnSave.TabIndex = 12;
		this.btnSave.Text = "Save As...";
		this.btnSave.UseVisualStyleBackColor = true;
		this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
		// 
		// lblTitle
		// 
		this.lblTitle.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblTitle.AutoSize = true;
		this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblTitle.Location = new System.Drawing.Point(315, 28);
		this.lblTitle.Name = "lblTitle";
		this.lblTitle.Size = new System.Drawing.Size(266, 24);
		this.lblTitle.TabIndex = 12;
		this.lblTitle.Text = "Abstract Addendum Generator";
		this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// saveFileDialog1
		// 
		this.saveFileDialog1.DefaultExt = "html";
		this.saveFileDialog1.Filter = "Word file|*.doc|HTML file|*.html";
		this.saveFileDialog1.RestoreDirectory = true;
		// 
		// menuStrip1
		// 
		this.menuStrip1.BackColor = System.Drawing.SystemColors.Menu;
		this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
		this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
		this.menuStrip1.Location = new System.Drawing.Point(0, 0);
		this.menuStrip1.Name = "menuStrip1";
		this.menuStrip1.Size = new System.Drawing.Size(893, 24);
		this.menuStrip1.TabIndex = 13;
		this.menuStrip1.Text = "menuStrip1";
		// 
		// helpToolStripMenuItem
		// 
		this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.directionsToolStripMenuItem,
            this.emailTechnicalSupportToolStripMenuItem,
            this.aboutAbstractFormGeneratorToolStripMenuItem,
            this.openLogToolStripMenuItem});
		this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
		this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
		this.helpToolStripMenuItem.Text = "Help";
		// 
		// directionsToolStripMenuItem
		// 
		this.directionsToolStripMenuItem.Name = "directionsToolStripMenuItem";
		this.directionsToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
		this.directionsToolStripMenuItem.Text = "Directions...";
		this.directionsToolStripMenuItem.Click += new System.EventHandler(this.directionsToolStripMenuItem_Click);
		// 
		// emailTechnicalSupportToolStripMenuItem
		// 
		this.emailTechnicalSupportToolStripMenuItem.Name = "emailTechnicalSupportToolStripMenuItem";
		this.emailTechnicalSupportToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
		this.emailTechnicalSupportToolStripMenuItem.Text = "E-mail Technical Support";
		this.emailTechnicalSupportToolStripMenuItem.Click += new System.EventHandler(this.emailTechnicalSupportToolStripMenuItem_Click);
		// 
		// aboutAbstractFormGeneratorToolStripMenuItem
		// 
		this.aboutAbstractFormGeneratorToolStripMenuItem.Name = "aboutAbstractFormGeneratorToolStripMenuItem";
		this.aboutAbstractFormGeneratorToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
		this.aboutAbstractFormGeneratorToolStripMenuItem.Text = "About Abstract Form Generator...";
		this.aboutAbstractFormGeneratorToolStripMenuItem.Click += new System.EventHandler(this.aboutAbstractFormGeneratorToolStripMenuItem_Click);
		// 
		// openLogToolStripMenuItem
		// 
		this.openLogToolStripMenuItem.Name = "openLogToolStripMenuItem";
		this.openLogToolStripMenuItem.Size = new System.Drawing.Size(249, 22);
		this.openLogToolStripMenuItem.Text = "Open Log...";
		this.openLogToolStripMenuItem.Click += new System.EventHandler(this.openLogToolStripMenuItem_Click);
		// 
		// groupBox1
		// 
		this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.groupBox1.Controls.Add(this.lblDisclaimer);
		this.groupBox1.Controls.Add(this.lblPrimarySite);
		this.groupBox1.Controls.Add(this.cmbBoxSites);
		this.groupBox1.Controls.Add(this.lblHistology);
		this.groupBox1.Controls.Add(this.cmbBoxHistologies);
		this.groupBox1.Controls.Add(this.lblDiscriminator);
		this.groupBox1.Controls.Add(this.btnGenerateTable);
		this.groupBox1.Controls.Add(this.cmbBoxDiscriminators);
		this.groupBox1.Controls.Add(this.lblSchemaValue);
		this.groupBox1.Controls.Add(this.lblSchemaHeader);
		this.groupBox1.Location = new System.Drawing.Point(12, 53);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(869, 185);
		this.groupBox1.TabIndex = 14;
		this.groupBox1.TabStop = false;
		// 
		// lblDisclaimer
		// 
		this.lblDisclaimer.Anchor = System.Windows.Forms.AnchorStyles.Top;
		this.lblDisclaimer.AutoSize = true;
		this.lblDisclaimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lblDisclaimer.ForeColor = System.Drawing.Color.Red;
		this.lblDisclaimer.Location = new System.Drawing.Point(12, 165);
		this.lblDisclaimer.Name = "lblDisclaimer";
		this.lblDisclaimer.Size = new System.Drawing.Size(843, 13);
		this.lblDisclaimer.TabIndex = 10;
		this.lblDisclaimer.Text = "Once a schema name has appeared, click on the “Generate Table” button.  The table" +
			" at the bottom of the Abstract window will be populated with the information fo" +
			"r that schema.";
		// 
		// btnClose
		// 
		this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnClose.Location = new System.Drawing.Point(806, 522);
		this.btnClose.Name = "btnClose";
		this.btnClose.Size = new System.Drawing.Size(75, 23);
		this.btnClose.TabIndex = 15;
		this.btnClose.Text = "Close";
		this.btnClose.UseVisualStyleBackColor = true;
		this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
		// 
		// abstractTableGeneratorGrid
		// 
		this.abstractTableGeneratorGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.abstractTableGeneratorGrid.Location = new System.Drawing.Point(-1, 244);
		this.abstractTableGeneratorGrid.Name = "abstractTableGeneratorGrid";
		this.abstractTableGeneratorGrid.Size = new System.Drawing.Size(894, 272);
		this.abstractTableGeneratorGrid.TabIndex = 10;
		// 
		// AbstractFormGeneratorForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Window;
		this.ClientSize = new System.Drawing.Size(893, 552);
		this.Controls.Add(this.btnClose);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.abstractTableGeneratorGrid);
		this.Controls.Add(this.lblTitle);
		this.Controls.Add(this.btnSave);
		this.Controls.Add(this.btnClear);
		this.Controls.Add(this.menuStrip1);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MainMenuStrip = this.menuStrip1;
		this.MinimumSize = new System.Drawing.Size(909, 545);
		this.Name = "AbstractFormGeneratorForm";
		this.Text = "Abs Generator";
		this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AbstractFormGeneratorForm_FormClosed);
		this.menuStrip1.ResumeLayout(false);
		this.menuStrip1.PerformLayout();
		this.groupBox1.ResumeLayout(false);
		this.groupBox1.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();

    }
    #endregion

    private System.Windows.Forms.Label lblPrimarySite;
    private System.Windows.Forms.ComboBox cmbBoxSites;
    private System.Windows.Forms.Label lblHistology;
    private System.Windows.Forms.ComboBox cmbBoxHistologies;
    private System.Windows.Forms.Label lblDiscriminator;
    private System.Windows.Forms.ComboBox cmbBoxDiscriminators;
    private System.Windows.Forms.Label lblSchemaHeader;
    private System.Windows.Forms.Label lblSchemaValue;
    private System.Windows.Forms.Button btnGenerateTable;
    private System.Windows.Forms.Button btnClear;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem directionsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem emailTechnicalSupportToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem aboutAbstractFormGeneratorToolStripMenuItem;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private AbstractFormGeneratorGrid abstractTableGeneratorGrid;
    private System.Windows.Forms.ToolStripMenuItem openLogToolStripMenuItem;
    private System.Windows.Forms.Button btnClose;
    private System.Windows.Forms.Label lblDisclaimer;
  }
}
