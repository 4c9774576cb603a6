/*
 * Computes two critical values, getAC and getVC, from a list of float samples under several
 * selectable rule sets, one subclass each over a base whose methods return 0. Most getVC variants
 * sort the samples and take a lower bound of mean minus a count-dependent coefficient times
 * CPSTAlgorithm.StDev. They then discard outlying samples and repeat on what remains until nothing
 * more is discarded. The variants differ in which ends they trim and in their coefficient tables,
 * and the 2014 variant also limits the result by the spread relative to the mean. getAC is either
 * the same trimming routine or simply the mean minus 6.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorleRo.Algorithm
{
    /// <summary>
    /// Callers can hold any rule set through this type; a rule set that overrides nothing yields 0
    /// for both values.
    /// </summary>
    class CPSTStandard
    {
        public virtual float getAC(List<float> aData)
        {
            return 0;
        }

        public virtual float getVC(List<float> vData)
        {
            return 0;
        }
    }

    /// <summary>
    /// Uses one trimming routine for both values, so getAC and getVC differ only in the guard on
    /// small samples.
    /// </summary>
    class CStandard_CECS21_2000 : CPSTStandard
    {
        /// <summary>
        /// There is no count guard here: an empty list makes the LINQ Average inside CalCritical
        /// throw InvalidOperationException. The caller's list is sorted in place.
        /// </summary>
        public override float getAC(List<float> aData)
        {
            return CalCritical(aData);
        }

        public override float getVC(List<float> vData)
        {
            // A single sample or none gives 0 instead of running the trimming.
            if (vData.Count <= 1) return 0.0f;

            return CalCritical(vData);
        }

        /// <summary>
        /// Computes the bound Qc, drops every sample at or below it and recurses on the rest until
        /// no sample falls at or below Qc while a larger one remains.
        /// </summary>
        private float CalCritical(List<float> data)
        {
            // The crossing scan below relies on ascending order. On the first call this sorts the
            // caller's own list; deeper calls sort their private copies.
            data.Sort();
            float Qb = data.Average();
            float Sn = CPSTAlgorithm.StDev(data);

            // For example, with 4 samples the coefficient is 1.65; with mean 40 and Sn 10, Qc = 40
            // - 16.5 = 23.5.
            float Qc = Qb - getCalLambd(data.Count) * Sn;
            int critPos = -1;
            // Finds the first index where the order crosses Qc. In sorted {10, 20, 30, 100} with
            // Qc 23.5, 20 <= 23.5 < 30 gives critPos 2.
            for (int i = 1; i < data.Count; i++)
            {
                if (data[i - 1] <= Qc && data[i] > Qc)
                {
                    critPos = i;
                    break;
                }
            }
            // No crossing means every sample is above Qc or every sample is at or below it. In
            // both cases the current Qc is the result.
            if (-1 == critPos) return Qc;
            // Keeps the samples from critPos on. Because critPos is at least 1, each call removes
            // at least one sample and the recursion ends. In the example the next call runs on
            // {30, 100}.
            List<float> newData = new List<float>();
            for (int i = critPos; i < data.Count; i++)
            {
                newData.Add(data[i]);
            }
            return CalCritical(newData);
        }

        /// <summary>
        /// The coefficient is looked up by sample count in steps of 2, then 5, then 10. Any count
        /// above 160 keeps the 2.50 of the last band, so the table never falls.
        /// </summary>
        private float getCalLambd(int dataCnt)
        {
            float lambd = 0.0f;
            // Every count up to 20, even a very small one, shares the first coefficient.
            if (dataCnt <= 20) lambd = 1.65f;
            else if (dataCnt <= 22) lambd = 1.69f;
            else if (dataCnt <= 24) lambd = 1.73f;
            else if (dataCnt <= 26) lambd = 1.77f;
            else if (dataCnt <= 28) lambd = 1.80f;
            else if (dataCnt <= 30) lambd = 1.83f;
            else if (dataCnt <= 32) lambd = 1.86f;
            else if (dataCnt <= 34) lambd = 1.89f;
            else if (dataCnt <= 36) lambd = 1.92f;
            else if (dataCnt <= 38) lambd = 1.94f;
            else if (dataCnt <= 40) lambd = 1.96f;
            else if (dataCnt <= 42) lambd = 1.98f;
            else if (dataCnt <= 44) lambd = 2.00f;
            else if (dataCnt <= 46) lambd = 2.02f;
            else if (dataCnt <= 48) lambd = 2.04f;
            else if (dataCnt <= 50) lambd = 2.05f;
            else if (dataCnt <= 52) lambd = 2.07f;
            else if (dataCnt <= 54) lambd = 2.09f;
            else if (dataCnt <= 56) lambd = 2.10f;
            else if (dataCnt <= 58) lambd = 2.12f;
            else if (dataCnt <= 60) lambd = 2.13f;
            else if (dataCnt <= 62) lambd = 2.14f;
            else if (dataCnt <= 64) lambd = 2.15f;
            else if (dataCnt <= 66) lambd = 2.17f;
            else if (dataCnt <= 68) lambd = 2.18f;
            else if (dataCnt <= 70) lambd = 2.19f;
            else if (dataCnt <= 72) lambd = 2.20f;
            else if (dataCnt <= 74) lambd = 2.21f;
            else if (dataCnt <= 76) lambd = 2.22f;
            else if (dataCnt <= 78) lambd = 2.23f;
            else if (dataCnt <= 80) lambd = 2.24f;
            else if (dataCnt <= 82) lambd = 2.25f;
            else if (dataCnt <= 84) lambd = 2.26f;
            else if (dataCnt <= 86) lambd = 2.27f;
            else if (dataCnt <= 88) lambd = 2.28f;
            else if (dataCnt <= 90) lambd = 2.29f;
            else if (dataCnt <= 92) lambd = 2.30f;
            else if (dataCnt <= 94) lambd = 2.30f;
            else if (dataCnt <= 96) lambd = 2.31f;
            else if (dataCnt <= 98) lambd = 2.31f;
            else if (dataCnt <= 100) lambd = 2.32f;
            else if (dataCnt <= 105) lambd = 2.35f;
            else if (dataCnt <= 110) lambd = 2.36f;
            else if (dataCnt <= 115) lambd = 2.38f;
            else if (dataCnt <= 120) lambd = 2.40f;
            else if (dataCnt <= 125) lambd = 2.41f;
            else if (dataCnt <= 130) lambd = 2.43f;
            else if (dataCnt <= 140) lambd = 2.45f;
            else if (dataCnt <= 150) lambd = 2.48f;
            else if (dataCnt <= 160) lambd = 2.50f;
            else lambd = 2.50f;

            return lambd;
        }
    }

    /// <summary>
    /// getAC uses a fixed offset from the mean, while getVC uses the same one-sided trimming as
    /// CStandard_CECS21_2000 with its own coefficient table.
    /// </summary>
    class CStandard_JGJ106_2003 : CPSTStandard
    {
        public override float getAC(List<float> aData)
        {
            // For example, samples averaging 42 give 36. An empty list makes Average throw,
            // because no count guard comes first.
            return aData.Average() - 6.0f;
        }

        public override float getVC(List<float> vData)
        {
            // Fewer than two samples give 0.
            if (vData.Count <= 1) return 0.0f;

            return CalVCritical(vData);
        }

        /// <summary>
        /// Same steps as CalCritical in CStandard_CECS21_2000: sort, take Qc = mean - coefficient *
        /// Sn, keep only samples above the first crossing of Qc, and recurse. The result is Qc once
        /// no crossing remains.
        /// </summary>
        private float CalVCritical(List<float> vData)
        {
            // Sorts the caller's list on the first call, and the copies on later calls.
            vData.Sort();
            float Qb = vData.Average();
            float Sn = CPSTAlgorithm.StDev(vData);

            // The coefficient comes from this class's table for the current count, which shrinks
            // as samples are dropped.
            float Qc = Qb - getCalLambd(vData.Count) * Sn;
            int critPos = -1;
            for (int i = 1; i < vData.Count; i++)
            {
                if (vData[i - 1] <= Qc && vData[i] > Qc)
                {
                    critPos = i;
                    break;
                }
            }
            // No crossing: either every sample is above Qc or none is, so Qc is final.
            if (-1 == critPos) return Qc;
            // Starting at critPos, which is at least 1, removes at least one sample per call.
            List<float> newData = new List<float>();
            for (int i = critPos; i < vData.Count; i++)
            {
                newData.Add(vData[i]);
            }
            return CalVCritical(newData);
        }

        private float getCalLambd(int dataCnt)
        {
            float lambd = 0.0f;
            // Counts up to 20 share 1.64. The band after 44 ends at 45, so 46 to 48 share 2.04.
            // Counts above 280 keep 2.69.
            if (dataCnt <= 20) lambd = 1.64f;
            else if (dataCnt <= 22) lambd = 1.69f;
            else if (dataCnt <= 24) lambd = 1.73f;
            else if (dataCnt <= 26) lambd = 1.77f;
            else if (dataCnt <= 28) lambd = 1.80f;
            else if (dataCnt <= 30) lambd = 1.83f;
            else if (dataCnt <= 32) lambd = 1.86f;
            else if (dataCnt <= 34) lambd = 1.89f;
            else if (dataCnt <= 36) lambd = 1.91f;
            else if (dataCnt <= 38) lambd = 1.94f;
            else if (dataCnt <= 40) lambd = 1.96f;
            else if (dataCnt <= 42) lambd = 1.98f;
            else if (dataCnt <= 44) lambd = 2.00f;
            else if (dataCnt <= 45) lambd = 2.02f;
            else if (dataCnt <= 48) lambd = 2.04f;
            else if (dataCnt <= 50) lambd = 2.05f;
            else if (dataCnt <= 52) lambd = 2.07f;
            else if (dataCnt <= 54) lambd = 2.09f;
            else if (dataCnt <= 56) lambd = 2.10f;
            else if (dataCnt <= 58) lambd = 2.11f;
            else if (dataCnt <= 60) lambd = 2.13f;
            else if (dataCnt <= 62) lambd = 2.14f;
            else if (dataCnt <= 64) lambd = 2.15f;
            else if (dataCnt <= 66) lambd = 2.17f;
            else if (dataCnt <= 68) lambd = 2.18f;
            else if (dataCnt <= 70) lambd = 2.19f;
            else if (dataCnt <= 72) lambd = 2.20f;
            else if (dataCnt <= 74) lambd = 2.21f;
            else if (dataCnt <= 76) lambd = 2.22f;
            else if (dataCnt <= 78) lambd = 2.23f;
            else if (dataCnt <= 80) lambd = 2.24f;
            else if (dataCnt <= 82) lambd = 2.25f;
            else if (dataCnt <= 84) lambd = 2.26f;
            else if (dataCnt <= 86) lambd = 2.27f;
            else if (dataCnt <= 88) lambd = 2.28f;
            else if (dataCnt <= 90) lambd = 2.29f;
            else if (dataCnt <= 92) lambd = 2.29f;
            else if (dataCnt <= 94) lambd = 2.30f;
            else if (dataCnt <= 96) lambd = 2.31f;
            else if (dataCnt <= 98) lambd = 2.32f;
            else if (dataCnt <= 100) lambd = 2.33f;
            else if (dataCnt <= 105) lambd = 2.34f;
            else if (dataCnt <= 110) lambd = 2.36f;
            else if (dataCnt <= 115) lambd = 2.38f;
            else if (dataCnt <= 120) lambd = 2.39f;
            else if (dataCnt <= 125) lambd = 2.41f;
            else if (dataCnt <= 130) lambd = 2.42f;
            else if (dataCnt <= 135) lambd = 2.43f;
            else if (dataCnt <= 140) lambd = 2.45f;
            else if (dataCnt <= 145) lambd = 2.46f;
            else if (dataCnt <= 150) lambd = 2.47f;
            else if (dataCnt <= 160) lambd = 2.50f;
            else if (dataCnt <= 170) lambd = 2.52f;
            else if (dataCnt <= 180) lambd = 2.54f;
            else if (dataCnt <= 190) lambd = 2.56f;
            else if (dataCnt <= 200) lambd = 2.58f;
            else if (dataCnt <= 220) lambd = 2.61f;
            else if (dataCnt <= 240) lambd = 2.64f;
            else if (dataCnt <= 260) lambd = 2.67f;
            else if (dataCnt <= 280) lambd = 2.69f;
            else lambd = 2.69f;

            return lambd;
        }
    }

    /// <summary>
    /// getAC matches CStandard_JGJ106_2003. getVC trims both tails in a loop and then limits the
    /// result by the coefficient of variation.
    /// </summary>
    class CStandard_JGJ106_2014 : CPSTStandard
    {
        public override float getAC(List<float> aData)
        {
            // Mean minus 6; an empty list makes Average throw.
            return aData.Average() - 6.0f;
        }

        public override float getVC(List<float> vData)
        {
            // Fewer than two samples give 0.
            if (vData.Count <= 1) return 0.0f;

            return CalVCritical(vData);
        }

        /// <summary>
        /// Removes samples from either end while they fall outside mean ± coefficient * Sn,
        /// recomputing the statistics after every removal. It then returns the lower bound, limited
        /// by the ratio Sn / mean.
        /// </summary>
        private float CalVCritical(List<float> vData)
        {
            // Sorted order lets First and Last stand for the extremes. This sorts the caller's
            // list, and the loop below removes elements from that same list, so the caller sees it
            // trimmed.
            vData.Sort();
            float Qb = vData.Average();
            float Sn = CPSTAlgorithm.StDev(vData);

            // Qc1 and Qc2 are symmetric around the mean. For example, with mean 100, Sn 2 and 10
            // samples (coefficient 1.28) they are 97.44 and 102.56.
            float Qc1 = Qb - getCalLambd(vData.Count) * Sn;
            float Qc2 = Qb + getCalLambd(vData.Count) * Sn;
            float Qc3 = 0.0f;
            bool isEnd = false;
            while (!isEnd )
            {
                if (0 == vData.Count)
                {
                    isEnd = true;
                }
                // Both extremes lie outside the bounds, so both go in one pass.
                if (Qc1 > vData.First() && Qc2 < vData.Last())
                {
                    vData.RemoveAt(0);
                    vData.RemoveAt(vData.Count-1);
                    // Each removal changes the count, so the coefficient is looked up again along
                    // with the mean and Sn.
                    Qb = vData.Average();
                    Sn = CPSTAlgorithm.StDev(vData);
                    Qc1 = Qb - getCalLambd(vData.Count) * Sn;
                    Qc2 = Qb + getCalLambd(vData.Count) * Sn;
                }
                else if (Qc1 > vData.First() && Qc2 >= vData.Last())
                {
                    vData.RemoveAt(0);
                    Qb = vData.Average();
                    Sn = CPSTAlgorithm.StDev(vData);
                    Qc1 = Qb - getCalLambd(vData.Count) * Sn;
                    Qc2 = Qb + getCalLambd(vData.Count) * Sn;
                }
                else if (Qc1 <= vData.First() && Qc2 < vData.Last()){
                    vData.RemoveAt(vData.Count - 1);
                    Qb = vData.Average();
                    Sn = CPSTAlgorithm.StDev(vData);
                    Qc1 = Qb - getCalLambd(vData.Count) * Sn;
                    Qc2 = Qb + getCalLambd(vData.Count) * Sn;
                }
                else
                {
                    // Both extremes lie within the bounds, so the trimming is finished and Qb, Sn
                    // and Qc1 describe the kept samples.
                    isEnd = true;
                }
            }
            // Qc3 is the coefficient of variation of the kept samples.
            Qc3 = Sn / Qb;
            // Qb * (1 - 0.015 * coefficient) equals Qb - coefficient * (0.015 * Qb), so Sn is in
            // effect raised to 1.5 % of the mean. For example, with mean 100, Sn 1 and coefficient
            // 1.28, Qc3 is 0.01 and the result is 98.08 rather than Qc1 = 98.72.
            if (Qc3 < 0.015)
            {
                return (float)(Qb * (1.0-0.015 * getCalLambd(vData.Count)));
            }
            else if (Qc3 > 0.045)
            {
                // Likewise Sn is in effect capped at 4.5 % of the mean. With mean 100, Sn 5 and
                // coefficient 1.28 the result is 94.24 rather than 93.6.
                return (float)(Qb * (1.0 - 0.045 * getCalLambd(vData.Count)));
            }
            // Ratios from 0.015 to 0.045 keep the plain lower bound.
            return Qc1;
        }

        private float getCalLambd(int dataCnt)
        {
            float lambd = 0.0f;
            // Starts with per-count steps from 10 to 18, then widens to steps of 2, 5, 10, 20, 50
            // and 100. Counts up to 10 share 1.28, and counts above 2000 keep 3.29.
            if (dataCnt <= 10) lambd = 1.28f;
            else if (dataCnt <= 11) lambd = 1.33f;
            else if (dataCnt <= 12) lambd = 1.38f;
            else if (dataCnt <= 13) lambd = 1.43f;
            else if (dataCnt <= 14) lambd = 1.47f;
            else if (dataCnt <= 15) lambd = 1.50f;
            else if (dataCnt <= 16) lambd = 1.53f;
            else if (dataCnt <= 17) lambd = 1.56f;
            else if (dataCnt <= 18) lambd = 1.59f;
            else if (dataCnt <= 20) lambd = 1.64f;
            else if (dataCnt <= 22) lambd = 1.69f;
            else if (dataCnt <= 24) lambd = 1.73f;
            else if (dataCnt <= 26) lambd = 1.77f;
            else if (dataCnt <= 28) lambd = 1.80f;
            else if (dataCnt <= 30) lambd = 1.83f;
            else if (dataCnt <= 32) lambd = 1.86f;
            else if (dataCnt <= 34) lambd = 1.89f;
            else if (dataCnt <= 36) lambd = 1.91f;
            else if (dataCnt <= 38) lambd = 1.94f;
            else if (dataCnt <= 40) lambd = 1.96f;
            else if (dataCnt <= 42) lambd = 1.98f;
            else if (dataCnt <= 44) lambd = 2.00f;
            else if (dataCnt <= 46) lambd = 2.02f;
            else if (dataCnt <= 48) lambd = 2.04f;
            else if (dataCnt <= 50) lambd = 2.05f;
            else if (dataCnt <= 52) lambd = 2.07f;
            else if (dataCnt <= 54) lambd = 2.09f;
            else if (dataCnt <= 56) lambd = 2.10f;
            else if (dataCnt <= 58) lambd = 2.11f;
            else if (dataCnt <= 60) lambd = 2.13f;
            else if (dataCnt <= 62) lambd = 2.14f;
            else if (dataCnt <= 64) lambd = 2.15f;
            else if (dataCnt <= 66) lambd = 2.17f;
            else if (dataCnt <= 68) lambd = 2.18f;
            else if (dataCnt <= 70) lambd = 2.19f;
            else if (dataCnt <= 72) lambd = 2.20f;
            else if (dataCnt <= 74) lambd = 2.21f;
            else if (dataCnt <= 76) lambd = 2.22f;
            else if (dataCnt <= 78) lambd = 2.23f;
            else if (dataCnt <= 80) lambd = 2.24f;
            else if (dataCnt <= 82) lambd = 2.25f;
            else if (dataCnt <= 84) lambd = 2.26f;
            else if (dataCnt <= 86) lambd = 2.27f;
            else if (dataCnt <= 88) lambd = 2.28f;
            else if (dataCnt <= 90) lambd = 2.29f;
            else if (dataCnt <= 92) lambd = 2.29f;
            else if (dataCnt <= 94) lambd = 2.30f;
            else if (dataCnt <= 96) lambd = 2.31f;
            else if (dataCnt <= 98) lambd = 2.32f;
            else if (dataCnt <= 100) lambd = 2.33f;
            else if (dataCnt <= 105) lambd = 2.34f;
            else if (dataCnt <= 110) lambd = 2.36f;
            else if (dataCnt <= 115) lambd = 2.38f;
            else if (dataCnt <= 120) lambd = 2.39f;
            else if (dataCnt <= 125) lambd = 2.41f;
            else if (dataCnt <= 130) lambd = 2.42f;
            else if (dataCnt <= 135) lambd = 2.43f;
            else if (dataCnt <= 140) lambd = 2.45f;
            else if (dataCnt <= 145) lambd = 2.46f;
            else if (dataCnt <= 150) lambd = 2.47f;
            else if (dataCnt <= 160) lambd = 2.50f;
            else if (dataCnt <= 170) lambd = 2.52f;
            else if (dataCnt <= 180) lambd = 2.54f;
            else if (dataCnt <= 190) lambd = 2.56f;
            else if (dataCnt <= 200) lambd = 2.58f;
            else if (dataCnt <= 220) lambd = 2.61f;
            else if (dataCnt <= 240) lambd = 2.64f;
            else if (dataCnt <= 260) lambd = 2.67f;
            else if (dataCnt <= 280) lambd = 2.69f;
            else if (dataCnt <= 300) lambd = 2.72f;
            else if (dataCnt <= 320) lambd = 2.74f;
            else if (dataCnt <= 340) lambd = 2.76f;
            else if (dataCnt <= 360) lambd = 2.77f;
            else if (dataCnt <= 380) lambd = 2.79f;
            else if (dataCnt <= 400) lambd = 2.81f;
            else if (dataCnt <= 420) lambd = 2.82f;
            else if (dataCnt <= 440) lambd = 2.84f;
            else if (dataCnt <= 470) lambd = 2.86f;
            else if (dataCnt <= 500) lambd = 2.88f;
            else if (dataCnt <= 550) lambd = 2.91f;
            else if (dataCnt <= 600) lambd = 2.94f;
            else if (dataCnt <= 650) lambd = 2.96f;
            else if (dataCnt <= 700) lambd = 2.98f;
            else if (dataCnt <= 750) lambd = 3.00f;
            else if (dataCnt <= 800) lambd = 3.02f;
            else if (dataCnt <= 850) lambd = 3.04f;
            else if (dataCnt <= 900) lambd = 3.06f;
            else if (dataCnt <= 950) lambd = 3.08f;
            else if (dataCnt <= 1000) lambd = 3.09f;
            else if (dataCnt <= 1100) lambd = 3.12f;
            else if (dataCnt <= 1200) lambd = 3.14f;
            else if (dataCnt <= 1300) lambd = 3.17f;
            else if (dataCnt <= 1400) lambd = 3.19f;
            else if (dataCnt <= 1500) lambd = 3.21f;
            else if (dataCnt <= 1600) lambd = 3.23f;
            else if (dataCnt <= 1700) lambd = 3.24f;
            else if (dataCnt <= 1800) lambd = 3.26f;
            else if (dataCnt <= 1900) lambd = 3.28f;
            else if (dataCnt <= 2000) lambd = 3.29f;
            else lambd = 3.29f;

            return lambd;
        }
    }
    
    /// <summary>
    /// getAC matches the other JGJ classes. getVC removes the smallest sample when it falls below
    /// the lower bound, then tests the largest sample against an upper bound, and recurses until
    /// neither is removed.
    /// </summary>
    class CStandard_DBJ15_60_2008 : CPSTStandard
    {
        public override float getAC(List<float> aData)
        {
            return aData.Average() - 6.0f;
        }

        public override float getVC(List<float> vData)
        {
            if (vData.Count <= 1) return 0.0f;

            return CalVCritical(vData);
        }

        /// <summary>
        /// Each call removes at most one sample from each end and recurses on a copy; when nothing
        /// is removed, the current lower bound Qc1 is returned.
        /// </summary>
        private float CalVCritical(List<float> vData)
        {
            // Only this sort touches the caller's list. Removals happen on tmpV, so the caller's
            // list keeps all its samples.
            vData.Sort();
            float Qb = vData.Average();
            float Sn = CPSTAlgorithm.StDev(vData);

            float Qc1 = Qb - getCalLambd(vData.Count) * Sn;
            float Qc2 = 0.0f;
            List<float> tmpV = new List<float>(vData);
            // The smallest sample is below the lower bound. The upper test then uses statistics
            // recomputed without it.
            if(vData[0] < Qc1){
                tmpV.RemoveAt(0);
                Qb = tmpV.Average();
                Sn = CPSTAlgorithm.StDev(tmpV);
                // The coefficient is taken for the reduced count, so the upper bound reflects the
                // trimmed sample.
                Qc2 = Qb + getCalLambd(tmpV.Count) * Sn;
                if (tmpV[tmpV.Count - 1] > Qc2){
                    tmpV.RemoveAt(tmpV.Count - 1);
                }
                // Recurses even when only the smallest sample was removed, so the lower bound is
                // recomputed on the smaller sample.
                return CalVCritical(tmpV);
            }
            else
            {
                // Nothing was trimmed at the bottom, so the original mean, Sn and count serve for
                // the upper bound.
                Qc2 = Qb + getCalLambd(tmpV.Count) * Sn;
                if (tmpV[tmpV.Count - 1] > Qc2)
                {
                    tmpV.RemoveAt(tmpV.Count - 1);
                    // The largest sample was removed, so the lower bound is recomputed for the
                    // rest.
                    return CalVCritical(tmpV);
                }
            }

            // Neither extreme was removed, so the lower bound of this sample is the result.
            return Qc1;
        }

        private float getCalLambd(int dataCnt)
        {
            float lambd = 0.0f;
            // Same bands as the JGJ106_2003 table up to 280, extended to 500. Counts above 500
            // keep 2.88.
            if (dataCnt <= 20) lambd = 1.64f;
            else if (dataCnt <= 22) lambd = 1.69f;
            else if (dataCnt <= 24) lambd = 1.73f;
            else if (dataCnt <= 26) lambd = 1.77f;
            else if (dataCnt <= 28) lambd = 1.80f;
            else if (dataCnt <= 30) lambd = 1.83f;
            else if (dataCnt <= 32) lambd = 1.86f;
            else if (dataCnt <= 34) lambd = 1.89f;
            else if (dataCnt <= 36) lambd = 1.91f;
            else if (dataCnt <= 38) lambd = 1.94f;
            else if (dataCnt <= 40) lambd = 1.96f;
            else if (dataCnt <= 42) lambd = 1.98f;
            else if (dataCnt <= 44) lambd = 2.00f;
            else if (dataCnt <= 45) lambd = 2.02f;
            else if (dataCnt <= 48) lambd = 2.04f;
            else if (dataCnt <= 50) lambd = 2.05f;
            else if (dataCnt <= 52) lambd = 2.07f;
            else if (dataCnt <= 54) lambd = 2.09f;
            else if (dataCnt <= 56) lambd = 2.10f;
            else if (dataCnt <= 58) lambd = 2.11f;
            else if (dataCnt <= 60) lambd = 2.13f;
            else if (dataCnt <= 62) lambd = 2.14f;
            else if (dataCnt <= 64) lambd = 2.15f;
            else if (dataCnt <= 66) lambd = 2.17f;
            else if (dataCnt <= 68) lambd = 2.18f;
            else if (dataCnt <= 70) lambd = 2.19f;
            else if (dataCnt <= 72) lambd = 2.20f;
            else if (dataCnt <= 74) lambd = 2.21f;
            else if (dataCnt <= 76) lambd = 2.22f;
            else if (dataCnt <= 78) lambd = 2.23f;
            else if (dataCnt <= 80) lambd = 2.24f;
            else if (dataCnt <= 82) lambd = 2.25f;
            else if (dataCnt <= 84) lambd = 2.26f;
            else if (dataCnt <= 86) lambd = 2.27f;
            else if (dataCnt <= 88) lambd = 2.28f;
            else if (dataCnt <= 90) lambd = 2.29f;
            else if (dataCnt <= 92) lambd = 2.29f;
            else if (dataCnt <= 94) lambd = 2.30f;
            else if (dataCnt <= 96) lambd = 2.31f;
            else if (dataCnt <= 98) lambd = 2.32f;
            else if (dataCnt <= 100) lambd = 2.33f;
            else if (dataCnt <= 105) lambd = 2.34f;
            else if (dataCnt <= 110) lambd = 2.36f;
            else if (dataCnt <= 115) lambd = 2.38f;
            else if (dataCnt <= 120) lambd = 2.39f;
            else if (dataCnt <= 125) lambd = 2.41f;
            else if (dataCnt <= 130) lambd = 2.42f;
            else if (dataCnt <= 135) lambd = 2.43f;
            else if (dataCnt <= 140) lambd = 2.45f;
            else if (dataCnt <= 145) lambd = 2.46f;
            else if (dataCnt <= 150) lambd = 2.47f;
            else if (dataCnt <= 160) lambd = 2.50f;
            else if (dataCnt <= 170) lambd = 2.52f;
            else if (dataCnt <= 180) lambd = 2.54f;
            else if (dataCnt <= 190) lambd = 2.56f;
            else if (dataCnt <= 200) lambd = 2.58f;
            else if (dataCnt <= 220) lambd = 2.61f;
            else if (dataCnt <= 240) lambd = 2.64f;
            else if (dataCnt <= 260) lambd = 2.67f;
            else if (dataCnt <= 280) lambd = 2.69f;
            else if (dataCnt <= 300) lambd = 2.72f;
            else if (dataCnt <= 320) lambd = 2.74f;
            else if (dataCnt <= 340) lambd = 2.76f;
            else if (dataCnt <= 360) lambd = 2.77f;
            else if (dataCnt <= 380) lambd = 2.79f;
            else if (dataCnt <= 400) lambd = 2.81f;
            else if (dataCnt <= 420) lambd = 2.82f;
            else if (dataCnt <= 440) lambd = 2.84f;
            else if (dataCnt <= 470) lambd = 2.86f;
            else if (dataCnt <= 500) lambd = 2.88f;
            else lambd = 2.88f;

            return lambd;
        }
    }
}
