/*
 * User control with a member-name box, a domain label and one button whose caption IsImport
 * switches between import and evict. The owner attaches the click handler through ImportOrEvict
 * and reads MemberName.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	public class ImportOrEvictUser : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label domain;
		private System.Windows.Forms.TextBox username;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button importOrEvict;
		private bool isImport;

		private System.ComponentModel.Container components = null;

		public ImportOrEvictUser()
		{
			InitializeComponent();
			// Starts hidden and filling its parent, so the owner decides when it appears.
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Visible = false;
		}

		public System.Windows.Forms.Button ImportOrEvict
		{
			get { return importOrEvict; }
		}

		public string Domain
		{
			get { return domain.Text; }
			// The setter prefixes "@", so setting "example.com" makes Domain return
			// "@example.com".
			set { domain.Text = "@" + value; }
		}

		public string MemberName
		{
			get { return username.Text; }
		}

		public bool IsImport
		{
			get { return isImport; }
			set
			{
				isImport = value;
				importOrEvict.Text = value ? "&Import Member" : "&Evict Member";
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.domain = new System.Windows.Forms.Label();
            this.username = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.importOrEvict = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // domain
            // 
            this.domain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.domain.Location = new System.Drawing.Point(280, 32);
            this.domain.Name = "domain";
            this.domain.Size = new System.Drawing.Size(192, 24);
            this.domain.TabIndex = 5;
            // 
            // username
            // 
            this.username.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.username.Location = new System.Drawing.Point(80, 30);
            this.username.Name = "username";
            this.username.Size = new System.Drawing.Size(200, 20);
            this.username.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Membername:";
            // 
            // importOrEvict
            // 
            this.importOrEvict.Location = new System.Drawing.Point(80, 64);
            this.importOrEvict.Name = "importOrEvict";
            this.importOrEvict.Size = new System.Drawing.Size(99, 23);
            this.importOrEvict.TabIndex = 6;
            this.importOrEvict.Text = "&Import Member";
            // 
            // ImportOrEvictUser
            // 
            this.Controls.Add(this.label1);
            this.Controls.Add(this.importOrEvict);
            this.Controls.Add(this.domain);
            this.Controls.Add(this.username);
            this.Name = "ImportOrEvictUser";
            this.Size = new System.Drawing.Size(496, 112);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
