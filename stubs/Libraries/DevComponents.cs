// Stand-in for the DevComponents DotNetBar control library (commercial, served by no registry here).
// Each control derives from the Windows Forms control it extends and holds only the members that
// src/ sets or reads; styling values are kept but not drawn.
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { OrangeWithBackground }

    public enum eDotNetBarStyle { Office2007 }

    public enum eCornerType { Square }

    public enum eShortcut { F2 }

    /// <summary>Style settings of a control's background or border.</summary>
    public class ControlStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
    }

    /// <summary>Settings of a button shown inside an input control.</summary>
    public class InputButton
    {
        public eShortcut Shortcut { get; set; }
        public bool Visible { get; set; }
    }

    public class Office2007Form : Form
    {
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
        public ControlStyle Border { get; } = new ControlStyle();
    }

    public class ProgressBarX : ProgressBar
    {
        public ControlStyle BackgroundStyle { get; } = new ControlStyle();
        public bool TextVisible { get; set; }
    }

    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }

        // The owner-drawn combo draws each item's display text itself.
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}

namespace DevComponents.Editors
{
    public class IpAddressInput : TextBox, ISupportInitialize
    {
        public bool AutoOverwrite { get; set; }
        public ControlStyle BackgroundStyle { get; } = new ControlStyle();
        public InputButton ButtonFreeText { get; } = new InputButton();
        public eDotNetBarStyle Style { get; set; }

        /// <summary>The address as typed; the same text as Text.</summary>
        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            // Any integer is accepted as typed; the caller judges its range.
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public ControlStyle BackgroundStyle { get; } = new ControlStyle();
        public InputButton ButtonFreeText { get; } = new InputButton();
        public bool ShowUpDown { get; set; }

        public new int Increment
        {
            get { return (int)base.Increment; }
            set { base.Increment = value; }
        }

        public new int Value
        {
            get { return (int)base.Value; }
            set { base.Value = value; }
        }
    }
}
