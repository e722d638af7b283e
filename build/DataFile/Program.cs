// Build tool: runs a .sql file (the tables the code reads) into a fresh SQLite file.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: DataFile <schema.sql> <out.bytes>");
    return 1;
}
string temp = args[1] + ".tmp";
File.Delete(temp);
using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = temp, Pooling = false }.ToString()))
{
    connection.Open();
    using var command = connection.CreateCommand();
    command.CommandText = File.ReadAllText(args[0]);
    command.ExecuteNonQuery();
}
File.Move(temp, args[1], true);
return 0;
