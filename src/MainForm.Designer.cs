namespace Ixronor.Domains.Sdk.ManageDomain
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.signInPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.membername = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.signIn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.domains = new System.Windows.Forms.ComboBox();
            this.memberCount = new System.Windows.Forms.Label();
            this.debugTrace = new System.Windows.Forms.LinkLabel();
            this.taskPane = new Ixronor.Domains.Sdk.ManageDomain.TaskPane();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.workPanel = new System.Windows.Forms.Panel();
            this.addMemberPanel = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.newMembername = new System.Windows.Forms.TextBox();
            this.newMemberDomain = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.newPassword = new System.Windows.Forms.TextBox();
            this.mustChangePassword = new System.Windows.Forms.CheckBox();
            this.addMember = new System.Windows.Forms.Button();
            this.importOrEvictUser = new Ixronor.Domains.Sdk.ManageDomain.ImportOrEvictUser();
            this.membersPanel = new System.Windows.Forms.Panel();
            this.members = new System.Windows.Forms.DataGridView();
            this.membernameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.memberMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.emailAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.allowEmailAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.blockEmailAccess = new System.Windows.Forms.ToolStripMenuItem();
            this.resetPassword = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.provisionOffer = new System.Windows.Forms.ToolStripMenuItem();
            this.deprovisionOffer = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteMembers = new System.Windows.Forms.ToolStripMenuItem();
            this.properties = new System.Windows.Forms.ToolStripMenuItem();
            this.pagerPanel = new System.Windows.Forms.Panel();
            this.previousPage = new System.Windows.Forms.Button();
            this.pageLabel = new System.Windows.Forms.Label();
            this.nextPage = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.signInPanel.SuspendLayout();
            this.workPanel.SuspendLayout();
            this.addMemberPanel.SuspendLayout();
            this.membersPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.members)).BeginInit();
            this.memberMenu.SuspendLayout();
            this.pagerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // signInPanel
            // 
            this.signInPanel.Controls.Add(this.label1);
            this.signInPanel.Controls.Add(this.membername);
            this.signInPanel.Controls.Add(this.label2);
            this.signInPanel.Controls.Add(this.password);
            this.signInPanel.Controls.Add(this.signIn);
            this.signInPanel.Controls.Add(this.label3);
            this.signInPanel.Controls.Add(this.domains);
            this.signInPanel.Controls.Add(this.memberCount);
            this.signInPanel.Controls.Add(this.debugTrace);
            this.signInPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.signInPanel.Location = new System.Drawing.Point(0, 0);
            this.signInPanel.Name = "signInPanel";
            this.signInPanel.Size = new System.Drawing.Size(784, 72);
            this.signInPanel.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Membername:";
            // 
            // membername
            // 
            this.membername.Location = new System.Drawing.Point(92, 12);
            this.membername.Name = "membername";
            this.membername.Size = new System.Drawing.Size(200, 20);
            this.membername.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(304, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Password:";
            // 
            // password
            // 
            this.password.Location = new System.Drawing.Point(366, 12);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.password.Size = new System.Drawing.Size(150, 20);
            this.password.TabIndex = 3;
            // 
            // signIn
            // 
            this.signIn.Location = new System.Drawing.Point(528, 10);
            this.signIn.Name = "signIn";
            this.signIn.Size = new System.Drawing.Size(75, 23);
            this.signIn.TabIndex = 4;
            this.signIn.Text = "&Sign In";
            this.signIn.UseVisualStyleBackColor = true;
            this.signIn.Click += new System.EventHandler(this.signIn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 45);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Domain:";
            // 
            // domains
            // 
            this.domains.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.domains.Location = new System.Drawing.Point(92, 42);
            this.domains.Name = "domains";
            this.domains.Size = new System.Drawing.Size(300, 21);
            this.domains.TabIndex = 6;
            this.domains.SelectedIndexChanged += new System.EventHandler(this.domains_SelectedIndexChanged);
            // 
            // memberCount
            // 
            this.memberCount.AutoSize = true;
            this.memberCount.Location = new System.Drawing.Point(404, 45);
            this.memberCount.Name = "memberCount";
            this.memberCount.Size = new System.Drawing.Size(36, 13);
            this.memberCount.TabIndex = 7;
            this.memberCount.Text = "0 / 0";
            // 
            // debugTrace
            // 
            this.debugTrace.AutoSize = true;
            this.debugTrace.Location = new System.Drawing.Point(624, 15);
            this.debugTrace.Name = "debugTrace";
            this.debugTrace.Size = new System.Drawing.Size(69, 13);
            this.debugTrace.TabIndex = 8;
            this.debugTrace.TabStop = true;
            this.debugTrace.Text = "Debug Trace";
            this.debugTrace.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.debugTrace_LinkClicked);
            // 
            // taskPane
            // 
            this.taskPane.Dock = System.Windows.Forms.DockStyle.Left;
            this.taskPane.Location = new System.Drawing.Point(0, 72);
            this.taskPane.Name = "taskPane";
            this.taskPane.Size = new System.Drawing.Size(200, 466);
            this.taskPane.TabIndex = 1;
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 538);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(784, 16);
            this.progressBar.TabIndex = 3;
            // 
            // workPanel
            // 
            this.workPanel.Controls.Add(this.addMemberPanel);
            this.workPanel.Controls.Add(this.importOrEvictUser);
            this.workPanel.Controls.Add(this.membersPanel);
            this.workPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workPanel.Location = new System.Drawing.Point(200, 72);
            this.workPanel.Name = "workPanel";
            this.workPanel.Size = new System.Drawing.Size(584, 466);
            this.workPanel.TabIndex = 2;
            // 
            // addMemberPanel
            // 
            this.addMemberPanel.Controls.Add(this.label4);
            this.addMemberPanel.Controls.Add(this.newMembername);
            this.addMemberPanel.Controls.Add(this.newMemberDomain);
            this.addMemberPanel.Controls.Add(this.label5);
            this.addMemberPanel.Controls.Add(this.newPassword);
            this.addMemberPanel.Controls.Add(this.mustChangePassword);
            this.addMemberPanel.Controls.Add(this.addMember);
            this.addMemberPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addMemberPanel.Name = "addMemberPanel";
            this.addMemberPanel.TabIndex = 0;
            this.addMemberPanel.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Membername:";
            // 
            // newMembername
            // 
            this.newMembername.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newMembername.Location = new System.Drawing.Point(80, 30);
            this.newMembername.Name = "newMembername";
            this.newMembername.Size = new System.Drawing.Size(200, 20);
            this.newMembername.TabIndex = 1;
            // 
            // newMemberDomain
            // 
            this.newMemberDomain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.newMemberDomain.Location = new System.Drawing.Point(280, 32);
            this.newMemberDomain.Name = "newMemberDomain";
            this.newMemberDomain.Size = new System.Drawing.Size(192, 24);
            this.newMemberDomain.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 62);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Password:";
            // 
            // newPassword
            // 
            this.newPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.newPassword.Location = new System.Drawing.Point(80, 60);
            this.newPassword.Name = "newPassword";
            this.newPassword.PasswordChar = '*';
            this.newPassword.Size = new System.Drawing.Size(200, 20);
            this.newPassword.TabIndex = 4;
            // 
            // mustChangePassword
            // 
            this.mustChangePassword.AutoSize = true;
            this.mustChangePassword.Location = new System.Drawing.Point(80, 88);
            this.mustChangePassword.Name = "mustChangePassword";
            this.mustChangePassword.Size = new System.Drawing.Size(230, 17);
            this.mustChangePassword.TabIndex = 5;
            this.mustChangePassword.Text = "Must change password at next sign-in";
            this.mustChangePassword.UseVisualStyleBackColor = true;
            // 
            // addMember
            // 
            this.addMember.Location = new System.Drawing.Point(80, 116);
            this.addMember.Name = "addMember";
            this.addMember.Size = new System.Drawing.Size(99, 23);
            this.addMember.TabIndex = 6;
            this.addMember.Text = "&Add Member";
            this.addMember.UseVisualStyleBackColor = true;
            this.addMember.Click += new System.EventHandler(this.addMember_Click);
            // 
            // importOrEvictUser
            // 
            this.importOrEvictUser.Name = "importOrEvictUser";
            this.importOrEvictUser.TabIndex = 1;
            // 
            // membersPanel
            // 
            this.membersPanel.Controls.Add(this.members);
            this.membersPanel.Controls.Add(this.pagerPanel);
            this.membersPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.membersPanel.Name = "membersPanel";
            this.membersPanel.TabIndex = 2;
            this.membersPanel.Visible = false;
            // 
            // members
            // 
            this.members.AllowUserToAddRows = false;
            this.members.AllowUserToDeleteRows = false;
            this.members.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.members.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.membernameColumn});
            this.members.ContextMenuStrip = this.memberMenu;
            this.members.Dock = System.Windows.Forms.DockStyle.Fill;
            this.members.MultiSelect = true;
            this.members.Name = "members";
            this.members.ReadOnly = true;
            this.members.RowHeadersWidth = 24;
            this.members.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.members.TabIndex = 0;
            this.members.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.members_CellMouseDown);
            // 
            // membernameColumn
            // 
            this.membernameColumn.HeaderText = "Membername";
            this.membernameColumn.Name = "membernameColumn";
            this.membernameColumn.ReadOnly = true;
            // 
            // memberMenu
            // 
            this.memberMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emailAccess,
            this.resetPassword,
            this.toolStripSeparator1,
            this.provisionOffer,
            this.deprovisionOffer,
            this.toolStripSeparator2,
            this.deleteMembers,
            this.properties});
            this.memberMenu.Name = "memberMenu";
            this.memberMenu.Size = new System.Drawing.Size(170, 148);
            this.memberMenu.Opening += new System.ComponentModel.CancelEventHandler(this.memberMenu_Opening);
            // 
            // emailAccess
            // 
            this.emailAccess.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allowEmailAccess,
            this.blockEmailAccess});
            this.emailAccess.Name = "emailAccess";
            this.emailAccess.Size = new System.Drawing.Size(169, 22);
            this.emailAccess.Text = "E-mail &Access";
            // 
            // allowEmailAccess
            // 
            this.allowEmailAccess.Name = "allowEmailAccess";
            this.allowEmailAccess.Size = new System.Drawing.Size(105, 22);
            this.allowEmailAccess.Text = "&Allow";
            this.allowEmailAccess.Click += new System.EventHandler(this.allowEmailAccess_Click);
            // 
            // blockEmailAccess
            // 
            this.blockEmailAccess.Name = "blockEmailAccess";
            this.blockEmailAccess.Size = new System.Drawing.Size(105, 22);
            this.blockEmailAccess.Text = "&Block";
            this.blockEmailAccess.Click += new System.EventHandler(this.blockEmailAccess_Click);
            // 
            // resetPassword
            // 
            this.resetPassword.Name = "resetPassword";
            this.resetPassword.Size = new System.Drawing.Size(169, 22);
            this.resetPassword.Text = "&Reset Password...";
            this.resetPassword.Click += new System.EventHandler(this.resetPassword_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(166, 6);
            // 
            // provisionOffer
            // 
            this.provisionOffer.Name = "provisionOffer";
            this.provisionOffer.Size = new System.Drawing.Size(169, 22);
            this.provisionOffer.Text = "&Provision Offer";
            this.provisionOffer.Click += new System.EventHandler(this.provisionOffer_Click);
            // 
            // deprovisionOffer
            // 
            this.deprovisionOffer.Name = "deprovisionOffer";
            this.deprovisionOffer.Size = new System.Drawing.Size(169, 22);
            this.deprovisionOffer.Text = "De&provision Offer";
            this.deprovisionOffer.Click += new System.EventHandler(this.deprovisionOffer_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(166, 6);
            // 
            // deleteMembers
            // 
            this.deleteMembers.Name = "deleteMembers";
            this.deleteMembers.Size = new System.Drawing.Size(169, 22);
            this.deleteMembers.Text = "&Delete";
            this.deleteMembers.Click += new System.EventHandler(this.deleteMembers_Click);
            // 
            // properties
            // 
            this.properties.Name = "properties";
            this.properties.Size = new System.Drawing.Size(169, 22);
            this.properties.Text = "P&roperties";
            this.properties.Click += new System.EventHandler(this.properties_Click);
            // 
            // pagerPanel
            // 
            this.pagerPanel.Controls.Add(this.previousPage);
            this.pagerPanel.Controls.Add(this.pageLabel);
            this.pagerPanel.Controls.Add(this.nextPage);
            this.pagerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pagerPanel.Name = "pagerPanel";
            this.pagerPanel.Size = new System.Drawing.Size(584, 32);
            this.pagerPanel.TabIndex = 1;
            // 
            // previousPage
            // 
            this.previousPage.Enabled = false;
            this.previousPage.Location = new System.Drawing.Point(6, 4);
            this.previousPage.Name = "previousPage";
            this.previousPage.Size = new System.Drawing.Size(75, 23);
            this.previousPage.TabIndex = 0;
            this.previousPage.Text = "< Pre&vious";
            this.previousPage.UseVisualStyleBackColor = true;
            this.previousPage.Click += new System.EventHandler(this.previousPage_Click);
            // 
            // pageLabel
            // 
            this.pageLabel.AutoSize = true;
            this.pageLabel.Location = new System.Drawing.Point(90, 9);
            this.pageLabel.Name = "pageLabel";
            this.pageLabel.Size = new System.Drawing.Size(41, 13);
            this.pageLabel.TabIndex = 1;
            // 
            // nextPage
            // 
            this.nextPage.Enabled = false;
            this.nextPage.Location = new System.Drawing.Point(150, 4);
            this.nextPage.Name = "nextPage";
            this.nextPage.Size = new System.Drawing.Size(75, 23);
            this.nextPage.TabIndex = 2;
            this.nextPage.Text = "&Next >";
            this.nextPage.UseVisualStyleBackColor = true;
            this.nextPage.Click += new System.EventHandler(this.nextPage_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "csv";
            this.saveFileDialog.Filter = "CSV files (*.csv)|*.csv";
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "csv";
            this.openFileDialog.Filter = "CSV files (*.csv)|*.csv";
            // 
            // MainForm
            // 
            this.AcceptButton = this.signIn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 554);
            this.Controls.Add(this.workPanel);
            this.Controls.Add(this.taskPane);
            this.Controls.Add(this.signInPanel);
            this.Controls.Add(this.progressBar);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manage Domain";
            this.signInPanel.ResumeLayout(false);
            this.signInPanel.PerformLayout();
            this.workPanel.ResumeLayout(false);
            this.addMemberPanel.ResumeLayout(false);
            this.addMemberPanel.PerformLayout();
            this.membersPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.members)).EndInit();
            this.memberMenu.ResumeLayout(false);
            this.pagerPanel.ResumeLayout(false);
            this.pagerPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel signInPanel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox membername;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.Button signIn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox domains;
        private System.Windows.Forms.Label memberCount;
        private System.Windows.Forms.LinkLabel debugTrace;
        private Ixronor.Domains.Sdk.ManageDomain.TaskPane taskPane;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Panel workPanel;
        private System.Windows.Forms.Panel addMemberPanel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox newMembername;
        private System.Windows.Forms.Label newMemberDomain;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox newPassword;
        private System.Windows.Forms.CheckBox mustChangePassword;
        private System.Windows.Forms.Button addMember;
        private Ixronor.Domains.Sdk.ManageDomain.ImportOrEvictUser importOrEvictUser;
        private System.Windows.Forms.Panel membersPanel;
        private System.Windows.Forms.DataGridView members;
        private System.Windows.Forms.DataGridViewTextBoxColumn membernameColumn;
        private System.Windows.Forms.ContextMenuStrip memberMenu;
        private System.Windows.Forms.ToolStripMenuItem emailAccess;
        private System.Windows.Forms.ToolStripMenuItem allowEmailAccess;
        private System.Windows.Forms.ToolStripMenuItem blockEmailAccess;
        private System.Windows.Forms.ToolStripMenuItem resetPassword;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem provisionOffer;
        private System.Windows.Forms.ToolStripMenuItem deprovisionOffer;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem deleteMembers;
        private System.Windows.Forms.ToolStripMenuItem properties;
        private System.Windows.Forms.Panel pagerPanel;
        private System.Windows.Forms.Button previousPage;
        private System.Windows.Forms.Label pageLabel;
        private System.Windows.Forms.Button nextPage;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
