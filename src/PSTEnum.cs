/*
 * Enumerations for defects, piles, units and processing options. All members number from 0 upward
 * except those in BjgFunc and PSTSaveStatus, which set explicit values.
 */
namespace TorleRo
{
    public enum EDefectType { Convex, Concave, Broken, Segregation, Crack, Defect, Mud, Sediment }

    public enum EDefectGrade { Minor, Common, Serious }

    public enum EnumDefectType { Preset, Necking, Bulbous, Enlarge, Disperse, BaseScum, Weak, Exfoliate }

    public enum EnumDefectDegree { Minor, General, Serious }

    public enum DirectionValue { North, Forward, BigRange }

    public enum EnumPsdUnit { O, cm }

    public enum EnumPileShapeList { Circle, Square, Ellipse, Yuanjiao, YuanTou, JiaoTou }

    public enum EnumPipeNamesList { numeral, Lowercase, Uppercase }

    public enum EnumPileTypeList { FloatingPile, CastInSituPile, SteelPile, HarrowPile, BorePile, CompressivePile, ColumnPile, PornPile }

    public enum EnumIntegrity { I, II, III, IV }

    public enum EnumMergerMode { NoUpload, DefaultUpload }

    public enum EnumTiltAmendType { TiltAmendLineal, TiltAmendNoLineal }

    /// <summary>
    /// BJG_WRITE is 0. BJG_SL_WRITE is fixed at 5, so the following members are 6, 7, 8 and 9.
    /// </summary>
    public enum BjgFunc { BJG_WRITE, BJG_SL_WRITE = 5, BJG_JUDGE_CUR, BJG_JUDGE_CUR_HAS_TIP, BJG_JUDGE_ALL, BJG_JUDGE_ALL_HAS_TIP }

    /// <summary>
    /// Only 3 and 5 are defined, so a status cast from any other number matches neither member.
    /// </summary>
    public enum PSTSaveStatus { fail = 3, sucess = 5 }
}
