using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using LicenseSystem;

namespace LicenseWizard
{
	/// <summary>
	/// Managed side of the native helper: the pages and buttons the panels ask the form for,
	/// through delegates the form sets, and the data tables built from the helper's search results.
	/// </summary>
	public unsafe class LicenseWizardHelperManaged
	{
		public enum PAGES
		{
			BACK,
			CONNECT_OPTION,
			CONNECT_TO_SERVER,
			SWITCH_STANDALONE_KEY,
			SELECT_PROFILE,
			CONFIGURE_PROFILE,
			INSTALL_STANDALONE,
			MANUAL_INSTALL_OPTIONS,
			INSTALL_FROM_FILE,
			UPDATE_FROM_INTERNET,
			FIX_PROBLEM
		}

		public enum BUTTONS
		{
			BUTTON2,
			BUTTON3,
			BUTTON4,
			BUTTON5
		}

		public delegate void DelEnableButton(BUTTONS button, bool enable);

		public delegate void DelDefaultButton(BUTTONS button);

		public delegate void DelSetPage(PAGES page);

		public DelEnableButton m_delegateEnableButton;

		public DelDefaultButton m_delegateDefaultButton;

		public DelSetPage m_delegateSetPage;

		private LicenseWizardHelper* m_pHelper;

		private Form m_form;

		public LicenseWizardHelperManaged(LicenseWizardHelper* helper)
		{
			m_pHelper = helper;
		}

		public void EnableButton(BUTTONS button, bool enable)
		{
			Module1.EnableButton(this, button, enable);
		}

		public void SetDefaultButton(BUTTONS button)
		{
			Module1.SetDefaultButton(this, button);
		}

		public void SetPage(PAGES page)
		{
			Module1.SetPage(this, page);
		}

		public void RegisterForm(Form form)
		{
			m_form = form;
		}

		/// <summary>
		/// Clears the box on the UI thread of the registered form.
		/// </summary>
		public void ClearText(RichTextBox richTextBox)
		{
			if (m_form != null && m_form.InvokeRequired)
			{
				m_form.BeginInvoke(new Action<RichTextBox>(Module1.ClearRichText), richTextBox);
			}
			else
			{
				Module1.ClearRichText(richTextBox);
			}
		}

		/// <summary>
		/// One "Name" row per entry of the helper's last search: the USB keys for
		/// CONNECTION_TYPE_PROGRAM, the licence servers for CONNECTION_TYPE_NETWORK. With
		/// addDefined the servers the user defined by name are added.
		/// </summary>
		public DataTable CreateServerDataTable(bool addDefined, CONNECTION_TYPE type)
		{
			DataTable table = new DataTable("Servers");
			table.Columns.Add("Name", typeof(string));
			if (type == CONNECTION_TYPE.CONNECTION_TYPE_PROGRAM)
			{
				List<UsbKey> keys = Module1.GetObject<List<UsbKey>>(&m_pHelper->m_keys);
				if (keys != null)
				{
					foreach (UsbKey key in keys)
					{
						table.Rows.Add(key.Name);
					}
				}
			}
			else
			{
				AddRows(table, Module1.GetObject<List<string>>(&m_pHelper->m_servers));
			}
			if (addDefined)
			{
				AddRows(table, Module1.GetObject<List<string>>(&m_pHelper->m_definedServers));
			}
			return table;
		}

		private static void AddRows(DataTable table, List<string> names)
		{
			if (names == null)
			{
				return;
			}
			foreach (string name in names)
			{
				if (table.Select("Name = '" + name.Replace("'", "''") + "'").Length == 0)
				{
					table.Rows.Add(name);
				}
			}
		}

		public void SetDataSource(ComboBox comboBox, DataTable table)
		{
			comboBox.DisplayMember = "Name";
			comboBox.ValueMember = "Name";
			comboBox.DataSource = table;
		}

		/// <summary>
		/// Scales a size given at 96 DPI to the screen's DPI, rounding up.
		/// </summary>
		public static Size DPIScaling(Size size)
		{
			float dpi;
			using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
			{
				dpi = graphics.DpiX;
			}
			return new Size((int)Math.Ceiling(size.Width * dpi / 96f), (int)Math.Ceiling(size.Height * dpi / 96f));
		}

		public static string GetClipboard()
		{
			if (!Clipboard.ContainsText())
			{
				return "";
			}
			return Clipboard.GetText();
		}

		public static void PutClipboard(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				Clipboard.Clear();
			}
			else
			{
				Clipboard.SetText(text);
			}
		}
	}
}
