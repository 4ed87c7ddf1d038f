/*
 * Shared static tables of axis, channel and spindle records, sized from Config counts; the arrays
 * exist once the type is initialized, but every slot starts null until code fills it.
 */
using System;

namespace TelmeDor
{
    public enum FormTypeEnum { None, Lathe, Mill };

    public class StaticVar
    {
       

        public static StaticVar.Ax[] Axis = new StaticVar.Ax[Config.NumberOfAxes];
        public static StaticVar.Ch[] Channel = new StaticVar.Ch[Config.NumberOfChannels];
        /// <summary>
        /// Spindles reuse the axis record type, so each spindle carries the same fields as an axis.
        /// </summary>
        public static StaticVar.Ax[] Spindle = new StaticVar.Ax[Config.NumberOfSpindles];

        public class Ax
        {
            public string DispName1;
            public string DispName2;
            public string Name;
            public string Name2;
            public int Ch;
            public bool Rot;
            public int EncoderIndex;
            public int DriveIndex;
        }
        public class Ch
        {
            public string Name;
            public bool Ind;
            public FormTypeEnum Type;
            public bool Used;
        }
    }
}
