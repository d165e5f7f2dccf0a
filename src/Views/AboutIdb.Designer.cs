using System.Windows.Forms;

using Siemens.Automation.UI.Controls;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    public partial class AboutIdb
    {
        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.VersionInfoHeaderLabel = new Siemens.Automation.UI.Controls.Label();
            this.IdbConfigInfoLabel = new Siemens.Automation.UI.Controls.Label();
            this.VersionInfoLabel = new Siemens.Automation.UI.Controls.Label();
            this.CopyrightLabel = new Siemens.Automation.UI.Controls.Label();
            this.OPCInfoLabel = new Siemens.Automation.UI.Controls.Label();
            this.OPCHomePageLabel = new Siemens.Automation.UI.Controls.Label();
            this.OPCLinkLabel = new Siemens.Automation.UI.Controls.LinkLabel();
            this.SuspendLayout();
            // 
            // VersionInfoHeaderLabel
            // 
            this.VersionInfoHeaderLabel.Font = new System.Drawing.Font("Siemens TIA Portal Basic", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.VersionInfoHeaderLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLine;
            this.VersionInfoHeaderLabel.Location = new System.Drawing.Point(12, 12);
            this.VersionInfoHeaderLabel.Name = "VersionInfoHeaderLabel";
            this.VersionInfoHeaderLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.UIBlue;
            this.VersionInfoHeaderLabel.Size = new System.Drawing.Size(336, 18);
            this.VersionInfoHeaderLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.VersionInfoHeaderLabel.TabIndex = 0;
            this.VersionInfoHeaderLabel.Text = "COM_VersionInfoLabelResX";
            // 
            // IdbConfigInfoLabel
            // 
            this.IdbConfigInfoLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLine;
            this.IdbConfigInfoLabel.Location = new System.Drawing.Point(12, 60);
            this.IdbConfigInfoLabel.Name = "IdbConfigInfoLabel";
            this.IdbConfigInfoLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.UIBlue;
            this.IdbConfigInfoLabel.Size = new System.Drawing.Size(336, 18);
            this.IdbConfigInfoLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.IdbConfigInfoLabel.TabIndex = 1;
            this.IdbConfigInfoLabel.Text = "COM_IDBConfigHeaderResX";
            // 
            // VersionInfoLabel
            // 
            this.VersionInfoLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLine;
            this.VersionInfoLabel.Location = new System.Drawing.Point(12, 84);
            this.VersionInfoLabel.Name = "VersionInfoLabel";
            this.VersionInfoLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.UIBlue;
            this.VersionInfoLabel.Size = new System.Drawing.Size(336, 18);
            this.VersionInfoLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.VersionInfoLabel.TabIndex = 2;
            this.VersionInfoLabel.Text = "COM_VersionLabelResX";
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLine;
            this.CopyrightLabel.Location = new System.Drawing.Point(12, 192);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.UIBlue;
            this.CopyrightLabel.Size = new System.Drawing.Size(336, 18);
            this.CopyrightLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.CopyrightLabel.TabIndex = 3;
            this.CopyrightLabel.Text = "© Example Corp, 2008-2018";
            this.CopyrightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OPCInfoLabel
            // 
            this.OPCInfoLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLine;
            this.OPCInfoLabel.Location = new System.Drawing.Point(12, 126);
            this.OPCInfoLabel.Name = "OPCInfoLabel";
            this.OPCInfoLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.UIBlue;
            this.OPCInfoLabel.Size = new System.Drawing.Size(336, 18);
            this.OPCInfoLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.OPCInfoLabel.TabIndex = 4;
            this.OPCInfoLabel.Text = "OPC Material is used in this application. ";
            this.OPCInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OPCHomePageLabel
            // 
            this.OPCHomePageLabel.LabelLines = Siemens.Automation.UI.Controls.LabelLine.MultiLine;
            this.OPCHomePageLabel.Location = new System.Drawing.Point(12, 150);
            this.OPCHomePageLabel.Name = "OPCHomePageLabel";
            this.OPCHomePageLabel.SchemaType = Siemens.Automation.UI.Controls.SchemaType.UIBlue;
            this.OPCHomePageLabel.Size = new System.Drawing.Size(160, 18);
            this.OPCHomePageLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.OPCHomePageLabel.TabIndex = 5;
            this.OPCHomePageLabel.Text = "OPC Foundation home page";
            this.OPCHomePageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OPCLinkLabel
            // 
            this.OPCLinkLabel.ActiveLinkColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 0 ) ) ) ), ( ( int )( ( ( byte )( 0 ) ) ) ), ( ( int )( ( ( byte )( 0 ) ) ) ) );
            this.OPCLinkLabel.DisabledLinkColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 138 ) ) ) ), ( ( int )( ( ( byte )( 138 ) ) ) ), ( ( int )( ( ( byte )( 138 ) ) ) ) );
            this.OPCLinkLabel.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0))) ), ((int)(((byte)(0))) ), ((int)(((byte)(255))) ));
            this.OPCLinkLabel.LinkLabelData = null;
            this.OPCLinkLabel.Location = new System.Drawing.Point( 178, 150 );
            this.OPCLinkLabel.Name = "OPCLinkLabel";
            this.OPCLinkLabel.Size = new System.Drawing.Size( 170, 18 );
            this.OPCLinkLabel.Style = Siemens.Automation.UI.Controls.LabelStyle.Default;
            this.OPCLinkLabel.TabIndex = 6;
            this.OPCLinkLabel.Text = "http://www.opcfoundation.org";
            this.OPCLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OPCLinkLabel.VisitedLinkColor = System.Drawing.Color.FromArgb( ( ( int )( ( ( byte )( 100 ) ) ) ), ( ( int )( ( ( byte )( 100 ) ) ) ), ( ( int )( ( ( byte )( 100 ) ) ) ) );
            this.OPCLinkLabel.Click += new System.EventHandler( this.OPCLinkLabel_Click );
            // 
            // AboutIdb
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size( 356, 256 );
            this.Controls.Add( this.OPCLinkLabel );
            this.Controls.Add( this.OPCHomePageLabel );
            this.Controls.Add( this.OPCInfoLabel );
            this.Controls.Add( this.CopyrightLabel );
            this.Controls.Add( this.VersionInfoLabel );
            this.Controls.Add( this.IdbConfigInfoLabel );
            this.Controls.Add( this.VersionInfoHeaderLabel );
            this.Name = "AboutIdb";
            this.Text = "MenuBar_HelpMenu_AboutResX";
            this.ResumeLayout( false );
        }
        #endregion

        private Siemens.Automation.UI.Controls.Label VersionInfoHeaderLabel;
        private Siemens.Automation.UI.Controls.Label IdbConfigInfoLabel;
        private Siemens.Automation.UI.Controls.Label VersionInfoLabel;
        private Siemens.Automation.UI.Controls.Label CopyrightLabel;
        private Siemens.Automation.UI.Controls.Label OPCInfoLabel;
        private Siemens.Automation.UI.Controls.Label OPCHomePageLabel;
        private Siemens.Automation.UI.Controls.LinkLabel OPCLinkLabel;
    }
}
