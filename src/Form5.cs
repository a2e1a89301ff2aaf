using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SimpleNotesAndScreenshots
{
	/// <summary>
	/// File > Preferences: the colour scheme and the notes font
	/// </summary>
	public class Form5 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button screenButton;
		private System.Windows.Forms.Button splitterButton;
		private System.Windows.Forms.Button textBackButton;
		private System.Windows.Forms.Button textForeButton;
		private System.Windows.Forms.Button fontButton;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.Button cancel;
		private System.Windows.Forms.Button ok;

		public Color newScreenColor;
		public Color newSplitterColor;
		public Color newTextBackColor;
		public Color newTextForeColor;
		public Font newTextFont;
		private System.ComponentModel.Container components = null;

		public Form5(Color screen, Color splitter, Color textBack, Color textFore, Font textFont)
		{
			InitializeComponent();
			DialogResult = DialogResult.Cancel;
			showColor(screenButton, newScreenColor = screen);
			showColor(splitterButton, newSplitterColor = splitter);
			showColor(textBackButton, newTextBackColor = textBack);
			showColor(textForeButton, newTextForeColor = textFore);
			newTextFont = textFont;
			fontButton.Text = "Notes Font: " + textFont.Name + ", " + textFont.SizeInPoints;
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing && components!=null) components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.screenButton = new System.Windows.Forms.Button();
			this.splitterButton = new System.Windows.Forms.Button();
			this.textBackButton = new System.Windows.Forms.Button();
			this.textForeButton = new System.Windows.Forms.Button();
			this.fontButton = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.cancel = new System.Windows.Forms.Button();
			this.ok = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// screenButton
			// 
			this.screenButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.screenButton.Location = new System.Drawing.Point(8, 8);
			this.screenButton.Name = "screenButton";
			this.screenButton.Size = new System.Drawing.Size(330, 32);
			this.screenButton.TabIndex = 0;
			this.screenButton.Text = "Screen Background Color...";
			this.screenButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// splitterButton
			// 
			this.splitterButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.splitterButton.Location = new System.Drawing.Point(8, 48);
			this.splitterButton.Name = "splitterButton";
			this.splitterButton.Size = new System.Drawing.Size(330, 32);
			this.splitterButton.TabIndex = 1;
			this.splitterButton.Text = "Splitter Color...";
			this.splitterButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// textBackButton
			// 
			this.textBackButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textBackButton.Location = new System.Drawing.Point(8, 88);
			this.textBackButton.Name = "textBackButton";
			this.textBackButton.Size = new System.Drawing.Size(330, 32);
			this.textBackButton.TabIndex = 2;
			this.textBackButton.Text = "Notes Background Color...";
			this.textBackButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// textForeButton
			// 
			this.textForeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.textForeButton.Location = new System.Drawing.Point(8, 128);
			this.textForeButton.Name = "textForeButton";
			this.textForeButton.Size = new System.Drawing.Size(330, 32);
			this.textForeButton.TabIndex = 3;
			this.textForeButton.Text = "Notes Text Color...";
			this.textForeButton.Click += new System.EventHandler(this.colorButton_Click);
			// 
			// fontButton
			// 
			this.fontButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.fontButton.Location = new System.Drawing.Point(8, 168);
			this.fontButton.Name = "fontButton";
			this.fontButton.Size = new System.Drawing.Size(330, 32);
			this.fontButton.TabIndex = 4;
			this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
			// 
			// cancel
			// 
			this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cancel.Location = new System.Drawing.Point(177, 216);
			this.cancel.Name = "cancel";
			this.cancel.Size = new System.Drawing.Size(80, 32);
			this.cancel.TabIndex = 6;
			this.cancel.Text = "Cancel";
			// 
			// ok
			// 
			this.ok.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ok.Location = new System.Drawing.Point(89, 216);
			this.ok.Name = "ok";
			this.ok.Size = new System.Drawing.Size(80, 32);
			this.ok.TabIndex = 5;
			this.ok.Text = "OK";
			this.ok.Click += new System.EventHandler(this.ok_Click);
			// 
			// Form5
			// 
			this.AcceptButton = this.ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancel;
			this.ClientSize = new System.Drawing.Size(346, 256);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.cancel,
																		  this.ok,
																		  this.fontButton,
																		  this.textForeButton,
																		  this.textBackButton,
																		  this.splitterButton,
																		  this.screenButton});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form5";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "BIRD Color Scheme";
			this.ResumeLayout(false);

		}
		#endregion

		// The button shows its colour, with its text readable on it
		private void showColor(Button b, Color c)
		{
			b.BackColor = c;
			b.ForeColor = (c.GetBrightness() < 0.5f) ? Color.White : Color.Black;
		}

		private void colorButton_Click(object sender, System.EventArgs e)
		{
			Button picked = (Button)sender;
			colorDialog1.Color = picked.BackColor;
			if (colorDialog1.ShowDialog(this) == DialogResult.OK)
				showColor(picked, colorDialog1.Color);
		}

		private void fontButton_Click(object sender, System.EventArgs e)
		{
			fontDialog1.Font = newTextFont;
			if (fontDialog1.ShowDialog(this) == DialogResult.OK)
			{
				newTextFont = fontDialog1.Font;
				fontButton.Text = "Notes Font: " + newTextFont.Name + ", " + newTextFont.SizeInPoints;
			}
		}

		private void ok_Click(object sender, System.EventArgs e)
		{
			newScreenColor = screenButton.BackColor;
			newSplitterColor = splitterButton.BackColor;
			newTextBackColor = textBackButton.BackColor;
			newTextForeColor = textForeButton.BackColor;
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
