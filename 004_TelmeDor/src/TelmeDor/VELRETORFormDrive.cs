/*
 * Edits a table of 200 drive parameters and exchanges it with a device over a serial port. On load
 * the form reads a tab-separated default file, whose path is kept in the registry, to learn each
 * index's name, type letter and starting value into RamParamTable. It then lays out a grid of
 * header cells, row buttons and labels that shows the window of rows chosen by vScroll. A timer
 * probes the selected COM port, and the first good reply sets Bell, enables the transfer buttons
 * and uploads the drive's values. Upload reads FlashParamTable and copies it into RamParamTable;
 * Download sends RamParamTable, asks the drive to burn it, re-reads and compares, and every change
 * to RamParamTable ends with CalcRamparamTable200 rewriting the last entry as a checksum. Each
 * serial exchange opens the port, writes a command line, waits for an echo via WaitForHandshake
 * and closes the port again.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Data.Common;

namespace TelmeDor
{
    public partial class VELRETORFormDrive : VELRETORForm
    {
        /// <summary>
        /// Holds the window opened most recently by BMemory_Click; each click creates a new one and
        /// replaces this reference.
        /// </summary>
        private VELRETORFormDriveMem MemWindow;
        //----------------------------------------------------------------------------------------------
        //Блок общих переменных
        //----------------------------------------------------------------------------------------------
        private readonly int scrollsize = Config.SizeScroll;                //Размер ( ширина) скроллбара
        /// <summary>
        /// Starts at 1x1 so that the explicit OnResize call at the end of Load sees a changed
        /// height and builds the table rows.
        /// </summary>
        private Size WindowSize = new System.Drawing.Size(1, 1);            //Исходный размер окна
        /// <summary>
        /// Set by the timer when the probe reply starts with the expected character, cleared on a
        /// failed reply or port error; it drives the Enabled state of the four transfer buttons and
        /// gates ReadMem.
        /// </summary>
        private bool Bell;                                                  //Управляющий символ - идет связь с приводом
        /// <summary>
        /// Chooses which field of a Par entry is read or written: ival for Int32, uval for UInt32,
        /// sval for Float.
        /// </summary>
        private enum DataType { Int32, UInt32, Float };                                //перечислимый тип
        //Таблица значений в драйве
        private DriveParamTable RamParamTable = new DriveParamTable(ParamTableLength);
        //Таблица значений во flash в драйве 
        private DriveParamTable FlashParamTable = new DriveParamTable(ParamTableLength);
        /// <summary>
        /// Filled only while loading the default file; an index that no line names keeps
        /// default(DataType), which is Int32.
        /// </summary>
        private DataType[] TypeList = new DataType[ParamTableLength]; //Типы данных индекса таблицы
        /// <summary>
        /// Filled from the second tab-separated column of the default file and shown in the name
        /// column by vScroll_ValueChanged.
        /// </summary>
        private string[] NameList = new string[ParamTableLength]; //Наименование индекса в таблице

        //Блок фиксированных ячеек окна
        //Ячейки - заголовки строк
        VELRETORColumnHeader[] HFixCells = new VELRETORColumnHeader[4];           //Массив ячеек для головки таблицы
        //Ячейки - заголовки столбцов
        VELRETORButton[] VFixCells = new VELRETORButton[20];                      //Массив столбцов для левого поля
        //Ячейки основной части окна
        VELRETORLabel[,] Cells = new VELRETORLabel[4, 20];        //Массив ячеек 
        /// <summary>
        /// Fractions of (client width - 30) given to the four header columns; they sum to 1.0, and
        /// HFixLabelSet moves width between columns without changing that sum.
        /// </summary>
        private double[] SubWidht = new double[4] { 0.1, 0.48, 0.21, 0.21 }; //Отклонение ширины столбца
        //Edit-Box ячейка для ввода значения
        private struct EditBoxProp
        {
            /// <summary>
            /// Mirrors EditBox.Visible; the click, key and scroll handlers test this flag to decide
            /// whether a pending edit must be committed first.
            /// </summary>
            public bool EditBoxVisible;
            /// <summary>
            /// SelectionStart and SelectionLength are saved by vScroll_ValueChanged and restored by
            /// SetBordestyle, so the caret survives a scroll while editing.
            /// </summary>
            public int SelectionStart;
            public int SelectionLength;
        };

        /// <summary>
        /// Single instance describing the current edit; SetNewValue resets all three fields when
        /// the edit ends.
        /// </summary>
        private VELRETORFormDrive.EditBoxProp EditBoxProperties;

        //Вычисление числа строк в основной таблице
        int RownNumber
        {
            // Grows or shrinks the number of visible table rows; the value is clamped to 0..19 so
            // it stays within the 20 slots of VFixCells and Cells.
            set
            {
                // Example: a computed value of 25 becomes 19 and a value of -2 becomes 0.
                if (value > 19) value = 19;
                if (value < 0) value = 0;
                //Добавление строк
                if (LastRownNumber < value)
                {
                    // Controls for each slot from LastRownNumber up to value - 1 are created once
                    // and kept; a later growth only re-adds the existing objects to Controls.
                    for (int i = LastRownNumber; i < value; i++)
                    {
                        //Ячейки - заголовки столбцов
                        if (VFixCells[i] == null)
                        {
                            VFixCells[i] = new VELRETORButton();
                            // The slot index is stored in Name; the click handlers parse it back
                            // and add vScroll.Value to get the table index.
                            VFixCells[i].Name = i.ToString();
                            VFixCells[i].Font = this.Font;
                            // Clicking a row button selects that row the same way as clicking one
                            // of its value cells.
                            VFixCells[i].Click += new EventHandler(VELRETORFormDrive_Click);
                            VFixCells[i].TabStop = false;
                            this.AddControlEventToForm(VFixCells[i]);
                        }
                        //Ячейки основной части окна
                        //Наименование
                        VFixCells[i].Text = (vScroll.Value + i + 1).ToString();
                        // Column 0 holds the parameter name taken from NameList.
                        if (Cells[0, i] == null)
                        {
                            Cells[0, i] = new VELRETORLabel();
                            Cells[0, i].Name = i.ToString();
                            Cells[0, i].BorderStyle = VELRETORLabel.tBorderStyle.Single;
                            Cells[0, i].Font = this.Font;
                            Cells[0, i].BackColor = Color.White;
                            Cells[0, i].Click += new EventHandler(VELRETORFormDrive_Click);
                            Cells[0, i].TabStop = false;
                            this.AddControlEventToForm(Cells[0, i]);
                            Cells[0, i].BackColor = Color.White;
                        }
                        //Значения в приводе
                        if (Cells[1, i] == null)
                        {
                            // Column 1 shows the Flash value (dispValue with Ram false) on a gray
                            // background; it has no DoubleClick handler, so double clicking it
                            // does not open the editor.
                            Cells[1, i] = new VELRETORLabel();
                            Cells[1, i].Name = i.ToString();
                            Cells[1, i].BorderStyle = VELRETORLabel.tBorderStyle.Single;
                            Cells[1, i].Font = this.Font;
                            Cells[1, i].BackColor = Color.LightGray;
                            Cells[1, i].Click += new EventHandler(VELRETORFormDrive_Click);
                            Cells[1, i].TabStop = false;
                            this.AddControlEventToForm(Cells[1, i]);
                            Cells[1, i].BackColor = Color.LightGray;
                        }
                        //Значения в драйве
                        if (Cells[2, i] == null)
                        {
                            // Column 2 shows the editable RAM value; its TabStop and border are
                            // set later by SetBordestyle according to the selected row.
                            Cells[2, i] = new VELRETORLabel();
                            Cells[2, i].Name = i.ToString();
                            Cells[2, i].BorderStyle = VELRETORLabel.tBorderStyle.Single;
                            Cells[2, i].Font = this.Font;
                            Cells[2, i].BackColor = Color.White;
                            Cells[2, i].Click += new EventHandler(VELRETORFormDrive_Click);
                            // Only this column opens the edit box on a double click.
                            Cells[2, i].DoubleClick += VELRETORFormDrive_DoubleClick;
                            this.AddControlEventToForm(Cells[2, i]);
                            Cells[2, i].BackColor = Color.White;
                        }
                        //Добавлем в форму
                        this.Controls.Add(VFixCells[i]);
                        this.Controls.Add(Cells[0, i]);
                        this.Controls.Add(Cells[1, i]);
                        this.Controls.Add(Cells[2, i]);
                    }
                    //Запись числа строк в таблице
                    LastRownNumber = value;
                    //Выровнять контроллы
                    MoveControls();
                }
                //Удаление строк
                if (value < LastRownNumber)
                {
                    // Shrinking removes the slots from Controls but leaves the objects in the
                    // arrays for reuse when the table grows again.
                    for (int i = LastRownNumber; i >= value; i--)
                    {
                        //Убрать с формы
                        this.Controls.Remove(VFixCells[i]);
                        this.Controls.Remove(Cells[0, i]);
                        this.Controls.Remove(Cells[1, i]);
                        this.Controls.Remove(Cells[2, i]);
                    }
                    //Запись числа строк в таблице
                    LastRownNumber = value;
                    //Выровнять контроллы
                    MoveControls();
                }
            }
        }
        /// <summary>
        /// Number of entries in every table; the last index, 199, is overwritten with the checksum
        /// by CalcRamparamTable200.
        /// </summary>
        private const int ParamTableLength = 200;
        /// <summary>
        /// Absolute table index 0..199 of the selected row, not its slot in the window; the slot is
        /// CurrentRown - vScroll.Value.
        /// </summary>
        private int CurrentRown;                                  //Индекс из таблицы, который выделен
        //Исходное значение ширины колонки
        private int OriginalWidth;                                      //Исходная ширина текущей колонки таблицы
        /// <summary>
        /// Number of visible row slots currently on the form; the layout, scrolling and refill
        /// loops all iterate up to it.
        /// </summary>
        private int LastRownNumber;                                         //Число строк в основной таблице
        //Нужны для работы драйва
        private bool Run;                                                   //Окно закончило инициализацию

        //Конструктор
        public VELRETORFormDrive()
        {
            //
            InitializeComponent();
            // Both file dialogs are given this form as their parent before any of them is shown.
            this.saveFileDialog1.SetParentForm(this);
            this.openFileDialog1.SetParentForm(this);
            //Неактивный выпадающий список
            Com_boBox.DropDownStyle = ComboBoxStyle.DropDownList;
            //Начальное положение
            CurrentRown = 0;
            //Инициализация переменных класса индикатора
            ChannelIndex = -1;
            // Set before any cell exists so every header and lazily created cell copies this font;
            // EditBox takes it too, and its Height then serves as the row height throughout the
            // layout code.
            this.Font = new Font("Arial", 12, FontStyle.Bold);
            EditBox.Font = this.Font;
            //Задание локальных переменных
            ////Исходное число строк в основной таблице
            LastRownNumber = 0;

            //Выделенные и невыделенны столбцы в заголовке таблицы
            for (int i = 0; i < 4; i++)
            {
                // Header cells are named 0..3 so HFixLabelSet can tell which column was resized;
                // MouseDown and MouseUp together implement the width drag.
                HFixCells[i] = new VELRETORColumnHeader();
                HFixCells[i].Name = i.ToString();
                HFixCells[i].TextAlign = VELRETORColumnHeader.tTextAlign.Center;
                HFixCells[i].Font = this.Font;
                this.Controls.Add(HFixCells[i]);
                this.AddControlEventToForm(HFixCells[i]);
                HFixCells[i].MouseDown += new MouseEventHandler(VELRETORFormDrive_MouseDown);
                HFixCells[i].MouseUp += new MouseEventHandler(VELRETORFormDrive_MouseUp);
                HFixCells[i].TabStop = false;
            }
            //Вертикальный скролл
            this.Controls.Add(vScroll);
            // Every change of the scroll position refills the visible slots with the names and
            // values of the new table window.
            vScroll.ValueChanged += new EventHandler(vScroll_ValueChanged);
            //Увеличить шрифт всех кнопок на экране
            this.UpLoadButton.Font = this.Font;
            this.DownLoadButton.Font = this.Font;

            Com_boBox.Font = this.Font;
            VersionButton.Font = this.Font;
            //Начальный размер кнопок
            UpLoadButton.Size = new Size(4 * EditBox.Height, EditBox.Height);
            DownLoadButton.Size = new Size(4 * EditBox.Height, EditBox.Height);
            this.OpenButton.Font = this.Font;
            this.SaveButton.Font = this.Font;

            // Bell is still false here, so these four buttons start disabled until the timer gets
            // a good reply.
            VersionButton.Enabled = Bell;
            UpLoadButton.Enabled = Bell;
            DownLoadButton.Enabled = Bell;
            BMemory.Enabled = Bell;
            this.Run = true;
        }

        /// <summary>
        /// Selects the clicked row like a single click, then raises a synthetic F2 so the RAM value
        /// cell opens in EditBox.
        /// </summary>
        private void VELRETORFormDrive_DoubleClick(object sender, EventArgs e)
        {
            // Stays -1 if the sender is neither a button nor a label; the two casts are tried in
            // turn and whichever fits sets the row.
            int row = -1;
            try
            {
                // Both row buttons and labels carry their row index as their Name. A cast that
                // fails is ignored, so whichever type matches sets row.
                row = Convert.ToInt32(((VELRETORButton)sender).Name);
            }
            catch { }
            try
            {
                row = Convert.ToInt32(((VELRETORLabel)sender).Name);
            }
            catch { }
            // The pending edit is committed before CurrentRown changes, because SetNewValue writes
            // into the entry at CurrentRown.
            if (EditBoxProperties.EditBoxVisible) SetNewValue();//Запись измененных данных в таблицу
            CurrentRown = vScroll.Value + row;              //Индекс из таблицы, который выделен
            SetBordestyle();
            // OnKeyDown raises the form's KeyDown event, which runs VELRETORFormDrive_KeyDown with
            // the F2 case.
            OnKeyDown(new KeyEventArgs(Keys.F2));
        }

        //Нажатие на ячейку
        private void VELRETORFormDrive_Click(object sender, EventArgs e)
        {
            // Same row lookup as the double-click handler, without opening the editor.
            int row = -1;
            try
            {
                row = Convert.ToInt32(((VELRETORButton)sender).Name);
            }
            catch { }
            try
            {
                row = Convert.ToInt32(((VELRETORLabel)sender).Name);
            }
            catch { }
            // Commit first, for the same reason as in the double-click handler: SetNewValue uses
            // the old CurrentRown.
            if (EditBoxProperties.EditBoxVisible) SetNewValue();//Запись измененных данных в таблицу
            // Example: slot 3 clicked with vScroll.Value 40 selects table index 43.
            CurrentRown = vScroll.Value + row;              //Индекс из таблицы, который выделен
            SetBordestyle();
        }
        
        /// <summary>
        /// A header resize is applied only when the width really differs from the one captured at
        /// MouseDown.
        /// </summary>
        private void VELRETORFormDrive_MouseUp(object sender, MouseEventArgs e)
        {
            if (((VELRETORColumnHeader)sender).MoveMousePos && OriginalWidth != ((VELRETORColumnHeader)sender).Width)
            {
                // Layout is suspended while HFixLabelSet moves all cells, then the form repaints
                // once.
                SuspendLayout();
                HFixLabelSet(sender);
                ResumeLayout(false);
                Refresh();
            }
        }

        //Загрузка окна - init
        private void VELRETORFormDrive_Load(object sender, EventArgs e)
        {
            // Red marks "no connection" until the first timer probe changes the color.
            this.Com_boBox.BackColor = Color.Red;
            //Загрузка установок
            this.serialPort1.BaudRate = 38400;
            this.serialPort1.Handshake = Handshake.None;
            this.serialPort1.Parity = Parity.Even;
            this.serialPort1.StopBits = StopBits.Two;
            this.serialPort1.DataBits = 8;
            this.serialPort1.ReadBufferSize = 8192;
            //Начальное заполнение таблицы
            HFixCells[0].Text = "Nr";
            HFixCells[1].Text = "Name";
            HFixCells[3].Text = "In drive";
            HFixCells[2].Text = "Value";
            try
            {
                // GetFilename returns an empty string when no name is stored, and opening that
                // throws, which leads to the file dialog below.
                StreamReader stFile = null;
                try
                {
                    // The reader is opened with detectEncodingFromByteOrderMarks true, so a byte
                    // order mark in the file overrides Config.EncodingDefault.
                    stFile = new StreamReader(GetFilename(), Config.EncodingDefault, true, 512);
                }
                catch
                {
                    // If the dialog is cancelled, stFile stays null; the first ReadLine then
                    // throws and the outer catch clears the stored name and closes the form.
                    openFileDialog1.Filter = "Default params (*txt)|*.txt";
                    openFileDialog1.FileName = "";
                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        if (openFileDialog1.FileName != null)
                        {
                            stFile = new StreamReader(openFileDialog1.FileName, Config.EncodingDefault, true, 512);
                            // A successfully chosen file is remembered in the registry and opened
                            // directly on the next load.
                            SetFilename(openFileDialog1.FileName);
                        }
                    }
                }
                // Reads exactly 200 lines, each split on tabs into "N<index>", name, type letter
                // and value; a shorter file makes ReadLine return null and the exception ends
                // loading through the outer catch.
                for (int i = 0; i < ParamTableLength; i++)
                {
                    string[] buf = stFile.ReadLine().Split((System.Convert.ToChar(9)));
                    // The index comes from the line, not the loop counter, so lines may appear in
                    // any order; example: "N12\tName\tu\t500" gives index 12, type UInt32, value
                    // 500.
                    int BufAddress = System.Convert.ToUInt16(buf[0].Remove(0, 1));//Из входной строки убирается первый символ N
                    Par Buf = new Par();
                    // A type letter other than i, u or f leaves both the type and the value at
                    // their defaults.
                    if (buf[2] == "i")
                    {
                        TypeList[BufAddress] = DataType.Int32;      //Тип данных - знаковое целое
                        Buf.ival = Convert.ToInt32(buf[3]);         //Заполнение массива соответствующими данными
                    }
                    if (buf[2] == "u")
                    {
                        TypeList[BufAddress] = DataType.UInt32;     //Тип данных - беззнаковое целое
                        Buf.uval = Convert.ToUInt32(buf[3]);        //Заполнение массива соответствующими данными
                    }
                    if (buf[2] == "f")
                    {
                        // The float value is parsed with '.' as decimal separator whatever the
                        // current culture is.
                        System.Globalization.NumberFormatInfo format = new System.Globalization.NumberFormatInfo();
                        format.NumberDecimalSeparator = ".";
                        format.NumberGroupSeparator = "'";
                        format.NumberGroupSizes = new int[] { 3 };
                        TypeList[BufAddress] = DataType.Float;      //Тип данных - вещественное с плавающей запятой 
                        Buf.sval = Convert.ToSingle(buf[3], format);//Заполнение массива соответствующими данными
                    }
                    NameList[BufAddress] = buf[1];                  //Имя индекса
                    // Only the RAM table is filled here; FlashParamTable stays empty until the
                    // first upload.
                    RamParamTable[BufAddress] = Buf;                //Запись в таблицу соответствующих данных
                }
                stFile.Close();                                     //Закрытие потока
            }
            catch (Exception ex)
            {
                // Any failure forgets the stored file name so the next load asks for a file again,
                // then the form closes.
                DelFilename();
                VELRETORMessageBox.Show(this, ex.Message);
                Close();
            }
            //Начальные установки строки редактирования
            EditBoxProperties.EditBoxVisible = false;
            EditBoxProperties.SelectionStart = 0;
            EditBoxProperties.SelectionLength = 0;
            // Items COM0..COM15 are added in order, so an item's index equals its port number.
            for (int i = 0; i < 16; i++)
            {
                Com_boBox.Items.Add("COM" + i.ToString());
            }
            // GetComport returns -1 only on a registry error; a missing value converts to 0.
            // Setting SelectedIndex raises SelectedIndexChanged, which sets the port name, saves
            // the index and starts the timer.
            if (GetComport() >= 0)
            {
                Com_boBox.SelectedIndex = GetComport();
            }
            else
            {
                Com_boBox.SelectedIndex = 0;
            }
            {
                // Runs the resize path once now that Run is true and WindowSize is still 1x1,
                // which creates the row controls and lays them out.
                OnResize(new EventArgs());
                Cells[2, 0].Focus();
                Cells[2, 0].Invalidate();
                Cells[2, 0].Refresh();
                // The checksum entry is recomputed from the loaded values before the first
                // display.
                CalcRamparamTable200();
                TimerEnabled = true;
                vScroll_ValueChanged(VScroll, new EventArgs());
            }
        }

        /// <summary>
        /// Override kept empty, so this form's colors stay as its own code sets them.
        /// </summary>
        public override void SetControlsColor()
        {
        }

                //Старт изменения размеров колонки таблицы
        private void VELRETORFormDrive_MouseDown(object sender, MouseEventArgs e)
        {
            // Start of a column drag: the width before resizing is kept for HFixLabelSet.
            OriginalWidth = ((VELRETORColumnHeader)sender).Width;        //Запоминаем первоначальный размер колонки таблицы
        }

        //Изменили значение в ячейке - KeyDown
        private void VELRETORFormDrive_KeyDown(object sender, KeyEventArgs e)
        {
            bool ctrl = e.Control;
            ctrl = false;
            // Only keys pressed without Shift and Alt are handled; Ctrl is not tested because ctrl
            // is forced to false.
            if (e.Shift == false && ctrl == false && e.Alt == false)
            {
                switch (e.KeyCode)
                {
                    // Example for the scroll step: with 10 visible rows and vScroll.Value 0,
                    // moving from row 9 to row 10 gives 0 + 10 <= 10, so vScroll.Value becomes 10
                    // - 10 + 1 = 1 and rows 1..10 are shown.
                    case Keys.Down:
                        if (EditBox.Visible) SetNewValue();
                        if (CurrentRown < ParamTableLength - 1) CurrentRown++;
                        if (vScroll.Value + LastRownNumber <= CurrentRown) vScroll.Value = CurrentRown - LastRownNumber + 1;
                        SetBordestyle();
                        break;
                    case Keys.Up:
                        if (EditBox.Visible) SetNewValue();
                        if (CurrentRown > 0) CurrentRown--;
                        // Moving above the first visible row scrolls so the selected row becomes
                        // the top slot.
                        if (CurrentRown < vScroll.Value) vScroll.Value = CurrentRown;
                        SetBordestyle();
                        break;
                    //Изменить значение в ячейке
                    case Keys.F2:
                        // EditBox is laid over the RAM value cell of the selected row's slot,
                        // CurrentRown - vScroll.Value.
                        EditBox.Location = Cells[2, CurrentRown - vScroll.Value].Location;
                        EditBox.Size = Cells[2, CurrentRown - vScroll.Value].Size;
                        EditBox.Text = Cells[2, CurrentRown - vScroll.Value].Text;
                        EditBox.Visible = true;
                        EditBoxProperties.EditBoxVisible = true;
                        EditBoxProperties.SelectionLength = EditBox.SelectionLength;
                        EditBoxProperties.SelectionStart = EditBox.SelectionStart;
                        EditBox.Focus();
                        // The whole text is selected, so typing replaces the old value.
                        EditBox.SelectAll();
                        break;
                    case Keys.Return:
                        if (EditBoxProperties.EditBoxVisible) SetNewValue();//Запись измененных данных в таблицу
                        // After committing, Return moves to the next row through the Down case of
                        // this same handler.
                        VELRETORFormDrive_KeyDown(EditBox, new KeyEventArgs(Keys.Down));
                        break;
                }
                //Перейти в режим редактирования ячейки к соответствующему буквенному символу
                if (EditBoxProperties.EditBoxVisible == false)
                {
                    if ((((int)e.KeyCode >= (int)Keys.NumPad0) && ((int)e.KeyCode <= (int)Keys.NumPad9)) || ((((int)e.KeyCode >= (int)Keys.D0) && ((int)e.KeyCode <= (int)Keys.D9)) || ((e.KeyCode == Keys.Decimal) || (e.KeyCode == Keys.Subtract))))
                    {
                        EditBox.Location = Cells[2, CurrentRown - vScroll.Value].Location;
                        EditBox.Size = Cells[2, CurrentRown - vScroll.Value].Size;
                        EditBox.Text = KeyCode.StringFromKeyCode(e, true);
                        EditBox.Visible = true;
                        EditBoxProperties.EditBoxVisible = true;
                        // The saved selection matches the caret at the end, so a later scroll
                        // restores it there.
                        EditBoxProperties.SelectionStart = EditBox.Text.Length;
                        EditBoxProperties.SelectionLength = 0;
                        EditBox.SelectionStart = EditBox.Text.Length;
                        EditBox.SelectionLength = 0;
                        EditBox.Focus();
                    }
                }
            }
        }
        //Таймер
        private void VELRETORFormDrive_TimerTick(object sender, EventArgs e)
        {
            // The timer is stopped during the probe so no new tick can start while the blocking
            // read runs; it is restarted only when the probe finishes without an exception.
            TimerEnabled = false;
            // If another exchange holds the port open, this tick does nothing.
            if (serialPort1.IsOpen == false)
            {
                try
                {
                    serialPort1.Open();
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    string str = "";
                    // The probe is a single character built from hex 06; WriteLine adds the port's
                    // newline after it.
                    str += Convert.ToChar(int.Parse("06", NumberStyles.HexNumber)).ToString();
                    serialPort1.WriteLine(str);

                    // A probe reply that does not arrive within 500 ms counts as an empty reply.
                    serialPort1.ReadTimeout = 500;
                    string reply = "";
                    try
                    {
                        reply = serialPort1.ReadLine();
                    }
                    catch
                    {
                        reply = "";
                    }
                    // The port is closed before UpLoadButton_Click, because UploadFromDrive only
                    // works when it finds the port closed.
                    if (serialPort1.IsOpen) serialPort1.Close();
                    // A good reply starts with the character of code hex 09.
                    if ((reply != "") && (reply[0] == Convert.ToChar(int.Parse("09", System.Globalization.NumberStyles.HexNumber))))
                    {
                        // Transition from disconnected to connected: values are uploaded once, the
                        // combo turns light green and the transfer buttons are enabled.
                        if (Bell == false)
                        {
                            Bell = true;
                            UpLoadButton_Click(UpLoadButton, new EventArgs());
                            //Связь установлена
                            Com_boBox.BackColor = Color.LightGreen;
                            if (serialPort1.IsOpen)
                                serialPort1.Close();

                            this.VersionButton.Enabled = Bell;
                            this.UpLoadButton.Enabled = Bell;
                            this.DownLoadButton.Enabled = Bell;
                            this.BMemory.Enabled = Bell;
                        }
                        else
                        {
                            // Still connected on later ticks: the combo turns plain green.
                            Com_boBox.BackColor = Color.Green;
                        }
                    }
                    else
                    {
                        //Ошибка передачи данных в порту
                        if (Bell == true)
                        {
                            VELRETORMessageBox.Show(this, "Communication error!", ResourceDirectory.ErrorText);
                            Bell = false;
                            Com_boBox.BackColor = Color.Red;
                            this.VersionButton.Enabled = Bell;
                            this.UpLoadButton.Enabled = Bell;
                            this.DownLoadButton.Enabled = Bell;
                            this.BMemory.Enabled = Bell;
                        }
                        else
                        {
                            // A bad reply while never connected only changes the color to
                            // green-yellow, without any message.
                            Com_boBox.BackColor = Color.GreenYellow;
                        }
                    }
                    TimerEnabled = true;
                }
                catch (Exception ex)
                {
                    //Проблемы с доступом к порту
                    TimerEnabled = false;
                    Com_boBox.BackColor = Color.Red;
                    Com_boBox.Refresh();
                    VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                    Bell = false;
                    Com_boBox.BackColor = Color.Red;
                }
            }
            if (serialPort1.IsOpen)
                serialPort1.Close();
        }

        //Девайс MouseWheel - текущее положение колеса мыши
        public override void MouseWheelEvent(MouseEventArgs e, int Clicks, int Delta)
        {
            // Converts the wheel delta into rows and clamps the new scroll position to the range a
            // user can reach.
            if (this.vScroll != null)
            {
                // Example: one notch toward the user, Delta -120, becomes 3 rows down; one notch
                // away, Delta 120, becomes 3 rows up.
                Delta /= -40;       //Количество щелчков колесом
                // A single step may move at most one less than the number of visible rows, and at
                // least 1.
                int delmax = LastRownNumber - 1;
                if (delmax < 1) delmax = 1;
                if (Math.Abs(Delta) > delmax) Delta = Delta / Math.Abs(Delta) * delmax;
                int buf = vScroll.Value + Delta;
                // A scroll bar's reachable maximum is Maximum - LargeChange + 1, so values past it
                // are clamped there, and values below Minimum are clamped to Minimum.
                if (buf >= this.vScroll.Minimum && buf < this.vScroll.Maximum - this.vScroll.LargeChange + 1)
                    this.vScroll.Value += Delta;
                else
                {
                    if (buf < 0) this.vScroll.Value = this.vScroll.Minimum;
                    else this.vScroll.Value = this.vScroll.Maximum - this.vScroll.LargeChange + 1;
                }
            }
            // The base class receives Delta after it was converted to rows and clamped.
            base.MouseWheelEvent(e, Clicks, Delta);
        }

        //Закрытие окна - уничтожить все выделенные ранее ресурсы
        protected override void DisposeAll()
        {
            // The two dialogs are disposed and cleared before the base class releases its
            // resources.
            if (openFileDialog1 != null) openFileDialog1.Dispose();
            openFileDialog1 = null;
            if (saveFileDialog1 != null) saveFileDialog1.Dispose();
            saveFileDialog1 = null;
            base.DisposeAll();
        }

        //Изменение размера окна
        protected override void OnResize(EventArgs e)
        {
            // Resizing is ignored until the constructor has finished.
            if (Run)
            {
                if ((WindowSize.Height != this.Height) && (this.Height > 0))  //При изменении размера окна по высоте
                {
                    // Rows fit the height: example, client height 455 and EditBox.Height 25 give
                    // (455 - 50 - 30) / 30 - 1 = 12 - 1 = 11 rows.
                    RownNumber = (this.ClientRectangle.Height - 2 * EditBox.Height - 30) / (EditBox.Height + 5) - 1;
                    base.OnResize(e);
                }
                else if ((WindowSize.Width != this.Width) && (this.Width > 0)) //При изменении размера окна по ширине 
                {
                    // A width-only change keeps the row count and just lays the controls out
                    // again.
                    MoveControls();
                }
                // Remembered so the next resize can tell a height change from a width change.
                WindowSize = Size;
            }
        }

        //Изменение значения вертикального скролла
        private void vScroll_ValueChanged(object sender, EventArgs e)
        {
            // The caret and selection are saved before the refill so SetBordestyle can put them
            // back.
            if (EditBoxProperties.EditBoxVisible)
            {
                EditBoxProperties.SelectionLength = EditBox.SelectionLength;
                EditBoxProperties.SelectionStart = EditBox.SelectionStart;
            }
            // Slot i shows table index vScroll.Value + i; with the scroll maximum set by
            // MoveControls the last slot never goes past index 199.
            for (int i = 0; i < LastRownNumber; i++)
            {
                //Выделенные столбцы
                VFixCells[i].Text = (vScroll.Value + i + 1).ToString();
                Cells[0, i].Text = NameList[vScroll.Value + i];
                Cells[1, i].Text = dispValue(vScroll.Value + i, false);
                Cells[2, i].Text = dispValue(vScroll.Value + i, true);
            }
            SetBordestyle();
        }

        //Выравнивание контроллов
        private void MoveControls()
        {
            // v is the vertical gap: the client height minus 30 px and (rows + 3) row heights,
            // shared among rows + 2 gaps. Example: height 455, row height 25 and 11 rows give (425
            // - 350) / 13 = 5.
            int v = (this.ClientRectangle.Height - 30 - (LastRownNumber + 3) * EditBox.Height) / (LastRownNumber + 2);
            //Головка таблицы
            HFixCells[0].Location = new Point(2, v);
            int i;
            for (i = 0; i < 4; i++)
            {
                // Each header width is its SubWidht fraction of (client width - 30).
                HFixCells[i].Width = (int)(SubWidht[i] * (this.ClientRectangle.Width-30));
                HFixCells[i].Height = EditBox.Height;
                // Each later header starts where the previous one ends, on the same line.
                if (i > 0) HFixCells[i].Location = new Point(HFixCells[i - 1].Location.X + HFixCells[i - 1].Width, HFixCells[i - 1].Location.Y);
            }
            //Вертикаьлный скроол и таблица
            for (i = 0; i < LastRownNumber; i++)
            {
                //Ячейки - заголовки столбцов
                VFixCells[i].Size = HFixCells[0].Size;
                // Row i sits at (i + 1) * H + (i + 2) * v, which is one gap below the row above;
                // with H 25 and v 5 the first row starts at 35, just below a header that ends at
                // 30.
                VFixCells[i].Location = new Point(HFixCells[0].Location.X, (i + 1) * EditBox.Height + (i + 1 + 1) * v);
                //Ячейки основной части окна
                //Наименование
                Cells[0, i].Size = HFixCells[1].Size;
                Cells[0, i].Location = new Point(HFixCells[1].Location.X, (i + 1) * EditBox.Height + (i + 1 + 1) * v);
                //Значения в драйве
                Cells[2, i].Size = HFixCells[2].Size;
                Cells[2, i].Location = new Point(HFixCells[2].Location.X, (i + 1) * EditBox.Height + (i + 1 + 1) * v);
                //Значения в приводе
                Cells[1, i].Size = HFixCells[3].Size;
                Cells[1, i].Location = new Point(HFixCells[3].Location.X, (i + 1) * EditBox.Height + (i + 1 + 1) * v);
            }
            int y;
            y = 0;
            // y is the top of the last visible row, or 0 if there are no rows; the scroll bar
            // spans from the header's bottom to the bottom of that row.
            if (LastRownNumber - 1 < VFixCells.Length && LastRownNumber - 1 > -1)
                y = VFixCells[LastRownNumber - 1].Location.Y;
            vScroll.Bounds = new Rectangle(this.ClientRectangle.Width - scrollsize, 
                HFixCells[0].Location.Y + HFixCells[0].Height, scrollsize, 
                y - (HFixCells[0].Location.Y + HFixCells[0].Height) + VFixCells[0].Height);
            // With the default LargeChange of 10 the highest reachable value is 209 - rows - 10 +
            // 1 = 200 - rows, so the last slot shows index 199.
            vScroll.Maximum = 199 + 10 - LastRownNumber;
            //Кнопки в самом низу экрана
            UpLoadButton.Size = new Size((int)((this.ClientRectangle.Width - scrollsize) / 3.5), EditBox.Height);
            DownLoadButton.Size = new Size(UpLoadButton.Size.Width, EditBox.Height);
            VersionButton.Size = new Size(UpLoadButton.Size.Width, EditBox.Height);
            Com_boBox.Size = new Size(UpLoadButton.Size.Width, EditBox.Height);

            SaveButton.Size = new Size((int)((this.ClientRectangle.Width - scrollsize) / 5.5), EditBox.Height);
            OpenButton.Size = new Size(SaveButton.Size.Width, EditBox.Height);
            BNew.Size = new Size(SaveButton.Size.Width, EditBox.Height);
            BMemory.Size = new Size(SaveButton.Size.Width, EditBox.Height);

            int delta;
            // delta is the equal gap left when two wide and two narrow buttons share the client
            // width: five gaps in each row.
            delta = (this.ClientRectangle.Width - 2 * UpLoadButton.Width - 2 * SaveButton.Width) / 5;
            
            // The first button row sits 10 px above the bottom edge; the combo box row sits
            // another 10 px above it.
            UpLoadButton.Location = new Point(delta, this.ClientRectangle.Height - UpLoadButton.Height - 10);
            DownLoadButton.Location = new Point(UpLoadButton.Location.X + UpLoadButton.Width + delta, UpLoadButton.Location.Y);
            OpenButton.Location = new Point(DownLoadButton.Location.X + DownLoadButton.Width + delta, DownLoadButton.Location.Y);
            BMemory.Location = new Point(OpenButton.Location.X + OpenButton.Width + delta, OpenButton.Location.Y);

            Com_boBox.Location = new Point(delta, UpLoadButton.Location.Y-Com_boBox.Height-10);
            VersionButton.Location = new Point(UpLoadButton.Location.X + UpLoadButton.Width + delta, Com_boBox.Location.Y);
            SaveButton.Location = new Point(VersionButton.Location.X + VersionButton.Width + delta, VersionButton.Location.Y);
            BNew.Location = new Point(SaveButton.Location.X + SaveButton.Width + delta, SaveButton.Location.Y);

            // Cells may have moved or been added, so their texts and borders are refreshed.
            vScroll_ValueChanged(VScroll, new EventArgs());

            this.Invalidate();
            // The selected RAM cell gets focus only when its row is visible in the current window.
            if (CurrentRown - vScroll.Value > -1 && CurrentRown - vScroll.Value < LastRownNumber)
                Cells[2, CurrentRown - vScroll.Value].Focus();
        }

        //Освновная процедура для расчета ширины таблицы
        private void HFixLabelSet(object sender)
        {
            // The header's Name holds its column number 0..3.
            int column = System.Convert.ToInt32(((VELRETORColumnHeader)sender).Name);
            // The last column cannot be resized by dragging; it gets its old width back and
            // nothing else moves.
            if (column != 3)
            {
                //Расчет приращения ширины текущей колонки (в процентах от ширины свободного места),
                //относительно изменения ширины текущей колонки
                double nan = ((double)OriginalWidth - (double)((VELRETORColumnHeader)sender).Width) / (double)(this.ClientRectangle.Width-25);
                //Корректировка ширины колонки
                SubWidht[column] -= nan;
                // The removed share is split evenly among the columns to the right; in the
                // example, column 1 drops by 0.1 and columns 2 and 3 gain 0.05 each, so the sum
                // stays 1.0.
                nan /= (3 - column);
                for (int i = column + 1; i < 4; i++)
                {
                    SubWidht[i] += nan;
                }
                MoveControls();
            }
            else
            {
                ((VELRETORColumnHeader)sender).Width = OriginalWidth;
            }
        }
        //Запись в привод
        private void DownLoadButton_Click(object sender, EventArgs e)
        {
            // All 200 entries, including the checksum at index 199, are sent; Burn then re-reads
            // the drive and compares, and the display is refreshed at the end.
            SendDataToDrive(0, ParamTableLength);
            Burn();
            vScroll_ValueChanged(VScroll, new EventArgs());
        }
        private void SendDataToDrive(int From, int To)
        {
            // The exchange runs only when the port is closed, so it cannot overlap with a timer
            // probe.
            if (serialPort1.IsOpen == false)
            {
                try
                {
                    serialPort1.Open();
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    string str = "";
                    // The command line is a hex 01 character, "DW" and a hex 0D character;
                    // WaitForHandshake expects the reply to start with 'D'.
                    str += Convert.ToChar(int.Parse("01", NumberStyles.HexNumber)).ToString();
                    str += "D";
                    str += "W";
                    str += Convert.ToChar(int.Parse("0D", System.Globalization.NumberStyles.HexNumber)).ToString();
                    serialPort1.WriteLine(str);
                    if (WaitForHandshake(str))
                    {
                        this.progressBar1.Visible = true;
                        this.progressBar1.Size = DownLoadButton.Size;
                        this.progressBar1.Location = DownLoadButton.Location;
                        for (int i = From; i < To; i++)
                        {
                            // Example: with From 0 and To 200, index 50 sets the bar to 25.
                            progressBar1.Value = 100 * i / (To - From);
                            // Each line is "P", a four-digit index, a space, eight hex digits and
                            // a trailing space; for index 12 the line starts with "P0012 ".
                            str = "P" + i.ToString().PadLeft(4, '0') + " ";
                            switch (TypeList[i])
                            {
                                case DataType.Float:
                                    FloatConverterParam floatconvert = new FloatConverterParam();
                                    floatconvert.fVal = RamParamTable[i].sval;
                                    // Each of the four bytes is written as two hex digits in
                                    // First..Fourth order; a byte of 10 is formatted as "A" and
                                    // padded to "0A".
                                    str += String.Format("{0:X}", floatconvert.First).PadLeft(2, '0');
                                    str += String.Format("{0:X}", floatconvert.Second).PadLeft(2, '0');
                                    str += String.Format("{0:X}", floatconvert.Third).PadLeft(2, '0');
                                    str += String.Format("{0:X}", floatconvert.Fourth).PadLeft(2, '0');
                                    break;
                                case DataType.UInt32:
                                    UintConverterParam uintconvert = new UintConverterParam();
                                    uintconvert.uVal = RamParamTable[i].uval;
                                    str += String.Format("{0:X}", uintconvert.First).PadLeft(2, '0');
                                    str += String.Format("{0:X}", uintconvert.Second).PadLeft(2, '0');
                                    str += String.Format("{0:X}", uintconvert.Third).PadLeft(2, '0');
                                    str += String.Format("{0:X}", uintconvert.Fourth).PadLeft(2, '0');
                                    break;
                                case DataType.Int32:
                                    IntConverterParam intconvert = new IntConverterParam();
                                    intconvert.iVal = RamParamTable[i].ival;
                                    str += String.Format("{0:X}", intconvert.First).PadLeft(2, '0');
                                    str += String.Format("{0:X}", intconvert.Second).PadLeft(2, '0');
                                    str += String.Format("{0:X}", intconvert.Third).PadLeft(2, '0');
                                    str += String.Format("{0:X}", intconvert.Fourth).PadLeft(2, '0');
                                    break;
                            }
                            str += " ";
                            serialPort1.WriteLine(str);
                        }
                        // The two-character sequence of hex 02 and 00 closes the transfer.
                        str = "";
                        str += Convert.ToChar(int.Parse("02", System.Globalization.NumberStyles.HexNumber)).ToString();
                        str += Convert.ToChar(int.Parse("00", System.Globalization.NumberStyles.HexNumber)).ToString();
                        serialPort1.WriteLine(str);
                    }
                    else
                    {
                        VELRETORMessageBox.Show(this, "Handshake error", ResourceDirectory.ErrorText);
                    }
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                }
            }
            // The port is closed and the progress bar hidden on every path, including after an
            // error.
            if (serialPort1.IsOpen)
                serialPort1.Close();
            this.progressBar1.Visible = false;
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Saving writes one header line and then one line per table index.
            this.saveFileDialog1.Filter = ResourceDirectory.FilesFilterSpf;
            if (this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (saveFileDialog1.FileName != null)
                {
                    string name = saveFileDialog1.FileName;
                    // ".spf" is appended unless the name already ends with it, in any letter case.
                    if (name.Length < 4 || name.Substring(name.Length - 4).ToLower() != ".spf")
                        name = name + ".spf";
                    try
                    {
                        // Existence is checked before the file is overwritten, so the event below
                        // can tell a new file from a modified one.
                        bool isFileExists = new FileInfo(name).Exists;
                        using (StreamWriter stFile = new StreamWriter(name, false, Config.EncodingDefault, 512))
                        {
                            // LoadButton_Click skips this first line without checking its content.
                            stFile.WriteLine("NoMoly");
                            for (int i = 0; i < ParamTableLength; i++)
                            {
                                // Each line reads "N<index> P1 <value> P2  0"; example: "N5 P1 300
                                // P2  0".
                                string str = "N" + i.ToString() + " ";
                                switch (TypeList[i])
                                {
                                    case DataType.Float:
                                        str += "P1 " + String.Format("{0: F4}", RamParamTable[i].sval.ToString()) + " P2  0";
                                        break;
                                    case DataType.UInt32:
                                        str += "P1 " + RamParamTable[i].uval.ToString() + " P2  0";
                                        break;
                                    case DataType.Int32:
                                        str += "P1 " + RamParamTable[i].ival.ToString() + " P2  0";
                                        break;
                                }
                                stFile.WriteLine(str);
                            }
                        }
                        // Raised only after the writer is closed by the using block.
                        VELRETOREventClass.EventFileModifiedFire(name, isFileExists);
                    }
                    catch (Exception ex)
                    {
                        VELRETORMessageBox.Show(this, ex.Message);
                    }
                }
            }
        }

        private void LoadButton_Click(object sender, EventArgs e)
        {
            // The file is read line by line in table order; a parse failure stops reading and
            // keeps the entries already read.
            this.openFileDialog1.Filter = ResourceDirectory.FilesFilterSpf;
            openFileDialog1.FileName = "";
            if (this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialog1.FileName != null)
                {
                    using (StreamReader stFile = new StreamReader(this.openFileDialog1.FileName, Config.EncodingDefault, true, 512))
                    {
                        // Skips the header line written by SaveButton_Click.
                        stFile.ReadLine();
                        try
                        {
                            int addr = 0;
                            // The table index is the line's position, not its "N" number; example:
                            // "N5 P1 300 P2  0" splits on single spaces into six parts and buf[2]
                            // is "300".
                            while (!stFile.EndOfStream)
                            {
                                string[] buf = stFile.ReadLine().Split(' ');
                                Par bufpar = new Par();
                                // Each value is parsed with the type learned from the default
                                // file, using the current culture's number format.
                                switch (TypeList[addr])
                                {
                                    case DataType.Float:
                                        bufpar.sval = float.Parse(buf[2]);
                                        break;
                                    case DataType.UInt32:
                                        bufpar.uval = uint.Parse(buf[2]);
                                        break;
                                    case DataType.Int32:
                                        bufpar.ival = int.Parse(buf[2]);
                                        break;
                                }
                                RamParamTable[addr] = bufpar;
                                addr++;
                            }
                        }
                        catch (Exception ex)
                        {
                            VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                        }
                    }
                }
                // After a successful dialog the checksum is recomputed and the display refreshed,
                // even if reading stopped early.
                CalcRamparamTable200();
                vScroll_ValueChanged(VScroll, new EventArgs());
            }
        }

        /// <summary>
        /// Reads the drive's table and makes it the editable RAM table, entry by entry.
        /// </summary>
        private void UpLoadButton_Click(object sender, EventArgs e)
        {
            // If the upload stops on a short line, FlashParamTable was reset to a new table, and
            // that is what gets copied; on other failures the previous Flash values are copied.
            UploadFromDrive();
            for (int i = 0; i < ParamTableLength;i++)
                RamParamTable[i] = FlashParamTable[i];
            // The checksum entry is recomputed after the copy, so it reflects the copied values.
            CalcRamparamTable200();
            vScroll_ValueChanged(VScroll, new EventArgs());
        }

        /// <summary>
        /// The command line is a hex 01 character, "UP" and a hex 0D character; the handshake
        /// expects the reply to start with 'U'.
        /// </summary>
        private void UploadFromDrive()
        {
            if (serialPort1.IsOpen == false)
            {
                try
                {
                    serialPort1.Open();
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    string str = "";
                    str += Convert.ToChar(int.Parse("01", NumberStyles.HexNumber)).ToString();
                    str += "U";
                    str += "P";
                    str += Convert.ToChar(int.Parse("0D", NumberStyles.HexNumber)).ToString();
                    serialPort1.WriteLine(str);
                    
                    if (WaitForHandshake(str))
                    {
                        this.progressBar1.Visible = true;
                        this.progressBar1.Size = UpLoadButton.Size;
                        this.progressBar1.Location = UpLoadButton.Location;
                        // One reply line per index is read in table order, each with the 4000 ms
                        // timeout set by WaitForHandshake; a timeout throws and ends in the outer
                        // catch.
                        for (int i = 0; i < ParamTableLength; i++)
                        {
                            progressBar1.Value = (100 * i) / ParamTableLength;
                            str = serialPort1.ReadLine();
                            // A usable line has at least 9 characters, and its first eight are
                            // four hex byte pairs in First..Fourth order.
                            if (str.Length > 8)
                            {
                                Par buf = new Par();
                                switch (TypeList[i])
                                {
                                    case DataType.Float:
                                        FloatConverterParam floatconvert = new FloatConverterParam();
                                        // HexToByte turns an invalid pair into 0 instead of
                                        // failing.
                                        floatconvert.First = HexToByte(str.Substring(0, 2));
                                        floatconvert.Second = HexToByte(str.Substring(2, 2));
                                        floatconvert.Third = HexToByte(str.Substring(4, 2));
                                        floatconvert.Fourth = HexToByte(str.Substring(6, 2));
                                        buf.sval = floatconvert.fVal;
                                        break;
                                    case DataType.UInt32:
                                        UintConverterParam uintconvert = new UintConverterParam();
                                        uintconvert.First = HexToByte(str.Substring(0, 2));
                                        uintconvert.Second = HexToByte(str.Substring(2, 2));
                                        uintconvert.Third = HexToByte(str.Substring(4, 2));
                                        uintconvert.Fourth = HexToByte(str.Substring(6, 2));
                                        buf.uval = uintconvert.uVal;
                                        break;
                                    case DataType.Int32:
                                        IntConverterParam intconvert = new IntConverterParam();
                                        intconvert.First = HexToByte(str.Substring(0, 2));
                                        intconvert.Second = HexToByte(str.Substring(2, 2));
                                        intconvert.Third = HexToByte(str.Substring(4, 2));
                                        intconvert.Fourth = HexToByte(str.Substring(6, 2));
                                        buf.ival = intconvert.iVal;
                                        break;
                                }
                                FlashParamTable[i] = buf;
                            }
                            else
                            {
                                VELRETORMessageBox.Show(this, "Parameter reading error", ResourceDirectory.ErrorText);
                                // A short line discards everything read so far by replacing
                                // FlashParamTable with a new table, then stops the loop.
                                FlashParamTable = new DriveParamTable(ParamTableLength);
                                break;
                            }
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(this, "Handshake error", ResourceDirectory.ErrorText);
                    }
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                }

            }
            if (serialPort1.IsOpen)
                serialPort1.Close();
            this.progressBar1.Visible = false;
        }

        /// <summary>
        /// Reads one line and compares its first character with the second character of the
        /// command; example: after "\x01DW\r" the reply must start with 'D'.
        /// </summary>
        private bool WaitForHandshake(string line)
        {
            bool ret = false;
            // This 4000 ms timeout stays on the port for the reads that follow in the same
            // exchange.
            serialPort1.ReadTimeout = 4000;
            try
            {
                string txbuf = serialPort1.ReadLine();
                // An empty reply or a read timeout both give false.
                if ((txbuf != "") && (txbuf[0] == line[1]))
                {
                    ret = true;
                }
            }
            catch
            {
                ret = false;
            }
            if (ret)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Formats entry i from the RAM table when Ram is true and from the Flash table otherwise,
        /// according to its type in TypeList.
        /// </summary>
        private string dispValue(int i, bool Ram)
        {
            string str = "";
            try
            {
                switch (TypeList[i])
                {
                    case DataType.Float:
                        if (Ram) str = String.Format("{0: F6}", RamParamTable[i].sval.ToString());
                        else str = String.Format("{0: F6}", FlashParamTable[i].sval.ToString());
                        break;
                    case DataType.UInt32:
                        if (Ram) str = RamParamTable[i].uval.ToString();
                        else str = FlashParamTable[i].uval.ToString();
                        break;
                    case DataType.Int32:
                        if (Ram) str = RamParamTable[i].ival.ToString();
                        else str = FlashParamTable[i].ival.ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
            }
            // Commas become dots, so a culture with a comma decimal separator shows "1,5" as
            // "1.5", matching what SetRamParamTableValue accepts.
            str = str.Replace(",", ".");
            return str;
        }
       
        /// <summary>
        /// Commits EditBox into the selected entry and closes the editor; on a parse error the cell
        /// keeps its old text, but the editor is closed anyway.
        /// </summary>
        private void SetNewValue()
        {
            //----------------------------------------------------------------------------------------------
            // Эта функция управляет изменением значения текущей ячейки
            //----------------------------------------------------------------------------------------------
            if (SetRamParamTableValue(CurrentRown))
            {
                // The cell is updated only when the edited row is still visible; otherwise the
                // new value shows once the row scrolls back into view.
                int curvalue = CurrentRown - vScroll.Value;
                if (curvalue > -1 && curvalue < LastRownNumber) Cells[2, curvalue].Text = EditBox.Text;
            }
            // The checksum is recomputed even when parsing failed.
            CalcRamparamTable200();
            EditBox.Visible = false;
            EditBoxProperties.EditBoxVisible = false;
            EditBoxProperties.SelectionLength = 0;
            EditBoxProperties.SelectionStart = 0;
        }

        /// <summary>
        /// Sums the 32-bit value of each of entries 0..198 (First + 256 * Second + 65536 * Third +
        /// 16777216 * Fourth) starting from 5, and stores the sum modulo 255 in the last entry as
        /// UInt32.
        /// </summary>
        private void CalcRamparamTable200()
        {
            // Example: if every entry is zero except one whose First byte is 16, the sum is 5 + 16
            // = 21 and entry 199 becomes 21; 199 values below 2^32 cannot overflow a ulong.
            ulong sum = 0x05;
            for (int i = 0; i < ParamTableLength - 1; i++)
            {
                if (TypeList[i] == DataType.Int32)
                {
                    IntConverterParam intconvert = new IntConverterParam();
                    intconvert.iVal = RamParamTable[i].ival;
                    sum += (ulong)Convert.ToInt16(intconvert.First) + (ulong)(256 * Convert.ToInt16(intconvert.Second)) + (ulong)(65536 * Convert.ToInt16(intconvert.Third)) + (ulong)(16777216L * Convert.ToInt16(intconvert.Fourth));
                }
                if (TypeList[i] == DataType.UInt32)
                {
                    UintConverterParam uintconvert = new UintConverterParam();
                    uintconvert.uVal = RamParamTable[i].uval;
                    sum += (ulong)Convert.ToInt16(uintconvert.First) + (ulong)(256 * Convert.ToInt16(uintconvert.Second)) + (ulong)(65536 * Convert.ToInt16(uintconvert.Third)) + (ulong)(16777216L * Convert.ToInt16(uintconvert.Fourth));
                }
                if (TypeList[i] == DataType.Float)
                {
                    FloatConverterParam floatconvert = new FloatConverterParam();
                    floatconvert.fVal = RamParamTable[i].sval;
                    sum += (ulong)Convert.ToInt16(floatconvert.First) + (ulong)(256 * Convert.ToInt16(floatconvert.Second)) + (ulong)(65536 * Convert.ToInt16(floatconvert.Third)) + (ulong)(16777216L * Convert.ToInt16(floatconvert.Fourth));
                }
            }
            Par a = new Par();
            // The stored checksum always lies between 0 and 254.
            a.uval = (uint)((ulong)sum % 255ul);
            RamParamTable[ParamTableLength - 1] = a;
        }

        /// <summary>
        /// Parses EditBox into entry Paramnumber according to its type; returns false and leaves
        /// the entry unchanged if the conversion throws for a bad format or an out-of-range value.
        /// </summary>
        private bool SetRamParamTableValue(int Paramnumber)
        {
            bool ret = false;
            try
            {
                // Commas are turned into dots, so both separators are accepted for floats; the
                // corrected text is also what SetNewValue puts into the cell.
                EditBox.Text = EditBox.Text.Replace(",", ".");
                Par Buf = new Par();

                if (TypeList[Paramnumber] == DataType.Int32) Buf.ival = Convert.ToInt32(EditBox.Text);
                if (TypeList[Paramnumber] == DataType.UInt32) Buf.uval = Convert.ToUInt32(EditBox.Text);
                if (TypeList[Paramnumber] == DataType.Float)
                {
                    NumberFormatInfo format = new NumberFormatInfo();
                    format.NumberDecimalSeparator = ".";
                    format.NumberGroupSeparator = "'";
                    format.NumberGroupSizes = new int[] { 3 };
                    Buf.sval = Convert.ToSingle(EditBox.Text, format);
                }
                RamParamTable[Paramnumber] = Buf;
                ret = true;
            }
            catch
            {
                VELRETORMessageBox.Show(this, "Incorrect value");
            }
            return ret;
        }

        /// <summary>
        /// Marks the selected row's RAM cell with a lowered border and no tab stop, and gives every
        /// other visible RAM cell a single border and a tab stop.
        /// </summary>
        private void SetBordestyle()
        {
            for (int i = 0; i < LastRownNumber; i++)
            {
                if (vScroll.Value + i != CurrentRown)
                {
                    Cells[2, i].Focus();
                    Cells[2, i].Invalidate();
                    Cells[2, i].Refresh();
                    Cells[2, i].TabStop = true;
                    Cells[2, i].TabIndex = 0;
                    Cells[2, i].BorderStyle = VELRETORLabel.tBorderStyle.Single;
                    // While an edit is open, EditBox follows the selected row and gets its saved
                    // selection back; it is hidden when that row has scrolled out of the window.
                    if (EditBoxProperties.EditBoxVisible)
                    {
                        if (CurrentRown - vScroll.Value > -1 & CurrentRown - vScroll.Value < LastRownNumber)
                        {
                            EditBox.Location = Cells[2, CurrentRown - vScroll.Value].Location;
                            EditBox.Visible = true;
                            EditBox.SelectionStart = EditBoxProperties.SelectionStart;
                            EditBox.SelectionLength = EditBoxProperties.SelectionLength;
                            EditBox.Focus();
                        }
                        else EditBox.Visible = false;
                    }
                }
                else
                {
                    Cells[2, i].BorderStyle = VELRETORLabel.tBorderStyle.Lowered;
                    Cells[2, i].TabStop = false;
                }
            }
        }
        //Конвертер string в byte
        public static byte HexToByte(string hexString)
        {
            try
            {
                return byte.Parse(hexString, NumberStyles.HexNumber);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Sends a hex 01 character, "PF" and a hex 0D character; after a matching handshake echo
        /// starting with 'P' it sends the 02/00 terminator.
        /// </summary>
        private void Burn()
        {
           if (serialPort1.IsOpen == false)
            {
                try
                {
                    serialPort1.Open();
                    string str = "";
                    str += Convert.ToChar(int.Parse("01", NumberStyles.HexNumber)).ToString();
                    str += "P";
                    str += "F";
                    str += Convert.ToChar(int.Parse("0D", NumberStyles.HexNumber)).ToString();
                    serialPort1.WriteLine(str);
                    if (WaitForHandshake(str))
                    {
                        str = "";
                        str += Convert.ToChar(int.Parse("02", NumberStyles.HexNumber)).ToString();
                        str += Convert.ToChar(int.Parse("00", NumberStyles.HexNumber)).ToString();
                        serialPort1.WriteLine(str);
                    }
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                }
                if (serialPort1.IsOpen)
                    serialPort1.Close();
                // After a 500 ms pause the Flash table is read back and compared with RAM; this
                // happens even when the handshake failed, so a failed burn shows as a mismatch.
                Thread.Sleep(500);
                UploadFromDrive();
                //Проверка успешности действия
                if (!CheckParamTables())
                {
                    VELRETORMessageBox.Show(this, "Burn failed", ResourceDirectory.ErrorText);
                }
                // Refreshes the drive column with the values just read back.
                vScroll_ValueChanged(VScroll, new EventArgs());
            }

       }

        //Проверка таблиц RAM и Flash
        private bool CheckParamTables()
        {
            // Starts true and is cleared by any mismatch; the loop runs over all 200 entries, the
            // checksum entry included.
            bool ret = true;
            for (int i = 0; i < ParamTableLength; i++)
            {
                switch (TypeList[i])
                {
                    case DataType.Float:
                        // Float entries compare the Ram sval against the Flash sval; the
                        // result is true only when every row matches, and Burn shows its message
                        // when this returns false.
                        if (RamParamTable[i].sval == FlashParamTable[i].sval) continue;
                        else ret = false;
                        break;
                    case DataType.Int32:
                        if (RamParamTable[i].ival == FlashParamTable[i].ival) continue;
                        else ret = false;
                        break;
                    case DataType.UInt32:
                        if (RamParamTable[i].ival == FlashParamTable[i].uval) continue;
                        else ret = false;
                        break;
                }
            }
            return ret;
        }

        //Com-port
        private void Com_boBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text, for example "COM3", becomes the port name, and the index is saved to
            // the registry.
            serialPort1.PortName = Com_boBox.SelectedItem.ToString();
            SetComport(Com_boBox.SelectedIndex);
            // The caption shows the port and line settings that the next exchange will use.
            this.Text = Caption + @" Serial: " + serialPort1.PortName + " " + serialPort1.BaudRate + " " + serialPort1.DataBits + "/" + serialPort1.StopBits + " Par:" + serialPort1.Parity + " Handshake:" + serialPort1.Handshake;
            // Restarts probing, which also resumes it after an earlier port error stopped the
            // timer.
            TimerEnabled = true;

        }

        //Версия
        private void GetVersion()
        {
            if (serialPort1.IsOpen == false)
            {
                string str = "";
                try
                {
                    serialPort1.Open();
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    str = "";
                    str += Convert.ToChar(int.Parse("01", NumberStyles.HexNumber)).ToString();
                    str += "V";
                    str += "R";
                    str += Convert.ToChar(int.Parse("0D", NumberStyles.HexNumber)).ToString();
                    serialPort1.WriteLine(str);

                    if (WaitForHandshake(str))
                    {
                        string strout = "";
                        str = "";
                        // ReadLine strips only the newline, so the end line is exactly those two
                        // characters; each read uses the 4000 ms timeout, and a timeout ends in
                        // the catch with an error message.
                        while (str != "\x00" + "\x0D")
                        {
                            strout += str;
                            // A newline is added after each collected line except the empty
                            // starting value.
                            if (str != "") strout += "\n";
                            str = serialPort1.ReadLine();
                        }
                        VELRETORMessageBox.Show(this, strout, "Version", VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Asterisk, VELRETORMessageBoxDefaultButton.Button1);
                    }
                    else
                    {
                        VELRETORMessageBox.Show(this, "Handshake error", ResourceDirectory.ErrorText);
                    }
                }
                catch (Exception ex)
                {
                    VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                }
            }
            if (serialPort1.IsOpen) serialPort1.Close();
        }

        //Подпрограммы для работы с реестром
        //Записать в реестр имя файла
        public void SetFilename(string filename)
        {
            // Stores the default file path as value "Molyfile" under the "Drive" subkey of
            // Config.RegistryPathName; Load reads it back through GetFilename.
            try
            {
                RegistryKey rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                rk = rk.CreateSubKey("Drive");
                rk.OpenSubKey("Drive", true);
                rk.SetValue("Molyfile", filename);
				if (rk != null) rk.Close();
                WinCEAPI.RegistrySave(2147483650u);
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
            }
        }
        //Удалить из реестра имя файла
        public void DelFilename()
        {
            try
            {
                RegistryKey rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                rk = rk.CreateSubKey("Drive");
                rk.OpenSubKey("Drive", true);
                // Deleting a value that does not exist throws, which is shown as an error message.
                rk.DeleteValue("Molyfile");
                if (rk != null) rk.Close();
                WinCEAPI.RegistrySave(2147483650u);
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
            }
        }
        //Загрузить из реестра имя файла
        public string GetFilename()
        {
            // Returns the stored path, or an empty string when the value is missing, since
            // ToString on the null result throws and the catch handles it.
            string str = "";
            try
            {
                RegistryKey rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                rk = rk.CreateSubKey("Drive");
                rk.OpenSubKey("Drive", true);
                str = rk.GetValue("Molyfile").ToString();
                if (rk != null) rk.Close();
            }
            catch
            {
                str = "";
            }
            return str;
        }

        //Подпрограммы для работы с реестром
        //Записать в реестр номер Com-порта
        public void SetComport(int Comport)
        {
            try
            {
                RegistryKey rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                rk = rk.CreateSubKey("Drive");
                rk.OpenSubKey("Drive", true);
                // Stores the combo box index, which equals the COM port number.
                rk.SetValue("ComPort", Comport);
                if (rk != null) rk.Close();
                WinCEAPI.RegistrySave(2147483650u);
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
            }
        }
        //Загрузить из реестра номер Com-порта
        public int GetComport()
        {
            // A missing "ComPort" value converts to 0; only a registry error shows a message and
            // returns -1.
            int ret = -1;
            try
            {
                RegistryKey rk = Config.RkeyMain.CreateSubKey(Config.RegistryPathName);
                rk.OpenSubKey(Config.RegistryPathName, true);
                rk = rk.CreateSubKey("Drive");
                rk.OpenSubKey("Drive", true);
                ret = Convert.ToInt32(rk.GetValue("ComPort"));
                if (rk != null) rk.Close();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                ret = -1;
            }
            return ret;
        }

        //Кнопка отображения версии
        private void VersionButton_Click(object sender, EventArgs e)
        {
            GetVersion();
        }

        //Кнопка отображения окна Menory
        private void BMemory_Click(object sender, EventArgs e)
        {
            // A new memory window is created on each click and centered on the screen.
            MemWindow = new VELRETORFormDriveMem(this);
            MemWindow.Location = DisplayScreen.MiddlePoint(MemWindow.Size);
            MemWindow.ShowWindow();
        }

        /// <summary>
        /// Reads one line from the drive for a six-character Code; returns an empty string when the
        /// code length is wrong, there is no connection, the handshake fails or the port throws.
        /// </summary>
        public string ReadMem(string Code, bool DoubleWord)
        {
            string res = "";
            if (Code.Length == 6)
            {
                if (this.Bell)
                {
                    if (serialPort1.IsOpen == false)
                    {
                        try
                        {
                            serialPort1.Open();
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            string str = "";
                            str += Convert.ToChar(int.Parse("01", NumberStyles.HexNumber)).ToString();
                            // The second command character is "2" for a double word and "1"
                            // otherwise, so the handshake echo must start with that digit.
                            if (DoubleWord)
                            {
                                str += "2";
                            }
                            else
                            {
                                str += "1";
                            }
                            str += "W";
                            str += Convert.ToChar(int.Parse("0D", NumberStyles.HexNumber)).ToString();
                            serialPort1.WriteLine(str);
                            if (WaitForHandshake(str))
                            {
                                // The code is sent as "M" followed by the six characters, and the
                                // single reply line is returned without its newline.
                                serialPort1.WriteLine("M" + Code);
                                res = serialPort1.ReadLine();
                            }
                            else
                            {
                                VELRETORMessageBox.Show(this, "Handshake error", ResourceDirectory.ErrorText);
                            }
                        }
                        catch (Exception ex)
                        {
                            VELRETORMessageBox.Show(this, ex.Message, ResourceDirectory.ErrorText);
                        }
                    }
                    if (serialPort1.IsOpen)
                        serialPort1.Close();
                }
                else
                {
                    VELRETORMessageBox.Show(this, "No connect", ResourceDirectory.ErrorText);
                }
            }
            else
            {
                VELRETORMessageBox.Show(this, "Invalid code: " + Code, ResourceDirectory.ErrorText);
            }
            return res;
        }
    }
}
