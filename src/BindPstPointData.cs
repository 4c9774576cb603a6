/*
 * Holds one point's numeric readings as settable properties, and can be built implicitly from a
 * CPstPointData.
 */
namespace TorleRo
{
    public class BindPstPointData
    {
        public int Idx { get; set; }
        public float Depth{ get; set; }
        public float PipeDist{ get; set; }
        public float FirstTime{ get; set; }
        public float Velocity { get; set; }
        public float Amplitude { get; set; }
        public float Freq { get; set; }
        public float Psd{ get; set; }
        public int I { get; set; }

        public BindPstPointData(){}

        public static implicit operator BindPstPointData(CPstPointData obj)
        {
            return new BindPstPointData(){ Idx = obj.Index, Depth = obj.DestDepth, PipeDist = obj.PipeSpacing, FirstTime = obj.FirstTime, Freq = obj.Freq, Psd = obj.Psd };
        }
    }
}
