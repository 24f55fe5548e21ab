/*
 * Runs stubs/TableServer as a child dotnet process on a free loopback port, serving one JSON
 * document from a temp file, and queues every line it prints so tests can read the requests it
 * saw.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

// Starts stubs/TableServer on a free local port with a JSON document, and keeps what it prints.
public sealed class TableServer : IDisposable
{
    public readonly string Url;
    /// <summary>
    /// Filled by the output event on another thread, hence a concurrent queue.
    /// </summary>
    public readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
    readonly Process process;

    public TableServer(string json)
    {
        // Binding port 0 lets the OS pick a free port, which is read and released for the child to
        // bind.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        // Walks up from the test output folder to the first folder holding stubs; TrimEnd drops
        // the trailing separator so GetDirectoryName goes up a level.
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
        string dll = Path.Combine(root, "stubs", "TableServer", "bin", "Debug", "net10.0", "TableServer.dll");
        process = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port + " " + file) { RedirectStandardOutput = true });
        process.OutputDataReceived += (s, e) => { if (e.Data != null) Lines.Enqueue(e.Data); };
        process.BeginOutputReadLine();
        // Waits up to 200 × 50 ms = 10 s for the first printed line, taken as the server being
        // ready.
        for (int i = 0; i < 200 && Lines.IsEmpty; i++) Thread.Sleep(50);
        Url = "http://127.0.0.1:" + port + "/";
    }

    public void Dispose() => process.Kill();
}
