using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
  /// <summary>
  /// component that provides the HelpTopic property for a form and registers the assistive links for deep linking
  /// </summary>
  [ProvideProperty("HelpTopic", typeof(Control))]
  public abstract class HelpExtender<T> : Component, IExtenderProvider where T : struct
  {
    #region members

    /// <summary>
    /// One topic for the whole extender, not per control: every extended form shares the last value
    /// set.
    /// </summary>
    protected T m_HelpTopic;
    /// <summary>
    /// Guards against subscribing the form events more than once; it is never reset, so only the
    /// first form passed to SetHelpTopic gets hooked.
    /// </summary>
    bool m_topicSet;
    private IContainer components;

    #endregion

    #region ctors

    public HelpExtender()
    {
      InitializeComponent();
    }

    public HelpExtender(IContainer container)
      : this()
    {
      // Adding to the container ties this component's disposal to the owning form's components.
      container.Add(this);
    }

    #endregion

    #region IExtenderProvider Members

    /// <summary>
    /// specifies that this component can provide properties to forms.
    /// </summary>
    /// <param name="extendee">components that can be extended</param>
    /// <returns>true for forms</returns>
    bool IExtenderProvider.CanExtend(object extendee)
    {
      // Only forms get the HelpTopic property, which is why SetHelpTopic can cast its control to
      // Form.
      return extendee is Form;
    }
    #endregion

    #region event handlers

    /// <summary>
    /// hook all assistive text controls on the form to the AssistiveTextHelpLinkClicked event
    /// </summary>
    /// <param name="parent">components on a form or usercontrol</param>
    private void HookAssistiveTextControls(ContainerControl parent)
    {
      // Only ContainerControl children are searched, so AssistiveText inside a plain Panel or
      // GroupBox is not found.
      foreach (Control ctl in parent.Controls)
      {
        if (ctl is AssistiveText)
        {
          // for assistive text fields that allow a help link attach our help handler
          AssistiveText linkControl = (AssistiveText)ctl;
          if (linkControl.HelpLinkPresent)
          {
            // Runs on every Shown; a form shown again before closing would get the handler
            // attached twice.
            linkControl.HelpLinkClicked += AssistiveTextHelpLinkClicked;
          }
        }
        else if (ctl is ContainerControl)
        {
          // recurse down the tree
          HookAssistiveTextControls((ContainerControl)ctl);
        }
      }
    }

    /// <summary>
    /// unhook all assistive text controls on the form from the AssistiveTextHelpLinkClicked event
    /// </summary>
    /// <param name="parent">components on a form or usercontrol</param>
    private void UnHookAssistiveTextControls(ContainerControl parent)
    {
      foreach (Control ctl in parent.Controls)
      {
        // Checks ContainerControl before AssistiveText, the reverse of the hook order; an
        // AssistiveText that is also a ContainerControl is recursed into here but hooked directly
        // there.
        if (ctl is ContainerControl)
        {
          // recurse down the tree
          UnHookAssistiveTextControls((ContainerControl)ctl);
        }
        else if (ctl is AssistiveText)
        {
          // for assistive text fields that allow a help link detach our help handler
          AssistiveText linkControl = (AssistiveText)ctl;
          if (linkControl.HelpLinkPresent)
          {
            // Mirrors the hook step so the form's controls stop referencing this extender after
            // close.
            linkControl.HelpLinkClicked -= AssistiveTextHelpLinkClicked;
          }
        }
      }
    }

    /// <summary>
    /// event handler for assistive text help links
    /// </summary>
    /// <param name="sender">assitive text component</param>
    /// <param name="e">event arguments including the link</param>
    public void AssistiveTextHelpLinkClicked(object sender, AssistiveTextLinkClickedEventArgs e)
    {
      AssistiveText linkControl = sender as AssistiveText;
      // The link comes from the event arguments; the sender check only filters out callers that
      // are not AssistiveText.
      if (linkControl != null)
      {
        // launch help at the specified key if we have one
        ShowHelp(e.HelpLink);
      }
    }

    /// <summary>
    /// event to hook controls on a form when it is shown
    /// </summary>
    /// <param name="sender">form object</param>
    /// <param name="e">event arguments</param>
    private void form_Shown(object sender, EventArgs e)
    {
      Form form = sender as Form;
      // Hooking waits until Shown so controls added during load are already in the tree.
      if (form != null)
      {
        // look for help link controls to hook
        HookAssistiveTextControls(form);
      }
    }

    /// <summary>
    /// event to unhook controls on a form when it closes
    /// </summary>
    /// <param name="sender">Form object</param>
    /// <param name="e">close event arguments</param>
    private void form_FormClosed(object sender, FormClosedEventArgs e)
    {
      Form form = sender as Form;
      if (form != null)
      {
        // release help link controls
        UnHookAssistiveTextControls(form);
      }
    }

    /// <summary>
    /// F1 handler for forms
    /// </summary>
    /// <param name="sender">form object</param>
    /// <param name="e">contains the active control and fixed help topic file name</param>
    public void form_HelpRequested(object sender, HelpEventArgs e)
    {
      Form frm = sender as Form;
      // Property editor pages raise help with themselves as sender, so the topic still resolves
      // through their parent form.
      if (frm == null && sender is Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PageBase)
      {
        // controls within the property editor pass their page, so use its parent form
        frm = ((Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor.PageBase)sender).ParentForm;
      }

      if (frm != null)
      {
        // launch help form file specified by the attached property
        ShowHelp(GetHelpFile(m_HelpTopic));
      }
    }
    #endregion

    #region property get/set

    [Localizable(false), Category("Appearance")
    , Description("Help topic associated with this component.")]
    public virtual T GetHelpTopic(Control control)
    {
      // The control argument is ignored; all extended forms read the same value.
      return m_HelpTopic;
    }

    public virtual void SetHelpTopic(Control control, T value)
    {
      // Throws InvalidCastException for anything that is not a Form, relying on CanExtend limiting
      // callers.
      Form frm = (Form)control;

      // install our event hooks only when topics are set
      if (!m_topicSet)
      {
        // Set before subscribing so later calls only update the stored topic.
        m_topicSet = true;
        // hook relevant events
        frm.HelpRequested += form_HelpRequested;
        frm.Shown += form_Shown;
        frm.FormClosed += form_FormClosed;
      }

      // save it
      m_HelpTopic = value;
    }
    #endregion

    #region abstract

    /// <summary>
    /// derived classes must implement this to invoke their help API
    /// </summary>
    /// <param name="helpTopic">html doc name</param>
    public abstract void ShowHelp(string helpTopic);
    #endregion

    #region protected methods

    /// <summary>
    /// value for help topic controlled by a derived enumeration
    /// </summary>
    /// <param name="value">enum member value</param>
    /// <returns></returns>
    protected virtual string GetHelpFile(T value)
    {
      // return value from the help topic file attribute
      string file = HelpTopicFile.GetFile(value);

      return file;
    }

    /// <summary>
    /// release the components container
    /// </summary>
    /// <param name="disposing">true when called from Dispose</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    #region private methods

    /// <summary>
    /// create the components container
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
    }
    #endregion
  }
}
