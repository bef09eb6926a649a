/*
 * Stand-in for NAudio's AudioFileReader, for machines without Windows' msacm32.dll: decodes the
 * MP3 file for real with NLayer and hands out float samples scaled by Volume.
 */
using System;
using NLayer;

namespace NAudio.Wave;

public class AudioFileReader : IDisposable
{
    private readonly MpegFile _mpeg;

    public AudioFileReader(string path)
    {
        _mpeg = new MpegFile(path);
    }

    public float Volume { get; set; } = 1f;

    public long Position
    {
        get => _mpeg.Position;
        set => _mpeg.Position = value;
    }

    internal int SampleRate => _mpeg.SampleRate;
    internal int Channels => _mpeg.Channels;

    internal int Read(float[] buffer, int offset, int count)
    {
        int read = _mpeg.ReadSamples(buffer, offset, count);
        for (int i = offset; i < offset + read; i++)
            buffer[i] *= Volume;
        return read;
    }

    public void Dispose() => _mpeg.Dispose();
}
