/*
 * Routes wizard UI changes to the control's owning thread: each Post method runs the change
 * directly or queues it with BeginInvoke. Buttons are registered by name and must carry a
 * BUTTON_TYPE in their Tag. DisableButtonsDuringDownload hides every registered button except
 * cancel and help that is enabled or visible, saving each one on a stack.
 * PostRestoreButtonsAfterDownload replays that stack, so it only has an effect after a disable
 * call. ClearText and SetError decide on threading through InvokeRequired, which also honours a
 * force flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#nullable disable
namespace LicenseWizard;

public partial class LicenseControls
{
  /// <summary>
  /// Add in RegisterButton throws on a duplicate name, and every lookup by an unknown name throws
  /// KeyNotFoundException.
  /// </summary>
  private readonly Dictionary<string, Button> m_buttonDictionary = new Dictionary<string, Button>();
  private RichTextBox m_richTextBox;
  private Form m_form;
  private ErrorProvider m_errorProvider;
  /// <summary>
  /// When true, InvokeRequired reports true even on the UI thread, so ClearText and SetError always
  /// queue their work.
  /// </summary>
  private bool m_forceInvoke;
  /// <summary>
  /// Filled by DisableButtonsDuringDownload and read, without popping, by
  /// PostRestoreButtonsAfterDownload.
  /// </summary>
  private readonly Stack<LicenseControls.ButtonInfo> m_buttonInfo = new Stack<LicenseControls.ButtonInfo>();

  public LicenseControls() => this.m_forceInvoke = false;

  /// <summary>
  /// Tests the text box's own InvokeRequired rather than the form or force flag; a queued append
  /// may not have happened when this returns.
  /// </summary>
  public void PostRichTextBox(RichTextBox richTextBox, string msgTxt)
  {
    if (richTextBox.InvokeRequired)
      richTextBox.BeginInvoke(new LicenseControls.RichTextBoxDelegate((box, text) => box.AppendText(text)), richTextBox, msgTxt);
    else
      richTextBox.AppendText(msgTxt);
    GC.KeepAlive(this);
  }

  public void PostRichTextBox(string msgTxt)
  {
    this.PostRichTextBox(this.m_richTextBox, msgTxt);
  }

  public void PostButtonDisplay(Button button, LicenseControls.BUTTON_TYPE type)
  {
    this.PostButtonDisplay(button, type, LicenseControls.DISPLAYMODE.ON);
  }

  public void PostButtonDisplay(
    Button button,
    LicenseControls.BUTTON_TYPE type,
    [MarshalAs(UnmanagedType.U1)] bool bOn)
  {
    // The bool maps to only two modes, false to NONE and true to ON; ENABLED and VISIBLE are
    // reachable only through the DISPLAYMODE overload.
    LicenseControls.DISPLAYMODE displayMode;
    if (!bOn)
    {
      displayMode = LicenseControls.DISPLAYMODE.NONE;
    }
    else
    {
      displayMode = LicenseControls.DISPLAYMODE.ON;
    }
    this.PostButtonDisplay(button, type, displayMode);
  }

  public void PostButtonDisplay(
    Button button,
    LicenseControls.BUTTON_TYPE type,
    LicenseControls.DISPLAYMODE displayMode)
  {
    // The lambda gets this instance as an argument so ButtonDisplay runs on the button's thread.
    if (button.InvokeRequired)
      button.BeginInvoke(new LicenseControls.ButtonDisplayDelegate((controls, target, buttonType, mode) => controls.ButtonDisplay(target, buttonType, mode)), this, button, type, displayMode);
    else
      this.ButtonDisplay(button, type, displayMode);
  }

  public void PostButtonDisplay(
    string buttonName,
    LicenseControls.BUTTON_TYPE type,
    LicenseControls.DISPLAYMODE displayMode)
  {
    Button button = this.m_buttonDictionary[buttonName];
    GC.KeepAlive(this);
    this.PostButtonDisplay(button, type, displayMode);
  }

  public void PostButtonDisplay(string buttonName, LicenseControls.BUTTON_TYPE type)
  {
    Button button = this.m_buttonDictionary[buttonName];
    GC.KeepAlive(this);
    this.PostButtonDisplay(button, type, LicenseControls.DISPLAYMODE.ON);
  }

  public void RegisterButton(string buttonName, Button button)
  {
    this.m_buttonDictionary.Add(buttonName, button);
    GC.KeepAlive(this);
  }

  public Button GetButton(string buttonName)
  {
    Button button = this.m_buttonDictionary[buttonName];
    GC.KeepAlive(this);
    return button;
  }

  public void RegisterRichTextBox(RichTextBox richTextBox) => this.m_richTextBox = richTextBox;

  public RichTextBox GetRichTextBox() => this.m_richTextBox;

  public void RegisterForm(Form form) => this.m_form = form;

  /// <summary>
  /// Does nothing when no form has been registered, so the delegate is dropped rather than run.
  /// </summary>
  public void BeginInvoke(Delegate @delegate, object[] args)
  {
    Form form = this.m_form;
    if (form != null)
      form.BeginInvoke(@delegate, args);
    GC.KeepAlive(this);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  public bool InvokeRequired()
  {
    bool formInvokeRequired = false;
    Form form = this.m_form;
    if (form != null)
      formInvokeRequired = form.InvokeRequired;
    GC.KeepAlive(this);
    // With no form registered the result is just the force flag: false unless ForceInvoke(true)
    // was called.
    return formInvokeRequired || this.m_forceInvoke;
  }

  public void ForceInvoke([MarshalAs(UnmanagedType.U1)] bool invoke) => this.m_forceInvoke = invoke;

  public void DisableButtonsDuringDownload()
  {
    // Clearing first means a second disable without a restore discards the states saved by the
    // first.
    this.m_buttonInfo.Clear();
    foreach (KeyValuePair<string, Button> keyValuePair in this.m_buttonDictionary)
    {
      LicenseControls.ButtonInfo buttonInfo = new LicenseControls.ButtonInfo();
      buttonInfo.name = keyValuePair.Key;
      Button button1 = this.m_buttonDictionary[keyValuePair.Key];
      GC.KeepAlive(this);
      // Unboxes the Tag; a button whose Tag is not a BUTTON_TYPE throws InvalidCastException here.
      buttonInfo.type = (LicenseControls.BUTTON_TYPE) button1.Tag;
      switch (buttonInfo.type)
      {
        case LicenseControls.BUTTON_TYPE.CANCEL:
        case LicenseControls.BUTTON_TYPE.HELP:
          continue;
        default:
          Button button2 = this.m_buttonDictionary[keyValuePair.Key];
          GC.KeepAlive(this);
          bool enabled = button2.Enabled;
          Button button3 = this.m_buttonDictionary[keyValuePair.Key];
          GC.KeepAlive(this);
          bool visible = button3.Visible;
          // NONE only when the button is both disabled and hidden. A visible but disabled button
          // is saved as ON, so restoring shows it and also enables it.
          if (!enabled && !visible)
          {
            buttonInfo.mode = LicenseControls.DISPLAYMODE.NONE;
          }
          else
          {
            buttonInfo.mode = LicenseControls.DISPLAYMODE.ON;
          }
          // Only buttons saved as ON are pushed and then hidden; buttons already off are left
          // alone and not restored.
          if (buttonInfo.mode != LicenseControls.DISPLAYMODE.NONE)
          {
            this.m_buttonInfo.Push(buttonInfo);
            Button button4 = this.m_buttonDictionary[keyValuePair.Key];
            GC.KeepAlive(this);
            this.PostButtonDisplay(button4, buttonInfo.type, LicenseControls.DISPLAYMODE.NONE);
            continue;
          }
          continue;
      }
    }
    GC.KeepAlive(this);
  }

  /// <summary>
  /// Enumerates the stack newest-first; entries stay until the next disable call, so calling this
  /// twice posts the same states again.
  /// </summary>
  public void PostRestoreButtonsAfterDownload()
  {
    foreach (LicenseControls.ButtonInfo buttonInfo in this.m_buttonInfo)
    {
      Button button = this.m_buttonDictionary[buttonInfo.name];
      GC.KeepAlive(this);
      this.PostButtonDisplay(button, buttonInfo.type, buttonInfo.mode);
    }
  }

  /// <summary>
  /// Decides via the form and force flag, then queues on the text box; Update repaints at once so
  /// the cleared text shows immediately.
  /// </summary>
  public void ClearText(RichTextBox richTextBox)
  {
    if (this.InvokeRequired())
    {
      richTextBox.BeginInvoke(new LicenseControls.ClearTextDelegate(box =>
      {
        box.Text = "";
        box.Update();
      }), richTextBox);
    }
    else
    {
      richTextBox.Text = "";
      richTextBox.Update();
    }
    GC.KeepAlive(this);
  }

  public void RegisterErrorProvider(IContainer components)
  {
    // The provider is added to the given container, so disposing that container disposes it.
    this.m_errorProvider = new ErrorProvider(components);
  }

  public void SetError(Control control, string value)
  {
    // Until RegisterErrorProvider is called this does nothing.
    if (this.m_errorProvider != null)
    {
      if (this.InvokeRequired())
        control.BeginInvoke(new LicenseControls.SetErrorDelegate((provider, target, text) => provider.SetError(target, text)), this.m_errorProvider, control, value);
      else
        this.m_errorProvider.SetError(control, value);
    }
    GC.KeepAlive(this);
  }

  public enum BUTTON_TYPE
  {
    ACTIVATE,
    BACK,
    CANCEL,
    CLOSE,
    CONFIGURE,
    CONNECT,
    FILE,
    FINISH,
    HELP,
    INSTALL,
    NEW,
    NEXT,
    NOINTERNET,
    OK,
    REFRESH,
    SAVE,
    UPDATE,
    SAVEAS,
    HOME,
  }

  public enum DISPLAYMODE
  {
    NONE,
    ENABLED,
    VISIBLE,
    ON,
  }

  public class ButtonInfo
  {
    public string name;
    public LicenseControls.BUTTON_TYPE type;
    public LicenseControls.DISPLAYMODE mode;
  }

  public delegate void RichTextBoxDelegate(RichTextBox richTextBox, string msgTxt);

  public delegate void AppendLineDelegate(
    RichTextBox richControl,
    [MarshalAs(UnmanagedType.U1)] bool bold,
    [MarshalAs(UnmanagedType.U1)] bool translate,
    string text,
    string arg1,
    string arg2);

  public delegate void ButtonDisplayDelegate(
    LicenseControls licenseControls,
    Button button,
    LicenseControls.BUTTON_TYPE type,
    LicenseControls.DISPLAYMODE displayMode);

  public delegate void SetErrorDelegate(ErrorProvider errorProvider, Control control, string value);

  public delegate void ClearTextDelegate(RichTextBox richTextBox);
}
