namespace SeltaTro.DataControls
{
    partial class DataView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.databaseNavigator1 = new DatabaseNavigator();
            this.ldapClient1 = new RemObjects.InternetPack.Ldap.LdapClient();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGrid1.Location = new System.Drawing.Point(0, 78);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.Size = new System.Drawing.Size(378, 182);
            this.dataGrid1.TabIndex = 1;
            this.dataGrid1.Resize += new System.EventHandler(this.dataGrid1_Resize);
            // 
            // databaseNavigator1
            // 
            this.databaseNavigator1.Dock = System.Windows.Forms.DockStyle.Top;
            this.databaseNavigator1.Location = new System.Drawing.Point(0, 0);
            this.databaseNavigator1.Name = "databaseNavigator1";
            this.databaseNavigator1.NavigatableControl = null;
            this.databaseNavigator1.ShowAdd = true;
            this.databaseNavigator1.ShowClear = false;
            this.databaseNavigator1.ShowDelete = true;
            this.databaseNavigator1.ShowEdit = true;
            this.databaseNavigator1.ShowExport = false;
            this.databaseNavigator1.ShowPrint = false;
            this.databaseNavigator1.Size = new System.Drawing.Size(378, 78);
            this.databaseNavigator1.TabIndex = 0;
            this.databaseNavigator1.ButtonClick += new DatabaseNavigator.NavigatorButtonClicked(this.databaseNavigator1_ButtonClick);
            // 
            // ldapClient1
            // 
            this.ldapClient1.BindDigest = RemObjects.InternetPack.Ldap.LdapClient.DigestType.None;
            this.ldapClient1.BindDN = null;
            this.ldapClient1.BindPassword = null;
            this.ldapClient1.ConnectionClass = null;
            this.ldapClient1.ConnectionFactory = null;
            this.ldapClient1.DnsResolveType = RemObjects.InternetPack.DnsResolveType.Once;
            this.ldapClient1.EnableNagle = false;
            this.ldapClient1.HostAddress = null;
            this.ldapClient1.HostName = null;
            this.ldapClient1.LdapVersion = 3;
            this.ldapClient1.Port = 389;
            // 
            // DataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.databaseNavigator1);
            this.Name = "DataView";
            this.Size = new System.Drawing.Size(378, 260);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.BindingSource bindingSource1;
        public DatabaseNavigator databaseNavigator1;
        private RemObjects.InternetPack.Ldap.LdapClient ldapClient1;
    }
}
