/*
 * Runs the built program as its own process, pipes the README's example session into its input
 * with a fixed seed and a fresh prefs file, and checks the output and the saved prefs for a whole
 * match.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

public class HostTests
{
    static string Readme()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "README.md"))) dir = Path.GetDirectoryName(dir);
        return File.ReadAllText(Path.Combine(dir, "README.md"));
    }

    [Fact]
    public void TheReadmesSessionPipedIntoTheStartPlaysAMatchToItsResults()
    {
        string readme = Readme();
        // The fence "```text" is seven characters, so + 7 starts just after it; searching from the
        // heading skips any earlier fence.
        int start = readme.IndexOf("```text", readme.IndexOf("## Example session")) + 7;
        string session = readme.Substring(start, readme.IndexOf("```", start) - start).Trim();
        string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Commands).Assembly.Location + " --prefs " + prefs + " --seed 1")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        using Process host = Process.Start(info);
        host.StandardInput.Write(session + "\n");
        // Closing input ends the session, and the output is read to the end before waiting so the
        // child never blocks on a full pipe.
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        Assert.True(host.WaitForExit(60000));
        Assert.Contains("[screen] Loading...", output);
        Assert.Contains("Got initial money", output);
        Assert.Contains("Player attacked enemy", output);
        Assert.Contains("GAME OVER!", output);
        Assert.Contains("statsNote: The Sheriff killed <color=#FF4C4CFF>a bandit</color>", output);
        Assert.Contains("\"ltBandits\":1", File.ReadAllText(prefs));
    }
}
