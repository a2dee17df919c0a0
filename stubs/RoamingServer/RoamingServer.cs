// Stand-in for the roaming server that the client uploads to (not available here): a console
// program that takes the client's FileRoaming commands on 127.0.0.1, rebuilds the zip and extracts
// its files into an output folder.
// Usage: RoamingServer.exe <port> <output folder>
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MercatorApi;

public class RoamingServer
{
    private const string NewFileCommand = "customribbon=FileRoamingNewFile";
    private const string AppendCommand = "customribbon=FileRoamingAppend:";
    private const string EndCommand = "customribbon=FileRoamingEnd";

    private readonly TcpListener listener;
    private readonly string outputFolder;

    public RoamingServer(int port, string outputFolder)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        this.outputFolder = outputFolder;
    }

    public int Port
    {
        get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
    }

    public static void Main(string[] args)
    {
        RoamingServer server = new RoamingServer(int.Parse(args[0]), args[1]);
        server.Start();
        Console.WriteLine("Listening on 127.0.0.1:{0}, files go to {1}", server.Port, Path.GetFullPath(args[1]));
        server.Run();
    }

    public void Start()
    {
        Directory.CreateDirectory(outputFolder);
        listener.Start();
    }

    /// <summary>Serves each connection on its own thread, until its client disconnects.</summary>
    public void Run()
    {
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() =>
            {
                using (client)
                {
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine("Connection lost: " + ex.Message);
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }

    private void Serve(NetworkStream stream)
    {
        // The text of the file started on this connection; null until NewFile.
        StringBuilder file = null;
        MemoryStream request = new MemoryStream();
        byte[] buffer = new byte[4096];
        int read;
        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            request.Write(buffer, 0, read);
            // The client waits for each answer, so a request ends where the received text does.
            string text = Encoding.Default.GetString(request.ToArray());
            if (!text.EndsWith("<EOF>", StringComparison.Ordinal))
                continue;
            request.SetLength(0);
            byte[] answer = Encoding.Default.GetBytes(Answer(text, ref file));
            stream.Write(answer, 0, answer.Length);
        }
    }

    private string Answer(string request, ref StringBuilder file)
    {
        string command = Api.StrExtract(request, "<CMD>", "</CMD>");
        bool append = command.StartsWith(AppendCommand, StringComparison.Ordinal);
        Console.WriteLine("{0} {1}: {2} ({3} characters received)", Api.StrExtract(request, "<M_APPL>", "</M_APPL>"),
            Api.StrExtract(request, "<NOM_UTIL>", "</NOM_UTIL>"), append ? AppendCommand : command, request.Length);
        if (command == NewFileCommand)
        {
            file = new StringBuilder();
            return "OK";
        }
        if (!append && command != EndCommand)
            return "Unknown command";
        if (file == null)
            return "<ERR>No file started</ERR>";
        if (append)
        {
            file.Append(command.Substring(AppendCommand.Length));
            return "OK";
        }
        try
        {
            string zipPath = Path.Combine(outputFolder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".zip");
            Api.StrToFile(file.ToString(), zipPath);
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(outputFolder, entry.FullName);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
        catch (Exception ex)
        {
            return "<ERR>" + ex.Message + "</ERR>";
        }
        file = null;
        return "OK";
    }
}
