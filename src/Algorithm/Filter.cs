namespace TorleRo.Algorithm
{
    public class Filter
    {
        public float[] lowFilterDec;
        public float[] highFilterDec;
        public float[] lowFilterRec;
        public float[] highFilterRec;
        public int length;
        /// <summary>
        /// Each filter family holds four arrays of one length: low and high pass for decomposition,
        /// then low and high pass for reconstruction. The high-pass and reconstruction arrays are
        /// the low-pass values reversed, with alternate signs flipped, so editing one coefficient
        /// means editing its three partners.
        /// </summary>
        private float[] db4L = { -.010597402f, .03288301f, .030841382f, -.18703482f, -.02798377f, .6308808f, .71484655f, .23037781f };
        private float[] db4H = { -.23037781f, .71484655f, -.6308808f, -.02798377f, .18703482f, .030841382f, -.03288301f, -.010597402f };
        private float[] db4LR = { .23037781f, .71484655f, .6308808f, -.02798377f, -.18703482f, .030841382f, .03288301f, -.010597402f };
        private float[] db4HR = { -.010597402f, -.03288301f, .030841382f, .18703482f, -.02798377f, -.6308808f, .71484655f, -.23037781f };
        private float[] db6L = { -.0010773011f, .0047772573f, .0005538422f, -.03158204f, .027522866f, .097501606f,
                -.12976687f, -.2262647f, .31525034f, .7511339f, .4946239f, .11154074f };
        private float[] db6H = { -.11154074f, .4946239f, -.7511339f, .31525034f, .2262647f, -.12976687f, -.097501606f,
                .027522866f, .03158204f, .0005538422f, -.0047772573f, -.0010773011f };
        private float[] db6LR = { .11154074f, .4946239f, .7511339f, .31525034f, -.2262647f, -.12976687f, .097501606f,
                .027522866f, -.03158204f, .0005538422f, .0047772573f, -.0010773011f };
        private float[] db6HR = { -.0010773011f, -.0047772573f, .0005538422f, .03158204f, .027522866f, -.097501606f,
                -.12976687f, .2262647f, .31525034f, -.7511339f, .4946239f, -.11154074f };
        /// <summary>
        /// These sym4 values carry four decimal places, unlike the db arrays, so sums built from
        /// them match the ideal values only to about that precision.
        /// </summary>
        private float[] sym4L = { -.0758f, -.0296f, .4976f, .8037f, .2979f, -.0992f, -.0126f, .0322f };
        private float[] sym4H = { -.0322f, -.0126f, .0992f, .2979f, -.8037f, .4976f, .0296f, -.0758f };
        private float[] sym4LR = {.0322f, -.0126f, -.0992f, .2979f, .8037f, .4976f, -.0296f, -.0758f };
        private float[] sym4HR = { -.0758f, .0296f, .4976f, -.8037f, .2979f, .0992f, -.0126f, -.0322f };
        /// <summary>
        /// An unknown name leaves every filter array null and length zero, so callers must pass one
        /// of the names the switch accepts.
        /// </summary>
        public Filter(string dbName)
        {
            SetFilterType(dbName);
        }
        /// <summary>
        /// The switch is case-sensitive. The arrays are shared with the instance, not copied, so a
        /// caller that writes into lowFilterDec changes the table for every later call on this
        /// object.
        /// </summary>
        public void SetFilterType(string dbName)
        {
            switch(dbName)
            {
                case "db4":
                    // length must equal the size of the arrays assigned below, because callers may
                    // index by it.
                    length = 8;
                    lowFilterDec = db4L;
                    highFilterDec = db4H;
                    lowFilterRec = db4LR;
                    highFilterRec = db4HR;
                    break;
                case "db6":
                    length = 12;
                    lowFilterDec = db6L;
                    highFilterDec = db6H;
                    lowFilterRec = db6LR;
                    highFilterRec = db6HR;
                    break;
                case "sym4":
                    length = 8;
                    lowFilterDec = sym4L;
                    highFilterDec = sym4H;
                    lowFilterRec = sym4LR;
                    highFilterRec = sym4HR;
                    break;
            }
        }
    }
}
