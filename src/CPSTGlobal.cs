/*
 * Static helpers with no shared state: a deep copy made by serializing an object to memory and
 * reading it back, a date parse that falls back to the current time, float comparisons with a
 * tolerance, and string-to-number conversions that read an empty string as zero.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TorleRo
{
    public class CPSTGlobal
    {
        /// <summary>
        /// 深度复制  
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="RealObject"></param>
        /// <returns></returns>
        public static T Clone<T>(T RealObject)
        {
            try
            {
                // The copy works only when T and every object reachable from it are marked
                // serializable; otherwise Serialize throws and control passes to the catch below.
                using (Stream objectStream = new MemoryStream())
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(objectStream, RealObject);
                    // Serialize leaves the position at the end of the stream, so it is rewound
                    // here; without this Deserialize would start past the data and throw.
                    objectStream.Seek(0, SeekOrigin.Begin);
                    T result = (T)formatter.Deserialize(objectStream);
                    objectStream.Close();
                    return result;
    }
            }
            catch (Exception ex)
            {
                // Runs the same round trip again, writing to one stream and reading from a second
                // built from its bytes; if this also throws, the exception reaches the caller.
                object retval = null;
                BinaryFormatter bf = new BinaryFormatter();
                MemoryStream ms;
                using (ms = new MemoryStream())
                {
                    bf.Serialize(ms, RealObject);
                }
                using( MemoryStream msout = new MemoryStream(ms.ToArray())){
                    BinaryFormatter bfout = new BinaryFormatter();
                    retval = bfout.Deserialize(msout);
                    ms.Close();
                    msout.Close();
                }
                return (T)retval;
            }
        }

        public static DateTime ParseTime(string time)
        {
            try
            {
                return Convert.ToDateTime(time);
            }
            catch (Exception ex)
            {
                // Unparsable text yields the current time, so a caller cannot tell bad input from
                // a real value equal to now.
                return DateTime.Now;
            }
        }


        public static bool EqualSingle(float cp1,float cp2)
        {
            return Math.Abs(cp1 - cp2) < 0.00001;
        }

        public static bool GreaterSingle(float cp1, float cp2)
        {
            // The difference is rounded to three decimals first, so 1.0004 is not greater than 1.0
            // (0.0004 rounds to 0), while 1.002 is.
            return Math.Round( (cp1-cp2),3) > 0;
        }
        public static float ToSingle(string str)
        {
            // Only the empty string is mapped to 0; other non-numeric text makes Convert throw a
            // FormatException.
            return Convert.ToSingle(str == "" ? "0" : str);
        }
        public static int ToInt32(string str)
        {
            return Convert.ToInt32(str == "" ? "0" : str);

        }
    }
}
