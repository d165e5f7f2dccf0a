// Stand-in for the host framework's UI controls (Siemens.Automation.UI.Controls): thin WinForms subclasses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.Basics;

namespace Siemens.Automation.UI.Controls
{
    public class UserControl : System.Windows.Forms.UserControl { }

    /// <summary>A dialog with an acknowledge area (OK and Cancel) at its bottom.</summary>
    public class DialogWindow : Form
    {
        private readonly Button m_OkButton = new Button { Text = "OK", DialogResult = DialogResult.None };
        private readonly Button m_RejectButton = new Button { Text = "Cancel", DialogResult = DialogResult.None };
        private readonly FlowLayoutPanel m_AcknowledgeArea = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft, Visible = false };

        public DialogWindow()
        {
            m_AcknowledgeArea.Controls.Add(m_RejectButton);
            m_AcknowledgeArea.Controls.Add(m_OkButton);
            Controls.Add(m_AcknowledgeArea);
        }

        public Button OkButton { get { return m_OkButton; } }

        public Button RejectButton { get { return m_RejectButton; } }

        public bool ShowAcknowledgeArea
        {
            get { return m_AcknowledgeArea.Visible; }
            set { m_AcknowledgeArea.Visible = value; }
        }

        public MultiLanguageString MultiLanguageText { set { Text = value == null ? string.Empty : value.ToString(); } }
    }

    public class Label : System.Windows.Forms.Label
    {
        public LabelLine LabelLines { get; set; }
        public SchemaType SchemaType { get; set; }
        public LabelStyle Style { get; set; }
        public MultiLanguageString MultiLanguageText { set { if (value != null) Text = value.ToString(); } }
    }

    public class LinkLabel : System.Windows.Forms.LinkLabel
    {
        public object LinkLabelData { get; set; }
        public LabelStyle Style { get; set; }
    }

    public class DropDownDialogEventArgs : EventArgs { }

    public delegate void TextBoxDropDownEventHandler(object sender, DropDownDialogEventArgs e);

    public enum TextBoxEditorStyle { None, DropDown }

    public class TextBox : System.Windows.Forms.TextBox, ISupportInitialize
    {
        public bool ShouldValidateValue { get; set; }
        public TextBoxEditorStyle TypeEditorStyle { get; set; }
        public event TextBoxDropDownEventHandler DropDown;

        /// <summary>With the drop-down editor style, F4 or Alt+Down opens the drop-down.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (TypeEditorStyle == TextBoxEditorStyle.DropDown && DropDown != null && (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)))
                DropDown(this, new DropDownDialogEventArgs());
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum ComboBoxDropDownListWidth { Auto, Fixed }

    public class ComboBox : System.Windows.Forms.ComboBox
    {
        public ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList; }
        public ComboBoxDropDownListWidth ComoBoxDropDownListWidth { get; set; }
        public bool DisplayContextMenu { get; set; }
        public ImageList ImageList { get; set; }
        public new int ItemHeight { get; set; }
        public new bool MouseHover { get; set; }
        public MultiLanguageString MultiLanguageText { get; set; }
        public string PromptText { get; set; }
        public List<int> SeparatorsList { get; set; }
        public bool ShowPromptText { get; set; }
        public bool ShowUnitText { get; set; }
        public string UnitText { get; set; }
    }

    public class CheckBox : System.Windows.Forms.CheckBox
    {
        public Rectangle AreaRectangle { get; set; }
        public LabelLine LabelLines { get; set; }
        public bool ReadOnly { get { return !Enabled; } set { Enabled = !value; } }
        public MultiLanguageString MultiLanguageText { set { if (value != null) Text = value.ToString(); } }
    }

    public class RadioButton : System.Windows.Forms.RadioButton
    {
        public Rectangle AreaRectangle { get; set; }
        public LabelLine LabelLines { get; set; }
        public MultiLanguageString MultiLanguageText { set { if (value != null) Text = value.ToString(); } }
    }

    public class GroupBox : System.Windows.Forms.GroupBox
    {
        public GroupBoxStyles GroupBoxStyle { get; set; }
        public MultiLanguageString MultiLanguageText { set { if (value != null) Text = value.ToString(); } }
    }

    public class Panel : System.Windows.Forms.Panel { }

    public class NumericUpDown : System.Windows.Forms.NumericUpDown, ISupportInitialize
    {
        public bool DisplayContextMenu { get; set; }
        public int MaxLength { get; set; }
        public bool Modified { get; set; }
        public string PromptText { get; set; }
        public bool ShouldValidateValue { get; set; }
        public bool ShowPromptText { get; set; }
        public bool ShowUnitText { get; set; }
        public string UnitText { get; set; }
    }

    /// <summary>Shows the validation errors of the controls registered with it.</summary>
    public class ErrorProvider
    {
        private static readonly Dictionary<Control, ErrorProvider> s_Registered = new Dictionary<Control, ErrorProvider>();
        private readonly System.Windows.Forms.ErrorProvider m_Provider = new System.Windows.Forms.ErrorProvider();

        public static void RegisterErrorProvider(Control control, ErrorProvider provider) { s_Registered[control] = provider; }

        /// <summary>The provider registered for a control, or null.</summary>
        public static ErrorProvider For(Control control)
        {
            ErrorProvider provider;
            return s_Registered.TryGetValue(control, out provider) ? provider : null;
        }

        public void SetError(Control control, string text) { m_Provider.SetError(control, text ?? string.Empty); }

        public string GetError(Control control) { return m_Provider.GetError(control); }
    }

    public enum MessageBoxButtons { OK, YesNo }
    public enum MessageBoxIcon { Information, Warning, Error, Stop, Question }
    public enum MessageBoxDialogResult { None, OK, Yes, No }

    public class MessageResult
    {
        public MessageResult(MessageBoxDialogResult result) { MessageBoxDialogResult = result; }
        public MessageBoxDialogResult MessageBoxDialogResult { get; private set; }
    }

    public static class MessageBox
    {
        /// <summary>When set (by a test), answers in place of the window: (text, details, caption, buttons) -> result.</summary>
        public static Func<string, string, string, MessageBoxButtons, MessageBoxDialogResult> Answer;

        public static MessageResult Show(string text, string details, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (Answer != null)
                return new MessageResult(Answer(text, details, caption, buttons));
            string message = string.IsNullOrEmpty(details) ? text : text + Environment.NewLine + Environment.NewLine + details;
            DialogResult result = System.Windows.Forms.MessageBox.Show(message, caption,
                buttons == MessageBoxButtons.YesNo ? System.Windows.Forms.MessageBoxButtons.YesNo : System.Windows.Forms.MessageBoxButtons.OK, ToIcon(icon));
            return new MessageResult(result == DialogResult.Yes ? MessageBoxDialogResult.Yes : result == DialogResult.No ? MessageBoxDialogResult.No : MessageBoxDialogResult.OK);
        }

        private static System.Windows.Forms.MessageBoxIcon ToIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Warning: return System.Windows.Forms.MessageBoxIcon.Warning;
                case MessageBoxIcon.Error: return System.Windows.Forms.MessageBoxIcon.Error;
                case MessageBoxIcon.Stop: return System.Windows.Forms.MessageBoxIcon.Stop;
                case MessageBoxIcon.Question: return System.Windows.Forms.MessageBoxIcon.Question;
                default: return System.Windows.Forms.MessageBoxIcon.Information;
            }
        }
    }

    public enum LabelLine { Single, Double, Two = Double, MultiLine }
    public enum LabelStyle { Default, LinkLabel, Transparent }
    public enum SchemaType { Default, Straight, UIBlue, NormalLabel }
    public enum GroupBoxStyles { Collapsible, ReadOnlyWithoutHotkey, Skin2, LeftAligned }
}

namespace Siemens.Automation.UI.Controls.NCPaintSupport
{
    /// <summary>Widths of a border, side by side.</summary>
    public struct BorderWidth
    {
        public BorderWidth(int left, int top, int right, int bottom) : this()
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
    }
}
