namespace IXVAVAN.ZALREVAN.UIP
{
    /// <summary>
    /// The step response trend is read channel by channel from the device's value buffers: each
    /// channel is a pair of first item index and start index (see BaseViewModel.FrameAndReadValues),
    /// 1000 indexes apart, as the valve signature and speed over position trends read theirs.
    /// </summary>
    public static class Definitions
    {
        public static readonly string s_BufferNumberValues = "BufferNumberValues";

        public static readonly int s_StepResponseCordX1 = 1;
        public static readonly int s_StepResponseCordX2 = 0;
        public static readonly int s_StepResponseCord_Y1 = 1001;
        public static readonly int s_StepResponseCord_Y2 = 1000;
        public static readonly int s_StepResponseCord_Y3 = 2001;
        public static readonly int s_StepResponseCord_Y4 = 2000;
        public static readonly int s_StepResponseCord_Y5 = 3001;
        public static readonly int s_StepResponseCord_Y6 = 3000;
        public static readonly int s_StepResponseCord_Y7 = 4001;
        public static readonly int s_StepResponseCord_Y8 = 4000;
        public static readonly int s_StepResponseCord_Y9 = 5001;
        public static readonly int s_StepResponseCord_Y10 = 5000;
        public static readonly int s_StepResponseCord_Y11 = 6001;
        public static readonly int s_StepResponseCord_Y12 = 6000;
    }
}
