/*
 * Supplies undo/redo steps: an Action holds a remark and a line number and raises DoAction or
 * UndoAction when fired, and DataBasedAction<T> hands a value fixed at construction to its own
 * typed events. ReadOnlyInfo and TripleInfo hold two or three values that cannot be changed after
 * construction.
 */
using System;
using System.Windows.Forms;

namespace MelbeDor.Undo
{
	/// <summary>
	/// Undo-Redo support class
	/// </summary>
	public class Action
	{
		public delegate void ActionDelegate();
		public Action(string initRemark, int initLine)
		{
			fRemark = initRemark;
			fLine = initLine;
		}
		private string fRemark = "";
		public string Remark
		{
			get
			{
				return fRemark;
			}
		}
		private int fLine = -1;
		public int Line
		{
			get
			{
				return fLine;
			}
		}

		#region public event ActionDelegate UndoAction
		public event ActionDelegate UndoAction;
		#endregion
		#region public event ActionDelegate DoAction
		public event ActionDelegate DoAction;
		#endregion
		/// <summary>
		/// Does nothing when no handler is attached, and the same holds for FireUndoAction.
		/// </summary>
		public void FireDoAction()
		{
			if (DoAction != null)
				DoAction();
		}
		public void FireUndoAction()
		{
			if (UndoAction != null)
				UndoAction();
		}
	}
	public class DataBasedAction<T> : Action
	{
		public delegate void DataBasedDelegate(T dir);
		#region DataBasedEvent events
		public event DataBasedDelegate DataBasedEvent;
		#endregion
		#region DataBasedUndoEvent events
		public event DataBasedDelegate DataBasedUndoEvent;
		#endregion
		/// <summary>
		/// Subscribes to its own base events so that firing the action forwards data to
		/// DataBasedEvent or DataBasedUndoEvent.
		/// </summary>
		public DataBasedAction(T init, string initRemark, int line): base (initRemark, line)
		{
			data = init;
			DoAction +=new ActionDelegate(DataBasedAction_DoAction);
			UndoAction +=new ActionDelegate(DataBasedAction_UndoAction);
		}
		private void DataBasedAction_UndoAction()
		{
			if (DataBasedUndoEvent != null)
				DataBasedUndoEvent(data);
		}
		private void DataBasedAction_DoAction()
		{
			if (DataBasedEvent != null)
				DataBasedEvent(data);
		}
		/// <summary>
		/// Set only by the constructor, so every do and undo receives the same value.
		/// </summary>
		T data;
	}
	
	public class ReadOnlyInfo<T, R>
	{
		T fData1;
		R fData2;
		public T Data1
		{
			get
			{
				return fData1;
			}
		}
		public R Data2
		{
			get
			{
				return fData2;
			}
		}
		public ReadOnlyInfo(T data1init, R data2Init)
		{
			fData1 = data1init;
			fData2 = data2Init;
		}
	}
	public class TripleInfo<T, R, S>
	{
		T fData1;
		R fData2;
		S fData3;
		public T Data1
		{
			get
			{
				return fData1;
			}
		}
		public R Data2
		{
			get
			{
				return fData2;
			}
		}
		public S Data3
		{
			get
			{
				return fData3;
			}
		}
		public TripleInfo(T data1init, R data2init, S data3init)
		{
			fData1 = data1init;
			fData2 = data2init;
			fData3 = data3init;
		}
	}
}
