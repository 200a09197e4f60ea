/*
 * Holds two group boxes of TaskLabel links, each set with a TaskAction, and exposes each link as a
 * Label so hosting code can attach handlers or change visibility. The evict and
 * import-existing-account links start hidden, and the other four start shown. The pane fills its
 * parent once construction finishes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// Summary description for TaskPane.
	/// </summary>
	public class TaskPane : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox bulkActionsGroup;
		private TaskLabel importMemberList;
		private TaskLabel exportMemberList;
		private System.Windows.Forms.GroupBox manageDomainGroup;
		private TaskLabel manageMembers;
		private TaskLabel addNewMember;
		private TaskLabel evictMember;
		private TaskLabel importMember;

		private System.ComponentModel.Container components = null;

		public TaskPane()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This is set after InitializeComponent, so it overrides the designer's fixed 200 by
			// 320 size.
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Typed as Label, so a caller reading this property sees only the link's Label members and
		/// not its TaskAction.
		/// </summary>
		public Label AddNewMember 
		{
			get { return addNewMember; }
		}

		public Label ManageMembers
		{
			get { return manageMembers; }
		}

		public Label ImportMember
		{
			get { return importMember; }
		}

		public Label EvictMember
		{
			get { return evictMember; }
		}

		public Label ExportMemberList
		{
			get { return exportMemberList; }
		}

		public Label ImportMemberList
		{
			get { return importMemberList; }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.bulkActionsGroup = new System.Windows.Forms.GroupBox();
			this.manageDomainGroup = new System.Windows.Forms.GroupBox();
			this.evictMember = new TaskLabel();
			this.importMember = new TaskLabel();
			this.manageMembers = new TaskLabel();
			this.addNewMember = new TaskLabel();
			this.importMemberList = new TaskLabel();
			this.exportMemberList = new TaskLabel();
			this.bulkActionsGroup.SuspendLayout();
			this.manageDomainGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// bulkActionsGroup
			// 
			this.bulkActionsGroup.Controls.Add(this.importMemberList);
			this.bulkActionsGroup.Controls.Add(this.exportMemberList);
			this.bulkActionsGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.bulkActionsGroup.Location = new System.Drawing.Point(16, 146);
			this.bulkActionsGroup.Name = "bulkActionsGroup";
			this.bulkActionsGroup.Size = new System.Drawing.Size(168, 96);
			this.bulkActionsGroup.TabIndex = 3;
			this.bulkActionsGroup.TabStop = false;
			this.bulkActionsGroup.Text = "Bulk Tools";
			// 
			// manageDomainGroup
			// 
			this.manageDomainGroup.Controls.Add(this.evictMember);
			this.manageDomainGroup.Controls.Add(this.importMember);
			this.manageDomainGroup.Controls.Add(this.manageMembers);
			this.manageDomainGroup.Controls.Add(this.addNewMember);
			this.manageDomainGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.manageDomainGroup.Location = new System.Drawing.Point(16, 16);
			this.manageDomainGroup.Name = "manageDomainGroup";
			this.manageDomainGroup.Size = new System.Drawing.Size(168, 111);
			this.manageDomainGroup.TabIndex = 2;
			this.manageDomainGroup.TabStop = false;
			this.manageDomainGroup.Text = "MIRINIA Email Management";
			// 
			// evictMember
			// 
			this.evictMember.Action = TaskAction.EvictMember;
			this.evictMember.AutoSize = true;
			this.evictMember.Cursor = System.Windows.Forms.Cursors.Hand;
			this.evictMember.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.evictMember.Location = new System.Drawing.Point(22, 130);
			this.evictMember.Name = "evictMember";
			this.evictMember.Size = new System.Drawing.Size(112, 13);
			this.evictMember.TabIndex = 3;
			this.evictMember.Text = "Evict Existing account";
			this.evictMember.Visible = false;
			// 
			// importMember
			// 
			this.importMember.Action = TaskAction.ImportMember;
			this.importMember.AutoSize = true;
			this.importMember.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importMember.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.importMember.Location = new System.Drawing.Point(22, 103);
			this.importMember.Name = "importMember";
			this.importMember.Size = new System.Drawing.Size(117, 13);
			this.importMember.TabIndex = 2;
			this.importMember.Text = "Import Existing account";
			this.importMember.Visible = false;
			// 
			// manageMembers
			// 
			this.manageMembers.Action = TaskAction.ManageMembers;
			this.manageMembers.AutoSize = true;
			this.manageMembers.Cursor = System.Windows.Forms.Cursors.Hand;
			this.manageMembers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.manageMembers.Location = new System.Drawing.Point(22, 77);
			this.manageMembers.Name = "manageMembers";
			this.manageMembers.Size = new System.Drawing.Size(116, 13);
			this.manageMembers.TabIndex = 1;
			this.manageMembers.Text = "Manage Email account";
			// 
			// addNewMember
			// 
			this.addNewMember.Action = TaskAction.AddNewUser;
			this.addNewMember.AutoSize = true;
			this.addNewMember.Cursor = System.Windows.Forms.Cursors.Hand;
			this.addNewMember.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.addNewMember.Location = new System.Drawing.Point(22, 50);
			this.addNewMember.Name = "addNewMember";
			this.addNewMember.Size = new System.Drawing.Size(121, 13);
			this.addNewMember.TabIndex = 0;
			this.addNewMember.Text = "Add New Email account";
			this.addNewMember.Click += new System.EventHandler(this.addNewMember_Click);
			// 
			// importMemberList
			// 
			this.importMemberList.Action = TaskAction.ImportMemberList;
			this.importMemberList.AutoSize = true;
			this.importMemberList.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importMemberList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.importMemberList.Location = new System.Drawing.Point(18, 54);
			this.importMemberList.Name = "importMemberList";
			this.importMemberList.Size = new System.Drawing.Size(98, 13);
			this.importMemberList.TabIndex = 5;
			this.importMemberList.Text = "Import Account List";
			// 
			// exportMemberList
			// 
			this.exportMemberList.Action = TaskAction.ExportMemberList;
			this.exportMemberList.AutoSize = true;
			this.exportMemberList.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exportMemberList.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.exportMemberList.Location = new System.Drawing.Point(18, 32);
			this.exportMemberList.Name = "exportMemberList";
			this.exportMemberList.Size = new System.Drawing.Size(138, 13);
			this.exportMemberList.TabIndex = 4;
			this.exportMemberList.Text = "Export Existing Account List";
			this.exportMemberList.Click += new System.EventHandler(this.exportMemberList_Click);
			// 
			// TaskPane
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.manageDomainGroup);
			this.Controls.Add(this.bulkActionsGroup);
			this.Name = "TaskPane";
			this.Size = new System.Drawing.Size(200, 320);
			this.bulkActionsGroup.ResumeLayout(false);
			this.bulkActionsGroup.PerformLayout();
			this.manageDomainGroup.ResumeLayout(false);
			this.manageDomainGroup.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The designer wires Click to this handler and to exportMemberList_Click, and both bodies
		/// are empty, so a click on either link does nothing here.
		/// </summary>
		private void addNewMember_Click(object sender, System.EventArgs e) {
		}

		private void exportMemberList_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
