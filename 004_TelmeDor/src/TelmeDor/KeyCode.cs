using System.Windows.Forms;
namespace TelmeDor
{
	/// <summary>
	/// Класс, реализующий обработку нажатия клавиши
	/// </summary>
	public class KeyCode
	{
		/// <summary>
		/// Возвращает строку из кнопок, разрешает только [-][0-9][.][все с алфавитом]
		/// если только 0..9 OnlyNumbers=true
		/// </summary>
		/// <param name="e">аргументы обработчика нажатия клавиши</param>
		/// <param name="OnlyNumbers">разрешать только 0..9</param>
		/// <returns>строка которая получилась в результате нажатия клавиш</returns>
		public static  string StringFromKeyCode(KeyEventArgs e, bool OnlyNumbers)
		{
			//чистим содержимое
			string  stringKeyCode="";
			// The result is at most one character or one letter name, with an empty string meaning
			// the key is not accepted.
			if(e.KeyCode==Keys.None) return stringKeyCode;
			
			//буква I разрешена всегда
			if(
				(e.KeyCode == Keys.I) && 		
				(!e.Control) &&
				(!e.Alt))
			{
				stringKeyCode = e.KeyCode.ToString();
				if(!e.Shift)
				{
					stringKeyCode = stringKeyCode.ToLower();
				}
			}
			
			//если буквы вычисляем (с верхним регистром)
			if(
				(((int)(e.KeyCode) >=65) && ((int)(e.KeyCode) <=90)) && 
				(!OnlyNumbers) && 
				(!e.Control) &&
				(!e.Alt))
			{
				stringKeyCode = e.KeyCode.ToString();
				if(!e.Shift)
				{
					stringKeyCode = stringKeyCode.ToLower();
				}
			}
			
			//если 0..9 в числах
			if((((int)(e.KeyCode) >=96) && ((int)(e.KeyCode) <=105))||(((int)(e.KeyCode) >=48) && ((int)(e.KeyCode) <=57)))
			{
				//без служебных кнопок
				if((!e.Shift)&&(!e.Control)&&(!e.Alt))
				{
					stringKeyCode=(e.KeyCode.ToString()[e.KeyCode.ToString().Length-1]).ToString();
				}
			}
			
			//если [-]
			if((e.KeyCode==Keys.Subtract)||(e.KeyValue==189))
			{
				//без служебных кнопок
				if((!e.Shift)&&(!e.Control)&&(!e.Alt))
				{
					stringKeyCode="-";
				}
			}
			
			//если [.]
			if((e.KeyCode==Keys.Decimal)||(e.KeyValue==190))
			{
				//без служебных кнопок
				if((!e.Shift)&&(!e.Control)&&(!e.Alt))
				{
					stringKeyCode=".";
				}
			}
			
			return stringKeyCode;
		}
	}
}
