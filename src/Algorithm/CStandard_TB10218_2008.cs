/*
 * getAC returns the mean of the readings less a fixed 6. getVC returns the mean less twice
 * CPSTAlgorithm.StDev, or 0 for one or no readings, and cuts no readings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorleRo.Algorithm;

namespace TorleRo.Algorithm
{
    class CStandard_TB10218_2008:CPSTStandard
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
            float tAve = vData.Average();
            float tSD = CPSTAlgorithm.StDev(vData);
            return tAve - 2f * tSD;
        }
    }
}
