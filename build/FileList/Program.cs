// Build tool: FileList <folder> <pattern> <out>...: writes the list of the folder's files that match
// the pattern to each out file (the package's filelist and pacagefilelist).
using System;
using System.IO;

if (args.Length < 3)
{
    Console.Error.WriteLine("usage: FileList <folder> <pattern> <out>...");
    return 1;
}
string list = FileList.Of(args[0], args[1]);
for (int i = 2; i < args.Length; i++)
{
    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(args[i])));
    File.WriteAllText(args[i], list);
}
return 0;
