/*
 * Builds static tables of spindles, channels and axes from machine parameters read by number
 * through DirectParams, then announces the reload through EventParModified with (-1, -1).
 * InitVariablesOnly allocates arrays sized from Config, and Init calls it before filling spindles,
 * channels and axes in that order. The axis pass depends on the channel pass, reading each
 * channel's inch flag and the per-channel display-resolution value kept in AuxFxTypeCount. A
 * failed parameter read falls back to a default. Any exception ends Init silently without the
 * event, leaving the tables filled only as far as the pass reached.
 */
using AlnoTo.Direct;
using DirectParams = AlnoTo.Direct.Parameters.Params;
using System;

namespace AlnoTo.Parameters
{
    public class Params
    {
        #region Enums
        public enum FormTypeEnum
        {
            None = 0,
            Lathe = 1,
            Mill = 2,
            // Type of a form that serves every channel (VELRETORFormBase's default), no machine
            // type.
            Operation = 3,
        }
        #endregion Enums

        #region Classes
        /// <summary>
        /// Used for both axes and spindles. EncoderIndex and DriveIndex come from the second
        /// parameter of a pair only when the first passes a threshold, and are 0 otherwise.
        /// Increment is the handwheel multiplier.
        /// </summary>
        public class Ax
        {
            public Ax() { }
            public string DispName1;
            public string DispName2;
            public string Name;
            public string Name2;
            public bool Rot;
            public int Ch;
            public int EncoderIndex;
            public int DriveIndex;
            public int Increment;
        }

        /// <summary>
        /// AxBaseX/Y/Z hold zero-based physical axis indices and AxRot1/AxRot2 zero-based values
        /// from 3204/3208; -1 means none was found.
        /// </summary>
        public class Ch
        {
            public Ch() { }
            public string Name;
            public bool Ind;
            public FormTypeEnum Type;
            public bool Used;
            public int AxBaseX;
            public int AxBaseY;
            public int AxBaseZ;
            public int AxRot1;
            public int AxRot2;
            public int Increment;
        }
        #endregion Classes

        #region Event & Delegates
        /// <summary>
        /// Init passes (-1, -1) to signal that every table was reloaded.
        /// </summary>
        public delegate void EventParModifiedDelegate(int listindex, int valueindex);
        
        private static EventParModifiedDelegate _eParModified;
        
        public static event EventParModifiedDelegate EventParModified
        {
            add { _eParModified += value; }
            remove { _eParModified -= value; }
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread, in the order they subscribed.
        /// </summary>
        public static void EventParModifiedFire(int listindex, int valueindex)
        {
            if (_eParModified != null)
            {
                _eParModified(listindex, valueindex);
            }
        }
        #endregion Event & Delegates

        #region Variables
        /// <summary>
        /// Null until InitVariablesOnly runs. ArrayChannelsUsed, ChIncrement and ChInchDet copy
        /// Channel fields; ArrayAxisUsed, AxIncrement and AxisUsedNum come from the axis pass.
        /// </summary>
        public static Ax[] Axis;
        public static Ch[] Channel;
        public static Ax[] Spindle;
        public static bool[] ArrayChannelsUsed;
        public static int[] ChIncrement;
        public static bool[] ChInchDet;
        public static bool[] ArrayAxisUsed;
        public static byte AxisUsedNum;
        public static int[] AxIncrement;
        public static bool[] ArraySpindlesUsed;
        #endregion Variables

        #region Methods

        /// <summary>
        /// Allocates only arrays that are still null, so later calls keep the existing arrays and
        /// their lengths even if the Config counts change.
        /// </summary>
        public static void InitVariablesOnly()
        {
            if (Axis == null)
            {
                Axis = new Ax[Config.NumberOfAxes];
            }
            if (Channel == null)
            {
                Channel = new Ch[Config.NumberOfChannels];
            }
            if (Spindle == null)
            {
                Spindle = new Ax[Config.NumberOfSpindles];
            }
            if (ArrayChannelsUsed == null)
            {
                ArrayChannelsUsed = new bool[Config.NumberOfChannels];
            }
            if (ChIncrement == null)
            {
                ChIncrement = new int[Config.NumberOfChannels];
            }
            if (ChInchDet == null)
            {
                ChInchDet = new bool[Config.NumberOfChannels];
            }
            if (ArrayAxisUsed == null)
            {
                ArrayAxisUsed = new bool[Config.NumberOfAxes];
            }
            if (AxIncrement == null)
            {
                AxIncrement = new int[Config.NumberOfAxes];
            }
            if (ArraySpindlesUsed == null)
            {
                ArraySpindlesUsed = new bool[Config.NumberOfSpindles];
            }
        }

        public static void Init()
        {
            try
            {
                //local variables
                Int64 lValue = 0;
                // These locals are shared by every read below, so each test checks iRes before the
                // value in lValue is trusted.
                TypeCode lDataType = TypeCode.Empty;
                string sValue = String.Empty;
                string stmpValue = String.Empty;

                // Per-channel display-resolution value from parameter 105, set to 2 when missing
                // or out of range; the channel pass fills it and the axis pass reads it.
                int[] AuxFxTypeCount = new int[Config.NumberOfChannels];

                InitVariablesOnly();

                Axis.Initialize();
                Channel.Initialize();
                Spindle.Initialize();
                ArrayChannelsUsed.Initialize();
                ChIncrement.Initialize();
                ChInchDet.Initialize();
                ArrayAxisUsed.Initialize();
                AxIncrement.Initialize();
                ArraySpindlesUsed.Initialize();


                //spindle init(-> 605/606/817/818/819,600/601/602/603,607,692)

                for (uint i = 0; i < Spindle.Length; i++)
                {
                    Spindle[i] = new Ax();
                    Spindle[i].Name = "S";
                    Spindle[i].Ch = 0;
                    Spindle[i].Rot = true;
  
                    stmpValue = String.Empty;
                    int iIndex = 0;
                    int iDrive = 0;
                    int iTmpSpIndex = 0;

                    //first name S + 605/606
                    stmpValue += "S";

                    //Get name 605
                    int iRes = DirectParams.GetInt64(605, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && lValue > 0)
                    {
                        // Convert.ToChar turns the value into one character, e.g. 605 = 65 gives
                        // "SA". Values above 65535 throw and end Init through the catch. 606 is
                        // read only when 605 supplied a character.
                        stmpValue += Convert.ToChar(lValue);

                        //Get name 606
                        iRes = DirectParams.GetInt64(606, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                        if (iRes >= 0 && lValue > 0)
                        {
                            stmpValue += Convert.ToChar(lValue);
                        }
                    }
                    Spindle[i].Name = stmpValue;
                    Spindle[i].DispName1 = stmpValue;

                    //second name 817/818/819
                    stmpValue = String.Empty;
                    iRes = DirectParams.GetInt64(817, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && lValue > 0)
                    {
                        // Builds up to three characters, each read only if the previous parameter
                        // supplied one; the name is empty when 817 is missing.
                        stmpValue += Convert.ToChar(lValue);

                        iRes = DirectParams.GetInt64(818, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                        if (iRes >= 0 && lValue > 0)
                        {
                            stmpValue += Convert.ToChar(lValue);

                            iRes = DirectParams.GetInt64(819, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                            if (iRes >= 0 && lValue > 0)
                            {
                                stmpValue += Convert.ToChar(lValue);
                            }
                        }
                    }
                    Spindle[i].Name2 = stmpValue;
                    Spindle[i].DispName2 = stmpValue;

                    //Encoder drive index 600/601
                    stmpValue = String.Empty;
                    iRes = DirectParams.GetInt64(600, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    // iTmpSpIndex takes 600 only when it is positive. 601 is used only when that
                    // value is exactly 8; otherwise EncoderIndex stays 0.
                    if (lValue > 0 && iRes >= 0)
                    {
                        iTmpSpIndex = Convert.ToInt32(lValue);
                    }

                    iRes = DirectParams.GetInt64(601, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && iTmpSpIndex == 8)
                    {
                        iIndex = Convert.ToInt32(lValue);
                    }
                    Spindle[i].EncoderIndex = iIndex;

                    //Drive drive index 602/603
                    iRes = DirectParams.GetInt64(602, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    // 602 replaces iTmpSpIndex only when positive, so a zero or unreadable 602
                    // leaves the value taken from 600 for the test on 603. Unlike the encoder
                    // test, the drive test accepts 8 or more.
                    if (lValue > 0 && iRes >= 0)
                    {
                        iTmpSpIndex = Convert.ToInt32(lValue);
                    }

                    iRes = DirectParams.GetInt64(603, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && iTmpSpIndex >= 8)
                    {
                        iDrive = Convert.ToInt32(lValue);
                    }
                    Spindle[i].DriveIndex = iDrive;

                    //default use channel 0
                    Spindle[i].Ch = 0;

                    //use bit 0 607

                    iRes = DirectParams.GetInt64(607, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    // Bit 0 of 607 marks the spindle used, e.g. 5 sets it and 4 does not; a failed
                    // read counts as unused.
                    if (iRes >= 0 && ((lValue & 0x01) != 0))
                    {
                        ArraySpindlesUsed[i] = true;
                    }
                    else
                    {
                        ArraySpindlesUsed[i] = false;
                    }

                    //handwheel mul 692
                    Spindle[i].Increment = 0;
                    iRes = DirectParams.GetInt64(692, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0)
                    {
                        // A negative or unreadable 692 leaves Increment at 0.
                        if (lValue >= 0)
                        {
                            Spindle[i].Increment = (int)lValue;
                        }
                    }
                }

                //channel init(->104, 1, 0, 3, 105, 103/2, 3204/3208)

                int Tmp_ChResDenom = 0;

                for (uint i = 0; i < Channel.Length; i++)
                {
                    Channel[i] = new Ch();
                    // Default name such as "Channel1" for index 0, replaced by parameter 3 when
                    // that string can be read.
                    Channel[i].Name = "Channel" + (i + 1).ToString();
                    Channel[i].Used = false;
                    Channel[i].Ind = false;
                    Channel[i].Type = FormTypeEnum.None;
                    Channel[i].AxBaseX = -1;
                    Channel[i].AxBaseY = -1;
                    Channel[i].AxBaseZ = -1;
                    Channel[i].AxRot1 = -1;
                    Channel[i].AxRot2 = -1;
                    Channel[i].Increment = 1;
                    bool tInd = false;
                    stmpValue = String.Empty;
                    uint tmpChSpindleType = 0;

                    //Inch 104
                    int iRes = DirectParams.GetInt64(104, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0)
                    {
                        // Any nonzero value marks the channel as inch.
                        tInd = Convert.ToBoolean(lValue);
                    }
                    Channel[i].Ind = tInd;

                    //Machine Type 1
                    stmpValue = String.Empty;
                    iRes = DirectParams.GetInt64(1, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0)
                    {
                        // Raw value shifted by one: 0 gives Lathe, 1 gives Mill and 2 gives
                        // Operation. Larger values give unnamed enum values, and a value below -1
                        // makes Convert.ToUInt32 throw.
                        Channel[i].Type = (FormTypeEnum)Convert.ToUInt32(lValue + 1);
                    }

                    //Used Programms 0
                    iRes = DirectParams.GetInt64(0, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0)
                    {
                        // A negative value throws here. A failed read leaves 0, so the channel
                        // counts as unused and is hidden.
                        tmpChSpindleType = Convert.ToUInt32(lValue);
                    }
                    //Channel deactive in case of "no program" (to hide in GUI)
                    if (tmpChSpindleType > 0)
                    {
                        Channel[i].Used = true;
                    }
                    else
                    {
                        Channel[i].Used = false;
                    }

                    //Name 3
                    iRes = DirectParams.GetString(3, i, DirectParams.ePrmSrc.Machine, ref sValue);
                    if (iRes >= 0)
                    {
                        Channel[i].Name = sValue;
                    }

                    //Display Resolution 105

                    stmpValue = String.Empty;
                    iRes = DirectParams.GetInt64(105, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);

                    if (iRes >= 0)
                    {
                        Tmp_ChResDenom = Convert.ToInt32(lValue);
                    }
                    else
                    {
                        Tmp_ChResDenom = 2;
                    }
                    // Values 1 to 16 are kept, and Increment starts at 2, adding 1, 2, 3 or 4 for
                    // 2, 4, 8 or 16. For example, 8 gives 5 and 3 gives 2. An unreadable or
                    // out-of-range value stores 2 with Increment 3, the same result as a value of
                    // 2.
                    if (iRes >= 0 && Tmp_ChResDenom > 0 && Tmp_ChResDenom < 17)
                    {
                        AuxFxTypeCount[(int)i] = Tmp_ChResDenom;
                        Channel[i].Increment = 2;

                        switch (AuxFxTypeCount[(int)i])
                        {
                            case 2: Channel[i].Increment += 1; break;
                            case 4: Channel[i].Increment += 2; break;
                            case 8: Channel[i].Increment += 3; break;
                            case 16: Channel[i].Increment += 4; break;
                            default: break;
                        }
                    }
                    else
                    {
                        AuxFxTypeCount[(int)i] = 2;
                        Channel[i].Increment = 3;
                    }
                    ChIncrement[(int)i] = Channel[i].Increment;

                    ArrayChannelsUsed[(int)i] = Channel[i].Used;
                    ChInchDet[(int)i] = Channel[i].Ind;

                    //------------------------------------------------------------------------------------------

                    int AxBaseX = -1;
                    int AxBaseY = -1;
                    int AxBaseZ = -1;

                    //Physical Axes
                    if (Channel[i].Used)
                    {
                        // Only used channels search for base axes; unused channels keep -1 for all
                        // three.
                        for (uint j = 0; j < Config.NumberOfAxes; j++)
                        {
                            bool fGeometry = false;
                            int iGeometry = 0;

                            iRes = DirectParams.GetInt64(103, j, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                            // Parameter 103 of each axis selects geometry 1, 2 or 3 for X, Y or Z;
                            // any other value skips the axis.
                            if ((iRes >= 0) && (lValue > 0) && (lValue < 4))
                            {
                                fGeometry = true;
                                iGeometry = Convert.ToInt32(lValue);
                            }
                            if (fGeometry)
                            {
                                iRes = DirectParams.GetInt64(2, j, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                                // Parameter 2 holds a one-based channel number, so channel index i
                                // matches i + 1, and the first matching axis per geometry wins.
                                // For example, with i = 0, axes 0 and 1 of geometry 1 and axis 2
                                // of geometry 2, all on channel 1, give AxBaseX = 0 and AxBaseY =
                                // 2.
                                if (iRes >= 0 && lValue == (i + 1))
                                {
                                    switch (iGeometry)
                                    {
                                        case 1:
                                            if (AxBaseX < 0)
                                            {
                                                AxBaseX = (int)j;
                                            }
                                            break;

                                        case 2:
                                            if (AxBaseY < 0)
                                            {
                                                AxBaseY = (int)j;
                                            }
                                            break;

                                        case 3:
                                            if (AxBaseZ < 0)
                                            {
                                                AxBaseZ = (int)j;
                                            }
                                            break;
                                        default:
                                            break;
                                    }

                                    // Stops scanning axes as soon as X, Y and Z are all assigned.
                                    if (AxBaseX > -1 && AxBaseY > -1 && AxBaseZ > -1)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    Channel[i].AxBaseX = AxBaseX;
                    Channel[i].AxBaseY = AxBaseY;
                    Channel[i].AxBaseZ = AxBaseZ;

                    //Transformation Axes
                    iRes = DirectParams.GetInt64(3204, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0)
                    {
                        // Converts a one-based value to zero-based, so a stored 0 becomes -1, the
                        // same as the default; an unreadable value also keeps -1.
                        Channel[i].AxRot1 = (Convert.ToInt32(lValue)) - 1;
                    }

                    iRes = DirectParams.GetInt64(3208, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0)
                    {
                        Channel[i].AxRot2 = (Convert.ToInt32(lValue)) - 1;
                    }

                    ArrayChannelsUsed[(int)i] = Channel[i].Used;
                    ChInchDet[(int)i] = Channel[i].Ind;
                }

                //axes init(->100/101/102, 2, 106, 500/501/502/503)

                AxisUsedNum = 0;

                // Runs after the channel pass because the increments below look up the channel's
                // Ind flag and its AuxFxTypeCount entry.
                for (uint i = 0; i < Axis.Length; i++)
                {
                    Axis[i] = new Ax();
                    // Replaced below by the name read from 100 to 102, which is empty when 100 is
                    // missing.
                    Axis[i].Name = "Not Used";
                    Axis[i].Ch = 0;
                    Axis[i].Rot = false;
                    int iChannelIndex = 0;
                    bool fIsRotary = false;

                    //name 100, 101, 102 (trigram)
                    int iRes = DirectParams.GetInt64(100, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && lValue > 0)
                    {
                        // stmpValue is empty at this point because the earlier passes and the
                        // reset after each axis clear it.
                        stmpValue += Convert.ToChar(lValue);

                        iRes = DirectParams.GetInt64(101, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                        if (iRes >= 0 && lValue > 0)
                        {
                            stmpValue += Convert.ToChar(lValue);

                            iRes = DirectParams.GetInt64(102, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                            if (iRes >= 0 && lValue > 0)
                            {
                                stmpValue += Convert.ToChar(lValue);
                            }
                        }
                    }
                    Axis[i].DispName1 = stmpValue;
                    Axis[i].Name = stmpValue;
                    // Keeps the next axis's name from starting with this axis's characters.
                    stmpValue = String.Empty;


                    //Channel number 2
                    iRes = DirectParams.GetInt64(2, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    // One-based channel number; 0, a negative value or a failed read leaves the
                    // axis without a channel.
                    if (iRes >= 0 && lValue >= 0)
                    {
                        iChannelIndex = Convert.ToInt32(lValue);
                    }
                    Axis[i].Ch = iChannelIndex;

                    //Rotary Axes: 106
                    iRes = DirectParams.GetInt64(106, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && lValue >= 0)
                    {
                        // Bit 1 (0x02) of 106 marks the axis rotary, e.g. 3 is rotary and 1 is
                        // not.
                        fIsRotary = Convert.ToBoolean(Convert.ToUInt32(lValue) & 0x02);
                    }
                    Axis[i].Rot = fIsRotary;

                    int iTmpAxDriveType = 0;


                    //Encoder drive index 500/501
                    iRes = DirectParams.GetInt64(500, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    // Same pattern as for spindles, except that both 501 and 503 accept a type of
                    // 8 or more; 502 replaces the type only when positive.
                    if (lValue > 0 && iRes >= 0)
                    {
                        iTmpAxDriveType = Convert.ToInt32(lValue);
                    }

                    iRes = DirectParams.GetInt64(501, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && iTmpAxDriveType >= 8)
                    {
                        Axis[i].EncoderIndex = Convert.ToInt32(lValue);
                    }
                    else
                    {
                        Axis[i].EncoderIndex = 0;
                    }

                    //Drive drive index 502/503
                    iRes = DirectParams.GetInt64(502, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (lValue > 0 && iRes >= 0)
                    {
                        iTmpAxDriveType = Convert.ToInt32(lValue);
                    }

                    iRes = DirectParams.GetInt64(503, i, DirectParams.ePrmSrc.Machine, ref lValue, ref lDataType);
                    if (iRes >= 0 && iTmpAxDriveType >= 8)
                    {
                        Axis[i].DriveIndex = Convert.ToInt32(lValue);
                    }
                    else
                    {
                        Axis[i].DriveIndex = 0;
                    }

                    //determine handwheel mul
                    if (Axis[i].Ch > 0)
                    {
                        // Axes without a channel get no AxIncrement assignment here, and their
                        // Increment stays 0.
                        ArrayAxisUsed[i] = true;
                        AxisUsedNum++;

                        //handwheel mul default
                        AxIncrement[i] = 2;
                        Axis[i].Increment = 2;


                        // Here Ch is one-based and within range, so Ch - 1 indexes Channel and
                        // AuxFxTypeCount; larger channel numbers get a fixed 3.
                        if (Axis[i].Ch <= Config.NumberOfChannels)
                        {
                            // handwheel mul inch increment
                            if (Channel[Axis[i].Ch - 1].Ind && !Axis[i].Rot)
                            {
                                // Linear axes on inch channels start at 3; rotary axes keep 2.
                                AxIncrement[i] = 3;
                            }

                            // handwheel mul display resolution
                            switch (AuxFxTypeCount[Axis[i].Ch - 1])
                            {
                                // Example: on an inch channel with 105 = 4, a linear axis gets 3 +
                                // 2 = 5 and a rotary axis 2 + 2 = 4; a missing 105 stores 2 and
                                // adds 1.
                                case 2:
                                    AxIncrement[i] += 1;
                                    break;
                                case 4:
                                    AxIncrement[i] += 2;
                                    break;
                                case 8:
                                    AxIncrement[i] += 3;
                                    break;
                                case 16:
                                    AxIncrement[i] += 4;
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // No resolution step is added for a channel number beyond the channel
                            // count.
                            AxIncrement[i] = 3;
                        }
                        Axis[i].Increment = AxIncrement[i];
                    }
                    else
                    {
                        ArrayAxisUsed[i] = false;

                    }
                }
            }
            catch
            {
                // Exceptions such as conversion overflow end Init here, skipping the event; arrays
                // keep what was written before the failure.
                return;
            }

			// Reached only after all three passes complete.
			EventParModifiedFire(-1, -1);
        }
        #endregion Methods


    }
}
