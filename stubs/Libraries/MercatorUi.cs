// Replacement for the maker's MercatorUi library (served nowhere): the combo item, the stop box and
// the read-only input controls that the form uses, written from their callers.
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;

namespace MercatorUi
{
    /// <summary>An entry of a combo box: the value bound by Id and the text shown by Description.</summary>
    public class MercatorComboItem
    {
        public MercatorComboItem(string id, string description)
        {
            Id = id;
            Description = description;
        }

        public string Id { get; }
        public string Description { get; }
    }

    public static class Dialogs
    {
        /// <summary>Shows a modal stop box; markup tags such as &lt;ERR&gt; are left out of the text.</summary>
        public static void Stop(string message)
        {
            using (Form box = new Form())
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                box.Text = Application.ProductName;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.StartPosition = FormStartPosition.CenterScreen;
                box.ClientSize = new Size(320, 100);
                box.Controls.Add(new Label { Text = Regex.Replace(message, "<[^>]*>", ""), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
                box.Controls.Add(new PictureBox { Image = SystemIcons.Hand.ToBitmap(), Dock = DockStyle.Left, SizeMode = PictureBoxSizeMode.CenterImage });
                box.Controls.Add(ok);
                box.AcceptButton = ok;
                box.ShowDialog();
            }
        }
    }
}

namespace MercatorUi._BaseClasses
{
    public class IntegerInputReadOnly : IntegerInput
    {
    }

    public class ComboBoxExReadOnly : ComboBoxEx
    {
    }
}
