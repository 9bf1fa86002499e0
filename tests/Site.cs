using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>
/// A fresh copy of src/ with its own empty database, served by start.sh for the tests and stopped after them.
/// Its schema gets test categories: 数学 (1) > 代数 (2) with the knowledge points 函数 (1) and 方程 (2); 语文 (3) with 古诗 (3).
/// </summary>
public sealed class Site : IDisposable
{
    public readonly Uri Url;
    readonly string root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
    readonly Process server;

    public Site()
    {
        string repo = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(repo, "start.sh")))
        {
            repo = Path.GetDirectoryName(repo);
        }
        Process.Start("cp", new[] { "-r", Path.Combine(repo, "src"), root }).WaitForExit();
        File.Delete(Path.Combine(root, "App_Data", "Question.db"));
        File.AppendAllText(Path.Combine(root, "App_Data", "Schema.sql"),
            "INSERT INTO Questions_Class VALUES (1, '数学', 0), (2, '代数', 1), (3, '语文', 0);\n" +
            "INSERT INTO Questions_Knowledge VALUES (1, '函数', 2), (2, '方程', 2), (3, '古诗', 3);\n");
        TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = new Uri("http://127.0.0.1:" + port + "/");
        server = Process.Start(new ProcessStartInfo("bash", new[] { Path.Combine(repo, "start.sh"), root, port.ToString() }) { RedirectStandardOutput = true });
        using HttpClient http = new HttpClient();
        for (int i = 0; ; i++)
        {
            try
            {
                http.GetAsync(new Uri(Url, "Login.aspx")).Result.EnsureSuccessStatusCode();
                return;
            }
            catch (Exception) when (i < 120)
            {
                Thread.Sleep(500);
            }
        }
    }

    /// <summary>
    /// The first value that the query finds in the site's database, with $id bound to id.
    /// </summary>
    public object Query(string sql, int id)
    {
        using SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(root, "App_Data", "Question.db"));
        conn.Open();
        SqliteCommand cmd = new SqliteCommand(sql, conn);
        cmd.Parameters.AddWithValue("$id", id);
        return cmd.ExecuteScalar();
    }

    public void Dispose()
    {
        Process.Start("kill", server.Id.ToString()).WaitForExit();
        server.WaitForExit();
        Directory.Delete(root, true);
    }
}

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site>
{
}
