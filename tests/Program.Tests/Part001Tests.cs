using System.IO;
using Microsoft.Data.Sqlite;
using S.Utility;
using SqliteDriver;
using Xunit;

/// <summary>
/// Part 001 (Game): the SQLite config driver and the threaded file system.
/// </summary>
public class Part001Tests
{
    class ConfItem
    {
        public int id;
        public string name;
    }

    static ConfItem Create(DataTable row) => new ConfItem { id = row.GetInt32(0), name = row.GetString(1) };

    static string BuildData(string dir, string table)
    {
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, table + ".bytes");
        using (var c = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = "CREATE TABLE " + table + " (sn INTEGER PRIMARY KEY, name TEXT); " +
                              "INSERT INTO " + table + " VALUES (1, 'wolf'), (2, 'seer');";
            cmd.ExecuteNonQuery();
        }
        return path;
    }

    [Fact]
    public void ConfigHelperReadsRowsByKeyAndWholeTablesFromADataFile()
    {
        using var engine = new TestEngine();
        string path = BuildData(engine.Dir, "conf_role");
        SqliteManager.Initialize(EDataTableType.TB_COMMON, path, null, null);
        try
        {
            Assert.True(ConfigHelper<ConfItem>.GetConfig(EDataTableType.TB_COMMON, 2, "conf_role", Create, out var seer));
            Assert.Equal("seer", seer.name);
            Assert.Equal("wolf", ConfigHelper<ConfItem>.Get(EDataTableType.TB_COMMON, "1", "conf_role", Create).name);
            Assert.Equal(2, ConfigHelper<ConfItem>.GetArrayList(EDataTableType.TB_COMMON, "conf_role", Create).Count);
        }
        finally
        {
            SqliteManager.CloseSql(EDataTableType.TB_COMMON);
        }
    }

    [Fact]
    public void AMissingRowOrTableGivesNoConfigAndAnErrorForTheTable()
    {
        using var engine = new TestEngine();
        string path = BuildData(engine.Dir, "conf_card");
        string error = null;
        SqliteManager.Initialize(EDataTableType.TB_HALL, path, null, e => error = e);
        try
        {
            Assert.False(ConfigHelper<ConfItem>.GetConfig(EDataTableType.TB_HALL, 9, "conf_card", Create, out var none));
            Assert.Null(none);
            Assert.False(ConfigHelper<ConfItem>.GetConfig(EDataTableType.TB_HALL, "1", "conf_nothing", Create, out _));
            Assert.Contains("conf_nothing", error);
        }
        finally
        {
            SqliteManager.CloseSql(EDataTableType.TB_HALL);
        }
    }

    [Fact]
    public void FileSystemWritesThenReadsAFileOnItsWorkers()
    {
        using var engine = new TestEngine();
        string path = Path.Combine(engine.Dir, "Persistent", "cache", "note.txt");
        var fs = FileSystem.instance;
        try
        {
            Assert.True(fs.WriteTextAsync(path, "hello").Result.success);
            var read = fs.ReadTextAsync(path).Result;
            Assert.True(read.success);
            Assert.Equal("hello", read.data);
            Assert.Equal(FileCode.NotFile, fs.ArgsToFileCode(fs.ReadBytesAsync(path + ".missing").Result));
        }
        finally
        {
            fs.Shutdown();
        }
    }
}
