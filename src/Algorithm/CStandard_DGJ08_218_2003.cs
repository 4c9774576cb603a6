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
        /// Sorts ascending and sets the critical value to mean − λ1·SD. Readings at or below it are
        /// rejected, and the rule repeats on the remainder until none are rejected. An empty list
        /// gives 0.
        /// </summary>
        private float calCritical(List<float> data)
        {
            if (data.Count == 0) return 0;

            // Sorting is in place on the caller's list. The crossing search below needs ascending
            // order.
            data.Sort();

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
            // For {2, 4, 6}, λ1 for 3 readings is 1.65, so the critical value is 4 − 3.3 = 0.7.
            float tCritical = tC1 - getCalLambd1(data.Count) * tSD;//用λ1计算满足参数规格的

            int remainIdx = -1;//剩余数据部分的起始位置
            // The smallest reading already exceeds the critical value, so nothing is rejected. In
            // the {2, 4, 6} example, 2 > 0.7 and 0.7 is returned.
            if (data[0] > tCritical)//排除了，则数据全部可用
            {
               return tCritical; 
            }
            for (int i = 1; i < data.Count; i++)//判断临界值
            {
                // The first upward crossing of the critical value in the sorted data marks where
                // the kept readings begin.
                if (data[i - 1] <= tCritical && data[i] > tCritical)
                {
                    remainIdx = i;
                    break;
                }
            }
            // No crossing means every reading is at or below the critical value. The current value
            // is returned unchanged.
            if (remainIdx == -1)
            {
                return tCritical;
            }
            else
            {
                // Only the readings above the critical value go forward. The crossing index is at
                // least 1, so the list shrinks with each recursion.
                List<float> tCalData = new List<float>();
                for (int i = remainIdx; i < data.Count; i++)
                {
                    tCalData.Add(data[i]);
                }

                tCritical = calCritical(tCalData);
                return tCritical;
            }

        }
        #endregion
        /// <summary>
        /// Step-wise λ1 table. Each band covers counts up to and including its bound. Every count
        /// of 20 or fewer shares 1.65.
        /// </summary>
        private float getCalLambd1(int dataCnt)
        {
            float tResult = 0;
            if (dataCnt <= 20)
            {
                tResult = 1.65f; return tResult;
            }
            if (dataCnt <= 22)
            {
                tResult = 1.69f; return tResult;
            }
            else if (dataCnt <= 24)
            {
                tResult = 1.73f; return tResult;
            }
            else if (dataCnt <= 26)
            {
                tResult = 1.77f; return tResult;
            }
            else if (dataCnt <= 28)
            {
                tResult = 1.80f; return tResult;
            }
            else if (dataCnt <= 30)
            {
                tResult = 1.83f; return tResult;
            }
            else if (dataCnt <= 32)
            {
                tResult = 1.86f; return tResult;
            }
            else if (dataCnt <= 34)
            {
                tResult = 1.89f; return tResult;
            }
            else if (dataCnt <= 36)
            {
                tResult = 1.92f; return tResult;
            }
            else if (dataCnt <= 38)
            {
                tResult = 1.94f; return tResult;
            }
            else if (dataCnt <= 40)
            {
                tResult = 1.96f; return tResult;
            }
            else if (dataCnt <= 42)
            {
                tResult = 1.98f; return tResult;
            }
            else if (dataCnt <= 44)
            {
                tResult = 2.00f; return tResult;
            }
            else if (dataCnt <= 46)
            {
                tResult = 2.02f; return tResult;
            }
            else if (dataCnt <= 48)
            {
                tResult = 2.04F; return tResult;
            }
            else if (dataCnt <= 50)
            {
                tResult = 2.05F; return tResult;
            }
            else if (dataCnt <= 52)
            {
                tResult = 2.07F; return tResult;
            }
            else if (dataCnt <= 54)
            {
                tResult = 2.09F; return tResult;
            }
            else if (dataCnt <= 56)
            {
                tResult = 2.10F; return tResult;
            }
            else if (dataCnt <= 58)
            {
                tResult = 2.12F; return tResult;
            }
            else if (dataCnt <= 60)
            {
                tResult = 2.13F; return tResult;
            }
            else if (dataCnt <= 62)
            {
                tResult = 2.14F; return tResult;
            }
            else if (dataCnt <= 64)
            {
                tResult = 2.15F; return tResult;
            }
            else if (dataCnt <= 66)
            {
                tResult = 2.17F; return tResult;
            }
            else if (dataCnt <= 68)
            {
                tResult = 2.18F; return tResult;
            }
            else if (dataCnt <= 70)
            {
                tResult = 2.19F; return tResult;
            }
            else if (dataCnt <= 72)
            {
                tResult = 2.20F; return tResult;
            }
            else if (dataCnt <= 74)
            {
                tResult = 2.21F; return tResult;
            }
            else if (dataCnt <= 76)
            {
                tResult = 2.22F; return tResult;
            }
            else if (dataCnt <= 78)
            {
                tResult = 2.23f; return tResult;
            }
            else if (dataCnt <= 80)
            {
                tResult = 2.24f; return tResult;
            }
            else if (dataCnt <= 82)
            {
                tResult = 2.25f; return tResult;
            }
            else if (dataCnt <= 84)
            {
                tResult = 2.26f; return tResult;
            }
            else if (dataCnt <= 86)
            {
                tResult = 2.27f; return tResult;
            }
            else if (dataCnt <= 88)
            {
                tResult = 2.28f; return tResult;
            }
            else if (dataCnt <= 90)
            {
                tResult = 2.29f; return tResult;
            }
            else if (dataCnt <= 92)
            {
                // The bands ending at 92 and 94 share 2.3, and those ending at 96 and 98 share
                // 2.31.
                tResult = 2.3f; return tResult;
            }
            else if (dataCnt <= 94)
            {
                tResult = 2.3f; return tResult;
            }
            else if (dataCnt <= 96)
            {
                tResult = 2.31f; return tResult;
            }
            else if (dataCnt <= 98)
            {
                tResult = 2.31f; return tResult;
            }
            else if (dataCnt <= 100)
            {
                tResult = 2.32f; return tResult;
            }
            else if (dataCnt <= 105)
            {
                tResult = 2.35f; return tResult;
            }
            else if (dataCnt <= 110)
            {
                tResult = 2.36f; return tResult;
            }
            else if (dataCnt <= 115)
            {
                tResult = 2.38f; return tResult;
            }
            else if (dataCnt <= 120)
            {
                tResult = 2.4f; return tResult;
            }
            else if (dataCnt <= 125)
            {
                tResult = 2.41f; return tResult;
            }
            else if (dataCnt <= 130)
            {
                tResult = 2.43f; return tResult;
            }
            else if (dataCnt <= 140)
            {
                tResult = 2.45f; return tResult;
            }
            else if (dataCnt <= 150)
            {
                tResult = 2.48f; return tResult;
            }
            else if (dataCnt <= 160)
            {
                tResult = 2.50f; return tResult;
            }
            else
            {
                // Counts above 160 keep the last coefficient, 2.50.
                tResult = 2.50f;
                return tResult;
            }
        }

        /// <summary>
        /// Companion λ3 table, with the same band layout and the same rule that counts of 20 or
        /// fewer share the first value. The band ending at 38 also covers 35 to 38.
        /// </summary>
        private float getCalLambd3(int dataCnt)
        {
            float tResult = 0;
            if (dataCnt <= 20)
            {
                tResult = 1.05f; return tResult;
            }
            if (dataCnt <= 22)
            {
                tResult = 1.07f; return tResult;
            }
            else if (dataCnt <= 24)
            {
                tResult = 1.09f; return tResult;
            }
            else if (dataCnt <= 26)
            {
                tResult = 1.11f; return tResult;
            }
            else if (dataCnt <= 28)
            {
                tResult = 1.12f; return tResult;
            }
            else if (dataCnt <= 30)
            {
                tResult = 1.14f; return tResult;
            }
            else if (dataCnt <= 32)
            {
                tResult = 1.16f; return tResult;
            }
            else if (dataCnt <= 34)
            {
                tResult = 1.18f; return tResult;
            }
            else if (dataCnt <= 38)
            {
                tResult = 1.19f; return tResult;
            }
            else if (dataCnt <= 40)
            {
                tResult = 1.20f; return tResult;
            }
            else if (dataCnt <= 42)
            {
                tResult = 1.22f; return tResult;
            }
            else if (dataCnt <= 44)
            {
                tResult = 1.23f; return tResult;
            }
            else if (dataCnt <= 46)
            {
                tResult = 1.25f; return tResult;
            }
            else if (dataCnt <= 48)
            {
                tResult = 1.26F; return tResult;
            }
            else if (dataCnt <= 50)
            {
                tResult = 1.27F; return tResult;
            }
            else if (dataCnt <= 52)
            {
                tResult = 1.28F; return tResult;
            }
            else if (dataCnt <= 54)
            {
                tResult = 1.29F; return tResult;
            }
            else if (dataCnt <= 56)
            {
                tResult = 1.30F; return tResult;
            }
            else if (dataCnt <= 58)
            {
                tResult = 1.31F; return tResult;
            }
            else if (dataCnt <= 60)
            {
                tResult = 1.31F; return tResult;
            }
            else if (dataCnt <= 62)
            {
                tResult = 1.32F; return tResult;
            }
            else if (dataCnt <= 64)
            {
                tResult = 1.33F; return tResult;
            }
            else if (dataCnt <= 66)
            {
                tResult = 1.34F; return tResult;
            }
            else if (dataCnt <= 68)
            {
                tResult = 1.35F; return tResult;
            }
            else if (dataCnt <= 70)
            {
                tResult = 1.36F; return tResult;
            }
            else if (dataCnt <= 72)
            {
                tResult = 1.36F; return tResult;
            }
            else if (dataCnt <= 74)
            {
                tResult = 1.37F; return tResult;
            }
            else if (dataCnt <= 76)
            {
                tResult = 1.38F; return tResult;
            }
            else if (dataCnt <= 78)
            {
                tResult = 1.39f; return tResult;
            }
            else if (dataCnt <= 80)
            {
                tResult = 1.39f; return tResult;
            }
            else if (dataCnt <= 82)
            {
                tResult = 1.40f; return tResult;
            }
            else if (dataCnt <= 84)
            {
                tResult = 1.41f; return tResult;
            }
            else if (dataCnt <= 86)
            {
                tResult = 1.42f; return tResult;
            }
            else if (dataCnt <= 88)
            {
                tResult = 1.42f; return tResult;
            }
            else if (dataCnt <= 90)
            {
                tResult = 1.43f; return tResult;
            }
            else if (dataCnt <= 92)
            {
                tResult = 1.44f; return tResult;
            }
            else if (dataCnt <= 94)
            {
                tResult = 1.45f; return tResult;
            }
            else if (dataCnt <= 96)
            {
                tResult = 1.45f; return tResult;
            }
            else if (dataCnt <= 98)
            {
                tResult = 1.45f; return tResult;
            }
            else if (dataCnt <= 100)
            {
                tResult = 1.46f; return tResult;
            }
            else if (dataCnt <= 105)
            {
                tResult = 1.47f; return tResult;
            }
            else if (dataCnt <= 110)
            {
                tResult = 1.48f; return tResult;
            }
            else if (dataCnt <= 115)
            {
                tResult = 1.49f; return tResult;
            }
            else if (dataCnt <= 120)
            {
                tResult = 1.51f; return tResult;
            }
            else if (dataCnt <= 125)
            {
                tResult = 1.53f; return tResult;
            }
            else if (dataCnt <= 130)
            {
                tResult = 1.53f; return tResult;
            }
            else if (dataCnt <= 135)
            {
                tResult = 1.54f; return tResult;
            }
            else if (dataCnt <= 140)
            {
                tResult = 1.56f; return tResult;
            }
            else if (dataCnt <= 150)
            {
                tResult = 1.58f; return tResult;
            }
            else if (dataCnt <= 160)
            {
                tResult = 1.59f; return tResult;
            }
            else
            {
                // Counts above 160 keep 1.59.
                tResult = 1.59F;
                return tResult;
            }
        }

        /// <summary>
        /// A and V use the same rejection rule under this standard. Fewer than two readings give 0,
        /// which also keeps the SD's n − 1 denominator from being zero on the first pass.
        /// </summary>
        public override float getAC(List<float> aData)
        {
            float tAC = 0;
            if (aData.Count <= 1)
            {
                return 0;
            }
           
            // The caller's list is sorted in place.
            tAC = calCritical(aData);
            return tAC;
        }

        public override float getVC(List<float> vData)
        {
            if (vData.Count <= 1)
            {
               return 0;
            }

                float tVC = 0;
                // The caller's list is sorted in place, as with the A data.
                tVC = calCritical(vData);

                return tVC;
        }
    }
}
