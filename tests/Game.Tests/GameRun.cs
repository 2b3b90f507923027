using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

/// <summary>
/// Runs the game as ./play does: the stand-in server (in this process, on a free port) with a scenario,
/// and the game under the Unity player stand-in (a child process) reading the given commands; returns what the player printed.
/// </summary>
public static class GameRun
{
    /// <summary>
    /// Two levels up from this source file's directory. CallerFilePath is fixed at compile time, so
    /// it is the path where the tests were built.
    /// </summary>
    public static readonly string Root = FindRoot();

    static string FindRoot([CallerFilePath] string file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "../.."));
    }

    // the platform SDK's sign-in answer (PLATFORM_SDK_ACCOUNT) the runs log in with; empty: the player cancels it; null: no SDK on the device
    public const string SdkAccount = "username=player1&suid=1&signStr=s&timestamp=0&targetServerId=1";

    /// <summary>
    /// A null sdkAccount leaves PLATFORM_SDK_ACCOUNT unset for the player.
    /// </summary>
    public static string Play(string scenarioFile, string commands, Action<string> setup = null, string sdkAccount = SdkAccount)
    {
        JsonObject scenario = JsonNode.Parse(File.ReadAllText(Path.Combine(Root, scenarioFile))).AsObject();
        // Port 0: the server takes a free port, read back on the next line.
        TcpListener server = Program.Listen(scenario, 0);
        int port = ((IPEndPoint)server.LocalEndpoint).Port;
        // One temp directory holds the CDN copy, the prefs and the persistent data, so runs share
        // no state. It is deleted in finally.
        string temp = Directory.CreateTempSubdirectory("game-run").FullName;
        try
        {
            // the CDN (a copy of assets/cdn) whose server list names this run's server; setup may change it
            string cdn = Path.Combine(temp, "cdn");
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "assets/cdn"), "*", SearchOption.AllDirectories))
            {
                string copy = Path.Combine(cdn, Path.GetRelativePath(Path.Combine(Root, "assets/cdn"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            string list = Path.Combine(cdn, "cdn-res.example/serverList/android_cn_sl");
            File.WriteAllText(list, File.ReadAllText(list).Replace("|127.0.0.1|9100|", "|127.0.0.1|" + port + "|"));
            setup?.Invoke(cdn);

            var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "UnityPlayer.dll") + "\" \"" + Path.Combine(Root, "assets") + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["UNITY_CDN"] = cdn;
            start.Environment["UNITY_PREFS"] = temp;
            start.Environment["UNITY_PERSISTENT"] = Path.Combine(temp, "persistent");
            // The inherited value is removed so only the parameter decides.
            start.Environment.Remove("PLATFORM_SDK_ACCOUNT");
            if (sdkAccount != null) start.Environment["PLATFORM_SDK_ACCOUNT"] = sdkAccount;
            using (Process player = Process.Start(start))
            {
                var errors = new StringBuilder();
                // The error output is read asynchronously while stdout is read to its end, so a
                // full error pipe cannot stall the player. The lock guards the builder against the
                // reader thread.
                player.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
                player.BeginErrorReadLine();
                // "quit" is appended so the player ends even when the commands do not. Closing
                // input marks their end.
                player.StandardInput.Write(commands + "\nquit\n");
                player.StandardInput.Close();
                string output = player.StandardOutput.ReadToEnd();
                if (player.WaitForExit(60000))
                {
                    player.WaitForExit(); // the error output read to its end
                }
                // a run that prints an exception trace or an error on a missing file has failed, whatever the screen shows
                string error = errors.ToString();
                // Multiline lets ^ match each line: indented "at " lines of a stack trace, or a
                // missing-file error.
                if (Regex.IsMatch(error, @"^\s+at |^Error: .*Couldn't open file", RegexOptions.Multiline))
                {
                    throw new Xunit.Sdk.XunitException("the player's error output:\n" + error);
                }
                return output;
            }
        }
        finally
        {
            // Runs even when the player throws or a run fails.
            server.Stop();
            Directory.Delete(temp, true);
        }
    }
}
