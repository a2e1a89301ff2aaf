using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SimpleNotesAndScreenshots
{
	/// <summary>
	/// Ink > Ink Settings: pen and highlighter thickness (the highlighter's in whole numbers)
	/// </summary>
	public class Form4 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label inkLabel;
		private System.Windows.Forms.Label highlightLabel;
		private System.Windows.Forms.NumericUpDown inkThickness;
		private System.Windows.Forms.NumericUpDown highlightThickness;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button ok;

		public Single newPrefsInkThickness;
		public Single newPrefsHighlightThickness;
		private System.ComponentModel.Container components = null;

		public Form4(Single inkThickness, Single highlightThickness)
		{
			InitializeComponent();
			DialogResult = DialogResult.Cancel;
			this.inkThickness.Value = (decimal)inkThickness;
			this.highlightThickness.Value = (decimal)highlightThickness;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components!=null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.inkLabel = new System.Windows.Forms.Label();
			this.highlightLabel = new System.Windows.Forms.Label();
			this.inkThickness = new System.Windows.Forms.NumericUpDown();
			this.highlightThickness = new System.Windows.Forms.NumericUpDown();
			this.cancel = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.inkThickness)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.highlightThickness)).BeginInit();
			this.SuspendLayout();
			// 
			// inkLabel
			// 
			this.inkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inkLabel.Location = new System.Drawing.Point(8, 12);
			this.inkLabel.Name = "inkLabel";
			this.inkLabel.Size = new System.Drawing.Size(200, 24);
			this.inkLabel.TabIndex = 0;
			this.inkLabel.Text = "Pen thickness:";
			// 
			// highlightLabel
			// 
			this.highlightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.highlightLabel.Location = new System.Drawing.Point(8, 48);
			this.highlightLabel.Name = "highlightLabel";
			this.highlightLabel.Size = new System.Drawing.Size(200, 24);
			this.highlightLabel.TabIndex = 2;
			this.highlightLabel.Text = "Highlighter thickness:";
			// 
			// inkThickness
			// 
			this.inkThickness.DecimalPlaces = 1;
			this.inkThickness.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.inkThickness.Increment = new decimal(new int[] {5, 0, 0, 65536});
			this.inkThickness.Location = new System.Drawing.Point(216, 8);
			this.inkThickness.Maximum = new decimal(new int[] {20, 0, 0, 0});
			this.inkThickness.Minimum = new decimal(new int[] {1, 0, 0, 65536});
			this.inkThickness.Name = "inkThickness";
			this.inkThickness.Size = new System.Drawing.Size(80, 26);
			this.inkThickness.TabIndex = 1;
			// 
			// highlightThickness
			// 
			this.highlightThickness.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.highlightThickness.Location = new System.Drawing.Point(216, 44);
			this.highlightThickness.Maximum = new decimal(new int[] {20, 0, 0, 0});
			this.highlightThickness.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.highlightThickness.Name = "highlightThickness";
			this.highlightThickness.Size = new System.Drawing.Size(80, 26);
			this.highlightThickness.TabIndex = 3;
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cancel.Location = new System.Drawing.Point(156, 88);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 32);
			this.cancel.TabIndex = 5;
			this.cancel.Text = "Cancel";
			// 
			// ok
			// 
			this.ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ok.Location = new System.Drawing.Point(68, 88);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(80, 32);
			this.ok.TabIndex = 4;
			this.ok.Text = "OK";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// Form4
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(304, 128);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancel,
																		  this.ok,
																		  this.highlightThickness,
																		  this.inkThickness,
																		  this.highlightLabel,
																		  this.inkLabel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form4";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Ink Settings";
			((System.ComponentModel.ISupportInitialize)(this.inkThickness)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.highlightThickness)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ok_Click(object sender, System.EventArgs e)
		{
			newPrefsInkThickness = (Single)inkThickness.Value;
			newPrefsHighlightThickness = (Single)highlightThickness.Value;
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
