using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlbumMaker
{
	/// <summary>
	/// Asks for the album bitrate when it can be neither read from the first track nor measured.
	/// </summary>
	public class InputBitrate : System.Windows.Forms.Form
	{
        /// <summary>
        /// Index of the chosen rate in the list given to the constructor. update_Auto reads it
        /// after the dialog closes.
        /// </summary>
        public static int iBitrate;

		private System.Windows.Forms.Label lblBitrate;
		private System.Windows.Forms.ComboBox cboBitrates;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		public InputBitrate(string[] strBitrates)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The last choice is offered first.
            cboBitrates.Items.AddRange(strBitrates);
            cboBitrates.SelectedIndex = iBitrate;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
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
		private void InitializeComponent()
		{
			this.lblBitrate = new System.Windows.Forms.Label();
			this.cboBitrates = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblBitrate
			// 
			this.lblBitrate.Location = new System.Drawing.Point(8, 8);
			this.lblBitrate.Name = "lblBitrate";
			this.lblBitrate.Size = new System.Drawing.Size(224, 32);
			this.lblBitrate.TabIndex = 0;
			this.lblBitrate.Text = "The bitrate could not be read, please choose the album bitrate";
			// 
			// cboBitrates
			// 
			this.cboBitrates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboBitrates.Location = new System.Drawing.Point(8, 48);
			this.cboBitrates.Name = "cboBitrates";
			this.cboBitrates.Size = new System.Drawing.Size(120, 21);
			this.cboBitrates.TabIndex = 1;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 47);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// InputBitrate
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 80);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.cboBitrates);
			this.Controls.Add(this.lblBitrate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBitrate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Album Bitrate";
			this.ResumeLayout(false);

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			iBitrate = cboBitrates.SelectedIndex;
			this.Close();
		}
	}
}
