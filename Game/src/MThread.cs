/*
 * Runs a background thread that calls MWebClient.OnRun with this thread's id in an endless loop,
 * pausing about a millisecond each pass and swallowing any exception. Start aborts any previous
 * thread and takes the next id from a static counter shared by all instances.
 */
using System;
using System.Threading;
using UnityEngine;

public class MThread
{
    private static int msIDCreater;
    private Thread _Thread;

    public void Start()
    {
        if(_Thread != null)
        {
            _Thread.Abort();
        }

        mID =  msIDCreater++;
        mIsDead = false;
        try
        {
            _Thread = new Thread(this.OnRun);
            _Thread.IsBackground = true;
            _Thread.Start();
        }
        catch (Exception)
        {
        }
    }

    public void Stop()
    {
        if (_Thread != null)
        {
            _Thread.Abort();
        }

        mIsDead = true;
    }

    public int mID;
    public bool mIsDead = false;

    void OnRun()
    {
        while (true)
        {
            try
            {
                MWebClient.OnRun(mID);
                Thread.Sleep(1);
            }
            catch (Exception)
            {
            }
            Thread.Sleep(1);
        }
    }
}
