// Stand-in for the Xceed DocX library (Xceed.Words.NET / Xceed.Document.NET): only the members TorleRo
// calls, writing .docx through NPOI XWPF. This file: the small value types and enums.
using System;
using System.IO;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;

namespace Xceed.Document.NET
{
    public enum Alignment
    {
        left,
        center,
        right
    }

    public enum VerticalAlignment
    {
        Top,
        Center
    }

    public enum TableBorderType
    {
        Top,
        Bottom,
        Left,
        Right,
        InsideH,
        InsideV
    }

    public enum TableCellMarginType
    {
        left,
        right,
        top,
        bottom
    }

    public enum BorderStyle
    {
        Tcbs_single
    }

    /// <summary>
    /// Line widths, valued in eighths of a point as WordprocessingML counts them.
    /// </summary>
    public enum BorderSize
    {
        one = 2,
        two = 4
    }

    public enum PageNumberFormat
    {
        normal
    }

    public enum LineSpacingTypeAuto
    {
        AutoBefore
    }

    public enum DocumentTypes
    {
        Document
    }

    /// <summary>
    /// A table border line.
    /// </summary>
    public class Border
    {
        private readonly BorderSize size;
        private readonly int space;
        private readonly System.Drawing.Color color;

        public Border(BorderStyle style, BorderSize size, int space, System.Drawing.Color color)
        {
            this.size = size;
            this.space = space;
            this.color = color;
        }

        internal CT_Border ToXml()
        {
            return new CT_Border
            {
                val = ST_Border.single,
                sz = (ulong)size,
                space = (ulong)Math.Max(0, space),
                color = string.Format("{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B)
            };
        }
    }

    /// <summary>
    /// A font family, by name.
    /// </summary>
    public class Font
    {
        public Font(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Bookmark
    {
        internal Bookmark(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// A picture file added to a document (EMF, BMP, or PNG such as Image.Save writes without a format).
    /// </summary>
    public class Image
    {
        internal readonly byte[] Data;
        internal readonly PictureType Type;
        internal readonly string FileName;

        internal Image(string path)
        {
            Data = File.ReadAllBytes(path);
            FileName = Path.GetFileName(path);
            Type = Detect(Data, path);
        }

        /// <summary>
        /// Height and width in points.
        /// </summary>
        public Picture CreatePicture(float height, float width)
        {
            return new Picture(this, height, width);
        }

        private static PictureType Detect(byte[] d, string path)
        {
            if (d.Length >= 44 && d[0] == 1 && d[1] == 0 && d[2] == 0 && d[3] == 0
                && d[40] == 0x20 && d[41] == 0x45 && d[42] == 0x4D && d[43] == 0x46)
            {
                return PictureType.EMF;
            }
            if (d.Length >= 2 && d[0] == 'B' && d[1] == 'M')
            {
                return PictureType.BMP;
            }
            if (d.Length >= 4 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                return PictureType.PNG;
            }
            throw new NotSupportedException("Not an EMF, BMP or PNG picture: " + path);
        }
    }

    /// <summary>
    /// An Image at a size, ready to append to a paragraph.
    /// </summary>
    public class Picture
    {
        internal readonly Image Image;
        internal readonly float Height;
        internal readonly float Width;

        internal Picture(Image image, float height, float width)
        {
            Image = image;
            Height = height;
            Width = width;
        }
    }
}
