/*
 * Hosts a wizard panel that lists licenses as tree nodes, each tagged with a TreeLicense, and lets
 * the user cycle a toggleable node's chosen state by clicking just left of its label. A mouse-down
 * records whether the click was a double-click, and the expand/collapse handler reads that flag so
 * a double-click toggles state without folding the node. After each click, UpdateAllNodes resets
 * displayed states and walks the tree again. TreeHasChanged then compares displayed states against
 * original ones. A Label subclass draws with a transparent background.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Collections.Generic;
namespace LicenseWizard
{
  public partial class ConfigNetLicsPanel : LicenseWizardPanel
  {
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.GroupBox groupKey;
    private System.Windows.Forms.TreeView treeLicenses;
    private System.Windows.Forms.RichTextBox richNoLicenses;
    private System.Windows.Forms.CheckBox checkExpandReseller;
    private System.Windows.Forms.ImageList keyImageList;
    private System.Windows.Forms.ListView keyListView;
    private System.Windows.Forms.PictureBox reservedIcon;
    private System.Windows.Forms.PictureBox optionalIcon;
    private System.Windows.Forms.Label reservedLabel;
    private System.Windows.Forms.Label optionalLabel;

    private unsafe LicenseWizardHelper* m_pHelper;
    private System.ComponentModel.IContainer components;
    private LicenseWizardHelperManaged m_pHelperManaged;
    private bool m_doubleClick;
    private System.Drawing.Size m_sizeCheck;
    private unsafe CLicenseProfile* m_pProfileManager;
    private List<TreeLicense> m_pTreeLicenses;
    private unsafe CLicenseList* m_pOtherProductLicenses;
    unsafe private CString* m_pDisplayedServer;
    bool m_bRefreshTree;
    private ClsProduct m_product;
    /// <summary>
    /// Stores the native helper and profile pointers as given; if building the controls or Init
    /// throws, the base control is disposed before the exception is rethrown.
    /// </summary>
    public unsafe ConfigNetLicsPanel(LicenseWizardHelper* helper, LicenseWizardHelperManaged helperManaged, CLicenseProfile* profileManager, ClsProduct product)
    {
      m_pHelper = helper;
      m_pHelperManaged = helperManaged;
      m_doubleClick = false;
      m_pProfileManager = profileManager;
      m_pTreeLicenses = null;
      m_pDisplayedServer = null;
      m_bRefreshTree = true;
      m_product = product;
      try
      {
        InitializeComponent();
        Init();
      }
      catch
      {
        base.Dispose(true);
        throw;
      }

    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
      this.groupKey = new System.Windows.Forms.GroupBox();
      this.treeLicenses = new System.Windows.Forms.TreeView();
      this.richNoLicenses = new System.Windows.Forms.RichTextBox();
      this.checkExpandReseller = new System.Windows.Forms.CheckBox();
      this.keyImageList = new System.Windows.Forms.ImageList(this.components);
      this.keyListView = new System.Windows.Forms.ListView();
      this.reservedIcon = new System.Windows.Forms.PictureBox();
      this.optionalIcon = new System.Windows.Forms.PictureBox();
      this.reservedLabel = new System.Windows.Forms.Label();
      this.optionalLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
      this.groupKey.SuspendLayout();
      this.SuspendLayout();
      //
      // errorProvider1
      //
      this.errorProvider1.ContainerControl = this;
      //
      // groupKey
      //
      this.groupKey.Controls.Add(this.reservedIcon);
      this.groupKey.Controls.Add(this.optionalIcon);
      this.groupKey.Controls.Add(this.reservedLabel);
      this.groupKey.Controls.Add(this.optionalLabel);
      this.groupKey.Location = new System.Drawing.Point(275, 0);
      this.groupKey.Name = "groupKey";
      this.groupKey.Size = new System.Drawing.Size(98, 91);
      this.groupKey.TabIndex = 2;
      this.groupKey.TabStop = false;
      this.groupKey.Text = " Key ";
      //
      // treeLicenses
      //
      this.treeLicenses.BackColor = System.Drawing.SystemColors.Control;
      this.treeLicenses.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.treeLicenses.Location = new System.Drawing.Point(0, 0);
      this.treeLicenses.Name = "treeLicenses";
      this.treeLicenses.Size = new System.Drawing.Size(400, 214);
      this.treeLicenses.TabIndex = 3;
      this.treeLicenses.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeLicenses_BeforeExpandCollapse);
      this.treeLicenses.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeLicenses_BeforeExpandCollapse);
      this.treeLicenses.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeLicenses_BeforeSelect);
      this.treeLicenses.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeLicenses_NodeMouseClick);
      this.treeLicenses.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeLicenses_NodeMouseClick);
      this.treeLicenses.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeLicenses_MouseDown);
      //
      // richNoLicenses
      //
      this.richNoLicenses.BackColor = System.Drawing.SystemColors.Control;
      this.richNoLicenses.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.richNoLicenses.Location = new System.Drawing.Point(1, 0);
      this.richNoLicenses.Name = "richNoLicenses";
      this.richNoLicenses.Size = new System.Drawing.Size(263, 67);
      this.richNoLicenses.TabIndex = 4;
      this.richNoLicenses.Text = "";
      //
      // checkExpandReseller
      //
      this.checkExpandReseller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.checkExpandReseller.AutoSize = true;
      this.checkExpandReseller.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      this.checkExpandReseller.Location = new System.Drawing.Point(4, 219);
      this.checkExpandReseller.Name = "checkExpandReseller";
      this.checkExpandReseller.Size = new System.Drawing.Size(306, 17);
      this.checkExpandReseller.TabIndex = 5;
      this.checkExpandReseller.Text = "Expanded Reseller Licenses (* expanded license)";
      this.checkExpandReseller.UseVisualStyleBackColor = true;
      this.checkExpandReseller.CheckedChanged += new System.EventHandler(this.checkExpandReseller_CheckedChanged);
      //
      // keyListView
      //
      this.keyListView.HideSelection = false;
      this.keyListView.Location = new System.Drawing.Point(5, 5);
      this.keyListView.Name = "keyListView";
      this.keyListView.Size = new System.Drawing.Size(93, 86);
      this.keyListView.TabStop = false;
      this.keyListView.UseCompatibleStateImageBehavior = false;
      //
      // imageList
      //
      this.keyImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
      this.keyImageList.ImageSize = new System.Drawing.Size(16, 16);
      this.keyImageList.TransparentColor = System.Drawing.Color.Transparent;
      //
      // reservedIcon
      //
      this.reservedIcon.Location = new System.Drawing.Point(6, 19);
      this.reservedIcon.Name = "reservedIcon";
      this.reservedIcon.Size = new System.Drawing.Size(16, 16);
      this.reservedIcon.TabIndex = 51;
      this.reservedIcon.TabStop = false;
      //
      // optionalIcon
      //
      this.optionalIcon.Location = new System.Drawing.Point(6, 42);
      this.optionalIcon.Name = "optionalIcon";
      this.optionalIcon.Size = new System.Drawing.Size(16, 16);
      this.optionalIcon.TabIndex = 50;
      this.optionalIcon.TabStop = false;
      //
      // reservedLabel
      //
      this.reservedLabel.AutoSize = true;
      this.reservedLabel.Location = new System.Drawing.Point(20, 19);
      this.reservedLabel.Name = "reservedLabel";
      this.reservedLabel.Size = new System.Drawing.Size(35, 13);
      this.reservedLabel.TabIndex = 51;
      this.reservedLabel.Text = "= Reserved";
      //
      // optionalLabel
      //
      this.optionalLabel.AutoSize = true;
      this.optionalLabel.Location = new System.Drawing.Point(20, 42);
      this.optionalLabel.Name = "optionalLabel";
      this.optionalLabel.Size = new System.Drawing.Size(35, 13);
      this.optionalLabel.TabIndex = 51;
      this.optionalLabel.Text = "= Optional";
      //
      // ConfigNetLicsPanel
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add(this.richNoLicenses);
      this.Controls.Add(this.groupKey);
      this.Controls.Add(this.treeLicenses);
      this.Controls.Add(this.checkExpandReseller);
      this.Name = "ConfigNetLicsPanel";
      this.Size = new System.Drawing.Size(400, 239);
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
      this.groupKey.ResumeLayout(false);
      this.groupKey.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
    /// <summary>
    /// Left click advances chosenState 0→1→2→0, and right click resets it to 0. Under a parent
    /// whose state is 2, a result of 1 becomes 2, so 0 jumps straight to 2. Grayed or
    /// non-toggleable nodes are ignored.
    /// </summary>
    private unsafe void treeLicenses_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
    {
       TreeLicense pLi = e.Node.Tag as TreeLicense;
      if (pLi != null)
      {
        int rightBorder;

        if (e.Node.ForeColor != System.Drawing.SystemColors.GrayText && pLi.toggleable == true)
        {
           // The hit area starts at the node's left edge minus the check width minus 2. For
           // example, Left 40 and width 13 give a border of 25, so any X of 25 or more toggles.
           rightBorder = -2 - m_sizeCheck.Width;

          rightBorder += e.Node.Bounds.Left;

          if (e.X >= rightBorder)
          {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
              pLi.chosenState = (pLi.chosenState + 1) % 3;
              if ((e.Node.Parent != null) && (((TreeLicense)(e.Node.Parent.Tag)).chosenState == 2)) // 2== my reseller license
              {
                if (pLi.chosenState == 1)  // 1== not my reseller license
                  pLi.chosenState = 2; // 2== my reseller licences
              }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
              pLi.chosenState = 0;

          }
 
          // Runs for every click on an eligible node, even one outside the hit area.
          UpdateAllNodes();
           
        }

      }
    }

    private unsafe void treeLicenses_BeforeExpandCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
      // Set from the latest mouse-down, so a double-click never expands or collapses the node it
      // toggles.
      e.Cancel = m_doubleClick;
    }

    private unsafe void treeLicenses_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      m_doubleClick = (e.Clicks > 1);
    }

    private unsafe void treeLicenses_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
      // Only nodes that carry a tag and are not drawn in GrayText can be selected.
      if ((e.Node.ForeColor != System.Drawing.SystemColors.GrayText) && (e.Node.Tag != null))
        e.Cancel = false;
      else
        e.Cancel = true;
    }

    private unsafe void UpdateAllNodes()
    {
      // m_pTreeLicenses must be filled by now, since foreach over null throws.
      foreach (TreeLicense pLi in m_pTreeLicenses)
      {
        if (pLi.inTree && pLi.toggleable)
          pLi.displayedState = LicenseState.unchecked1;
      }
      UpdateChildNodes(treeLicenses.Nodes);
    }
    public unsafe bool TreeHasChanged()
    {
      // Returns true at the first entry whose displayed state differs from its original state.
      foreach (TreeLicense pLi in m_pTreeLicenses)
      {
        if (pLi.displayedState != pLi.originalState)
          return true;
      }

      return false;

    }
    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      // The finally block runs base.Dispose(true) even if ReleaseResources throws. The return
      // skips the later call, so the base is disposed only once.
      if (disposing)
      {
        try
        {
          ReleaseResources();
          return;
        }
        finally
        {
          base.Dispose(true);
        }

      }
      base.Dispose(disposing);
    }
  }
  /// <summary>
  /// This class is used to draw Labels with a transparent background.
  /// </summary>
  class TransparentLabel : Label
  {
    public TransparentLabel(int left, int top, int width, int height)
    {
      bool initialized = false;
      try
      {
        // Opaque stops the background from being painted, which pairs with the transparent
        // extended style set in CreateParams.
        SetStyle(ControlStyles.Opaque, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        Left = left;
        Top = top;
        Width = width;
        Height = height;
        initialized = true;
      }
      finally
      {
        // Disposes the half-built label if any setup step threw.
        if (!initialized)
          Dispose(true);
      }
    }

    protected override CreateParams CreateParams
    {
      get
      {
        CreateParams pc = base.CreateParams;

        // enable transparency (WS_EX_TRANSPARENT)
        pc.ExStyle |= 0x020;
        return pc;

      }
    }
  }
}
