/*
 * getAC returns the mean of its readings less a fixed 6. getVC finds a lower critical value as the
 * mean minus λ times the deviation from CPSTAlgorithm.StDev, cuts the readings at or below it, and
 * repeats on the readings above it until a pass cuts nothing. λ comes from getCalLambd, which maps
 * the number of readings to a coefficient through count bands. getVC returns 0 for one or no
 * readings; otherwise CalVCritical sorts the caller's list in place on its first call, and each
 * deeper call works on a new, strictly shorter sublist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorleRo.Algorithm;

namespace TorleRo.Algorithm
{
    class CStandard_SJG09_2015:CPSTStandard
    {
        /// <summary>
        /// No deviation or λ is used here: {20, 22, 24} gives 22 − 6 = 16. Average throws on an
        /// empty list, so at least one reading is needed.
        /// </summary>
        public override float getAC(List<float> aData)
        {
            return aData.Average() - 6f;
        }

        public override float getVC(List<float> vData)
        {
            // Returning 0 for one or no readings means the first CalVCritical call has at least
            // two readings to take a spread from.
            if (vData.Count <= 1)
            {
                return 0;
            }

            return CalVCritical(vData);
        }


        /// <summary>
        /// Returns the critical value from the pass that cuts nothing. For example, if StDev gave 2
        /// for {2, 4, 6}, λ for three readings would be 1.28 and the critical value 4 − 1.28 × 2 =
        /// 1.44. No reading lies at or below 1.44, so 1.44 would be returned.
        /// </summary>
        private float CalVCritical(List<float> vData)
        {
            // Sorting ascending in place puts every reading at or below the critical value into
            // one leading run, so the first crossing marks how many to cut. On the first call this
            // reorders the caller's list.
            vData.Sort();
            float tAV = vData.Average();
            float tSD = CPSTAlgorithm.StDev(vData);
            // λ depends on the number of readings still in play, so each recursive pass looks it
            // up again for its smaller count.
            float tCritical = tAV - this.getCalLambd(vData.Count) * tSD;

            int remainIdx = -1;//剩余数据部分的index
            // Scans adjacent pairs for the first step from a reading at or below the critical
            // value to one above it; the index found equals the number of readings to cut. For
            // example, in {1, 10, 10, 10, 10} with a critical value near 1.6, the crossing is at
            // index 1, so only the 1 is cut. There is no separate check on the smallest reading,
            // so a list whose smallest reading already lies above the critical value simply finds
            // no crossing.
            for (int i = 1; i < vData.Count; i++)
            {
                if (i == vData.Count - 1)  //剩余部分若只有一个数，则即为临界点
                {
                    remainIdx = -1;
                }
                if (vData[i - 1] <= tCritical && vData[i] > tCritical)
                {
                    remainIdx = i;
                    break;
                }
            }
            // No crossing means that either every reading lies above the critical value or none
            // does. Either way nothing is cut, and the current value is final.
            if (remainIdx == -1)
            {
                return tCritical;
            }
            else
            {
                // The readings above the critical value are copied into a new list. Since
                // remainIdx is at least 1, that list is strictly shorter than vData, so the
                // recursion ends.
                List<float> remainDataList = new List<float>();
                for (int i = remainIdx; i < vData.Count; i++)
                {
                    remainDataList.Add(vData[i]);
                }
                // The recursive call recomputes the mean, the deviation and λ on the remaining
                // readings, and its result is returned unchanged.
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
            // All counts of 10 or fewer, including 0 and 1, share the smallest coefficient. Bands
            // are one count wide from 11 to 18, two wide up to 100, then five, ten, twenty and
            // larger, as the table flattens.
            if (dataCnt <= 10)
            {
                return 1.28F;
            }
            else if (dataCnt <= 11)
            {
                return 1.33F;
            }
            else if (dataCnt <= 12)
            {
                return 1.38F;
            }
            else if (dataCnt <= 13)
            {
                return 1.43F;
            }
            else if (dataCnt <= 14)
            {
                return 1.47F;
            }
            else if (dataCnt <= 15)
            {
                return 1.50F;
            }
            else if (dataCnt <= 16)
            {
                return 1.53F;
            }
            else if (dataCnt <= 17)
            {
                return 1.56F;
            }
            else if (dataCnt <= 18)
            {
                return 1.59F;
            }
            else if (dataCnt <= 20)
            {
                return 1.64F;
            }
            else if (dataCnt <= 22)
            {
                return 1.69F;
            }
            else if (dataCnt <= 24)
            {
                return 1.73F;
            }
            else if (dataCnt <= 26)
            {
                return 1.77F;
            }
            else if (dataCnt <= 28)
            {
                return 1.80F;
            }
            else if (dataCnt <= 30)
            {
                return 1.83F;
            }
            else if (dataCnt <= 32)
            {
                return 1.86F;
            }
            else if (dataCnt <= 34)
            {
                return 1.89F;
            }
            else if (dataCnt <= 36)
            {
                return 1.91F;
            }
            else if (dataCnt <= 38)
            {
                return 1.94F;
            }
            else if (dataCnt <= 40)
            {
                return 1.96F;
            }
            else if (dataCnt <= 42)
            {
                return 1.98F;
            }
            else if (dataCnt <= 44)
            {
                return 2.00F;
            }
            else if (dataCnt <= 46)
            {
                return 2.02F;
            }
            else if (dataCnt <= 48)
            {
                return 2.04F;
            }
            else if (dataCnt <= 50)
            {
                return 2.05F;
            }
            else if (dataCnt <= 52)
            {
                return 2.07F;
            }
            else if (dataCnt <= 54)
            {
                return 2.09F;
            }
            else if (dataCnt <= 56)
            {
                return 2.10F;
            }
            else if (dataCnt <= 58)
            {
                return 2.11F;
            }
            else if (dataCnt <= 60)
            {
                return 2.13F;
            }
            else if (dataCnt <= 62)
            {
                return 2.14F;
            }
            else if (dataCnt <= 64)
            {
                return 2.15F;
            }
            else if (dataCnt <= 66)
            {
                return 2.17F;
            }
            else if (dataCnt <= 68)
            {
                return 2.18F;
            }
            else if (dataCnt <= 70)
            {
                return 2.19F;
            }
            else if (dataCnt <= 72)
            {
                return 2.20F;
            }
            else if (dataCnt <= 74)
            {
                return 2.21F;
            }
            else if (dataCnt <= 76)
            {
                return 2.22F;
            }
            else if (dataCnt <= 78)
            {
                return 2.23F;
            }
            else if (dataCnt <= 80)
            {
                return 2.24F;
            }
            else if (dataCnt <= 82)
            {
                return 2.25F;
            }
            else if (dataCnt <= 84)
            {
                return 2.26F;
            }
            else if (dataCnt <= 86)
            {
                return 2.27F;
            }
            else if (dataCnt <= 88)
            {
                return 2.28F;
            }
            else if (dataCnt <= 90)
            {
                return 2.29F;
            }
            else if (dataCnt <= 92)
            {
                return 2.29F;
            }
            else if (dataCnt <= 94)
            {
                return 2.30F;
            }
            else if (dataCnt <= 96)
            {
                return 2.31F;
            }
            else if (dataCnt <= 98)
            {
                return 2.32F;
            }
            else if (dataCnt <= 100)
            {
                return 2.33F;
            }
            else if (dataCnt <= 105)
            {
                // Counts from 101 to 105 all give 2.34, one step up from the 2.33 at 100.
                return 2.34F;
            }
            else if (dataCnt <= 110)
            {
                return 2.36F;
            }
            else if (dataCnt <= 115)
            {
                return 2.38F;
            }
            else if (dataCnt <= 120)
            {
                return 2.39F;
            }
            else if (dataCnt <= 125)
            {
                return 2.41F;
            }
            else if (dataCnt <= 130)
            {
                return 2.42F;
            }
            else if (dataCnt <= 135)
            {
                return 2.43F;
            }
            else if (dataCnt <= 140)
            {
                return 2.45F;
            }
            else if (dataCnt <= 145)
            {
                return 2.46F;
            }
            else if (dataCnt <= 150)
            {
                return 2.47F;
            }
            else if (dataCnt <= 160)
            {
                return 2.50F;
            }
            else if (dataCnt <= 170)
            {
                return 2.52F;
            }
            else if (dataCnt <= 180)
            {
                return 2.54F;
            }
            else if (dataCnt <= 190)
            {
                return 2.56F;
            }
            else if (dataCnt <= 200)
            {
                return 2.58F;
            }
            else if (dataCnt <= 220)
            {
                return 2.61F;
            }
            else if (dataCnt <= 240)
            {
                return 2.64F;
            }
            else if (dataCnt <= 260)
            {
                return 2.67F;
            }
            else if (dataCnt <= 280)
            {
                return 2.69F;
            }
            else if (dataCnt <= 300)
            {
                return 2.72F;
            }
            else if (dataCnt <= 320)
            {
                return 2.74F;
            }
            else if (dataCnt <= 340)
            {
                return 2.76F;
            }
            else if (dataCnt <= 360)
            {
                return 2.77F;
            }
            else if (dataCnt <= 380)
            {
                return 2.79F;
            }
            else if (dataCnt <= 400)
            {
                return 2.81F;
            }
            else if (dataCnt <= 420)
            {
                return 2.82F;
            }
            else if (dataCnt <= 440)
            {
                return 2.84F;
            }
            else if (dataCnt <= 470)
            {
                return 2.86F;
            }
            else if (dataCnt <= 500)
            {
                return 2.88F;
            }
            else if (dataCnt <= 550)
            {
                return 2.91F;
            }
            else if (dataCnt <= 600)
            {
                return 2.94F;
            }
            else if (dataCnt <= 650)
            {
                return 2.96F;
            }
            else if (dataCnt <= 700)
            {
                return 2.98F;
            }
            else if (dataCnt <= 750)
            {
                return 3.00F;
            }
            else if (dataCnt <= 800)
            {
                return 3.02F;
            }
            else if (dataCnt <= 850)
            {
                return 3.04F;
            }
            else if (dataCnt <= 900)
            {
                return 3.06F;
            }
            else if (dataCnt <= 950)
            {
                return 3.08F;
            }
            else if (dataCnt <= 1000)
            {
                return 3.09F;
            }
            else if (dataCnt <= 1100)
            {
                return 3.12F;
            }
            else if (dataCnt <= 1200)
            {
                return 3.14F;
            }
            else if (dataCnt <= 1300)
            {
                return 3.17F;
            }
            else if (dataCnt <= 1400)
            {
                return 3.19F;
            }
            else if (dataCnt <= 1500)
            {
                return 3.21F;
            }
            else if (dataCnt <= 1600)
            {
                return 3.23F;
            }
            else if (dataCnt <= 1700)
            {
                return 3.24F;
            }
            else if (dataCnt <= 1800)
            {
                return 3.26F;
            }
            else if (dataCnt <= 1900)
            {
                return 3.28F;
            }
            else if (dataCnt <= 2000)
            {
                return 3.29F;
            }
            else
            {
                // Counts above 2000 keep the last band's 3.29, so λ stops growing there.
                return 3.29F;
            }
        }
    }
}
