/*
 * Gets and sets the geometry of solid lathe tools in the same way as the mill wrapper. Each
 * accessor dispatches on Config.HMIClientMode, going to ToolSolidLatheSerialize when the flag is
 * true and to ToolSolidLatheDLL otherwise. It returns that backend's int status unchanged. The
 * tool type reuses ToolSolid.eToolSolidType, so lathe and mill kinds share one numbering. Only the
 * single-field type setter raises ToolComp's type-modified event, and only on a zero status. The
 * bulk SetAllData writes the type together with every other field in one backend call, without
 * raising that event.
 */
namespace AlnoTo.Direct.Channel {
    public class ToolSolidLathe{
         /// <summary>
         /// Members are numbered implicitly: Axial 0, Radial 1, AxialRev 2, RadialBack 3, AxialBi
         /// 4. Reordering them changes the integers the backends receive.
         /// </summary>
         public enum eSolidToolDir{
            Axial,
              Radial,
              AxialRev,
              RadialBack,
              AxialBi
        }

        /// <summary>
        /// Delegate shape matching GetToolSolidLathe_Type. It carries no UnmanagedFunctionPointer
        /// attribute, unlike the mill delegates.
        /// </summary>
        public delegate int GetToolSolidLathe_Type_Callback(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value);
        /// <summary>
        /// Delegate shape matching GetAllData, with its eleven ref outputs in the same order.
        /// </summary>
        public delegate int GetAllData_Callback(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType oToolType, ref eSolidToolDir oToolDir, ref int oToolSubType, ref double oThickness, ref double oDiameter, ref double oFormAngle, ref double oCutWidth, ref double oCutLength, ref double oExtraC, ref double oExtraD, ref double oExtraE);

        /// <summary>
        /// Any eToolSolidType value can come back, mill kinds included. Nothing here restricts it
        /// to the lathe members.
        /// </summary>
        static public int GetToolSolidLathe_Type(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetType(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetType(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// ret starts at 0 but is always replaced by the backend's result before it is tested.
        /// </summary>
        static public int SetToolSolidLathe_Type(int chIndex, int offsetIndex, ToolSolid.eToolSolidType Value) {
            int ret = 0;
            if (Config.HMIClientMode) {
                ret = ToolSolidLatheSerialize.SetType(chIndex, offsetIndex, Value);
            } else {
                ret = ToolSolidLatheDLL.SetType(chIndex, offsetIndex, Value);
            }

            // Same rule as the mill type setter. The event follows a successful write and receives
            // offset index, then channel index, then the constant 1.
            if (ret == 0) {
                ToolComp.EventCorrCommentTypeModifiedFire(offsetIndex, chIndex, 1);
            }
            return ret;
        }

        /// <summary>
        /// Reads the tool direction as an eSolidToolDir. Value must be initialised by the caller.
        /// </summary>
        static public int GetToolDir(int chIndex, int offsetIndex, ref eSolidToolDir Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetToolDir(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetToolDir(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the direction. The enum's integer is passed without validation.
        /// </summary>
        static public int SetToolDir(int chIndex, int offsetIndex, eSolidToolDir Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetToolDir(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetToolDir(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// The sub-type is a bare int with no enum or range check in this layer.
        /// </summary>
        static public int GetToolTypeSub(int chIndex, int offsetIndex, ref int Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetToolTypeSub(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetToolTypeSub(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the sub-type exactly as given.
        /// </summary>
        static public int SetToolTypeSub(int chIndex, int offsetIndex, int Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetToolTypeSub(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetToolTypeSub(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the thickness through the mode switch.
        /// </summary>
        static public int GetThickness(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetThickness(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetThickness(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the thickness; no event is raised.
        /// </summary>
        static public int SetThickness(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetThickness(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetThickness(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the diameter. SetAllData passes this same field under the parameter name
        /// iInnerDia.
        /// </summary>
        static public int GetDiameter(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetDiameter(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetDiameter(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the diameter; no event is raised.
        /// </summary>
        static public int SetDiameter(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetDiameter(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetDiameter(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the cut width for the given channel and offset.
        /// </summary>
        static public int GetCutWidth(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetCutWidth(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetCutWidth(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Reads the cut length, a separate backend call from the mill wrapper's GetCutLength.
        /// </summary>
        static public int GetCutLength(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetCutLength(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetCutLength(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the cut width; no event is raised.
        /// </summary>
        static public int SetCutWidth(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetCutWidth(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetCutWidth(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Writes the cut length through the lathe backend only.
        /// </summary>
        static public int SetCutLength(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetCutLength(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetCutLength(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads the form angle, passing Value by ref.
        /// </summary>
        static public int GetFormAngle(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetFormAngle(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetFormAngle(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes the form angle without validation here.
        /// </summary>
        static public int SetFormAngle(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetFormAngle(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetFormAngle(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads extra length C, the first of three extra length fields.
        /// </summary>
        static public int GetLengthExtraC(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetLengthExtraC(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetLengthExtraC(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes extra length C.
        /// </summary>
        static public int SetLengthExtraC(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetLengthExtraC(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetLengthExtraC(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads extra length D.
        /// </summary>
        static public int GetLengthExtraD(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetLengthExtraD(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetLengthExtraD(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes extra length D.
        /// </summary>
        static public int SetLengthExtraD(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetLengthExtraD(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetLengthExtraD(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Reads extra length E.
        /// </summary>
        static public int GetLengthExtraE(int chIndex, int offsetIndex, ref double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetLengthExtraE(chIndex, offsetIndex, ref Value);
            } else {
                return ToolSolidLatheDLL.GetLengthExtraE(chIndex, offsetIndex, ref Value);
            }
        }

        /// <summary>
        /// Writes extra length E.
        /// </summary>
        static public int SetLengthExtraE(int chIndex, int offsetIndex, double Value) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetLengthExtraE(chIndex, offsetIndex, Value);
            } else {
                return ToolSolidLatheDLL.SetLengthExtraE(chIndex, offsetIndex, Value);
            }
        }

        /// <summary>
        /// Fills all eleven outputs in one backend call. The order is type, direction, sub-type,
        /// thickness, diameter, form angle, cut width, cut length, then extras C, D and E. Each ref
        /// must be assigned beforehand.
        /// </summary>
        static public int GetAllData(int chIndex, int offsetIndex, ref ToolSolid.eToolSolidType oToolType, ref eSolidToolDir oToolDir, ref int oToolSubType, ref double oThickness, ref double oDiameter, ref double oFormAngle, ref double oCutWidth, ref double oCutLength, ref double oExtraC, ref double oExtraD, ref double oExtraE) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.GetAllData(chIndex, offsetIndex, ref oToolType, ref oToolDir, ref oToolSubType, ref oThickness, ref oDiameter, ref oFormAngle, ref oCutWidth, ref oCutLength, ref oExtraC, ref oExtraD, ref oExtraE);
            } else {
                return ToolSolidLatheDLL.GetAllData(chIndex, offsetIndex, ref oToolType, ref oToolDir, ref oToolSubType, ref oThickness, ref oDiameter, ref oFormAngle, ref oCutWidth, ref oCutLength, ref oExtraC, ref oExtraD, ref oExtraE);
            }
        }

        /// <summary>
        /// Writes every field at once, in the same order as GetAllData. Although iToolType is
        /// written too, no ToolComp event fires here. Listeners that rely on that event are only
        /// notified through SetToolSolidLathe_Type.
        /// </summary>
        static public int SetAllData(int chIndex, int offsetIndex, ToolSolid.eToolSolidType iToolType, eSolidToolDir iToolDir, int iToolSubType, double iThickness, double iInnerDia, double iFormAngle, double iCutWidth, double iCutLength, double iExtraC, double iExtraD, double iExtraE) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetAllData(chIndex, offsetIndex, iToolType, iToolDir, iToolSubType, iThickness, iInnerDia, iFormAngle, iCutWidth, iCutLength, iExtraC, iExtraD, iExtraE);
            } else {
                return ToolSolidLatheDLL.SetAllData(chIndex, offsetIndex, iToolType, iToolDir, iToolSubType, iThickness, iInnerDia, iFormAngle, iCutWidth, iCutLength, iExtraC, iExtraD, iExtraE);
            }
        }

        /// <summary>
        /// Forwards the import start/stop flag to the lathe backend; the status is returned
        /// unchanged.
        /// </summary>
        static public int SetImport(bool iStop) {
            if (Config.HMIClientMode) {
                return ToolSolidLatheSerialize.SetImport(iStop);
            } else {
                return ToolSolidLatheDLL.SetImport(iStop);
            }
        }
    }
}
