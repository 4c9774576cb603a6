/*
 * getAC returns the mean less a fixed 6. getVC sorts the caller's list in place into descending
 * order and sets a critical value of the mean less twice CPSTAlgorithm.StDev. While the smallest
 * reading lies below that value, it is removed from the caller's list and the value is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorleRo.Algorithm;

namespace TorleRo.Algorithm
{
    class Standard_JTGF81012004: CPSTStandard
    {
        public override float getAC(List<float> aData)
        {
            return aData.Average() - 6f;
        }

        public override float getVC(List<float> vData)
        {
            if (vData.Count <= 1)
            {
                return 0;
            }

            // Descending order puts the smallest reading last, so Last and RemoveAt(Count − 1) act
            // on it without shifting the other readings.
            vData.Sort((x, y) => -x.CompareTo(y));//降序排列
            float tAve = vData.Average();
            float tSD = CPSTAlgorithm.StDev(vData);
            float tCritical = tAve - 2 * tSD;

            bool isLoopFinish = false;
            while (!isLoopFinish)
            {
                if (vData.Count == 0)
                {
                    isLoopFinish = true;
                }
                if (tCritical > vData.Last())//每一步都去排除掉不合理的数据
                {
                    vData.RemoveAt(vData.Count - 1);
                    tAve = vData.Average();
                    tSD = CPSTAlgorithm.StDev(vData);
                    tCritical = tAve - 2 * tSD;
                }
                else
                {
                    isLoopFinish = true;
                }
            }

            return tCritical;
        }

    }
}
