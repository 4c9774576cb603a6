using TorleRo.Algorithm;

namespace TorleRo
{
    public partial class CPstPointData
    {
        /// <summary>
        /// First-arrival time, us: the wave starts at Delay.
        /// </summary>
        public float FirstTime
        {
            get { return Delay + FirstTimeIndex * SampleInterval; }
        }

        /// <summary>
        /// Time of the first-wave amplitude, us.
        /// </summary>
        public float FirstAmpTime
        {
            get { return Delay + FirstAmpIndex * SampleInterval; }
        }

        /// <summary>
        /// Main frequency of the wave, kHz: the highest bin of its spectrum, refined by a parabola
        /// through that bin and its neighbours.
        /// </summary>
        public float Freq
        {
            get
            {
                float[] amp = CPSTAlgorithm.getSpectrum(Data);
                int n = (amp.Length - 1) * 2;
                if (n < 2 || SampleInterval <= 0) return 0;
                int k = 1;
                for (int i = 2; i < amp.Length; i++)
                {
                    if (amp[i] > amp[k]) k = i;
                }
                float peak = k;
                if (k + 1 < amp.Length)
                {
                    float den = amp[k - 1] - 2 * amp[k] + amp[k + 1];
                    if (den != 0) peak += 0.5f * (amp[k - 1] - amp[k + 1]) / den;
                }
                return peak * 1000f / (n * SampleInterval);
            }
        }

        /// <summary>
        /// PSD of this point against the point above it, us^2/m (the reports divide by 100 for
        /// us^2/cm): K * dt with K = dt / dz, i.e. dt^2 / dz of the first-arrival times and
        /// receiver depths. It needs the neighbour, so CPSTData fills it whenever it computes the
        /// section's PSD (CalAllStandard runs after every edit); the first point has 0.
        /// </summary>
        public float Psd { get; internal set; }
    }

    public partial class CPstStandardJudge
    {
        public float VC
        {
            get { return IsManualVC ? ManualVC : StandradVC; }
        }

        public float AC
        {
            get { return IsManualAC ? ManualAC : StandradAC; }
        }

        public float PSD
        {
            get { return IsManualPSD ? ManualPSD : StandradPSD; }
        }

        public float HF
        {
            get { return IsManualHF ? ManualHF : StandradHF; }
        }

        /// <summary>
        /// The PSD and frequency lines are drawn only where a criterion exists: no standard class
        /// computes one, so they come from the file or the user and 0 means none.
        /// </summary>
        public bool VisiblePSD
        {
            get { return PSD > 0; }
        }

        public bool VisibleHF
        {
            get { return HF > 0; }
        }
    }
}
