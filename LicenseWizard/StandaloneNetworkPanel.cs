/*
 * Offers a choice between a standalone and a network license. Each button writes the license type
 * into the native wizard data through the shared helper pointer. It then asks the managed helper
 * to switch page: standalone goes to the standalone-key page and network to the connect-to-server
 * page.
 */
using Interop;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public partial class StandaloneNetworkPanel : LicenseWizardPanel
{
  private IContainer components;
  private Button buttonNetwork;
  private Button buttonStandalone;
  private unsafe LicenseWizardHelper* m_pHelper;
  private LicenseWizardHelperManaged m_pHelperManaged;
  private bool m_AllowEvents;

  /// <summary>
  /// Init runs after InitializeComponent, so it can rely on the buttons existing. If either throws,
  /// initialized stays false and the base control is disposed.
  /// </summary>
  public unsafe StandaloneNetworkPanel(
    LicenseWizardHelper* helper,
    LicenseWizardHelperManaged helperManaged)
  {
    this.m_pHelper = helper;
    this.m_pHelperManaged = helperManaged;
    this.m_AllowEvents = false;
    bool initialized = false;
    try
    {
      this.InitializeComponent();
      this.Init();
      initialized = true;
    }
    finally
    {
      if (!initialized)
        base.Dispose(true);
    }
  }

  [HandleProcessCorruptedStateExceptions]
  protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
  {
    if (disposing)
    {
      try
      {
        if (this.components != null)
          this.components.Dispose();
      }
      finally
      {
        base.Dispose(disposing);
      }
    }
    else
      base.Dispose(false);
  }

  private void InitializeComponent()
  {
    this.buttonNetwork = new Button();
    this.buttonStandalone = new Button();
    this.SuspendLayout();
    this.buttonNetwork.FlatStyle = FlatStyle.Flat;
    this.buttonNetwork.Location = new Point(135, 94);
    this.buttonNetwork.Name = "buttonNetwork";
    this.buttonNetwork.Size = new Size(125, 23);
    this.buttonNetwork.TabIndex = 2;
    this.buttonNetwork.Text = "Network";
    this.buttonNetwork.UseVisualStyleBackColor = true;
    this.buttonNetwork.Click += new EventHandler(this.buttonNetwork_Click);
    this.buttonStandalone.FlatStyle = FlatStyle.Flat;
    this.buttonStandalone.Location = new Point(135, 47);
    this.buttonStandalone.Name = "buttonStandalone";
    this.buttonStandalone.Size = new Size(125, 23);
    this.buttonStandalone.TabIndex = 1;
    this.buttonStandalone.Text = "Standalone";
    this.buttonStandalone.UseVisualStyleBackColor = true;
    this.buttonStandalone.Click += new EventHandler(this.buttonStandalone_Click);
    this.AutoScaleDimensions = new SizeF(6f, 13f);
    this.AutoScaleMode = AutoScaleMode.Font;
    this.Controls.Add(this.buttonNetwork);
    this.Controls.Add(this.buttonStandalone);
    this.Name = "LicInstall2Opt0";
    this.Size = new Size(400, 239);
    this.ResumeLayout(false);
  }

  /// <summary>
  /// The license type is stored before the page switch, and GC.KeepAlive keeps the panel reachable
  /// through the native call.
  /// </summary>
  private unsafe void buttonStandalone_Click(object sender, EventArgs e)
  {
    LicenseWizardData.SetLicenseType((LicenseWizardData*) this.m_pHelper, (LicenseWizardData.LICENSE_TYPE) LicenseWizardData.eLocal);
    this.m_pHelperManaged.SetPage(LicenseWizardHelperManaged.PAGES.SWITCH_STANDALONE_KEY);
    GC.KeepAlive(this);
  }

  private unsafe void buttonNetwork_Click(object sender, EventArgs e)
  {
    LicenseWizardData.SetLicenseType((LicenseWizardData*) this.m_pHelper, (LicenseWizardData.LICENSE_TYPE) LicenseWizardData.eNetwork);
    this.m_pHelperManaged.SetPage(LicenseWizardHelperManaged.PAGES.CONNECT_TO_SERVER);
    GC.KeepAlive(this);
  }
}
