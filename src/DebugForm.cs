/*
 * Shows trace text in a rich text box that fills the window, with a context menu to clear the text
 * or hide the window. AppendTrace can be called from any thread. Closing the window and choosing
 * Exit both only hide it, so the same instance can be shown again, and its text is cleared each
 * time it becomes visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain {
	/// <summary>
	/// Summary description for DebugForm.
	/// </summary>
	public class DebugForm : System.Windows.Forms.Form {
		private System.Windows.Forms.RichTextBox output;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem clear;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem exit;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DebugForm() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Closing += new CancelEventHandler(DebugForm_Closing);
		}

		public void AppendTrace( string trace ) {
			if( InvokeRequired ) {
				// Invoke blocks the caller until the UI thread runs this same method, where
				// InvokeRequired is false, so the text is appended on the UI thread.
				Invoke( new AppendTraceHandler(AppendTrace), new object[] { trace } );
			}
			else {
				output.AppendText( trace );
			}
		}

		private delegate void AppendTraceHandler( string trace );

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebugForm));
			this.output = new System.Windows.Forms.RichTextBox();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.clear = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.exit = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// output
			// 
			this.output.AcceptsTab = true;
			this.output.ContextMenu = this.contextMenu;
			this.output.Dock = System.Windows.Forms.DockStyle.Fill;
			this.output.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte) (0)));
			this.output.Location = new System.Drawing.Point(0, 0);
			this.output.Name = "output";
			this.output.Size = new System.Drawing.Size(616, 293);
			this.output.TabIndex = 1;
			this.output.Text = "";
			this.output.WordWrap = false;
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.clear,
                                                                                        this.menuItem2,
                                                                                        this.exit});
			// 
			// clear
			// 
			this.clear.Index = 0;
			this.clear.Text = "&Clear";
			this.clear.Click += new System.EventHandler(this.clear_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// exit
			// 
			this.exit.Index = 2;
			this.exit.Text = "E&xit";
			this.exit.Click += new System.EventHandler(this.exit_Click);
			// 
			// DebugForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(616, 293);
			this.Controls.Add(this.output);
			this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DebugForm";
			this.ShowInTaskbar = false;
			this.Text = "Manage Domain - Debug Trace";
			this.ResumeLayout(false);

		}
		#endregion

		private void exit_Click(object sender, EventArgs e) {
			Hide();
		}

		private void clear_Click(object sender, EventArgs e) {
			output.Clear();
		}

		private void DebugForm_Closing(object sender, CancelEventArgs e) {
			// Cancelling the close keeps the form from being disposed, so the instance stays
			// usable for later traces.
			e.Cancel = true;
			Hide();
		}

		protected override void OnVisibleChanged(EventArgs e) {
			if( Visible ) {
				// Text appended while the form was hidden is dropped here when it is shown.
				output.Clear();
			}
			base.OnVisibleChanged (e);
		}

	}
}
