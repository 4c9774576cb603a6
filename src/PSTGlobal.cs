/*
 * Defines small lookup classes that each build a Hashtable from an integer code to the text shown
 * for it, mostly taken from localized resources. Each constructor fills its own table, so every
 * new instance holds a separate copy. Callers index ht by the integer value and cast the object
 * result to string. Hashtable.Add throws on a repeated key, so each enum used here must give its
 * listed members distinct values.
 */
using System.Collections;

namespace TorleRo
{
    /// <summary>
    /// Maps each listed EnumDefectType value to its resource text; a code not listed returns null
    /// from the ht indexer.
    /// </summary>
    public class DefectTypeNameList
    {
	    public Hashtable ht = new Hashtable();

        public DefectTypeNameList()
        {
            // The enum value is cast to int, so lookups must also use a boxed int; the enum itself
            // or a long with the same value finds nothing.
            ht.Add((int)EnumDefectType.Preset, Properties.Resources.DefectTypeNameList_DefectTypeNameList_0);
            ht.Add((int)EnumDefectType.Necking, Properties.Resources.DefectTypeNameList_DefectTypeNameList_1);
            ht.Add((int)EnumDefectType.Bulbous, Properties.Resources.DefectTypeNameList_DefectTypeNameList_2);
            ht.Add((int)EnumDefectType.Enlarge, Properties.Resources.DefectTypeNameList_DefectTypeNameList_3);
            ht.Add((int)EnumDefectType.Disperse, Properties.Resources.DefectTypeNameList_DefectTypeNameList_4);
            ht.Add((int)EnumDefectType.BaseScum, Properties.Resources.DefectTypeNameList_DefectTypeNameList_5);
            ht.Add((int)EnumDefectType.Weak, Properties.Resources.DefectTypeNameList_DefectTypeNameList_6);
            ht.Add((int)EnumDefectType.Exfoliate, Properties.Resources.DefectTypeNameList_DefectTypeNameList_7);
        }
    }
    /// <summary>
    /// 缺陷等级名称
    /// </summary>
    public class DefectGradeNameList
    {
        public Hashtable ht = new Hashtable();

        public DefectGradeNameList()
        {
            // Three degrees, whose resource suffixes 0 to 2 follow Minor, General and Serious in
            // that order.
            ht.Add((int)EnumDefectDegree.Minor, Properties.Resources.DefectGradeNameList_DefectGradeNameList_0);
            ht.Add((int)EnumDefectDegree.General, Properties.Resources.DefectGradeNameList_DefectGradeNameList_1);
            ht.Add((int)EnumDefectDegree.Serious, Properties.Resources.DefectGradeNameList_DefectGradeNameList_2);
        }
    }

    /// <summary>
    /// 方向名称
    /// </summary>
    public class DirectionName
    {
        public Hashtable ht = new Hashtable();

        public DirectionName()
        {
            ht.Add((int)DirectionValue.North, Properties.Resources.DirectionName_DirectionName_North);
            ht.Add((int)DirectionValue.Forward, Properties.Resources.DirectionName_DirectionName_Forward);
            ht.Add((int)DirectionValue.BigRange, Properties.Resources.DirectionName_DirectionName_BigRange);
        }
    }

    /// <summary>
    /// PSD单位
    /// </summary>
    public class PSDUnit
    {
        public Hashtable ht = new Hashtable();

        public PSDUnit()
        {
            // Unit texts are literals rather than resources, so they read the same in every
            // language.
            ht.Add((int)EnumPsdUnit.O, "μs²/m");
            ht.Add((int)EnumPsdUnit.cm, "μs²/cm");
        }
    }

    /// <summary>
    /// 混凝土名称
    /// </summary>
    public class ConcreteNameList
    {
        public Hashtable ht = new Hashtable();

        public ConcreteNameList()
        {
            // Keys run from 0 because count is post-incremented: C10 gets 0, C15 gets 1 and C80
            // gets 14, so code n names grade C(10 + 5n).
            int count=0;
            ht.Add(count++, "C10");
            ht.Add(count++, "C15");
            ht.Add(count++, "C20");
            ht.Add(count++, "C25");
            ht.Add(count++, "C30");
            ht.Add(count++, "C35");
            ht.Add(count++, "C40");
            ht.Add(count++, "C45");
            ht.Add(count++, "C50");
            ht.Add(count++, "C55");
            ht.Add(count++, "C60");
            ht.Add(count++, "C65");
            ht.Add(count++, "C70");
            ht.Add(count++, "C75");
            ht.Add(count++, "C80");
        }
    }

    /// <summary>
    /// 桩形
    /// </summary>
    public class PileShapeList
    {
        public Hashtable ht = new Hashtable();

        public PileShapeList()
        {
            // The resource names need not match the member names; for example, Yuanjiao reads
            // PileShapeList_PileShapeList_Rect.
            ht.Add((int)EnumPileShapeList.Circle, Properties.Resources.PileShapeList_PileShapeList_Circular);
            ht.Add((int)EnumPileShapeList.Square, Properties.Resources.PileShapeList_PileShapeList_Square);
            ht.Add((int)EnumPileShapeList.Ellipse, Properties.Resources.PileShapeList_PileShapeList_Ellipse);
            ht.Add((int)EnumPileShapeList.Yuanjiao, Properties.Resources.PileShapeList_PileShapeList_Rect);
            ht.Add((int)EnumPileShapeList.YuanTou, Properties.Resources.PileShapeList_PileShapeList_Slotted);
            ht.Add((int)EnumPileShapeList.JiaoTou, Properties.Resources.PileShapeList_PileShapeList_CornerSlotted);
        }
    }

    /// <summary>
    /// 管道名称
    /// </summary>
    public class PipeNamesList
    {
        public Hashtable ht = new Hashtable();

        public PipeNamesList()
        {
            // These naming patterns are literals: digits, lower-case letters or upper-case
            // letters, chosen by the key.
            ht.Add((int)EnumPipeNamesList.numeral, "1-2-3");
            ht.Add((int)EnumPipeNamesList.Lowercase, "a-b-c");
            ht.Add((int)EnumPipeNamesList.Uppercase, "A-B-C");
        }
    }

    /// <summary>
    /// 桩型
    /// </summary>
    public class PileTypeList
    {
        public Hashtable ht = new Hashtable();

        public PileTypeList()
        {
            // Eight pile types read from resources numbered 0 to 7 in the order listed.
            ht.Add((int)EnumPileTypeList.FloatingPile, Properties.Resources.PileTypeList_PileTypeList_0);
            ht.Add((int)EnumPileTypeList.CastInSituPile, Properties.Resources.PileTypeList_PileTypeList_1);
            ht.Add((int)EnumPileTypeList.SteelPile, Properties.Resources.PileTypeList_PileTypeList_2);
            ht.Add((int)EnumPileTypeList.HarrowPile, Properties.Resources.PileTypeList_PileTypeList_3);
            ht.Add((int)EnumPileTypeList.BorePile, Properties.Resources.PileTypeList_PileTypeList_4);
            ht.Add((int)EnumPileTypeList.CompressivePile, Properties.Resources.PileTypeList_PileTypeList_5);
            ht.Add((int)EnumPileTypeList.ColumnPile, Properties.Resources.PileTypeList_PileTypeList_6);
            ht.Add((int)EnumPileTypeList.PornPile, Properties.Resources.PileTypeList_PileTypeList_7);
        }
    }

    /// <summary>
    /// 桩身完整性等级
    /// </summary>
    public class IntegrityNameList
    {
        public Hashtable ht = new Hashtable();

        public IntegrityNameList()
        {
            // Grades are Roman numeral literals, not resources.
            ht.Add((int)EnumIntegrity.I, "I");
            ht.Add((int)EnumIntegrity.II, "II");
            ht.Add((int)EnumIntegrity.III, "III");
            ht.Add((int)EnumIntegrity.IV, "IV");
        }
    }

    /// <summary>
    /// 上传模式
    /// </summary>
    public class MergerMode
    {
        public Hashtable ht = new Hashtable();

        public MergerMode()
        {
            // Only two modes are listed; any other code returns null.
            ht.Add((int)EnumMergerMode.NoUpload, Properties.Resources.MergerMode_MergerMode_0);
            ht.Add((int)EnumMergerMode.DefaultUpload, Properties.Resources.MergerMode_MergerMode_1);
        }
    }
}
