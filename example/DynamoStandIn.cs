using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Host
{
    /// <summary>
    /// Starts the DynamoDB stand-in (stubs/dynamodb/start.js) on the port of GAME_DYNAMODB_URL
    /// (default http://127.0.0.1:8000) unless something already listens there; ends it with the process.
    /// </summary>
    public static class DynamoStandIn
    {
        const string DefaultUrl = "http://127.0.0.1:8000";
        const int StartSeconds = 15;

        static Process process;

        public static void EnsureRunning()
        {
            var url = new Uri(Environment.GetEnvironmentVariable("GAME_DYNAMODB_URL") is { Length: > 0 } u ? u : DefaultUrl);
            // A live child from an earlier call, or any server already on the port, counts as
            // running; nothing is started and that server is used as it is.
            if (process is { HasExited: false } || Listening(url.Port))
                return;
            string script = FindScript() ?? throw new FileNotFoundException("stubs/dynamodb/start.js not found above " + AppContext.BaseDirectory);

            var info = new ProcessStartInfo("node", "start.js")
            {
                WorkingDirectory = Path.GetDirectoryName(script),
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            // The child listens on the URL's port, so clients built from GAME_DYNAMODB_URL reach
            // it.
            info.Environment["DYNAMODB_PORT"] = url.Port.ToString();
            var listening = new ManualResetEventSlim();
            var errors = "";
            process = new Process { StartInfo = info, EnableRaisingEvents = true };
            process.Exited += (_, _) => listening.Set();
            process.OutputDataReceived += (_, e) => { if (e.Data != null && e.Data.Contains("listening")) listening.Set(); };
            // Kept only for the timeout message.
            process.ErrorDataReceived += (_, e) => { if (e.Data != null) errors += e.Data + "\n"; };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Without this the node process would outlive the host.
            AppDomain.CurrentDomain.ProcessExit += (_, _) => Stop();

            // Exited also sets the event, so a start that crashes ends the wait at once; the
            // HasExited check tells that apart from a "listening" line.
            if (!listening.Wait(TimeSpan.FromSeconds(StartSeconds)) || process.HasExited)
            {
                Stop();
                throw new TimeoutException("DynamoDB stand-in did not start on port " + url.Port + " (did `npm ci` run in stubs/dynamodb?)\n" + errors);
            }
        }

        public static void Stop()
        {
            if (process == null)
                return;
            try
            {
                if (!process.HasExited)
                    process.Kill(true);
            }
            catch (InvalidOperationException) { }
            process.Dispose();
            process = null;
        }

        static bool Listening(int port)
        {
            try
            {
                using var client = new TcpClient();
                // A refused connection faults the task, and Wait rethrows that as an
                // AggregateException; the 500 ms bound keeps the probe short when nothing answers.
                return client.ConnectAsync("127.0.0.1", port).Wait(500) && client.Connected;
            }
            catch (AggregateException) { return false; }
            catch (SocketException) { return false; }
        }

        /// <summary>Walks up from the program's folder, the working folder and this file's folder at build
        /// time (for builds with their output outside the repository).</summary>
        static string FindScript([CallerFilePath] string source = "")
        {
            // The third start is the source folder recorded at compile time, for builds whose
            // output sits outside the repository.
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), Path.GetDirectoryName(source) })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string script = Path.Combine(dir.FullName, "stubs", "dynamodb", "start.js");
                    if (File.Exists(script))
                        return script;
                }
            return null;
        }
    }
}
