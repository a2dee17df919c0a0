/*
 * Tests of FormMain that reach its private controls by reflection: Get reads a named non-public
 * instance field, and Shown builds and shows a form so that Load runs, then puts the given files
 * on listBox1. The first two tests go through the ini file at IniPath. The first deletes it to
 * check the defaults written on a first start. The second relies on values saved while one form
 * closes being read back when the next form loads.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.Editors;
using MercatorFileRoamingClient;
using Xunit;

public class FormMainTests
{
    /// <summary>
    /// The ini the form is expected to use is the assembly's path with its extension changed, so
    /// Client.dll gives Client.ini.
    /// </summary>
    private static readonly string IniPath = Path.ChangeExtension(typeof(FormMain).Assembly.Location, "ini");

    internal static T Get<T>(FormMain form, string field)
    {
        // GetField returns null when no non-public instance field has that name, so a mistyped
        // field name fails here with a NullReferenceException.
        return (T)typeof(FormMain).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>A shown form (Load has run) with the files on its list.</summary>
    internal static FormMain Shown(params string[] files)
    {
        FormMain form = new FormMain();
        // Show, not the constructor alone, raises Load, and the tests check values that Load sets.
        form.Show();
        Get<ListBox>(form, "listBox1").Items.AddRange(files);
        return form;
    }

    [Fact]
    public void FirstStartShowsTheFieldsAndWritesTheDefaultIni()
    {
        // Without an ini this is a first start: every key is expected with an empty or zero
        // default, and the application is the first of the six.
        File.Delete(IniPath);
        using (FormMain form = Shown())
        {
            foreach (string field in new[] { "ipAddress", "port", "textBoxLicence", "comboBoxAppl", "listBox1", "buttonClear", "buttonSend", "progressBarX1" })
                Assert.True(Get<Control>(form, field).Visible, field);
            ComboBox appl = Get<ComboBox>(form, "comboBoxAppl");
            Assert.Equal(new[] { "MFACT", "MSHOP", "MCPTA", "MFD", "MCD", "MREST" }, appl.Items.Cast<object>().Select(appl.GetItemText));
            Assert.Equal("MFACT", appl.SelectedValue);
            // Joining ReadAllLines with "|" compares the whole file, so the section header and the
            // key order must match too.
            Assert.Equal("[MercatorFileRoamingClient]|LastHost=|LastPort=0|LastHeight=0|LastWidth=0|Appl=MFACT|Licence=", string.Join("|", File.ReadAllLines(IniPath)));
        }
    }

    [Fact]
    public void SettingsSetBeforeClosingAreShownAtTheNextStart()
    {
        using (FormMain form = Shown())
        {
            Get<IpAddressInput>(form, "ipAddress").Value = "127.0.0.1";
            Get<IntegerInput>(form, "port").Value = 4321;
            Get<ComboBox>(form, "comboBoxAppl").SelectedValue = "MCD";
            // The licence is typed with spaces around it and expected back as "ACME", so it is
            // trimmed on the way to the ini or back.
            Get<TextBox>(form, "textBoxLicence").Text = " ACME ";
            form.Size = new Size(500, 400);
            // The settings are expected to be written while the form closes, so that the second
            // form's Load reads them.
            form.Close();
        }
        using (FormMain form = Shown())
        {
            Assert.Equal("127.0.0.1", Get<IpAddressInput>(form, "ipAddress").Value);
            Assert.Equal(4321, Get<IntegerInput>(form, "port").Value);
            Assert.Equal("MCD", Get<ComboBox>(form, "comboBoxAppl").SelectedValue);
            Assert.Equal("ACME", Get<TextBox>(form, "textBoxLicence").Text);
            Assert.Equal(new Size(500, 400), form.Size);
        }
    }

    [Fact]
    public void DroppedFilesAreListedAndClearRemovesOnlyTheSelectedOne()
    {
        using (FormMain form = Shown())
        {
            ListBox list = Get<ListBox>(form, "listBox1");
            DataObject files = new DataObject(DataFormats.FileDrop, new[] { "/tmp/a.txt", "/tmp/b.txt", "/tmp/c.txt" });
            // OnDragDrop is protected on Control, so it is invoked by reflection to raise DragDrop
            // on the list as a real drop of three files would.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { new DragEventArgs(files, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy) });
            Assert.Equal(3, list.Items.Count);

            // With the middle file selected, Clear must leave the first and last in their order.
            list.SelectedIndex = 1;
            Get<Button>(form, "buttonClear").PerformClick();
            Assert.Equal(new[] { "/tmp/a.txt", "/tmp/c.txt" }, list.Items.Cast<string>());
        }
    }
}
