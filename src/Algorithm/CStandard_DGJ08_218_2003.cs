/*
 * Finds a lower critical value for a set of readings: the mean minus λ times the sample standard
 * deviation. The readings at or below that value are then cut, and the same sum is redone on the
 * readings above it, until a pass cuts nothing. getAC and getVC share one path: each returns 0 for
 * one or no readings and otherwise hands the list to the recursive calCritical, which takes λ from
 * the count bands in getCalLambd1. The first call sorts the caller's list in place, and deeper
 * calls work on new sublists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorleRo.Algorithm
{
    /// <summary>
    /// 《 道桥基桩静载试验检测规程  DGJ08－218－2003》 标准
    /// </summary>
    class CStandard_DGJ08_218_2003 : CPSTStandard
    {
        #region 比较重要的方法
        /// <summary>
        /// Returns the critical value from the first pass that cuts no readings. For example, with
        /// {1, 10, 10, 10, 10} the mean is 8.2 and the squared deviations add up to 64.8; 64.8 / 4
        /// = 16.2, so the SD is about 4.02 and the critical value is 8.2 − 1.65 × 4.02 ≈ 1.56. The
        /// reading 1 lies at or below it, so the call recurses on {10, 10, 10, 10}, whose SD is 0,
        /// and returns 10.
        /// </summary>
        private float calCritical(List<float> data)
        {
            // An empty list returns 0 here, before Average is reached, because Average throws on
            // an empty sequence.
            if (data.Count == 0) return 0;

            // Sorting ascending puts every reading at or below the critical value into one leading
            // run, and the crossing search below relies on that. On the first call this reorders
            // the caller's own list.
            data.Sort();

            // tC1 is the mean, used both for the deviations and as the base of the critical value.
            float tC1 = data.Average();
            float tSD = 0f;

            // This is the sum of squared deviations from the mean, so large readings with a small
            // spread lose no precision.
            for (int i = 0; i < data.Count; i++)
            {
                tSD += (data[i] - tC1) * (data[i] - tC1);
            }

            // This is the sample SD, with n − 1 in the denominator. For example, {2, 4, 6}: the
            // squared deviations add up to 8, 8 / 2 = 4, so the SD is 2.
            tSD = (float)System.Math.Sqrt(tSD / (data.Count - 1));
            // λ grows with the number of readings, so the same spread gives a lower cut-off for a
            // larger sample. For {2, 4, 6}, λ is 1.65 and the critical value is 4 − 1.65 × 2 =
            // 0.7.
            float tCritical = tC1 - getCalLambd1(data.Count) * tSD;//用λ1计算满足参数规格的

            int remainIdx = -1;//剩余数据部分的起始位置
            // If even the smallest reading lies above the critical value, nothing is cut. The
            // search below would find no crossing and return the same value, so this check only
            // skips the search; with {2, 4, 6}, 2 > 0.7 and 0.7 is returned.
            if (data[0] > tCritical)//排除了，则数据全部可用
            {
               return tCritical; 
            }
            // Because the list is sorted, the first index where a reading at or below the critical
            // value is followed by one above it equals the number of readings to cut.
            for (int i = 1; i < data.Count; i++)//判断临界值
            {
                if (data[i - 1] <= tCritical && data[i] > tCritical)
                {
                    remainIdx = i;
                    break;
                }
            }
            // There is also no crossing when no reading lies above the critical value, as with
            // equal readings: {5, 5, 5} has SD 0 and critical value 5, no reading exceeds 5, and 5
            // is returned.
            if (remainIdx == -1)
            {
                return tCritical;
            }
            else
            {
                // The readings above the critical value are copied into a new list. Since
                // remainIdx is at least 1, each recursive call gets a strictly shorter list, so
                // the recursion ends.
                List<float> tCalData = new List<float>();
                for (int i = remainIdx; i < data.Count; i++)
                {
                    tCalData.Add(data[i]);
                }

                // The recursion recomputes the mean, the SD and λ for the smaller count, so the
                // critical value from the last pass becomes the result.
                return calCritical(tCalData);
            }

        }
        #endregion
        /// <summary>
        /// Maps the number of readings to λ through step-wise bands, each covering counts up to and
        /// including its bound. For example, 21 and 22 both give 1.69, and 101 gives 2.35.
        /// </summary>
        private float getCalLambd1(int dataCnt)
        {
            // All counts of 20 or fewer, including 0 and 1, share the smallest λ of 1.65. The
            // bands after it are two counts wide up to 100.
            if (dataCnt <= 20)
            {
                return 1.65f;
            }
            if (dataCnt <= 22)
            {
                return 1.69f;
            }
            else if (dataCnt <= 24)
            {
                return 1.73f;
            }
            else if (dataCnt <= 26)
            {
                return 1.77f;
            }
            else if (dataCnt <= 28)
            {
                return 1.80f;
            }
            else if (dataCnt <= 30)
            {
                return 1.83f;
            }
            else if (dataCnt <= 32)
            {
                return 1.86f;
            }
            else if (dataCnt <= 34)
            {
                return 1.89f;
            }
            else if (dataCnt <= 36)
            {
                return 1.92f;
            }
            else if (dataCnt <= 38)
            {
                return 1.94f;
            }
            else if (dataCnt <= 40)
            {
                return 1.96f;
            }
            else if (dataCnt <= 42)
            {
                return 1.98f;
            }
            else if (dataCnt <= 44)
            {
                return 2.00f;
            }
            else if (dataCnt <= 46)
            {
                return 2.02f;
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
                return 2.12F;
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
                return 2.23f;
            }
            else if (dataCnt <= 80)
            {
                return 2.24f;
            }
            else if (dataCnt <= 82)
            {
                return 2.25f;
            }
            else if (dataCnt <= 84)
            {
                return 2.26f;
            }
            else if (dataCnt <= 86)
            {
                return 2.27f;
            }
            else if (dataCnt <= 88)
            {
                return 2.28f;
            }
            else if (dataCnt <= 90)
            {
                return 2.29f;
            }
            else if (dataCnt <= 92)
            {
                return 2.3f;
            }
            else if (dataCnt <= 94)
            {
                return 2.3f;
            }
            else if (dataCnt <= 96)
            {
                return 2.31f;
            }
            else if (dataCnt <= 98)
            {
                return 2.31f;
            }
            else if (dataCnt <= 100)
            {
                return 2.32f;
            }
            else if (dataCnt <= 105)
            {
                return 2.35f;
            }
            else if (dataCnt <= 110)
            {
                return 2.36f;
            }
            else if (dataCnt <= 115)
            {
                return 2.38f;
            }
            else if (dataCnt <= 120)
            {
                return 2.4f;
            }
            else if (dataCnt <= 125)
            {
                return 2.41f;
            }
            else if (dataCnt <= 130)
            {
                return 2.43f;
            }
            else if (dataCnt <= 140)
            {
                return 2.45f;
            }
            else if (dataCnt <= 150)
            {
                return 2.48f;
            }
            else if (dataCnt <= 160)
            {
                return 2.50f;
            }
            else
            {
                // Counts above 160 keep the last band's 2.50, so λ stops growing there.
                return 2.50f;
            }
        }

        private float getCalLambd3(int dataCnt)
        {
            if (dataCnt <= 20)
            {
                return 1.05f;
            }
            if (dataCnt <= 22)
            {
                return 1.07f;
            }
            else if (dataCnt <= 24)
            {
                return 1.09f;
            }
            else if (dataCnt <= 26)
            {
                return 1.11f;
            }
            else if (dataCnt <= 28)
            {
                return 1.12f;
            }
            else if (dataCnt <= 30)
            {
                return 1.14f;
            }
            else if (dataCnt <= 32)
            {
                return 1.16f;
            }
            else if (dataCnt <= 34)
            {
                return 1.18f;
            }
            else if (dataCnt <= 38)
            {
                return 1.19f;
            }
            else if (dataCnt <= 40)
            {
                return 1.20f;
            }
            else if (dataCnt <= 42)
            {
                return 1.22f;
            }
            else if (dataCnt <= 44)
            {
                return 1.23f;
            }
            else if (dataCnt <= 46)
            {
                return 1.25f;
            }
            else if (dataCnt <= 48)
            {
                return 1.26F;
            }
            else if (dataCnt <= 50)
            {
                return 1.27F;
            }
            else if (dataCnt <= 52)
            {
                return 1.28F;
            }
            else if (dataCnt <= 54)
            {
                return 1.29F;
            }
            else if (dataCnt <= 56)
            {
                return 1.30F;
            }
            else if (dataCnt <= 58)
            {
                return 1.31F;
            }
            else if (dataCnt <= 60)
            {
                return 1.31F;
            }
            else if (dataCnt <= 62)
            {
                return 1.32F;
            }
            else if (dataCnt <= 64)
            {
                return 1.33F;
            }
            else if (dataCnt <= 66)
            {
                return 1.34F;
            }
            else if (dataCnt <= 68)
            {
                return 1.35F;
            }
            else if (dataCnt <= 70)
            {
                return 1.36F;
            }
            else if (dataCnt <= 72)
            {
                return 1.36F;
            }
            else if (dataCnt <= 74)
            {
                return 1.37F;
            }
            else if (dataCnt <= 76)
            {
                return 1.38F;
            }
            else if (dataCnt <= 78)
            {
                return 1.39f;
            }
            else if (dataCnt <= 80)
            {
                return 1.39f;
            }
            else if (dataCnt <= 82)
            {
                return 1.40f;
            }
            else if (dataCnt <= 84)
            {
                return 1.41f;
            }
            else if (dataCnt <= 86)
            {
                return 1.42f;
            }
            else if (dataCnt <= 88)
            {
                return 1.42f;
            }
            else if (dataCnt <= 90)
            {
                return 1.43f;
            }
            else if (dataCnt <= 92)
            {
                return 1.44f;
            }
            else if (dataCnt <= 94)
            {
                return 1.45f;
            }
            else if (dataCnt <= 96)
            {
                return 1.45f;
            }
            else if (dataCnt <= 98)
            {
                return 1.45f;
            }
            else if (dataCnt <= 100)
            {
                return 1.46f;
            }
            else if (dataCnt <= 105)
            {
                return 1.47f;
            }
            else if (dataCnt <= 110)
            {
                return 1.48f;
            }
            else if (dataCnt <= 115)
            {
                return 1.49f;
            }
            else if (dataCnt <= 120)
            {
                return 1.51f;
            }
            else if (dataCnt <= 125)
            {
                return 1.53f;
            }
            else if (dataCnt <= 130)
            {
                return 1.53f;
            }
            else if (dataCnt <= 135)
            {
                return 1.54f;
            }
            else if (dataCnt <= 140)
            {
                return 1.56f;
            }
            else if (dataCnt <= 150)
            {
                return 1.58f;
            }
            else if (dataCnt <= 160)
            {
                return 1.59f;
            }
            else
            {
                return 1.59F;
            }
        }

        /// <summary>
        /// Lists of one or no readings give 0, so the first calCritical call always has at least
        /// two readings and its n − 1 divisor is at least 1. The list passed in comes back sorted
        /// ascending.
        /// </summary>
        public override float getAC(List<float> aData)
        {
            if (aData.Count <= 1)
            {
                return 0;
            }
           
            return calCritical(aData);
        }

        /// <summary>
        /// Follows the same path as getAC, so both return the same value for the same readings.
        /// </summary>
        public override float getVC(List<float> vData)
        {
            if (vData.Count <= 1)
            {
               return 0;
            }

                return calCritical(vData);
        }
    }
}
