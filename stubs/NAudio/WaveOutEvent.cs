/*
 * Stand-in for NAudio's WaveOutEvent, for machines without Windows' winmm.dll: a sound device that
 * pulls the reader's samples on a background thread at the track's real-time pace and drops them.
 * When the track ends, or after Stop, it raises PlaybackStopped through the SynchronizationContext
 * it was created on.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave;

public class WaveOutEvent : IDisposable
{
    private readonly SynchronizationContext? _context = SynchronizationContext.Current;
    private AudioFileReader? _reader;
    private volatile Thread? _thread;
    private volatile bool _stopRequested;

    public event EventHandler? PlaybackStopped;

    public void Init(AudioFileReader reader) => _reader = reader;

    public void Play()
    {
        if (_reader == null || _thread != null) return;
        _stopRequested = false;
        _thread = new Thread(Pump) { IsBackground = true };
        _thread.Start();
    }

    public void Stop()
    {
        _stopRequested = true;
        _thread?.Join();
    }

    public void Dispose() => Stop();

    private void Pump()
    {
        var reader = _reader!;
        int samplesPerSecond = reader.SampleRate * reader.Channels;
        var buffer = new float[samplesPerSecond / 10];
        var clock = Stopwatch.StartNew();
        long played = 0;
        int read;
        while (!_stopRequested && (read = reader.Read(buffer, 0, buffer.Length)) > 0)
        {
            played += read;
            long wait = played * 1000 / samplesPerSecond - clock.ElapsedMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
        }
        _thread = null;
        if (_context != null) _context.Post(_ => RaiseStopped(), null);
        else RaiseStopped();
    }

    private void RaiseStopped() => PlaybackStopped?.Invoke(this, EventArgs.Empty);
}
