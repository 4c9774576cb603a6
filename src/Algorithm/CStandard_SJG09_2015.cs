using System;
using System.Collections.Generic;
using System.Linq;
using TorleRo.Algorithm;

namespace TorleRo.Algorithm
{
    /// <summary>
    /// Critical values under the SJG09-2015 rule. The A value is a fixed offset from the mean. The
    /// V value comes from repeated low-outlier rejection.
    /// </summary>
    class CStandard_SJG09_2015:CPSTStandard
    {
        /// <summary>
        /// Subtracts 6 from the plain mean with no rejection step. For example, readings {40, 44,
        /// 48} have mean 44, giving 38. An empty list throws from Average rather than returning 0.
        /// </summary>
        public override float getAC(List<float> aData)
        {
            float tAC = 0;

            tAC = aData.Average() - 6f;

            return tAC;
        }

        /// <summary>
        /// A single reading or none gives 0 instead of a critical value. This keeps the recursive
        /// search from running without a spread to work with.
        /// </summary>
        public override float getVC(List<float> vData)
        {
            if (vData.Count <= 1)
            {
                return 0;
            }

            // The caller's list is sorted in place by CalVCritical, so callers see their data
            // reordered after this call.
            float tVC = CalVCritical(vData);

            return tVC;
        }


        /// <summary>
        /// Sorts ascending and sets the critical value to mean − λ·SD. λ grows with the sample
        /// size. If some low readings sit at or below that value and higher ones sit above it, the
        /// low part is dropped and the rule runs again on the rest. The result is the critical
        /// value of the first pass that drops nothing. For example, with n = 10, mean 20 and SD 5,
        /// λ is 1.28 and the critical value is 20 − 6.4 = 13.6.
        /// </summary>
        private float CalVCritical(List<float> vData)
        {
            // The boundary search below depends on ascending order. Only then can everything
            // before the crossing index be treated as at or below the critical value.
            vData.Sort();
            float tAV = vData.Average();
            float tSD = CPSTAlgorithm.StDev(vData);
            // Lambda is looked up from the current count, so each recursive pass on a smaller list
            // uses a smaller or equal coefficient.
            float tCritical = tAV - this.getCalLambd(vData.Count) * tSD;

            // -1 means no crossing was found. That happens when every reading is above the
            // critical value or every reading is at or below it. Either way the current critical
            // value is final.
            int remainIdx = -1;//剩余数据部分的index
            // Starts at 1 because each step compares a reading with the one before it.
            for (int i = 1; i < vData.Count; i++)
            {
                if (i == vData.Count - 1)  //剩余部分若只有一个数，则即为临界点
                {
                    remainIdx = -1;
                }
                // This finds the first index where the sorted data crosses the critical value
                // upward. Readings before it are the rejected low values.
                if (vData[i - 1] <= tCritical && vData[i] > tCritical)
                {
                    // The index is the start of the kept part. It is always at least 1, so each
                    // recursion works on a strictly shorter list and the recursion ends.
                    remainIdx = i;
                    break;
                }
            }
            if (remainIdx == -1)
            {
                // No reading was rejected on this pass, so this critical value is the answer.
                return tCritical;
            }
            else
            {
                // Copies the readings above the critical value into a new list. The next pass
                // recomputes mean, SD and λ from that subset only.
                List<float> remainDataList = new List<float>();
                for (int i = remainIdx; i < vData.Count; i++)
                {
                    remainDataList.Add(vData[i]);
                }
                // The new list is sorted already. CalVCritical still sorts it again, which does no
                // harm.
                return CalVCritical(remainDataList);
            }
        }


        /// <summary>
        /// 计算λ系数的方法
        /// </summary>
        /// <param name="dataCnt"></param>
        /// <returns></returns>
        private float getCalLambd(int dataCnt)
        {
            // Maps a sample size to the λ coefficient, using step-wise bands. Each band covers
            // counts up to and including its upper bound. For example, 19 and 20 both fall in the
            // "≤ 20" band and get 1.64.
            float tResult = 0;
            // All counts of 10 or fewer, including 0 and 1, share the smallest coefficient. Bands
            // are one count wide from 11 to 18, two wide up to 100, then five, ten, twenty and
            // larger, as the table flattens.
            if (dataCnt <= 10)
            {
                tResult = 1.28F;
                return tResult;
            }
            else if (dataCnt <= 11)
            {
                tResult = 1.33F;
                return tResult;
            }
            else if (dataCnt <= 12)
            {
                tResult = 1.38F;
                return tResult;
            }
            else if (dataCnt <= 13)
            {
                tResult = 1.43F;
                return tResult;
            }
            else if (dataCnt <= 14)
            {
                tResult = 1.47F;
                return tResult;
            }
            else if (dataCnt <= 15)
            {
                tResult = 1.50F;
                return tResult;
            }
            else if (dataCnt <= 16)
            {
                tResult = 1.53F;
                return tResult;
            }
            else if (dataCnt <= 17)
            {
                tResult = 1.56F;
                return tResult;
            }
            else if (dataCnt <= 18)
            {
                tResult = 1.59F;
                return tResult;
            }
            else if (dataCnt <= 20)
            {
                tResult = 1.64F;
                return tResult;
            }
            else if (dataCnt <= 22)
            {
                tResult = 1.69F;
                return tResult;
            }
            else if (dataCnt <= 24)
            {
                tResult = 1.73F;
                return tResult;
            }
            else if (dataCnt <= 26)
            {
                tResult = 1.77F;
                return tResult;
            }
            else if (dataCnt <= 28)
            {
                tResult = 1.80F;
                return tResult;
            }
            else if (dataCnt <= 30)
            {
                tResult = 1.83F;
                return tResult;
            }
            else if (dataCnt <= 32)
            {
                tResult = 1.86F;
                return tResult;
            }
            else if (dataCnt <= 34)
            {
                tResult = 1.89F;
                return tResult;
            }
            else if (dataCnt <= 36)
            {
                tResult = 1.91F;
                return tResult;
            }
            else if (dataCnt <= 38)
            {
                tResult = 1.94F;
                return tResult;
            }
            else if (dataCnt <= 40)
            {
                tResult = 1.96F;
                return tResult;
            }
            else if (dataCnt <= 42)
            {
                tResult = 1.98F;
                return tResult;
            }
            else if (dataCnt <= 44)
            {
                tResult = 2.00F;
                return tResult;
            }
            else if (dataCnt <= 46)
            {
                tResult = 2.02F;
                return tResult;
            }
            else if (dataCnt <= 48)
            {
                tResult = 2.04F;
                return tResult;
            }
            else if (dataCnt <= 50)
            {
                tResult = 2.05F;
                return tResult;
            }
            else if (dataCnt <= 52)
            {
                tResult = 2.07F;
                return tResult;
            }
            else if (dataCnt <= 54)
            {
                tResult = 2.09F;
                return tResult;
            }
            else if (dataCnt <= 56)
            {
                tResult = 2.10F;
                return tResult;
            }
            else if (dataCnt <= 58)
            {
                tResult = 2.11F;
                return tResult;
            }
            else if (dataCnt <= 60)
            {
                tResult = 2.13F;
                return tResult;
            }
            else if (dataCnt <= 62)
            {
                tResult = 2.14F;
                return tResult;
            }
            else if (dataCnt <= 64)
            {
                tResult = 2.15F;
                return tResult;
            }
            else if (dataCnt <= 66)
            {
                tResult = 2.17F;
                return tResult;
            }
            else if (dataCnt <= 68)
            {
                tResult = 2.18F;
                return tResult;
            }
            else if (dataCnt <= 70)
            {
                tResult = 2.19F;
                return tResult;
            }
            else if (dataCnt <= 72)
            {
                tResult = 2.20F;
                return tResult;
            }
            else if (dataCnt <= 74)
            {
                tResult = 2.21F;
                return tResult;
            }
            else if (dataCnt <= 76)
            {
                tResult = 2.22F;
                return tResult;
            }
            else if (dataCnt <= 78)
            {
                tResult = 2.23F;
                return tResult;
            }
            else if (dataCnt <= 80)
            {
                tResult = 2.24F;
                return tResult;
            }
            else if (dataCnt <= 82)
            {
                tResult = 2.25F;
                return tResult;
            }
            else if (dataCnt <= 84)
            {
                tResult = 2.26F;
                return tResult;
            }
            else if (dataCnt <= 86)
            {
                tResult = 2.27F;
                return tResult;
            }
            else if (dataCnt <= 88)
            {
                tResult = 2.28F;
                return tResult;
            }
            else if (dataCnt <= 90)
            {
                // The bands ending at 90 and 92 both give 2.29.
                tResult = 2.29F;
                return tResult;
            }
            else if (dataCnt <= 92)
            {
                tResult = 2.29F;
                return tResult;
            }
            else if (dataCnt <= 94)
            {
                tResult = 2.30F;
                return tResult;
            }
            else if (dataCnt <= 96)
            {
                tResult = 2.31F;
                return tResult;
            }
            else if (dataCnt <= 98)
            {
                tResult = 2.32F;
                return tResult;
            }
            else if (dataCnt <= 100)
            {
                tResult = 2.33F;
                return tResult;
            }
            else if (dataCnt <= 105)
            {
                tResult = 2.34F;
                return tResult;
            }
            else if (dataCnt <= 110)
            {
                tResult = 2.36F;
                return tResult;
            }
            else if (dataCnt <= 115)
            {
                tResult = 2.38F;
                return tResult;
            }
            else if (dataCnt <= 120)
            {
                tResult = 2.39F;
                return tResult;
            }
            else if (dataCnt <= 125)
            {
                tResult = 2.41F;
                return tResult;
            }
            else if (dataCnt <= 130)
            {
                tResult = 2.42F;
                return tResult;
            }
            else if (dataCnt <= 135)
            {
                tResult = 2.43F;
                return tResult;
            }
            else if (dataCnt <= 140)
            {
                tResult = 2.45F;
                return tResult;
            }
            else if (dataCnt <= 145)
            {
                tResult = 2.46F;
                return tResult;
            }
            else if (dataCnt <= 150)
            {
                tResult = 2.47F;
                return tResult;
            }
            else if (dataCnt <= 160)
            {
                tResult = 2.50F;
                return tResult;
            }
            else if (dataCnt <= 170)
            {
                tResult = 2.52F;
                return tResult;
            }
            else if (dataCnt <= 180)
            {
                tResult = 2.54F;
                return tResult;
            }
            else if (dataCnt <= 190)
            {
                tResult = 2.56F;
                return tResult;
            }
            else if (dataCnt <= 200)
            {
                tResult = 2.58F;
                return tResult;
            }
            else if (dataCnt <= 220)
            {
                tResult = 2.61F;
                return tResult;
            }
            else if (dataCnt <= 240)
            {
                tResult = 2.64F;
                return tResult;
            }
            else if (dataCnt <= 260)
            {
                tResult = 2.67F;
                return tResult;
            }
            else if (dataCnt <= 280)
            {
                tResult = 2.69F;
                return tResult;
            }
            else if (dataCnt <= 300)
            {
                tResult = 2.72F;
                return tResult;
            }
            else if (dataCnt <= 320)
            {
                tResult = 2.74F;
                return tResult;
            }
            else if (dataCnt <= 340)
            {
                tResult = 2.76F;
                return tResult;
            }
            else if (dataCnt <= 360)
            {
                tResult = 2.77F;
                return tResult;
            }
            else if (dataCnt <= 380)
            {
                tResult = 2.79F;
                return tResult;
            }
            else if (dataCnt <= 400)
            {
                tResult = 2.81F;
                return tResult;
            }
            else if (dataCnt <= 420)
            {
                tResult = 2.82F;
                return tResult;
            }
            else if (dataCnt <= 440)
            {
                tResult = 2.84F;
                return tResult;
            }
            else if (dataCnt <= 470)
            {
                tResult = 2.86F;
                return tResult;
            }
            else if (dataCnt <= 500)
            {
                tResult = 2.88F;
                return tResult;
            }
            else if (dataCnt <= 550)
            {
                tResult = 2.91F;
                return tResult;
            }
            else if (dataCnt <= 600)
            {
                tResult = 2.94F;
                return tResult;
            }
            else if (dataCnt <= 650)
            {
                tResult = 2.96F;
                return tResult;
            }
            else if (dataCnt <= 700)
            {
                tResult = 2.98F;
                return tResult;
            }
            else if (dataCnt <= 750)
            {
                tResult = 3.00F;
                return tResult;
            }
            else if (dataCnt <= 800)
            {
                tResult = 3.02F;
                return tResult;
            }
            else if (dataCnt <= 850)
            {
                tResult = 3.04F;
                return tResult;
            }
            else if (dataCnt <= 900)
            {
                tResult = 3.06F;
                return tResult;
            }
            else if (dataCnt <= 950)
            {
                tResult = 3.08F;
                return tResult;
            }
            else if (dataCnt <= 1000)
            {
                tResult = 3.09F;
                return tResult;
            }
            else if (dataCnt <= 1100)
            {
                tResult = 3.12F;
                return tResult;
            }
            else if (dataCnt <= 1200)
            {
                tResult = 3.14F;
                return tResult;
            }
            else if (dataCnt <= 1300)
            {
                tResult = 3.17F;
                return tResult;
            }
            else if (dataCnt <= 1400)
            {
                tResult = 3.19F;
                return tResult;
            }
            else if (dataCnt <= 1500)
            {
                tResult = 3.21F;
                return tResult;
            }
            else if (dataCnt <= 1600)
            {
                tResult = 3.23F;
                return tResult;
            }
            else if (dataCnt <= 1700)
            {
                tResult = 3.24F;
                return tResult;
            }
            else if (dataCnt <= 1800)
            {
                tResult = 3.26F;
                return tResult;
            }
            else if (dataCnt <= 1900)
            {
                tResult = 3.28F;
                return tResult;
            }
            else if (dataCnt <= 2000)
            {
                tResult = 3.29F;
                return tResult;
            }
            else
            {
                // Counts above 2000 keep the last coefficient, 3.29, so the table never grows past
                // that value.
                tResult = 3.29F;
                return tResult;
            }
        }
    }
}
