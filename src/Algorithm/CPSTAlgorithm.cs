using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace TorleRo.Algorithm
{
    /// <summary>
    /// Statistics and the per-point values (velocity, amplitude, time) that the views, reports and
    /// standards share.
    /// </summary>
    static class CPSTAlgorithm
    {
        /// <summary>
        /// Sample standard deviation (n - 1); fewer than two values give 0.
        /// </summary>
        public static float StDev(List<float> data)
        {
            if (data.Count < 2) return 0;
            double ave = data.Average();
            double sum = data.Sum(x => (x - ave) * (x - ave));
            return (float)Math.Sqrt(sum / (data.Count - 1));
        }

        /// <summary>
        /// SD / mean * 100 rounded to digits places; callers divide by 100.
        /// </summary>
        public static float CoefficentOfVariation(List<float> data, int digits)
        {
            return (float)Math.Round(StDev(data) / data.Average() * 100.0, digits);
        }

        /// <summary>
        /// Velocity of point i in km/s: pipe spacing (mm) over first-arrival time (us).
        /// </summary>
        public static float getV(List<CPstPointData> points, int i)
        {
            return getV(points, i, 0);
        }

        /// <summary>
        /// The velocity with the first arrival moved by deta samples. A time of 0 or less gives 0.
        /// </summary>
        public static float getV(List<CPstPointData> points, int i, int deta)
        {
            CPstPointData point = points[i];
            float time = point.Delay + (point.FirstTimeIndex + deta) * point.SampleInterval;
            return time > 0 ? point.PipeSpacing / time : 0;
        }

        /// <summary>
        /// First-wave amplitude of point i in dB: 20 lg(|Data[FirstAmpIndex]| / Gain). Gain is a
        /// linear factor, as the gain normalisation of the wave reports takes it; 0 where the
        /// wave holds no amplitude there.
        /// </summary>
        public static float getAdB(List<CPstPointData> points, int i)
        {
            CPstPointData point = points[i];
            int idx = point.FirstAmpIndex;
            float amp = idx >= 0 && idx < point.Data.Count ? Math.Abs(point.Data[idx]) : 0;
            if (amp <= 0 || point.Gain <= 0) return 0;
            return (float)(20.0 * Math.Log10(amp / point.Gain));
        }

        public static float getT(List<CPstPointData> points, int i)
        {
            return points[i].FirstTime;
        }

        /// <summary>
        /// Indexes of names in the order that sorts them, digit runs compared as numbers, so
        /// "P2" comes before "P10".
        /// </summary>
        public static int[] stringSort(string[] names)
        {
            Regex digits = new Regex(@"\d+");
            int width = names.SelectMany(n => digits.Matches(n).Cast<Match>()).Select(m => m.Length).DefaultIfEmpty(0).Max();
            return Enumerable.Range(0, names.Length)
                .OrderBy(i => digits.Replace(names[i], m => m.Value.PadLeft(width, '0')), StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        /// <summary>
        /// Amplitude spectrum of a wave with its mean removed, zero-padded to a power of two
        /// (radix-2 FFT). Bin k of n lies at k / (n * SampleInterval).
        /// </summary>
        public static float[] getSpectrum(List<float> data)
        {
            int n = 1;
            while (n < data.Count) n <<= 1;
            double[] re = new double[n], im = new double[n];
            double ave = data.Count > 0 ? data.Average() : 0;
            for (int i = 0; i < data.Count; i++) re[i] = data[i] - ave;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j ^= bit;
                if (i < j)
                {
                    double t = re[i]; re[i] = re[j]; re[j] = t;
                }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                double ang = -2 * Math.PI / len;
                for (int i = 0; i < n; i += len)
                {
                    for (int k = 0; k < len / 2; k++)
                    {
                        double wr = Math.Cos(ang * k), wi = Math.Sin(ang * k);
                        int a = i + k, b = a + len / 2;
                        double xr = re[b] * wr - im[b] * wi, xi = re[b] * wi + im[b] * wr;
                        re[b] = re[a] - xr; im[b] = im[a] - xi;
                        re[a] += xr; im[a] += xi;
                    }
                }
            }
            float[] amp = new float[n / 2 + 1];
            for (int k = 0; k < amp.Length && k < n; k++) amp[k] = (float)Math.Sqrt(re[k] * re[k] + im[k] * im[k]);
            return amp;
        }
    }
}
