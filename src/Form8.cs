/*
 * Shows a dialog listing the server entries copied from a caller's ListBox, with the first entry
 * selected on load. Double-clicking an entry or pressing OK stores that entry's index in
 * selectedServer and closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.Serialization.Formatters.Binary;

namespace SimpleNotesAndScreenshots
{
	/// <summary>
	/// Used to select the server (e.g. ShareImagePro or the meeting repository server)
	/// </summary>
	public class Form8 : System.Windows.Forms.Form
	{

		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button ok;
		
		public int selectedServer;
		private System.ComponentModel.Container components = null;

		public Form8( System.Windows.Forms.ListBox servers)
		{
			InitializeComponent();
			// Because the result starts as Cancel, closing the window any other way reports Cancel
			// to the caller.
			DialogResult = DialogResult.Cancel;
			listBox1.Items.AddRange(servers.Items);
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components!=null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.cancel = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom 
				| System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.listBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.listBox1.ItemHeight = 20;
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(490, 124);
			this.listBox1.TabIndex = 0;
			this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
			// 
			// cancel
			// 
			this.cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cancel.Location = new System.Drawing.Point(249, 136);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 32);
			this.cancel.TabIndex = 4;
			this.cancel.Text = "Cancel";
			// 
			// ok
			// 
			this.ok.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ok.Location = new System.Drawing.Point(161, 136);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(80, 32);
			this.ok.TabIndex = 3;
			this.ok.Text = "OK";
			this.ok.Click += new System.EventHandler(this.listBox1_DoubleClick);
			// 
			// Form8
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(490, 176);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancel,
																		  this.ok,
																		  this.listBox1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form8";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Available Servers";
			this.Load += new System.EventHandler(this.Form8_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void Form8_Load(object sender, System.EventArgs e)
		{
			listBox1.SelectedIndex=0;
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			// The OK button's Click event is also wired here, so the caller should read
			// selectedServer only after the dialog returns OK.
			selectedServer=listBox1.SelectedIndex;
			this.DialogResult = DialogResult.OK;
			Close();
		}
		
	}

}
