/*
 * File helpers. The static Save methods open or create a file, write UTF-8 text or raw bytes, and
 * close it, either replacing the content or appending at the end. An instance keeps one opened
 * file stream plus a reader over it, and the finalizer closes both.
 */
using System;
using System.Text;
using System.IO;

public class Gm_File
{
	public FileStream m_FileStream;
	public StreamReader m_StrRead;

	~Gm_File()
	{
		Close();
	}

	public static void SaveString( string Str, string Path )
	{
		FileStream fs = File.Open(Path, FileMode.OpenOrCreate);
		byte[] bts = Encoding.UTF8.GetBytes( Str );
		// SetLength(0) drops the old content, since OpenOrCreate alone would leave old bytes past
		// the end of a shorter new text.
		fs.SetLength( 0 );
		fs.Seek( 0, SeekOrigin.Begin );
		fs.Write( bts, 0, bts.Length );
		fs.Close();
	}

    public static void SaveStringAdd( string Str, string Path )
    {
        FileStream fs = File.Open(Path, FileMode.OpenOrCreate);
        byte[] bts = Encoding.UTF8.GetBytes( Str );
        fs.Seek( 0, SeekOrigin.End );
        fs.Write( bts, 0, bts.Length );
        fs.Close(); 
    }

    public static void SaveBytes( byte[] bts, string Path )
    {
        if (bts == null) return;
        FileStream fs = File.Open(Path, FileMode.OpenOrCreate);
        fs.SetLength( 0 );
        fs.Seek( 0, SeekOrigin.Begin );
        fs.Write( bts, 0, bts.Length );
        fs.Close();
    }

    public static void SaveBytesAdd( byte[] bts, string Path )
    {
        if (bts == null) return;
        FileStream fs = File.Open(Path, FileMode.OpenOrCreate);
        fs.Seek( 0, SeekOrigin.End );
        fs.Write( bts, 0, bts.Length );
        fs.Close();
    }

	public void LoadFile( string Path )
	{
		// A missing file is only reported on the console, and any stream already loaded stays in
		// place.
		if( !File.Exists(Path) ) 
		{
			Console.WriteLine( string.Format( @"文件不存在 path={0}", Path ) );
		}
		else 
		{
			Close();
			m_FileStream = File.Open( Path, FileMode.Open );
		}
	}

	public void Close()
	{
		if( m_FileStream!=null ) m_FileStream.Close();
		if( m_StrRead!=null ) m_StrRead.Close();
	}

	public StreamReader GetStrReader()
	{
		if( m_FileStream!=null ) 
		{
			if( m_StrRead!=null ) 
			{
				m_StrRead.Close();
			}
			// The last argument keeps the file stream open when this reader is closed, so a later
			// call can build a fresh reader over the same stream. With no file stream, the
			// previous reader is returned, possibly null.
			m_StrRead = new StreamReader( m_FileStream, Encoding.UTF8, true, 1024, true );
		}
		return m_StrRead;
	}
}
