/*
 * Every method forwards its arguments unchanged to one of two back ends and returns that back
 * end's result as is, with no checks of its own. The choice is made fresh on each call from
 * Config.HMIClientMode: when it is set the call goes to ActiveToolCompSerialize, otherwise to the
 * native P/Invoke wrappers in ActiveToolCompDLL.
 */
namespace AlnoTo.Direct.Channel
{
		public class ActiveToolComp
		{
			/// <summary>
			/// No range or null checks happen here, so any ch or cell value reaches the chosen back
			/// end exactly as given.
			/// </summary>
			public static int SetLengthCorrCell(int ch, int cell) 
			{
				// The flag is read on every call rather than cached, so flipping
				// Config.HMIClientMode reroutes the very next call without any other setup.
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.SetLengthCorrCell(ch, cell);
				}
				return ActiveToolCompDLL.SetLengthCorrCell(ch, cell);
			}

			/// <summary>
			/// val is passed by ref straight through; on return it holds whatever the selected back
			/// end wrote, or its previous content if nothing was written.
			/// </summary>
			public static int GetLengthValue(int ch, int ax, ref double val)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.GetLengthValue(ch, ax, ref val);
				}
				return ActiveToolCompDLL.GetLengthValue(ch, ax, ref val);
			}

			public static int SetLengthValue(int ch, int ax, double val)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.SetLengthValue(ch, ax, val);
				}
				return ActiveToolCompDLL.SetLengthValue(ch, ax, val);
			}

			/// <summary>
			/// The index accessors return byte while the value accessors return int. Each wrapper
			/// keeps the return type of the back-end method it calls.
			/// </summary>
			public static byte GetLengthIndex(int ch, int ax, ref int val)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.GetLengthIndex(ch,ax, ref val);
				}
				return ActiveToolCompDLL.GetLengthIndex(ch,ax, ref val);
			}

			public static byte SetLengthIndex(int ch, int ax, int val)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.SetLengthIndex(ch,ax, val);
				}
				return ActiveToolCompDLL.SetLengthIndex(ch, ax, val);
			}

			public static byte GetToolIndex(int ch, ref int tn, ref int li)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.GetToolIndex(ch,ref tn, ref li);
				}
				return ActiveToolCompDLL.GetToolIndex(ch,ref tn, ref li);
			}

			public static byte SetToolIndex(int ch, int tn, int li)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.SetToolIndex(ch, tn, li);
				}
				return ActiveToolCompDLL.SetToolIndex(ch, tn, li);
			}

			/// <summary>
			/// Unlike the other methods this one takes no channel, and shiftInd stays an sbyte all
			/// the way down.
			/// </summary>
			public static byte SetWorkShiftSet(sbyte shiftInd, int phax, double val)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.SetWorkShiftSet(shiftInd, phax, val);
				}
				return ActiveToolCompDLL.SetWorkShiftSet(shiftInd, phax, val);
			}

			public static byte GetWorkShiftSet(sbyte shiftInd, int phax, ref double val)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.GetWorkShiftSet(shiftInd, phax, ref val);
				}
				return ActiveToolCompDLL.GetWorkShiftSet(shiftInd, phax, ref val);
			}
			
			public static int RefreshWorkOffsAndToolComp(int iCh, bool iWorkOffs, bool iToolComp)
			{
				if(Config.HMIClientMode){
					return ActiveToolCompSerialize.RefreshWorkOffsAndToolComp(iCh, iWorkOffs, iToolComp);
				}
				return ActiveToolCompDLL.RefreshWorkOffsAndToolComp(iCh, iWorkOffs, iToolComp);
			}
		}
}
