/*
 * Holds one selectable set of four filter coefficient arrays and uses them for wavelet de-noising
 * of a float sequence. A name passed to the constructor or SetFilterType picks the set and its tap
 * count. Denoise pads the wave, calls Decompose once per level, soft-thresholds the detail bands
 * and calls Reconstruct in reverse order. Both helpers treat their input as periodic and read the
 * shared length and filter fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorleRo.Algorithm
{
    public class Filter
    {
        /// <summary>
        /// These point at the private coefficient arrays below rather than copies, so writing into
        /// them changes the stored coefficients.
        /// </summary>
        public float[] lowFilterDec;
        public float[] highFilterDec;
        public float[] lowFilterRec;
        public float[] highFilterRec;
        /// <summary>
        /// Tap count of the selected filters, used as the loop bound in Decompose and Reconstruct.
        /// It stays 0 until a known name is set, and Denoise then returns the input unchanged.
        /// </summary>
        public int length;
        private float[] db4L = { -.010597402f, .03288301f, .030841382f, -.18703482f, -.02798377f, .6308808f, .71484655f, .23037781f };
        private float[] db4H = { -.23037781f, .71484655f, -.6308808f, -.02798377f, .18703482f, .030841382f, -.03288301f, -.010597402f };
        private float[] db4LR = { .23037781f, .71484655f, .6308808f, -.02798377f, -.18703482f, .030841382f, .03288301f, -.010597402f };
        private float[] db4HR = { -.010597402f, -.03288301f, .030841382f, .18703482f, -.02798377f, -.6308808f, .71484655f, -.23037781f };
        private float[] db6L = { -.0010773011f, .0047772573f, .0005538422f, -.03158204f, .027522866f, .097501606f,
                -.12976687f, -.2262647f, .31525034f, .7511339f, .4946239f, .11154074f };
        private float[] db6H = { -.11154074f, .4946239f, -.7511339f, .31525034f, .2262647f, -.12976687f, -.097501606f,
                .027522866f, .03158204f, .0005538422f, -.0047772573f, -.0010773011f };
        private float[] db6LR = { .11154074f, .4946239f, .7511339f, .31525034f, -.2262647f, -.12976687f, .097501606f,
                .027522866f, -.03158204f, .0005538422f, .0047772573f, -.0010773011f };
        private float[] db6HR = { -.0010773011f, -.0047772573f, .0005538422f, .03158204f, .027522866f, -.097501606f,
                -.12976687f, .2262647f, .31525034f, -.7511339f, .4946239f, -.11154074f };
        private float[] sym4L = { -.0758f, -.0296f, .4976f, .8037f, .2979f, -.0992f, -.0126f, .0322f };
        private float[] sym4H = { -.0322f, -.0126f, .0992f, .2979f, -.8037f, .4976f, .0296f, -.0758f };
        private float[] sym4LR = {.0322f, -.0126f, -.0992f, .2979f, .8037f, .4976f, -.0296f, -.0758f };
        private float[] sym4HR = { -.0758f, .0296f, .4976f, -.8037f, .2979f, .0992f, -.0126f, -.0322f };
        /// <summary>
        /// An unrecognised name leaves length at 0 and the filter fields null.
        /// </summary>
        public Filter(string dbName)
        {
            SetFilterType(dbName);
        }
        public void SetFilterType(string dbName)
        {
            // An unknown name matches no case, so the current selection stays as it was.
            switch(dbName)
            {
                case "db4":
                    length = 8;
                    lowFilterDec = db4L;
                    highFilterDec = db4H;
                    lowFilterRec = db4LR;
                    highFilterRec = db4HR;
                    break;
                case "db6":
                    length = 12;
                    lowFilterDec = db6L;
                    highFilterDec = db6H;
                    lowFilterRec = db6LR;
                    highFilterRec = db6HR;
                    break;
                case "sym4":
                    length = 8;
                    lowFilterDec = sym4L;
                    highFilterDec = sym4H;
                    lowFilterRec = sym4LR;
                    highFilterRec = sym4HR;
                    break;
            }
        }

        /// <summary>
        /// Wavelet de-noising of one wave: level decompositions with this family's decomposition
        /// filters, a soft threshold on every detail band (the universal threshold, with the noise
        /// taken from the finest band) and the reconstruction with the reconstruction filters.
        /// The wave is extended periodically; a length that 2^level does not divide is padded
        /// with the last sample and cut back afterwards.
        /// </summary>
        public List<float> Denoise(List<float> wave, int level)
        {
            // Each level halves the length, so the padded length must be a multiple of 2^level.
            // The level must be at least 1, because the noise estimate reads details[0].
            int block = 1 << level;
            if (wave.Count == 0 || length == 0) return new List<float>(wave);
            // Rounds up to the next multiple of block. For example, 10 samples at level 2 give
            // block 4 and a length of 12.
            float[] approx = new float[(wave.Count + block - 1) / block * block];
            for (int i = 0; i < approx.Length; i++)
            {
                // Positions past the end repeat the last sample; in the example, indices 10 and 11
                // both take wave[9].
                approx[i] = wave[Math.Min(i, wave.Count - 1)];
            }
            List<float[]> details = new List<float[]>();
            for (int l = 0; l < level; l++)
            {
                float[] detail;
                // Each call replaces approx with its half-length approximation, so details[0] is
                // the finest band and the last entry the coarsest.
                approx = Decompose(approx, out detail);
                details.Add(detail);
            }
            // Median of the absolute finest details; for an even count the upper middle value is
            // taken.
            float[] finest = details[0].Select(Math.Abs).OrderBy(v => v).ToArray();
            float sigma = finest[finest.Length / 2] / 0.6745f;
            // Uses the unpadded count. For example, 100 samples give sqrt(2 ln 100) ≈ 3.03 times
            // sigma. A single sample gives ln 1 = 0, so the threshold is 0 and nothing shrinks.
            float threshold = sigma * (float)Math.Sqrt(2 * Math.Log(wave.Count));
            // Runs from the coarsest band to the finest, so every Reconstruct call gets an
            // approximation of the same length as its detail band.
            for (int l = level - 1; l >= 0; l--)
            {
                float[] detail = details[l];
                for (int k = 0; k < detail.Length; k++)
                {
                    // Soft threshold: magnitudes shrink by the threshold and stop at zero. With
                    // threshold 1, -2.5 becomes -1.5 and 0.4 becomes 0.
                    detail[k] = Math.Sign(detail[k]) * Math.Max(Math.Abs(detail[k]) - threshold, 0);
                }
                approx = Reconstruct(approx, detail);
            }
            // Drops the padded tail so the result has the input's length.
            return approx.Take(wave.Count).ToList();
        }

        /// <summary>
        /// One level of the periodic transform: the signal's approximation and detail halves.
        /// </summary>
        private float[] Decompose(float[] signal, out float[] detail)
        {
            // The signal length must be even, which the padding in Denoise ensures at every level.
            int half = signal.Length / 2;
            float[] approx = new float[half];
            detail = new float[half];
            for (int k = 0; k < half; k++)
            {
                for (int j = 0; j < length; j++)
                {
                    // Downsamples by 2 and runs the filter taps backwards from 2k + length - 1,
                    // wrapping with the modulo. A signal shorter than the filter wraps more than
                    // once.
                    float v = signal[(2 * k + length - 1 - j) % signal.Length];
                    approx[k] += lowFilterDec[j] * v;
                    detail[k] += highFilterDec[j] * v;
                }
            }
            return approx;
        }

        /// <summary>
        /// The inverse of Decompose: the signal of twice the length.
        /// </summary>
        private float[] Reconstruct(float[] approx, float[] detail)
        {
            // Each coefficient pair adds into length consecutive positions starting at 2k,
            // wrapping past the end. The sum therefore relies on the array starting at zero.
            float[] signal = new float[approx.Length * 2];
            for (int k = 0; k < approx.Length; k++)
            {
                for (int j = 0; j < length; j++)
                {
                    signal[(2 * k + j) % signal.Length] += approx[k] * lowFilterRec[j] + detail[k] * highFilterRec[j];
                }
            }
            return signal;
        }
    }
}
