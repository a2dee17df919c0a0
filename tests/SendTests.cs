/*
 * End-to-end tests of the Send button against RoamingServer, against a listener that gives one
 * fixed answer, or against a closed port. Send arms a 50 ms WinForms timer before the click, so
 * that a stop box shown modally during the click is found, read and closed from the timer's tick,
 * which still runs inside the modal loop. It returns that box's text, or null when no box
 * appeared. NewFolder gives each test its own temp folder for the files to send.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.Editors;
using MercatorFileRoamingClient;
using Xunit;
using static FormMainTests;

public class SendTests
{
    private static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Presses Send for the host and port; returns the stop box's text, closed by a timer, or null.</summary>
    private static string Send(FormMain form, string host, int port)
    {
        Get<IpAddressInput>(form, "ipAddress").Value = host;
        Get<IntegerInput>(form, "port").Value = port;
        // Stays null when no second form opens while the click runs.
        string stopText = null;
        using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
        {
            timer.Tick += (sender, e) =>
            {
                // Any open form other than the main one is taken to be the stop box; ticks go on
                // until the using block disposes the timer after the click returns.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open != form);
                if (box == null)
                    return;
                // Single fails unless the box holds exactly one Label.
                stopText = box.Controls.OfType<Label>().Single().Text;
                box.Close();
            };
            timer.Start();
            Get<Button>(form, "buttonSend").PerformClick();
        }
        return stopText;
    }

    /// <summary>A listener on a free port that gives one fixed answer to the first request.</summary>
    private static int Answering(string answer)
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint after
        // Start.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            using (Socket client = listener.AcceptSocket())
            {
                // One Receive takes at most 4096 bytes, and the answer is sent whatever arrived;
                // the socket then closes, so the client gets this one answer only.
                client.Receive(new byte[4096]);
                client.Send(Encoding.Default.GetBytes(answer));
            }
        }) { IsBackground = true }.Start();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    [Fact]
    public void SendUploadsTheListedFilesInChunksToTheServer()
    {
        string folder = NewFolder();
        // The fixed seed gives the same bytes on each run, and binary content checks that the
        // upload carries bytes unchanged, not just text.
        byte[] noise = new byte[5000];
        new Random(1).NextBytes(noise);
        File.WriteAllBytes(Path.Combine(folder, "noise.bin"), noise);
        File.WriteAllText(Path.Combine(folder, "note.txt"), "roaming");
        RoamingServer server = new RoamingServer(0, Path.Combine(folder, "out"));
        server.Start();
        new Thread(server.Run) { IsBackground = true }.Start();

        using (FormMain form = Shown(Path.Combine(folder, "noise.bin"), Path.Combine(folder, "note.txt")))
        {
            // Send pressed again while the chunks go out: the upload must carry on alone.
            form.BeginInvoke((Action)Get<Button>(form, "buttonSend").PerformClick);
            // Null means no stop box appeared during the upload.
            Assert.Null(Send(form, "127.0.0.1", server.Port));
            // A successful send empties the list and resets the progress bar to 0.
            Assert.Empty(Get<ListBox>(form, "listBox1").Items);
            Assert.Equal(0, Get<ProgressBar>(form, "progressBarX1").Value);
        }
        Assert.Equal(noise, File.ReadAllBytes(Path.Combine(folder, "out", "noise.bin")));
        Assert.Equal("roaming", File.ReadAllText(Path.Combine(folder, "out", "note.txt")));
        // The server writes one zip per End it takes, so a single zip shows that the queued second
        // click made no second upload.
        Assert.Single(Directory.GetFiles(Path.Combine(folder, "out"), "*.zip"));
    }

    [Fact]
    public void SendFailuresShowAStopBoxAndKeepTheList()
    {
        // A listener that is started and then stopped yields a port that was just free and now has
        // no listener, so connecting to it is refused.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        int closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        string file = Path.Combine(NewFolder(), "note.txt");
        File.WriteAllText(file, "roaming");

        using (FormMain form = Shown(file))
        {
            // The port here is in range, so only the address can cause this message.
            Assert.Equal("IP address is invalid !", Send(form, "not an address", closedPort));
            // 70000 is above 65535, the largest TCP port.
            Assert.Equal("Port is invalid !", Send(form, "127.0.0.1", 70000));
            Assert.Contains("refused", Send(form, "127.0.0.1", closedPort));
            Assert.Equal("not allowed", Send(form, "127.0.0.1", Answering("<ERR>not allowed</ERR>")));
            // The expected text is the server's answer with " !" added.
            Assert.Equal("Unknown command !", Send(form, "127.0.0.1", Answering("Unknown command")));
            // None of the failures above removes the file from the list.
            Assert.Equal(new[] { file }, Get<ListBox>(form, "listBox1").Items.Cast<string>());
        }
    }

    [Fact]
    public void ClosingDeletesTheTempZipsThatSendsMade()
    {
        string file = Path.Combine(NewFolder(), "note.txt");
        File.WriteAllText(file, "roaming");
        List<string> zips;
        using (FormMain form = Shown(file))
        {
            // Even a send that fails on the address leaves a temp zip on disk and in
            // tmpFilesToDelete, so the zip is made before the address is checked.
            Send(form, "not an address", 0);
            zips = Get<List<string>>(form, "tmpFilesToDelete");
            Assert.True(File.Exists(zips.Single()));
            form.Close();
        }
        // zips is the form's own list, still readable after disposal, and closing must have
        // deleted its file.
        Assert.False(File.Exists(zips[0]));
    }
}
