/*
 * Holds one stage state in a static field shared by every caller, plus named constants for six
 * backgrounds and three selection modes.
 */
using System;

namespace StageStat{
    public class Stage
    {
        public const int Bg1 = 0;
        public const int Bg2 = 1;
        public const int Bg3 = 2;
        public const int Bg4 = 3;
        public const int Bg5 = 4;
        public const int Bg6 = 5;
        public const int MaxNum = 6; 
        /// <summary>
        /// Starts at 0, which equals Bg1; SetStageState accepts any int with no range check.
        /// </summary>
        private static int stage_state;

        public static void SetStageState(int arg_stage_state)
        {
            Stage.stage_state = arg_stage_state;
        }

        public static int GetStageState()
        {
            return Stage.stage_state;
        }

    }

    public class SelectMode
    {
        public const int Multiple = 1;
        public const int Single = 2;
        public const int Switch = 3;
    }

}
