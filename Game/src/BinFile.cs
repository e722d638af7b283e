/*
 * Appends byte chunks to a file and reports a file's length. Every call opens a fresh FileStream
 * and closes it before returning, so no handle stays open between calls. The path is OutPath and
 * FileName joined with no separator added, so callers end OutPath with one. m_Lock0 serializes
 * whole calls, and m_Lock_w guards the stream itself, which Close also takes.
 */
using System;
using System.IO;
using UnityEngine;

public class BinFile
{
    FileStream m_File = null;
    object m_Lock0 = new object();
    object m_Lock_w = new object();

    public void WriteApp(string OutPath, string FileName, byte[] bts, int N)
    {
        lock (m_Lock0)
        {
            try
            {
                Close();
                lock (m_Lock_w)
                {
                    string OutFileName = OutPath + FileName;
                    // A missing file is created and an existing one is appended to, so repeated
                    // calls grow the file in call order.
                    if (!File.Exists(OutFileName))
                        m_File = new FileStream(OutFileName, FileMode.Create);
                    else
                        m_File = new FileStream(OutFileName, FileMode.Append);

                    if (m_File != null)
                    {
                        m_File.Write(bts, 0, N);
                    }
                }
                Close();
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }

    public int Size(string OutPath, string FileName)
    {
        lock (m_Lock0)
        {
            int N = 0;
            try
            {
                Close();
                lock (m_Lock_w)
                {
                    string OutFileName = OutPath + FileName;
                    if (File.Exists(OutFileName))
                    {
                        m_File = File.Open(OutFileName, FileMode.Open);
                        if (m_File != null)
                        {
                            // Seeking to the end returns the length in bytes; a missing file or
                            // any exception leaves N at 0.
                            N = (int)m_File.Seek(0, SeekOrigin.End);
                        }
                    }
                }
                Close();
            }
            catch (Exception)
            {
                N = 0;
            }

            return N;
        }
    }

    public void Close()
    {
        try
        {
            if (m_File != null)
            {
                lock (m_Lock_w)
                {
                    m_File.Close();
                }
                m_File = null;
            }
        }
        catch (Exception E)
        {
            throw E;
        }
    }
}
