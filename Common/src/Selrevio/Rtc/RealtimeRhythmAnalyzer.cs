using System;

namespace Selrevio.Rtc
{
    /// <summary>
    /// Estimates the tempo of the latest window of recorded samples: the energy of short blocks,
    /// its rises (onsets), and the lag between 60 and 180 beats a minute at which the onsets repeat
    /// best.
    /// </summary>
    public class RealtimeRhythmAnalyzer
    {
        private float _Bpm;

        public void AnalyzeOnce(float[] samples, int frequency, int channels)
        {
            if (samples == null || frequency <= 0 || channels <= 0) return;
            const int block = 64;
            int frames = samples.Length / channels;
            int blocks = frames / block;
            if (blocks < 4) return;
            var onset = new float[blocks];
            float last = 0;
            for (int b = 0; b < blocks; b++)
            {
                float energy = 0;
                for (int i = b * block * channels; i < (b + 1) * block * channels; i++) energy += samples[i] * samples[i];
                onset[b] = Math.Max(0, energy - last);
                last = energy;
            }
            float blocksPerSecond = (float)frequency / block;
            int minLag = Math.Max(1, (int)(blocksPerSecond * 60 / 180));
            int maxLag = Math.Min(blocks - 1, (int)(blocksPerSecond * 60 / 60));
            float best = 0;
            for (int lag = minLag; lag <= maxLag; lag++)
            {
                float score = 0;
                for (int b = lag; b < blocks; b++) score += onset[b] * onset[b - lag];
                if (score > best)
                {
                    best = score;
                    _Bpm = 60 * blocksPerSecond / lag;
                }
            }
        }
    }
}
