/*
 * A user control holding one digit-only text box for a server code, kept in a one-element array so
 * every per-box loop runs once. Key presses go through HandleTextBox, which sends Ctrl+V into
 * SetServerCode and Ctrl+C out through GetServerCode, and lets ServerCodeHelper accept or reject
 * other keys. TextChanged then empties the box if any non-digit got in. Init must run before any
 * member that indexes m_textBoxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseWizard
{
	/// <summary>
	/// Summary description for NumericTextBox.
	/// </summary>
	public class NumericTextBox : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TextBox textBox1;
		

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		private string m_servercode;
		
		private ServerCodeHelper m_serverCodeHelper = new ServerCodeHelper();

		TextBox[] m_textBoxes;
		
		System.Boolean m_readOnly=false;

		public NumericTextBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Init();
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
		private void InitializeComponent()
		{
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.MaxLength = 7;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(226, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// NumericTextBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBox1);
			this.Name = "NumericTextBox";
			this.Size = new System.Drawing.Size(248, 30);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public void Clear()
		{
			for(int i=0;i<1;i++)
			{
				m_textBoxes[i].Text = "";
			}
		}

		/// <summary>
		/// Strips non-digits and fills the box only when exactly seven remain, e.g. "123-4567"
		/// becomes "1234567" while "12345" leaves the box unchanged; ignored while read-only.
		/// </summary>
		public void SetServerCode(string servercode)
		{
			if(!m_readOnly)
			{
				string serverCodeLocal = "";
			
				for(int j = 0;j<servercode.Length;j++)
				{
					char c = servercode[j];
					if(c >= '0' && c <= '9')
					{
						serverCodeLocal += c;
					}
				}

				if(serverCodeLocal.Length == 7)
				{
					for(int i=0;i<1;i++)
					{
						m_textBoxes[i].Text = serverCodeLocal.Substring(i*7,7);
					}
				}
			}
		}

		/// <summary>
		/// Needs at least six characters, e.g. "123456" is returned as is but "12345" gives "".
		/// </summary>
		public string GetServerCode()
		{
			string serverCode = "";
			
			for(int i=0;i<1;i++)
			{
				if(m_textBoxes[i].Text.Length >= 6)
				{
					serverCode += m_textBoxes[i].Text;
				}
				else
				{
					return "";
				}
			}

			return serverCode;
		}

		public string GetServerCodeInternal()
		{
			return m_textBoxes[0].Text;
		}

		public void ReadOnly(bool @readonly)
		{
			m_readOnly = @readonly;
			
			for(int i=0;i < 1;i++)
			{
				this.m_textBoxes[i].ReadOnly = @readonly;
				if(@readonly)
				{
					this.m_textBoxes[i].BackColor = SystemColors.InactiveCaption;
				}
				else
				{
					this.m_textBoxes[i].BackColor = SystemColors.Window;
				}
			}
		}


		private void Init()
		{
			m_textBoxes = new TextBox[1];
			m_textBoxes[0] = textBox1;
		}


		private void StartTextBox(TextBox textbox, string pressedChar)
		{
			if (pressedChar != "")
			{
				textbox.Text = pressedChar;
				MoveCursorToEnd(textbox);
			}
		}
		/// <summary>
		/// Drops the last character of a full box so editing continues there.
		/// </summary>
		private void EndTextBox(TextBox textbox)
		{
			if (textbox.Text.Length == 7)
			{
				textbox.Text = textbox.Text.Substring(0, 6);
			}
			MoveCursorToEnd(textbox);
		}


		private void HandleTextBox(int index, KeyPressEventArgs e)
		{
			bool bBAckSpace = true;

			LicenseUIKeys keys = new LicenseUIKeys();

			if(e.KeyChar == 22) // Ctl + V
			{
				string clipboard = LicenseWizardHelperManaged.GetClipboard();
					
				SetServerCode(clipboard);
				return;
			}
			if(e.KeyChar == 3) // Ctl + C
			{
				LicenseWizardHelperManaged.PutClipboard(GetServerCode());
				return;
			}

			// A full box hands the key to the next box, and a backspace in an empty box trims the
			// previous one; with one box neither index check passes. Rejected keys are marked
			// handled so the box never gets them.
			if (m_serverCodeHelper.GetNumericKeyPress(keys, e))
			{
				int length = m_textBoxes[index].Text.Length;
				if (length == 7)
				{
					if (index + 1 < 1)
					{
						StartTextBox(m_textBoxes[index + 1], keys.numericKey);
					}
				}
				else if ((length == 0) && (keys.backSpace == bBAckSpace))
				{
					if (index > 0)
					{
						EndTextBox(m_textBoxes[index - 1]);
					}
				}
			}
			else
			{
			  e.Handled = true;
			}
		}


		private void MoveCursorToEnd(TextBox textbox) 
		{
			textbox.Focus();
			int length = textbox.Text.Length;
			textbox.SelectionStart = length;
			textbox.SelectionLength = 0;
		}
		
		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			HandleTextBox(0, e);
		}

		/// <summary>
		/// Clears the whole text on the first non-digit, e.g. "12a" leaves an empty box.
		/// </summary>
		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			for(int i = 0;i<textBox1.Text.Length;i++)
			{
				char c=textBox1.Text[i];
				if(!Char.IsDigit(c))
				{
					textBox1.Text = "";
					return;
				}
			}
		}
	}
}
