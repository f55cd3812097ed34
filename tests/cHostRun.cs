using System;
using System.Diagnostics;
using System.IO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the host example as its own process, as a player would start it, feeding it input lines.
/// </summary>
public static class cHostRun
{
    public static string newDataFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "hosttest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string run(string dataDirIn, string linesIn, params string[] argsIn)
    {
        ProcessStartInfo psi = new ProcessStartInfo("dotnet");
        psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        psi.ArgumentList.Add("--data");
        psi.ArgumentList.Add(dataDirIn);
        foreach (string a in argsIn)
        {
            psi.ArgumentList.Add(a);
        }
        psi.RedirectStandardInput = true;
        psi.RedirectStandardOutput = true;
        psi.RedirectStandardError = true;
        using (Process p = Process.Start(psi))
        {
            var err = p.StandardError.ReadToEndAsync();
            var output = p.StandardOutput.ReadToEndAsync();
            p.StandardInput.Write(linesIn.Replace("; ", "\n") + "\nquit\n");
            p.StandardInput.Close();
            p.WaitForExit(120000);
            string s = output.Result;
            if (err.Result.Length > 0)
            {
                s += "\nSTDERR:\n" + err.Result;
            }
            return s;
        }
    }

    /// <summary>
    /// The block printed by the last "show" of the run.
    /// </summary>
    public static string lastShow(string outputIn)
    {
        int i = outputIn.LastIndexOf("--- show ---", StringComparison.Ordinal);
        return i < 0 ? "" : outputIn.Substring(i);
    }

    /// <summary>
    /// Lines from a new data folder to the chosen-save screen of a new character in slot 0.
    /// </summary>
    public const string CREATE_ADA = "frames 10; key Space; frames 20; click message/buttonOK; frames 5; click mainMenu/buttonSlot0; frames 10; " +
        "click mainMenu/playerCreation/name; type Ada; frames 2; click mainMenu/enterGame; frames 10";
}
