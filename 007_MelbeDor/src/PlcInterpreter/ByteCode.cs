using System.Windows.Forms;
using MelbeDor.Icons;
using MelbeDor.Elements;
using CalraDor;
using TelmeDor;
using RaldeRex;

namespace MelbeDor.PlcInterpreter {
	/// <summary>
	/// элемент представления кода: байт и флаг dirty.
	/// data - собственно байт в коде.
	/// dirty = true означает, что байт попадает в relocation table.
	/// </summary>
	public class ByteCodeElement {		
		/// <summary>
		/// dirty marks a byte whose offset goes into the relocation table; every constructor that
		/// takes plain values leaves it false.
		/// </summary>
		public byte data;
		public bool dirty;
	}

	/// <summary>
	/// класс, реализующий хранение кода (массива байт)
	/// и индексирование этого массива.
	/// перегружает операцию '+': конкатенацию кодов и добавление байта
	/// </summary>
	public class ByteCode {
		/// <summary>
		/// конструктор конвертирует свой входной массив во внутренний код
		/// </summary>
		/// <param name="initcode"></param>
		public ByteCode(byte[] initcode) {
			// A zero-length array gives a non-null but zero-length code, which is not IsEmpty.
			theCode = new ByteCodeElement[initcode.Length];
			for (int i=0; i<initcode.Length; i++) {
				theCode[i] = new ByteCodeElement();
				theCode[i].data = initcode[i];
			}
		}

		/// <summary>
		/// конструктор конвертирует свой входной массив во внутренний код
		/// </summary>
		/// <param name="initcode"></param>
		public ByteCode(ByteCodeElement[] initcode) {
			theCode = new ByteCodeElement[initcode.Length];
			for (int i = 0; i < initcode.Length; i++) {
				theCode[i] = new ByteCodeElement();
				theCode[i].data = initcode[i].data;
				theCode[i].dirty = initcode[i].dirty;
			}
		}

		/// <summary>
		/// выполняет преобразование короткого целого числа в массив байт.
		/// младший байт идет первым
		/// </summary>
		/// <param name="initValue"></param>
		public ByteCode(short initValue) {
			theCode = new ByteCodeElement[2];
			theCode[0] = new ByteCodeElement();
			// Little-endian: -2 (0xFFFE) becomes FE FF.
			theCode[0].data = (byte)(initValue & 0xFF);
			theCode[1] = new ByteCodeElement();
			theCode[1].data = (byte)((initValue >> 8) & 0xFF);
		}

		/// <summary>
		/// выполняет преобразование целого числа в массив байт.
		/// младший байт идет первым
		/// </summary>
		/// <param name="initValue"></param>
		public ByteCode(uint initValue) {
			theCode = new ByteCodeElement[4];
			theCode[0] = new ByteCodeElement();
			theCode[1] = new ByteCodeElement();
			theCode[2] = new ByteCodeElement();
			theCode[3] = new ByteCodeElement();
			// Little-endian: 0x12345678 becomes 78 56 34 12.
			theCode[0].data = (byte)(initValue % 256);
			theCode[3].data = (byte)(initValue / 16777216);
			theCode[2].data = (byte)(initValue / 65536 % 256);
			theCode[1].data = (byte)((initValue % 65536) / 256);
		}

		public ByteCode(byte initByte) {
			theCode = new ByteCodeElement[1];
			theCode[0] = new ByteCodeElement();
			theCode[0].data = initByte;
		}

		/// <summary>
		/// пустой конструктор - новый код будет пустым
		/// </summary>
		public ByteCode() {
			// null, not a zero-length array, is the empty marker that IsEmpty, Length and the +
			// operators test.
			theCode = null;
		}

		/// <summary>
		/// код может быть пустым. Отсутствие кода
		/// обозначается null (это сказывается и на алгоритмах конкатенации)
		/// </summary>
		public bool IsEmpty {
			get {
				return theCode == null;
			}
		}

		/// <summary>
		/// метод обнуляющий код
		/// </summary>
		public void Empty() {
			theCode = null;
		}

		/// <summary>
		/// возвращает точную копию байт-кода, начиная с элемента под индексом "index"
		/// и доходя до конца кода
		/// </summary>
		/// <param name="index">индекс, с которого необходимо копировать. Если индекс находится за пределами, будет
		/// сгенерирована библиотечная ошибка "выход за пределы массива"
		/// </param>
		/// <returns>Аналог SubCode(index, Length-index)
		/// </returns>
		public ByteCode SubCode(int index) {
			// Throws on an empty code whenever index is above zero, since Length is then 0.
			return SubCode(index, Length - index);
		}

		/// <summary>
		/// метод переводит объект byte-кода в массив байт
		/// </summary>
		/// <returns>точная копия byte-кода</returns>
		public static implicit operator byte[] (ByteCode b) {
			// Throws on an empty code because theCode is null; only the data is copied and dirty
			// flags are lost.
			byte[] newBC = new byte[b.theCode.Length];
			for (int i = 0; i < b.theCode.Length; i++) {
				newBC[i] = b.theCode[i].data;
			}
			return newBC;
		}

		/// <summary>
		/// метод преобразует массив байт в объект byte-кода
		/// </summary>
		/// <returns>byte-код</returns>
		public static implicit operator ByteCode(byte[] b) {
			return new ByteCode(b);
		}

		/// <summary>
		/// создает точную копию
		/// </summary>
		/// <returns>копия</returns>
		public ByteCode Clone() {
			// The copy shares no elements with the original, so changing dirty on one leaves the
			// other alone.
			ByteCode result = new ByteCode();
			result.theCode = new ByteCodeElement[this.Length];
			for (int i = 0; i < this.Length; i++) {
				result.theCode[i] = new ByteCodeElement();
				result.theCode[i].data = this.theCode[i].data;
				result.theCode[i].dirty = this.theCode[i].dirty;
			}
			return result;
		}

		/// <summary>
		/// помечает первый байт кода флагом dirty
		/// </summary>
		public void SetFirstByteDirty() {
			// Throws on an empty code or a zero-length one.
			theCode[0].dirty = true;
		}

		/// <summary>
		/// возвращает индексы всех байт кода, помеченных флагом dirty
		/// </summary>
		public uint[] RelocationTable {
			get {
				// The first pass counts the flagged bytes so the result array has exactly that
				// size; the second pass fills it with their offsets in ascending order.
				int resndx = 0;
				// This loop throws on an empty code, unlike Length, which returns 0.
				foreach (ByteCodeElement n in theCode) 
					if (n.dirty)
						resndx++;

				uint[] ret = new uint[resndx];

				resndx = 0;
				for (uint i = 0; i < this.Length; i++)
					if (theCode[i].dirty) {
						ret[resndx] = i;
						resndx++;
					}
				
				return ret;
				
			}
		}

		/// <summary>
		/// возвращает количество байт в коде. Если кода нет, то будет возвращен 0
		/// </summary>
		public int Length {
			get {
				if (IsEmpty)
					return 0;
				else
					return theCode.Length;
			}
		}

		private ByteCodeElement[] theCode;

		/// <summary>
		/// конкатенация двух byte-кодов. Полученный байт-код является суммой аргументов
		/// </summary>
		public static ByteCode operator +(ByteCode op1, ByteCode op2) {
			// Empty operands are skipped, so the sum is empty only when both are empty, and
			// offsets of the second part shift by op1.Length.
			if (op1.IsEmpty && op2.IsEmpty)
				return new ByteCode();

			if (op1.IsEmpty)
				return new ByteCode(op2.theCode);

			if (op2.IsEmpty)
				return new ByteCode(op1.theCode);
			
			ByteCodeElement[] resbc;
			// Elements are copied, not shared, so a later SetFirstByteDirty on an operand does not
			// change the sum.
			resbc = new ByteCodeElement[op1.Length + op2.Length];
			for (int i = 0; i < op1.Length; i++) {
				resbc[i] = new ByteCodeElement();	
				resbc[i].data = op1.theCode[i].data;
				resbc[i].dirty = op1.theCode[i].dirty;
			}
			for (int i = 0; i < op2.Length; i++) {
				resbc[i + op1.Length] = new ByteCodeElement();
				resbc[i + op1.Length].data = op2.theCode[i].data;
				resbc[i + op1.Length].dirty = op2.theCode[i].dirty;
			}

			// The constructor copies resbc a second time.
			return new ByteCode(resbc);
		}

		/// <summary>
		/// добавление байта в конец байт-кода. Признак dirty у добавленного байта
		/// всегда сброшен
		/// </summary>
		public static ByteCode operator +(ByteCode op1, byte op2) {
			// Adding a byte to an empty code yields a one-byte code with dirty cleared.
			if (op1.IsEmpty) {
				ByteCodeElement[] resbc = new ByteCodeElement[1];
				resbc[0] = new ByteCodeElement();
				resbc[0].data = op2;
				return new ByteCode(resbc);
			}

			ByteCodeElement[] rbc;
			rbc = new ByteCodeElement[op1.Length + 1];
			for (int i = 0; i < op1.Length; i++) {
				rbc[i] = new ByteCodeElement();
				rbc[i].data = op1.theCode[i].data;
				rbc[i].dirty = op1.theCode[i].dirty;
			}
			rbc[op1.Length] = new ByteCodeElement();
			rbc[op1.Length].data = op2;
			return new ByteCode(rbc);
		}

		/// <summary>
		/// возвращает запрошенный по индексу байт кода
		/// </summary>
		/// <param name="index">Если индекс имеет значение, выходящее за диапазон допустимых для этого экземпляра ByteCode, 
		/// то будет сгенерирована библиотечная ошибка выхода за пределы массива.</param>
		/// <returns>данные элемента байт-кода</returns>
		public byte this[int index] {
			get {
				return theCode[index].data;
			}
			set {
				// Only data is set; dirty keeps its value.
				theCode[index].data = value;
			}
		}

		public ByteCode SubCode(int index, int length) {
			// An empty code returns an empty code for any index and length; otherwise an index +
			// length past the end throws.
			if (IsEmpty)
				return new ByteCode();

			ByteCodeElement[] newBC = new ByteCodeElement[length];
			for (int i = 0; i < length; i++) {
				newBC[i] = new ByteCodeElement();
				newBC[i].data = theCode[i + index].data;
				newBC[i].dirty = theCode[i + index].dirty;
			}
			
			return new ByteCode(newBC);
		}
	}
}
