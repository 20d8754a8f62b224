// Shared by every test project (linked in): brings the database up once per test assembly,
// runs the tests from the ysr2000/ folder as the programs run, and loads test data.
using System;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;

[SetUpFixture]
public class TestDatabase
{
    public static string RepoRoot
    {
        get
        {
            var dir = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "db", "setup.sh"))) dir = dir.Parent;
            return dir?.FullName ?? throw new InvalidOperationException("repository root not found");
        }
    }

    [OneTimeSetUp]
    public void BringUp()
    {
        Run("bash", Path.Combine(RepoRoot, "db", "setup.sh"));
        Environment.CurrentDirectory = Path.Combine(RepoRoot, "ysr2000");
    }

    /// <summary>Runs SQL (test data) in ysr2000 through psql; throws with psql's message on an error.</summary>
    public static string Sql(string sql)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "SET search_path = dba, public;\n" + sql);
        try { return Run("psql", $"-h 127.0.0.1 -U postgres -d ysr2000 -v ON_ERROR_STOP=1 -qtA -f {file}"); }
        finally { File.Delete(file); }
    }

    static string Run(string exe, string args)
    {
        var psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (var p = Process.Start(psi))
        {
            var output = p.StandardOutput.ReadToEnd();
            var error = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new InvalidOperationException($"{exe} {args}: {error}");
            return output.Trim();
        }
    }
}
