namespace Ixronor.Domains.Sdk.ManageDomain
{
    partial class MemberProperties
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MemberProperties));
            this.label1 = new System.Windows.Forms.Label();
            this.netId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.offers = new System.Windows.Forms.ListBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.convertOfferToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ok = new System.Windows.Forms.Button();
            this.canAccessEmail = new System.Windows.Forms.CheckBox();
            this.tbMemberName = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Net ID";
            // 
            // netId
            // 
            this.netId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.netId.Location = new System.Drawing.Point(37, 71);
            this.netId.Name = "netId";
            this.netId.ReadOnly = true;
            this.netId.Size = new System.Drawing.Size(186, 13);
            this.netId.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Provisioned Offers";
            // 
            // offers
            // 
            this.offers.ContextMenuStrip = this.contextMenuStrip1;
            this.offers.FormattingEnabled = true;
            this.offers.HorizontalScrollbar = true;
            this.offers.Location = new System.Drawing.Point(21, 135);
            this.offers.Name = "offers";
            this.offers.Size = new System.Drawing.Size(202, 82);
            this.offers.TabIndex = 1;
            this.offers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.offers_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertOfferToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(154, 26);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // convertOfferToolStripMenuItem
            // 
            this.convertOfferToolStripMenuItem.Name = "convertOfferToolStripMenuItem";
            this.convertOfferToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.convertOfferToolStripMenuItem.Text = "&Convert Offer";
            // 
            // ok
            // 
            this.ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ok.Location = new System.Drawing.Point(84, 233);
            this.ok.Name = "ok";
            this.ok.Size = new System.Drawing.Size(75, 23);
            this.ok.TabIndex = 4;
            this.ok.Text = "&OK";
            this.ok.UseVisualStyleBackColor = true;
            // 
            // canAccessEmail
            // 
            this.canAccessEmail.AutoSize = true;
            this.canAccessEmail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.canAccessEmail.Location = new System.Drawing.Point(21, 95);
            this.canAccessEmail.Name = "canAccessEmail";
            this.canAccessEmail.Size = new System.Drawing.Size(108, 17);
            this.canAccessEmail.TabIndex = 7;
            this.canAccessEmail.Text = "Can Access Email";
            this.canAccessEmail.UseVisualStyleBackColor = true;
            this.canAccessEmail.CheckedChanged += new System.EventHandler(this.canAccessEmail_CheckedChanged);
            // 
            // tbMemberName
            // 
            this.tbMemberName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbMemberName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbMemberName.ForeColor = System.Drawing.Color.Blue;
            this.tbMemberName.Location = new System.Drawing.Point(14, 12);
            this.tbMemberName.Multiline = true;
            this.tbMemberName.Name = "tbMemberName";
            this.tbMemberName.ReadOnly = true;
            this.tbMemberName.Size = new System.Drawing.Size(218, 35);
            this.tbMemberName.TabIndex = 9;
            this.tbMemberName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // MemberProperties
            // 
            this.AcceptButton = this.ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(245, 277);
            this.Controls.Add(this.tbMemberName);
            this.Controls.Add(this.canAccessEmail);
            this.Controls.Add(this.ok);
            this.Controls.Add(this.offers);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.netId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MemberProperties";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Member Properties";
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox netId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox offers;
        private System.Windows.Forms.Button ok;
        private System.Windows.Forms.CheckBox canAccessEmail;
        private System.Windows.Forms.TextBox tbMemberName;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem convertOfferToolStripMenuItem;
    }
}
