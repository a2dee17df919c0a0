/*
 * Lets the user drop files onto a list, zips them into a temporary archive and uploads that
 * archive to a server over one TCP connection as a series of tagged text requests. Connection
 * settings, window size, application code and licence are loaded from an ini file beside the
 * executable on load and written back on closing. The Send handler drives the whole transfer: zip
 * with progress from QuickProgress, validate address and port, connect, then call
 * do_roaming_command for a start command, one append per chunk and an end command. Any failing
 * command closes the socket and ends the upload at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MercatorApi;
using MercatorIni;
using MercatorUi;
using MercatorUi._BaseClasses;
using MercatorZipper;

namespace MercatorFileRoamingClient
{
    public partial class FormMain : Office2007Form
    {
        private IniFile ini;
        /// <summary>
        /// Connection shared by buttonSend_Click, which opens it, and do_roaming_command, which
        /// sends on it and closes it on failure.
        /// </summary>
        private Socket roamingSender = null;
        /// <summary>
        /// Temporary zip paths kept until the form closes, when they are deleted.
        /// </summary>
        private List<string> tmpFilesToDelete = new List<string>();
        /// <summary>
        /// True between QuickProgress's first call and the call that reports the last step; it
        /// picks which of its three branches runs.
        /// </summary>
        private bool quickProgressActive;
        private int lastQuickProgressStep;

        #region constructors

        public FormMain()
        {
            InitializeComponent();
        }

        #endregion

        #region private

        private void FormMain_Load(object sender, EventArgs e)
        {
            List<MercatorComboItem> appls = new List<MercatorComboItem>();
            appls.Add(new MercatorComboItem("MFACT", "MFACT"));
            appls.Add(new MercatorComboItem("MSHOP", "MSHOP"));
            appls.Add(new MercatorComboItem("MCPTA", "MCPTA"));
            appls.Add(new MercatorComboItem("MFD", "MFD"));
            appls.Add(new MercatorComboItem("MCD", "MCD"));
            appls.Add(new MercatorComboItem("MREST", "MREST"));
            comboBoxAppl.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxAppl.DisplayMember = "Description";
            comboBoxAppl.ValueMember = "Id";
            comboBoxAppl.DataSource = appls;
            // Default selection, replaced by the saved application code further down.
            comboBoxAppl.SelectedValue = "MFACT";

            // The ini path is derived from the executing assembly's location; a missing file is
            // first created with empty or zero defaults so every read below finds its key.
            string IniPath = Api.ForceExt(Assembly.GetExecutingAssembly().Location, "ini");
            if (!File.Exists(IniPath))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("[MercatorFileRoamingClient]");
                sb.AppendLine("LastHost=");
                sb.AppendLine("LastPort=0");
                sb.AppendLine("LastHeight=0");
                sb.AppendLine("LastWidth=0");
                sb.AppendLine("Appl=MFACT");
                sb.AppendLine("Licence=");
                Api.StrToFile(sb.ToString(), IniPath);
            }
            ini = new IniFile(IniPath);
            ipAddress.Value = ini.IniReadValue("MercatorFileRoamingClient", "LastHost");
            int lastPort = 0;
            // TryParse leaves zero when the stored value is not a number.
            int.TryParse(ini.IniReadValue("MercatorFileRoamingClient", "LastPort"), out lastPort);
            port.Value = lastPort;
            // The designer sets the up/down step to 0; it becomes 1 only after the saved port is
            // loaded.
            port.Increment = 1;
            int lastHeight = 0;
            int.TryParse(ini.IniReadValue("MercatorFileRoamingClient", "LastHeight"), out lastHeight);
            int lastWidth = 0;
            int.TryParse(ini.IniReadValue("MercatorFileRoamingClient", "LastWidth"), out lastWidth);
            // The default file stores 0 for both, so the designer size stays until a real size has
            // been saved.
            if (lastHeight > 0 && lastWidth > 0)
                this.Size = new Size(lastWidth, lastHeight);

            comboBoxAppl.SelectedValue = ini.IniReadValue("MercatorFileRoamingClient", "Appl");
            textBoxLicence.Text = ini.IniReadValue("MercatorFileRoamingClient", "Licence");

            listBox1.AllowDrop = true;
            listBox1.DragEnter += new DragEventHandler(listBox1_DragEnter);
            listBox1.DragDrop += new DragEventHandler(listBox1_DragDrop);
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            ini.IniWriteValue("MercatorFileRoamingClient", "LastHost", ipAddress.Value);
            ini.IniWriteValue("MercatorFileRoamingClient", "LastPort", port.Value.ToString());
            ini.IniWriteValue("MercatorFileRoamingClient", "LastHeight", Height.ToString());
            ini.IniWriteValue("MercatorFileRoamingClient", "LastWidth", Width.ToString());
            // Writes MFACT when nothing is selected, matching the default written for a new ini
            // file.
            ini.IniWriteValue("MercatorFileRoamingClient", "Appl", comboBoxAppl.SelectedValue == null ? "MFACT" : comboBoxAppl.SelectedValue.ToString());
            ini.IniWriteValue("MercatorFileRoamingClient", "Licence", textBoxLicence.Text.Trim());

            // Delete failures are ignored, so one locked file neither stops the others nor blocks
            // closing.
            foreach (string tmpFile in tmpFilesToDelete)
            {
                try
                {
                    File.Delete(tmpFile);
                }
                catch
                {
                }
            }
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            if (listBox1.SelectedItems != null)
            {
                // The selection is copied first because removing items changes SelectedItems,
                // which cannot be enumerated while it changes.
                object[] selObjects = new object[listBox1.SelectedItems.Count];
                int i = 0;
                foreach (var item in listBox1.SelectedItems)
                {
                    selObjects[i] = item;
                    i++;
                }
                foreach (var item in selObjects)
                {
                    listBox1.Items.Remove(item);
                }
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            if (listBox1.Items.Count != 0)
            {
                // Create the zip
                string tmpZipFilename = Api.TmpFilename("zip");
                List<string> filesNames = new List<string>();
                foreach (var item in listBox1.Items)
                {
                    // Items come only from drag and drop of file paths, so each is a string.
                    filesNames.Add((string)item);
                }
                // QuickProgress is passed as the progress callback, so the bar shows zip progress
                // before the upload reuses it.
                bool zipOk = Zipper.ZipFiles(filesNames, tmpZipFilename, QuickProgress, true);
                progressBarX1.Text = "";
                if (zipOk && File.Exists(tmpZipFilename))
                {
                    // Registered before any network step, so the archive is removed at closing
                    // even if the upload fails.
                    tmpFilesToDelete.Add(tmpZipFilename);
                    // Send the file
                    // Get the IP from the textbox
                    IPAddress serverIp = null;
                    if (!IPAddress.TryParse(ipAddress.Text, out serverIp))
                    {
                        Dialogs.Stop("<ERR>IP address is invalid !</ERR>");
                        return;
                    }
                    // Accepts 0 through 65535, the range IPEndPoint allows.
                    if (port.Value < IPEndPoint.MinPort || port.Value > IPEndPoint.MaxPort)
                    {
                        Dialogs.Stop("<ERR>Port is invalid !</ERR>");
                        return;
                    }

                    IPEndPoint serverEndpoint = new IPEndPoint(serverIp, port.Value);

                    // create socket
                    roamingSender = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    
                    try
                    {
                        roamingSender.Connect(serverEndpoint);
                    }
                    catch(Exception ex)
                    {
                        // A failed connect ends the click with the list kept, so the user can
                        // retry.
                        roamingSender.Close();
                        Dialogs.Stop(ex.Message);
                        return;
                    }

                    // Tell the server we are beginning a roaming
                    if (!do_roaming_command("customribbon=FileRoamingNewFile"))
                        return;

                    // The archive is read into a string and chunked by characters, 900 per append
                    // command.
                    string zipFileContent = Api.FileToStr(tmpZipFilename);
                    
                    progressBarX1.Value = 0;
                    // Integer division plus two slots; for 2,000 characters the maximum is 2000 /
                    // 900 + 2 = 4, and the upload uses three steps for chunks of 900, 900 and 200
                    // plus one for the end command.
                    progressBarX1.Maximum = zipFileContent.Length / 900;
                    progressBarX1.Maximum += 2; // for start and end roaming command
                    progressBarX1.Text = "Upload...";
                    progressBarX1.TextVisible = true;

                    // The loop ends through the break after the last chunk of 900 characters or
                    // fewer; empty content sends no append at all.
                    while (zipFileContent != "")
                    {
                        progressBarX1.Value += 1;
                        /* We send the file in chunks of at most 900 characters */
                        if (zipFileContent.Length <= 900)
                        {
                            if (!do_roaming_command("customribbon=FileRoamingAppend:" + zipFileContent))
                                return;
                            break;
                        }
                        else
                        {
                            if (!do_roaming_command("customribbon=FileRoamingAppend:" + zipFileContent.Substring(0, 900)))
                                return;
                            zipFileContent = zipFileContent.Substring(900);
                        }
                        // Lets the form repaint the progress bar during the blocking upload; Send is
                        // disabled meanwhile, so a click can't start a second upload on this socket.
                        buttonSend.Enabled = false;
                        Application.DoEvents();
                        buttonSend.Enabled = true;
                    }

                    // Tell the server the end of upload 
                    progressBarX1.Value += 1;
                    if (!do_roaming_command("customribbon=FileRoamingEnd"))
                        return;

                    progressBarX1.Value = 0;
                    progressBarX1.TextVisible = false;
                    progressBarX1.Text = "";

                    // Reached only when every command succeeded; the list is cleared only then.
                    roamingSender.Disconnect(false);
                    roamingSender.Close();
                    roamingSender = null;

                    listBox1.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Sends one tagged request wrapping the command and returns false after showing any error;
        /// the socket is disconnected and closed on every failure path.
        /// </summary>
        private bool do_roaming_command(string command)
        {
            // Each request repeats the application code, licence, machine name with session and
            // port, then the command, so the server gets them with every chunk.
            StringBuilder infosBuilder = new StringBuilder();
            // append info
            infosBuilder.Append("<LANGUE>F</LANGUE>");
            // XXX stands in when no application is selected.
            infosBuilder.Append("<M_APPL>" + (comboBoxAppl.SelectedValue == null ? "XXX" : comboBoxAppl.SelectedValue.ToString()) + "</M_APPL>");
            infosBuilder.Append("<NOM_UTIL>" + textBoxLicence.Text.Trim() + "</NOM_UTIL>");
            infosBuilder.Append("<USERNAME></USERNAME>");
            infosBuilder.Append("<MACHINE>" + Environment.MachineName + " (" + Api.GetEnv("sessionname") + ")</MACHINE>");
            // append the client Port that the server will says <<TO>>
            infosBuilder.Append("<CLIENTPORT>" + port.Value.ToString() + "</CLIENTPORT>");
            // Create the query with the command
            infosBuilder.Append("<CMD>"+command+"</CMD>");

            string reponse = "";

            try
            {
                // send the query
                byte[] message = Encoding.Default.GetBytes(infosBuilder.ToString() + "<EOF>");
                // The payload ends with <EOF>, encoded with the system default code page.
                roamingSender.Send(message);

                // Wait Server answer
                byte[] ReadBuffer = new byte[1024];
                // The answer is read with a single Receive of at most 1,024 bytes and taken as the
                // whole reply.
                int length = roamingSender.Receive(ReadBuffer);
                reponse = Encoding.Default.GetString(ReadBuffer, 0, length);

                // Any text between <ERR> tags aborts the transfer and is shown to the user.
                string answerError = Api.StrExtract(reponse, "<ERR>", "</ERR>");
                if (answerError != "")
                {
                    roamingSender.Disconnect(false);
                    roamingSender.Close();
                    progressBarX1.Value = 0;
                    progressBarX1.TextVisible = false;
                    progressBarX1.Text = "";
                    Dialogs.Stop(answerError);
                    return false;
                }
            }
            catch (Exception ex)
            {
                roamingSender.Disconnect(false);
                roamingSender.Close();
                progressBarX1.Value = 0;
                progressBarX1.TextVisible = false;
                progressBarX1.Text = "";
                Dialogs.Stop(ex.Message);
                return false;
            }
            // Server answer : Unknown command ? so close files transfert
            if (reponse == "Unknown command")
            {
                // Only a reply equal to exactly "Unknown command" takes this branch; any other
                // reply without an error tag counts as success.
                roamingSender.Disconnect(false);
                roamingSender.Close();
                roamingSender = null;
                progressBarX1.Value = 0;
                progressBarX1.TextVisible = false;
                progressBarX1.Text = "";
                Dialogs.Stop("Unknown command !");
                return false;
            }

            return true;
        }

        private void listBox1_DragDrop(object sender, DragEventArgs e)
        {
            // Paths are appended without de-duplication, so a file dropped twice is listed twice
            // and passed twice to the zipper.
            string[] FileList = (string[])e.Data.GetData(DataFormats.FileDrop);
            listBox1.Items.AddRange(FileList);
        }

        private void listBox1_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get an effect; other data keeps the default effect and the drop is
            // refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                e.Effect = DragDropEffects.All;
            }
        }

        private void QuickProgress(int currentStep, int maxStep)
        {
            // The first call only sets the maximum and resets the counter, so its currentStep is
            // not added to the bar.
            if (!quickProgressActive)
            {
                progressBarX1.Value = 0;
                progressBarX1.Text = "Zip...";
                progressBarX1.TextVisible = true;
                progressBarX1.Maximum = maxStep;
                quickProgressActive = true;
                lastQuickProgressStep = 0;
                return;
            }
            // Reaching or passing maxStep clears the bar and rearms the first-call branch for the
            // next archive.
            if (quickProgressActive && currentStep >= maxStep)
            {
                progressBarX1.Value = 0;
                progressBarX1.TextVisible = false;
                progressBarX1.Text = "";
                quickProgressActive = false;
                return;
            }
            // The bar advances by the gap since the last reported step; from 3 to 7 it adds 4, and
            // a repeated or lower step adds nothing.
            if (quickProgressActive && currentStep > lastQuickProgressStep)
            {
                progressBarX1.Value += (currentStep - lastQuickProgressStep);
                lastQuickProgressStep = currentStep;
            }
        }
        #endregion
    }
}
