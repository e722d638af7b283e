/*
 * Writes diagnostic text to a file in the working directory, named dump_ followed by the current
 * year, month, day, hour, minute and second. The text is either the current call stack, with file,
 * type, method and line for each frame, or the stack trace of a given exception.
 * Gm_File.SaveString replaces any file of the same name.
 */
using System;
using System.Reflection;
using System.Diagnostics;

public class LE_Dump
{
	//   类名  方法名 参数
	public void Dump() 
	{
		string Buf = null;
		// Passing true asks for file and line information, which frames only carry when debug
		// symbols are available.
		StackTrace stack = new StackTrace(true);
		StackFrame[] stackFrames = stack.GetFrames();
		for( int i = 0; i < stackFrames.Length; i++ ) 
		{
			Buf += "\r\n FileName=" + stackFrames[i].GetFileName() + " fullname=" + stackFrames[i].GetMethod().DeclaringType.FullName +
				" function=" + stackFrames[i].GetMethod().Name + " FileLineNumber=" + stackFrames[i].GetFileLineNumber();
		}

        DateTime time = DateTime.Now;
        string Name = string.Format("\\dump_{0}{1}{2}{3}{4}{5}.txt", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second );
        Gm_File.SaveString( Buf, System.IO.Directory.GetCurrentDirectory() + Name );
    }

    public void Dump( Exception e )
    {
        DateTime time = DateTime.Now;
        string Name = string.Format("\\dump_{0}{1}{2}{3}{4}{5}.txt", time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second );

        Gm_File.SaveString(e.StackTrace.ToString(), System.IO.Directory.GetCurrentDirectory() + Name);
    }
}
