using System;

namespace TorleRo
{
    /// <summary>
    /// Display settings shared live by the views, DalteRo and the reports.
    /// </summary>
    public class CPSTUIParam
    {
        public bool BVAJoint, BASJoint, BDelayNormalized, BGapNormalized, IsfreqView, IsShowAmp;
        public bool IsShowIntegrityCategoryIndex, IsCountIntegrity, NeedScroll, cfgLock;
        public bool UndoEnable = true, ShowVH = true, ShowAH = true, ShowFH = true, ShowPSDH = true;
        /// <summary>
        /// Reference gain the traces are scaled to when BGapNormalized is set (the controller
        /// sets the file's highest gain).
        /// </summary>
        public float BGapNormalizedVal = 1f, FJudgeLiminalVal;
        /// <summary>
        /// Axis ends of the curves: velocity km/s, amplitude dB, frequency kHz, PSD.
        /// </summary>
        public float VHCoordinateStart = 0f, VHCoordinateEnd = 6f, AHCoordinateStart = 0f, AHCoordinateEnd = 160f;
        public float FHCoordinateStart = 0f, FHCoordinateEnd = 100f, PSDHCoordinateStart = 0f, PSDHCoordinateEnd = 100f;
        /// <summary>
        /// Points of the moving average over the curves (1 = off); the spectrum is refined
        /// 2^SpectrumZooming times.
        /// </summary>
        public int CurveSmooth = 1, SpectrumZooming, ViewType, ScrollPos, ScrollMax = 256, ScrollLargeChange = 256;
        public int ScrollWitdh, IListWaveSpacingFactor = 1, WaveListHeight, WaveListBottomHeight, PotWaveHeight;

        public float VHCoordinatRange
        {
            get { return Math.Abs(VHCoordinateEnd - VHCoordinateStart); }
        }

        public float AHCoordinateRange
        {
            get { return Math.Abs(AHCoordinateEnd - AHCoordinateStart); }
        }

        public float FHCoordinatRange
        {
            get { return Math.Abs(FHCoordinateEnd - FHCoordinateStart); }
        }

        public float PSDHCoordinatRange
        {
            get { return Math.Abs(PSDHCoordinateEnd - PSDHCoordinateStart); }
        }
    }

    /// <summary>
    /// One value the user fixed for every file: when islock is set, Item is used instead of the
    /// file's JobInfo.
    /// </summary>
    public class CPSTLockedItem
    {
        public bool islock;
        public object Item;

        public CPSTLockedItem(object item)
        {
            Item = item;
        }
    }

    public class CPSTLockedParam
    {
        public CPSTLockedItem PileShape = new CPSTLockedItem(0), PileD = new CPSTLockedItem(0f), PileD2 = new CPSTLockedItem(0f);
        public CPSTLockedItem TestDate = new CPSTLockedItem(DateTime.Now), Company = new CPSTLockedItem("");
        public CPSTLockedItem PrjAdd = new CPSTLockedItem(""), Construction = new CPSTLockedItem("");
        public CPSTLockedItem Builder = new CPSTLockedItem(""), Supervisor = new CPSTLockedItem("");
    }
}
