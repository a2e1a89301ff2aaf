using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SimpleNotesAndScreenshots
{
	/// <summary>
	/// Document > Screenshot Alignment: one of the three layouts that MyRedraw draws
	/// </summary>
	public class Form3 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton alignFull;
		private System.Windows.Forms.RadioButton align80;
		private System.Windows.Forms.RadioButton align90;
		private System.Windows.Forms.CheckBox defaultCheck;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button ok;

		public int newPrefsScreenAlign;
		public bool saveAsDefault;
		private System.ComponentModel.Container components = null;

		public Form3(int align)
		{
			InitializeComponent();
			DialogResult = DialogResult.Cancel;
			newPrefsScreenAlign = align;
			alignFull.Checked = (align == 0);
			align80.Checked = (align == 1);
			align90.Checked = (align != 0 && align != 1);
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components!=null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.alignFull = new System.Windows.Forms.RadioButton();
			this.align80 = new System.Windows.Forms.RadioButton();
			this.align90 = new System.Windows.Forms.RadioButton();
			this.defaultCheck = new System.Windows.Forms.CheckBox();
			this.cancel = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// alignFull
			// 
			this.alignFull.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.alignFull.Location = new System.Drawing.Point(16, 8);
			this.alignFull.Name = "alignFull";
			this.alignFull.Size = new System.Drawing.Size(330, 28);
			this.alignFull.TabIndex = 0;
			this.alignFull.Text = "Full size, top left";
			// 
			// align80
			// 
			this.align80.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.align80.Location = new System.Drawing.Point(16, 40);
			this.align80.Name = "align80";
			this.align80.Size = new System.Drawing.Size(330, 28);
			this.align80.TabIndex = 1;
			this.align80.Text = "80% size, top left";
			// 
			// align90
			// 
			this.align90.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.align90.Location = new System.Drawing.Point(16, 72);
			this.align90.Name = "align90";
			this.align90.Size = new System.Drawing.Size(330, 28);
			this.align90.TabIndex = 2;
			this.align90.Text = "90% size, centered";
			// 
			// defaultCheck
			// 
			this.defaultCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.defaultCheck.Location = new System.Drawing.Point(16, 112);
			this.defaultCheck.Name = "defaultCheck";
			this.defaultCheck.Size = new System.Drawing.Size(330, 28);
			this.defaultCheck.TabIndex = 3;
			this.defaultCheck.Text = "Save as default";
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cancel.Location = new System.Drawing.Point(185, 152);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 32);
			this.cancel.TabIndex = 5;
			this.cancel.Text = "Cancel";
			// 
			// ok
			// 
			this.ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ok.Location = new System.Drawing.Point(97, 152);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(80, 32);
			this.ok.TabIndex = 4;
			this.ok.Text = "OK";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// Form3
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(362, 192);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancel,
																		  this.ok,
																		  this.defaultCheck,
																		  this.align90,
																		  this.align80,
																		  this.alignFull});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form3";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Screenshot Alignment";
			this.ResumeLayout(false);

		}
		#endregion

		private void ok_Click(object sender, System.EventArgs e)
		{
			if (alignFull.Checked)
				newPrefsScreenAlign = 0;
			else if (align80.Checked)
				newPrefsScreenAlign = 1;
			else
				newPrefsScreenAlign = 2;
			saveAsDefault = defaultCheck.Checked;
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
