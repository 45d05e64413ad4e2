/*
 * Launches the built example.dll with dotnet, pipes the commands in one per line and returns all
 * it printed; each run gets a fresh temp data folder unless the caller passes one to share files
 * with it.
 */
using System;
using System.Diagnostics;
using System.IO;

//runs the start (example/) in a fresh process with the typed commands, on its own data folder
static class Start
{
    public static string Data()
    {
        return Directory.CreateTempSubdirectory().FullName + "/";
    }

    public static string Run(string commands, string data = null)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        info.Environment["PERSISTENT_DATA_PATH"] = data ?? Data();
        using Process process = Process.Start(info);
        process.StandardInput.Write(commands.Replace(';', '\n') + "\n");
        process.StandardInput.Close();
        // Stderr is drained asynchronously while stdout is read, so neither pipe can fill and
        // stall the child process.
        var error = process.StandardError.ReadToEndAsync();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output + error.Result;
    }
}
