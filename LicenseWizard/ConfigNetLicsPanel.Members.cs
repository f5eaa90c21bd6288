using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LicenseSystem;

namespace LicenseWizard
{
  public partial class ConfigNetLicsPanel
  {
    private static readonly string[] s_stateText = { "", "  [taken]", "  [my reseller]" };

    private unsafe void Init()
    {
      m_pTreeLicenses = new List<TreeLicense>();
      // Missing art: blank placeholders for the state images (not taken, taken, taken as my
      // reseller licence), shared by the key's icons. The check hit area is one image wide.
      for (int i = 0; i < 3; i++)
        keyImageList.Images.Add(new Bitmap(keyImageList.ImageSize.Width, keyImageList.ImageSize.Height));
      treeLicenses.StateImageList = keyImageList;
      reservedIcon.Image = keyImageList.Images[1];
      optionalIcon.Image = keyImageList.Images[2];
      m_sizeCheck = keyImageList.ImageSize;
    }

    public override void OnShowPanel()
    {
      m_bRefreshTree = true;
      FillTree();
    }

    private void checkExpandReseller_CheckedChanged(object sender, System.EventArgs e)
    {
      FillTree();
    }

    /// <summary>
    /// The licences of the profile's server in the states the profile saved. A licence whose
    /// server has none left is not toggleable (grayed).
    /// </summary>
    private unsafe void LoadLicenses()
    {
      Dictionary<string, int> saved = Module1.GetObject<Dictionary<string, int>>(&m_pProfileManager->m_licenses);
      List<NetworkLicense> licenses = LocalLicenseSystem.Licenses(Module1.GetEntry(&m_pProfileManager->m_server));
      m_pTreeLicenses.Clear();
      foreach (NetworkLicense license in licenses)
      {
        TreeLicense pLi = new TreeLicense();
        pLi.code = license.Code;
        pLi.name = license.Name + " (" + license.Count + ")";
        pLi.parent = licenses.Exists(other => other.Code == license.Parent) ? license.Parent : "";
        pLi.toggleable = license.Count > 0;
        if (saved != null)
          saved.TryGetValue(license.Code, out pLi.chosenState);
        pLi.displayedState = (LicenseState)pLi.chosenState;
        pLi.originalState = pLi.displayedState;
        m_pTreeLicenses.Add(pLi);
      }
    }

    /// <summary>
    /// One node per licence; licences expanded from a reseller licence sit under it, shown only
    /// while the reseller box is checked. The "no licences" text replaces an empty tree.
    /// </summary>
    private unsafe void FillTree()
    {
      if (m_bRefreshTree)
        LoadLicenses();
      m_bRefreshTree = false;
      treeLicenses.BeginUpdate();
      treeLicenses.Nodes.Clear();
      foreach (TreeLicense pLi in m_pTreeLicenses)
        pLi.inTree = false;
      AddNodes(treeLicenses.Nodes, "");
      treeLicenses.ExpandAll();
      treeLicenses.EndUpdate();
      UpdateAllNodes();
      richNoLicenses.Text = "No licences found on server " + Module1.GetEntry(&m_pProfileManager->m_server) + ".";
      richNoLicenses.Visible = m_pTreeLicenses.Count == 0;
      treeLicenses.Visible = m_pTreeLicenses.Count > 0;
    }

    private void AddNodes(TreeNodeCollection nodes, string parent)
    {
      foreach (TreeLicense pLi in m_pTreeLicenses)
      {
        if (pLi.parent != parent)
          continue;
        pLi.inTree = true;
        TreeNode node = new TreeNode(pLi.name);
        node.Tag = pLi;
        nodes.Add(node);
        if (checkExpandReseller.Checked)
          AddNodes(node.Nodes, pLi.code);
      }
    }

    /// <summary>
    /// Shows each licence's chosen state (state image and text), grays the ones that cannot be
    /// toggled and turns Save on while the tree differs from the profile.
    /// </summary>
    private void UpdateChildNodes(TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        TreeLicense pLi = (TreeLicense)node.Tag;
        if (pLi.chosenState != 0)
          pLi.displayedState = (LicenseState)pLi.chosenState;
        node.StateImageIndex = (int)pLi.displayedState;
        node.ForeColor = pLi.toggleable ? SystemColors.WindowText : SystemColors.GrayText;
        node.Text = pLi.name + (pLi.parent.Length > 0 ? " *" : "") + s_stateText[(int)pLi.displayedState];
        UpdateChildNodes(node.Nodes);
      }
      if (nodes == treeLicenses.Nodes)
        m_pHelperManaged.EnableButton(LicenseWizardHelperManaged.BUTTONS.BUTTON3, TreeHasChanged());
    }

    /// <summary>
    /// Keeps the chosen states in the profile manager (the profile's licences), so the tree
    /// shows them from now on as unchanged.
    /// </summary>
    public unsafe void SaveTree()
    {
      Dictionary<string, int> saved = new Dictionary<string, int>();
      foreach (TreeLicense pLi in m_pTreeLicenses)
      {
        if (pLi.chosenState != 0)
          saved[pLi.code] = pLi.chosenState;
        pLi.originalState = pLi.displayedState;
      }
      Module1.SetObject(&m_pProfileManager->m_licenses, saved);
    }

    private unsafe void ReleaseResources()
    {
      if (components != null)
        components.Dispose();
      Module1.delete(m_pOtherProductLicenses);
      m_pOtherProductLicenses = null;
      if (m_pDisplayedServer != null)
        Module1.FreeEntry(m_pDisplayedServer);
      Module1.delete(m_pDisplayedServer);
      m_pDisplayedServer = null;
    }
  }
}
