/*
 * Shows a read-only, full-row grid whose selection colours match its normal cell colours. It
 * clears any selection as soon as one is made, so rows never appear highlighted; adding, deleting
 * and resizing are disabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public class LicenseList : UserControl
{
  private IContainer components;
  private DataGridView dataGridView1;

  public LicenseList() => this.InitializeComponent();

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
    System.Windows.Forms.DataGridViewCellStyle gridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
    this.dataGridView1 = new DataGridView();
    ((ISupportInitialize) this.dataGridView1).BeginInit();
    this.SuspendLayout();
    this.dataGridView1.AllowUserToAddRows = false;
    this.dataGridView1.AllowUserToDeleteRows = false;
    this.dataGridView1.AllowUserToResizeColumns = false;
    this.dataGridView1.AllowUserToResizeRows = false;
    this.dataGridView1.BackgroundColor = SystemColors.Control;
    this.dataGridView1.BorderStyle = BorderStyle.None;
    this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
    gridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
    gridViewCellStyle.BackColor = SystemColors.Control;
    gridViewCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
    gridViewCellStyle.ForeColor = SystemColors.ControlText;
    gridViewCellStyle.SelectionBackColor = SystemColors.Control;
    gridViewCellStyle.SelectionForeColor = SystemColors.ControlText;
    gridViewCellStyle.WrapMode = DataGridViewTriState.False;
    this.dataGridView1.DefaultCellStyle = gridViewCellStyle;
    this.dataGridView1.EditMode = DataGridViewEditMode.EditProgrammatically;
    this.dataGridView1.Location = new Point(0, 0);
    this.dataGridView1.Name = "dataGridView1";
    this.dataGridView1.ReadOnly = true;
    this.dataGridView1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
    this.dataGridView1.RowHeadersVisible = false;
    this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    this.dataGridView1.Size = new Size(400, 185);
    this.dataGridView1.TabIndex = 0;
    this.dataGridView1.SelectionChanged += new EventHandler(this.dataGridView1_SelectionChanged);
    this.AutoScaleDimensions = new SizeF(96f, 96f);
    this.AutoScaleMode = AutoScaleMode.Dpi;
    this.Controls.Add(this.dataGridView1);
    this.Name = nameof (LicenseList);
    this.Size = new Size(400, 187);
    ((ISupportInitialize) this.dataGridView1).EndInit();
    this.ResumeLayout(false);
  }

  private void dataGridView1_SelectionChanged(object sender, EventArgs e)
  {
    this.dataGridView1.ClearSelection();
    GC.KeepAlive(this);
  }
}
