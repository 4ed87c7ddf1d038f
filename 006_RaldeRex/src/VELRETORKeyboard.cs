/*
 * Provides an editor control with nine Ax image slots in a 3x3 grid and twenty Spec image slots,
 * each shown in a BmpSize square. The user selects a slot by clicking, fills it from a BMP file by
 * double-clicking or with Load, and resets it with Delete or Del. SetControlLocation builds the
 * placeholder bitmaps on its first call and places every slot rectangle from the scroll value;
 * OnPaint draws from those buffers, and the hit tests read the mouse position stored by MouseMove.
 * Save and Open stream the slots with their Default/External type, and Compile writes the External
 * slots as BMP files beside a .plc path.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using TelmeDor;
using CalraDor;

namespace RaldeRex {
	public partial class VELRETORKeyboard : PlcAddins {
		/// <summary>
		/// Height of each of the two button rows; the slot grid starts below both rows (2 * 32 + 10
		/// pixels under BSavePicture).
		/// </summary>
		int buttonHeight = 32;
		/// <summary>
		/// Width of the vertical scroll bar; OnResize keeps the buttons clear of it.
		/// </summary>
		int scrollsize = 18;

		/// <summary>
		/// When no callback is set, EditDisabled reports true and every edit action is ignored.
		/// </summary>
		PlcMessageView.ClassCallback CallBack;
		/// <summary>
		/// Index of the selected Ax slot, or -1 when none is selected. OnClick sets it to -1
		/// whenever a Spec slot is picked, so at most one of the two groups has a selection.
		/// </summary>
		int LastAxSelected = -1;
		int LastSpecSelected = -1;
		Pen selectPen = new Pen(VELRETORColors.ErrorColor, 2);

		Size ControlSize = new Size(1, 1);

		/// <summary>
		/// Last pointer position from MouseMove; the click and double-click handlers test these
		/// against the slot rectangles, because EventArgs carries no position.
		/// </summary>
		int MousePositionX;
		int MousePositionY;

		/// <summary>
		/// Edge length of every slot in pixels. At 40 the empty-slot images come from resources;
		/// any other size gets a generated framed square. Open can replace this value with the size
		/// stored in the file.
		/// </summary>
		int BmpSize = 40;

		/// <summary>
		/// Parallel per-slot arrays, indexed by slot number: 9 Ax slots and 20 Spec slots. Each
		/// slot has a drawing surface, a bitmap with its type, and a screen rectangle.
		/// </summary>
		Graphics[] AxgraphicsBuffer = new Graphics[9];
		sVELRETORBitmap[] AxbitmapBuffer = new sVELRETORBitmap[9];
		Rectangle[] AxRectangle = new Rectangle[9];
		Graphics[] SpecgraphicsBuffer = new Graphics[20];
		sVELRETORBitmap[] SpecbitmapBuffer = new sVELRETORBitmap[20];
		Rectangle[] SpecRectangle = new Rectangle[20];

		/// <summary>
		/// Any assignment, true or false, raises the modify event; the value itself is not stored.
		/// </summary>
		bool Modified {
			set {
				EventmodifyFire();
			}
		}

		/// <summary>
		/// True while there is no callback, otherwise whatever the callback returns; OnClick,
		/// OnDoubleClick, Del and Load consult it.
		/// </summary>
		public bool EditDisabled {
			get {
				if (CallBack == null) {
					return true;
				} else {
					return CallBack() == true;
				}
			}
			set {
				SetEditDisabled(value);
			}
		}

		/// <summary>
		/// Default marks a slot holding the empty placeholder, External one holding a user image.
		/// Save writes only a tag for Default, and Compile deletes the slot's file for Default.
		/// </summary>
		enum enumBMP {
			Default,
			External
		}

		/// <summary>
		/// Stored by value inside arrays, so the code changes fields through the array element
		/// (AxbitmapBuffer[i].BMP = ...) and not through a copy.
		/// </summary>
		struct sVELRETORBitmap {
			public enumBMP Type;
			public Bitmap BMP;
		}

		public VELRETORKeyboard() {
			InitializeComponent();
			BSavePicture.Text = MSG_Language.BSavePicture;
			BExport.Text = MSG_Language.BExportPicture;
			BLoad.Text = MSG_Language.BLoadPicture;
			BDel.Text = MSG_Language.BDelPicture;
			selectPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
			this.MouseMove += new MouseEventHandler(VELRETORKeyboard_MouseMove);
			// 6 * 40 + 50 = 290 wide and 7 * 40 + 80 = 360 high at the default BmpSize;
			// SetFatherForm applies the same size again.
			this.Size = new Size((6 * BmpSize) + 50, (7 * BmpSize) + (80));
			SetControlLocation();
		}

		void VELRETORKeyboard_MouseMove(object sender, MouseEventArgs e) {
			MousePositionX = e.X;
			MousePositionY = e.Y;
		}

		/// <summary>
		/// Creates each slot bitmap only while it is still null, so later calls just move the
		/// rectangles. Every scroll unit shifts the buttons and slots up by 5 pixels.
		/// </summary>
		void SetControlLocation() {
			this.SuspendLayout();
			Pen framePen = new Pen(System.Drawing.SystemColors.ControlDarkDark);
			// Horizontal offset of the Ax grid: (160 + 30 - 120 - 20) / 2 = 25 at BmpSize 40. The
			// three columns then start at x = 35, 85 and 135.
			int InitPos = ((4 * BmpSize) + 30 - (3 * BmpSize) - 20) / 2;
			BSavePicture.Location = new Point(3, 3 - (vScrollBar1.Value * 5));
			BExport.Location = new Point(BSavePicture.Width + 6, 3 - (vScrollBar1.Value * 5));
			BDel.Location = new Point(BSavePicture.Width + 6, 3 + buttonHeight + 3 - (vScrollBar1.Value * 5));
			BLoad.Location = new Point(3, 3 + buttonHeight + 3 - (vScrollBar1.Value * 5));
			for (int i = 0; i < AxRectangle.Length; i++) {
				int x = i % 3;
				int y = i / 3;
				if (AxbitmapBuffer[i].BMP == null) {
					AxRectangle[i] = new Rectangle();
					if (40 == BmpSize) {
						AxbitmapBuffer[i].BMP = new Bitmap(MSG_Language.BmpAxisLeer);
					} else {
						AxbitmapBuffer[i].BMP = new Bitmap(BmpSize, BmpSize);
					}
					AxgraphicsBuffer[i] = Graphics.FromImage(AxbitmapBuffer[i].BMP);
					if (40 != BmpSize) {
						AxgraphicsBuffer[i].FillRectangle(new SolidBrush(VELRETORColors.ActiveBackColor), 0, 0, BmpSize, BmpSize);
						AxgraphicsBuffer[i].DrawRectangle(framePen, new Rectangle(0, 0, BmpSize - 1, BmpSize - 1));
					}
				}
				// With no scrolling BSavePicture sits at y = 3, so the Ax rows land at y = 77, 127
				// and 177 (3 + 64 + 10 + row * 50).
				AxRectangle[i].Location = new Point(InitPos + 10 + (x * (BmpSize + 10)), BSavePicture.Location.Y + buttonHeight * 2 + 10 + (y * (BmpSize + 10)));
				AxRectangle[i].Size = new Size(BmpSize, BmpSize);
				Invalidate(AxRectangle[i]);
			}
			// Spec slots 0-7 form a 4x2 block under the Ax grid. Slots 8-19 form two columns of
			// six to the right: slot 8 gives x = 4, y = -3, and slot 19 gives x = 5, y = 2.
			for (int i = 0; i < SpecRectangle.Length; i++) {
				int x = i % 4;
				int y = i / 4;
				// The negative row offset makes slots 8-19 start level with the top Ax row. For
				// slot 8: 177 + 40 + 10 - 150 = 77.
				if (i > 7) {
					x = (i - 8) / 6 + 4;
					y = (((i - 8) % 6) - 3);
				}
				if (SpecbitmapBuffer[i].BMP == null) {
					SpecRectangle[i] = new Rectangle();
					if (40 == BmpSize) {
						SpecbitmapBuffer[i].BMP = new Bitmap(MSG_Language.BmpSpecLeer);
					} else {
						SpecbitmapBuffer[i].BMP = new Bitmap(BmpSize, BmpSize);
					}
					SpecgraphicsBuffer[i] = Graphics.FromImage(SpecbitmapBuffer[i].BMP);
					if (40 != BmpSize) {
						SpecgraphicsBuffer[i].FillRectangle(new SolidBrush(VELRETORColors.ActiveBackColor), 0, 0, BmpSize, BmpSize);
						SpecgraphicsBuffer[i].DrawRectangle(framePen, new Rectangle(0, 0, BmpSize - 1, BmpSize - 1));
					}
				}
				if (i > 7) {
					SpecRectangle[i].Location = new Point(10 + (x * (BmpSize + 10)), AxRectangle[AxRectangle.Length - 1].Location.Y + BmpSize + 10 + (y * (BmpSize + 10)));
				} else {
					// The extra half slot leaves a gap under the Ax grid, so slots 0-7 sit at y =
					// 247 and 297 when not scrolled.
					SpecRectangle[i].Location = new Point(10 + (x * (BmpSize + 10)), AxRectangle[AxRectangle.Length - 1].Location.Y + BmpSize + (BmpSize / 2) + 10 + (y * (BmpSize + 10)));
				}
				SpecRectangle[i].Size = new Size(BmpSize, BmpSize);
				Invalidate(SpecRectangle[i]);
			}
			this.ResumeLayout();
			this.Invalidate();
		}

		/// <summary>
		/// Releases every drawing surface and slot bitmap along with the open dialog, then clears
		/// the parent form reference before the base handles the event.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e) {
			for (int i = 0;i < AxgraphicsBuffer.Length; i++) {
				if (AxgraphicsBuffer[i] != null) {
					AxgraphicsBuffer[i].Dispose();
				}
			}
			for (int i = 0;i < AxbitmapBuffer.Length; i++) {
				if (AxbitmapBuffer[i].BMP != null) {
					AxbitmapBuffer[i].BMP.Dispose();
				}
			}
			for (int i = 0;i < SpecgraphicsBuffer.Length; i++) {
				if (SpecgraphicsBuffer[i] != null) {
					SpecgraphicsBuffer[i].Dispose();
				}
			}
			for (int i = 0;i < SpecbitmapBuffer.Length; i++) {
				if (SpecbitmapBuffer[i].BMP != null) {
					SpecbitmapBuffer[i].BMP.Dispose();
				}
			}
			parentPlcForm = null;
			if (velretorOpenFileDialog1 != null) {
				velretorOpenFileDialog1.Dispose();
			}
			velretorOpenFileDialog1 = null;
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// A hit in the Ax grid takes priority; the Spec grid is tested only when no Ax slot
		/// contains the pointer. A click outside both grids sets both selections to -1. The control
		/// repaints only when the selection changes.
		/// </summary>
		protected override void OnClick(EventArgs e) {
			if (!EditDisabled) {
				int axis = -1;
				int spec = -1;
				int pos = AskAxisAreaClick();
				if (0 <= pos) {
					axis = pos;
				} else {
					pos = AskSpecAreaClick();
					if (0 <= pos) {
						spec = pos;
					}
				}
				if (axis != this.LastAxSelected || spec != this.LastSpecSelected) {
					this.LastAxSelected = axis;
					this.LastSpecSelected = spec;
					this.Invalidate();
				}
			}
			base.OnClick(e);
		}

		/// <summary>
		/// Opens the file dialog for the slot under the pointer; a double-click outside both grids
		/// does nothing.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e) {
			if (!EditDisabled) {
				int pos = AskAxisAreaClick();
				if (0 <= pos) {
					VELRETORKeyboard_Ax_Click(pos);
				} else {
					pos = AskSpecAreaClick();
					if (0 <= pos) {
						VELRETORKeyboard_Spec_Click(pos);
					}
				}
			}
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// Resets whichever slot is selected. ClearAx and ClearSpec ignore -1, so only the group
		/// that has a selection is affected.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete) {
				ClearAx(this.LastAxSelected);
				ClearSpec(this.LastSpecSelected);
				this.Invalidate();
			}
			base.OnKeyDown(e);
		}
		
		/// <summary>
		/// ControlSize holds the last handled size and starts at 1x1, so the first resize runs both
		/// branches. A width change rearranges the four buttons into two columns, each (ClientWidth
		/// - 18 - 9) / 2 wide.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			if (this.vScrollBar1 != null) {
				if (this.ControlSize.Width != this.Width) {
					vScrollBar1.Location = new Point(this.ClientRectangle.Width - this.scrollsize, 0);
					BSavePicture.Bounds = new Rectangle(3, 3 - (vScrollBar1.Value * 5), (this.ClientRectangle.Width - scrollsize - 9) / 2, this.buttonHeight);
					BExport.Bounds = new Rectangle(3 + ((this.ClientRectangle.Width - scrollsize - 6) / 2), 3 - (vScrollBar1.Value * 5), (this.ClientRectangle.Width - scrollsize - 9) / 2, this.buttonHeight);
					BLoad.Bounds = new Rectangle(3, 3 + buttonHeight + 3 - (vScrollBar1.Value * 5), (this.ClientRectangle.Width - scrollsize - 9) / 2, this.buttonHeight);
					BDel.Bounds = new Rectangle(3 + ((this.ClientRectangle.Width - scrollsize - 6) / 2), 3 + buttonHeight + 3 - (vScrollBar1.Value * 5), (this.ClientRectangle.Width - scrollsize - 9) / 2, this.buttonHeight);
					ControlSize.Width = this.Width;
				}
				if (ControlSize.Height != this.Height) {
					vScrollBar1.Size = new Size(this.scrollsize, this.ClientRectangle.Height);
					// Adding Value * 5 undoes the current scroll shift on the last Spec slot.
					// Unscrolled, slot 19 sits at y = 327, so with a client height of 300: (327 +
					// 40 + 10 - 300) / 5 = 15 scroll units.
					int max = (((vScrollBar1.Value * 5) + SpecRectangle[SpecRectangle.Length - 1].Location.Y + BmpSize + 10) - (this.ClientRectangle.Height)) / 5;
					if (max > 0) {
						vScrollBar1.Visible = true;
						if (!this.Controls.Contains(vScrollBar1)) {
							this.Controls.Add(vScrollBar1);
						}
						// Clamps the current value before the range shrinks, so content does not
						// stay scrolled past the new end.
						if (vScrollBar1.Value > max) {
							vScrollBar1.Value = max;
						}
						// The +9 offsets the scroll bar's LargeChange: with a LargeChange of 10,
						// the highest value the user can reach is exactly max. ScrollWheel clamps
						// with the same Maximum - (LargeChange - 1) rule.
						vScrollBar1.Maximum = max + 9;
					} else {
						vScrollBar1.Visible = false;
						if (this.Controls.Contains(vScrollBar1)) {
							this.Controls.Remove(vScrollBar1);
						}
						// When everything fits, the scroll bar is removed and the offset reset, so
						// SetControlLocation places the content unshifted.
						vScrollBar1.Value = 0;
					}
					SetControlLocation();
					ControlSize.Height = this.Height;
				}
			}
			base.OnResize(e);
		}


		protected override void OnPaint(PaintEventArgs e) {
			// Nothing is drawn until SetControlLocation has created the slot bitmaps. The
			// selection frame is a dashed rectangle 2 pixels outside the selected slot.
			if (this.AxbitmapBuffer[0].BMP != null) {
				for (int woori = 0; woori < AxbitmapBuffer.Length; woori++) {
					e.Graphics.DrawImage(AxbitmapBuffer[woori].BMP, AxRectangle[woori].Location.X, AxRectangle[woori].Location.Y);
					if (woori == LastAxSelected) {
						e.Graphics.DrawRectangle(selectPen, AxRectangle[woori].Left - 2, AxRectangle[woori].Top - 2, AxRectangle[woori].Width + 4, AxRectangle[woori].Height + 4);
					}
				}
				for (int woori = 0; woori < SpecbitmapBuffer.Length; woori++) {
					if (SpecbitmapBuffer[woori].BMP != null) {
						e.Graphics.DrawImage(SpecbitmapBuffer[woori].BMP, SpecRectangle[woori].Location.X, SpecRectangle[woori].Location.Y);
					}
					if (woori == LastSpecSelected) {
						e.Graphics.DrawRectangle(selectPen, SpecRectangle[woori].Left - 2, SpecRectangle[woori].Top - 2, SpecRectangle[woori].Width + 4, SpecRectangle[woori].Height + 4);
					}
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Returns the first Ax slot whose rectangle strictly contains the stored mouse position,
		/// or -1. Points on a slot's edge count as outside.
		/// </summary>
		int AskAxisAreaClick() {
			int AxisPosition = -1;
			for (int i = 0; i < AxRectangle.Length; i++) {
				if (MousePositionX < (AxRectangle[i].Location.X + AxRectangle[i].Width)) {
					if (AxRectangle[i].Location.X < MousePositionX) {
						if (MousePositionY < (AxRectangle[i].Location.Y + AxRectangle[i].Height)) {
							if (AxRectangle[i].Location.Y < MousePositionY) {
								AxisPosition = i;
								break;
							}
						}
					}
				}
			}
			return AxisPosition;
		}

		int AskSpecAreaClick() {
			int SpecPosition = -1;
			for (int i = 0; i < SpecRectangle.Length; i++) {
				if (MousePositionX < (SpecRectangle[i].Location.X + SpecRectangle[i].Width)) {
					if (SpecRectangle[i].Location.X < MousePositionX) {
						if (MousePositionY < (SpecRectangle[i].Location.Y + SpecRectangle[i].Height)) {
							if (SpecRectangle[i].Location.Y < MousePositionY) {
								SpecPosition = i;
								break;
							}
						}
					}
				}
			}
			return SpecPosition;
		}

		/// <summary>
		/// Accepts only images no larger than BmpSize in both dimensions; a larger one shows a
		/// message and leaves the slot as it was. Modified fires once the dialog returns OK. Any
		/// exception while loading is swallowed, with no message.
		/// </summary>
		void VELRETORKeyboard_Ax_Click(int index) {
			velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterBmp;
			if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK) {
				try {
					Modified = true;
					Bitmap bmp = new Bitmap(velretorOpenFileDialog1.FileName);
					if ((bmp.Height <= BmpSize) && (bmp.Width <= BmpSize)) {
						AxbitmapBuffer[index].BMP = bmp;
						// An image that WinCEAPI.CompareMemCmp matches with the empty-slot
						// resource is kept as Default, so Save and Compile treat it like an empty
						// slot.
						if (WinCEAPI.CompareMemCmp(bmp, MSG_Language.BmpAxisLeer)) {
							AxbitmapBuffer[index].Type = enumBMP.Default;
						} else {
							AxbitmapBuffer[index].Type = enumBMP.External;
						}
						AxgraphicsBuffer[index] = Graphics.FromImage(AxbitmapBuffer[index].BMP);
						AxgraphicsBuffer[index].DrawImage(AxbitmapBuffer[index].BMP, new Rectangle(0, 0, AxRectangle[index].Width, AxRectangle[index].Height), new Rectangle(0, 0, AxbitmapBuffer[index].BMP.Width, AxbitmapBuffer[index].BMP.Height), GraphicsUnit.Pixel);
						Invalidate(AxRectangle[index]);
					} else {
						VELRETORMessageBox.Show(this.parentPlcForm, "Bitmap is too large");
					}
				} catch {
				}
			}
		}

		/// <summary>
		/// Works like the Ax version on the Spec arrays, except Modified fires before the dialog
		/// opens, so cancelling still raises the modify event.
		/// </summary>
		void VELRETORKeyboard_Spec_Click(int index) {
			this.Modified = true;
			velretorOpenFileDialog1.Filter = CommonText.TextFilesFilterBmp;
			if (velretorOpenFileDialog1.ShowDialog() == DialogResult.OK) {
				try {
					Bitmap bmp = new Bitmap(velretorOpenFileDialog1.FileName);
					if ((bmp.Height <= BmpSize) && (bmp.Width <= BmpSize)) {
						SpecbitmapBuffer[index].BMP = bmp;
						if (WinCEAPI.CompareMemCmp(bmp, MSG_Language.BmpSpecLeer)) {
							SpecbitmapBuffer[index].Type = enumBMP.Default;
						} else {
							SpecbitmapBuffer[index].Type = enumBMP.External;
						}
						SpecgraphicsBuffer[index] = Graphics.FromImage(SpecbitmapBuffer[index].BMP);
						SpecgraphicsBuffer[index].DrawImage(SpecbitmapBuffer[index].BMP, new Rectangle(0, 0, SpecRectangle[index].Width, SpecRectangle[index].Height), new Rectangle(0, 0, SpecbitmapBuffer[index].BMP.Width, SpecbitmapBuffer[index].BMP.Height), GraphicsUnit.Pixel);
						Invalidate(SpecRectangle[index]);
					} else {
						VELRETORMessageBox.Show(this.parentPlcForm, "Bitmap is too large");
					}
				} catch {
				}
			}
		}

		public void SetFatherForm(VELRETORFormPanel iFatherForm) {
			this.parentPlcForm = iFatherForm;
			this.Size = new Size((6 * BmpSize) + 50, (7 * BmpSize) + (80));
		}

		public void SetEditDisabled(bool iDisable) {
		}

		/// <summary>
		/// A name ending in "plc" loses its last four characters, so "prog.plc" becomes "prog". The
		/// outputs are then "prog.Ax03.bmp", "prog.Spec11.bmp" and so on, with the slot number
		/// padded to two digits.
		/// </summary>
		public void Compile(string fileName, ProgressBar pBar) {
			if ((fileName.Length > 4) && (fileName.Substring(fileName.Length - 3, 3).ToLower() == "plc")) {
				fileName = fileName.Remove(fileName.Length - 4, 4);
			}
			FileInfo fi = new FileInfo(fileName + ".plc");
			DirectoryInfo di = fi.Directory;
			if (!di.Exists) {
				di.Create();
			}
			// Spreads the progress over 29 slots. With fewer than 98 slots each one adds 98 / 29 =
			// 3, so the bar advances by 87 in total. With 98 or more, the bar steps by one on
			// every Step-th index.
			int Step = AxbitmapBuffer.Length + SpecbitmapBuffer.Length;
			bool useIntStep = Step < 98;
			if (useIntStep) {
				Step = 98 / Step;
			} else {
				Step = (Step / 98) + 1;
			}
			for (int i = 0; i < AxbitmapBuffer.Length; i++) {
				// Builds a double-width image. The left half is a copy in which every pixel
				// matching the top-left pixel's colour is turned white; the right half is the
				// unchanged image.
				if (AxbitmapBuffer[i].Type == enumBMP.External) {
					Bitmap bmp = new Bitmap(AxbitmapBuffer[i].BMP);
					Color Ref = bmp.GetPixel(0, 0);
					Graphics compbmp_gPainter;
					for (int x = 0; x < bmp.Width; x++) {
						for (int y = 0; y < bmp.Height; y++) {
							if (bmp.GetPixel(x, y) == Ref) {
								bmp.SetPixel(x, y, Color.White);
							}
						}
					}
					Bitmap compbmp = new Bitmap(AxbitmapBuffer[i].BMP.Width * 2, AxbitmapBuffer[i].BMP.Height);
					compbmp_gPainter = Graphics.FromImage(compbmp);
					compbmp_gPainter.DrawImage(bmp, 0, 0);
					compbmp_gPainter.DrawImage(AxbitmapBuffer[i].BMP, bmp.Width, 0);
					compbmp.Save(fileName + ".Ax" + i.ToString().PadLeft(2, '0') + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp); ;
					compbmp_gPainter.Dispose();
					compbmp.Dispose();
					bmp.Dispose();
				} else {
					// Default slots leave no output: any earlier file for that slot is deleted,
					// after the XOR clears its read-only bit (the bit is known to be set at that
					// point).
					string filePath = fileName + ".Ax" + i.ToString().PadLeft(2, '0') + ".bmp";
					if (File.Exists(filePath)) {
						FileInfo fileInfo = new FileInfo(filePath);
						if (FileAttributes.ReadOnly == (fileInfo.Attributes & FileAttributes.ReadOnly)) {
							fileInfo.Attributes = fileInfo.Attributes ^ FileAttributes.ReadOnly;
						}
						File.Delete(filePath);
					}
				}
				if (useIntStep) {
					pBar.Value += Step;
				} else if ((i % Step) == 0) {
					pBar.Value++;
				}
			}
			for (int i = 0; i < SpecbitmapBuffer.Length; i++) {
				if (SpecbitmapBuffer[i].Type == enumBMP.External) {
					Bitmap bmp = new Bitmap(SpecbitmapBuffer[i].BMP);
					Color Ref = bmp.GetPixel(0, 0);
					Graphics compbmp_gPainter;
					for (int x = 0; x < bmp.Width; x++) {
						for (int y = 0; y < bmp.Height; y++) {
							if (bmp.GetPixel(x, y) == Ref) {
								bmp.SetPixel(x, y, Color.White);
							}
						}
					}
					Bitmap compbmp = new Bitmap(SpecbitmapBuffer[i].BMP.Width * 2, SpecbitmapBuffer[i].BMP.Height);
					compbmp_gPainter = Graphics.FromImage(compbmp);
					compbmp_gPainter.DrawImage(bmp, 0, 0);
					compbmp_gPainter.DrawImage(SpecbitmapBuffer[i].BMP, bmp.Width, 0);
					compbmp.Save(fileName + ".Spec" + i.ToString().PadLeft(2, '0') + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp); ;
					compbmp_gPainter.Dispose();
					compbmp.Dispose();
					bmp.Dispose();
				} else {
					string filePath = fileName + ".Spec" + i.ToString().PadLeft(2, '0') + ".bmp";
					if (File.Exists(filePath)) {
						FileInfo fileInfo = new FileInfo(filePath);
						if (FileAttributes.ReadOnly == (fileInfo.Attributes & FileAttributes.ReadOnly)) {
							fileInfo.Attributes = fileInfo.Attributes ^ FileAttributes.ReadOnly;
						}
						File.Delete(filePath);
					}
				}
				if (useIntStep) {
					pBar.Value += Step;
				} else if ((i % Step) == 0) {
					pBar.Value++;
				}
			}
		}

		/// <summary>
		/// Layout: BmpSize, the Spec slot count, then per slot (Ax first, then Spec) the tag
		/// "BMPDef" or "BMP". A "BMP" tag is followed by BmpSize * BmpSize colour ints, column by
		/// column (outer loop x, inner loop y), which matches the read order in Open.
		/// </summary>
		public void Save(BinaryWriter binWriter, string fileName) {
			binWriter.Write(BmpSize);
			binWriter.Write(SpecbitmapBuffer.Length);
			for (int i = 0; i < AxbitmapBuffer.Length; i++) {
				if (AxbitmapBuffer[i].Type == enumBMP.Default) {
					binWriter.Write("BMPDef");
				} else {
					binWriter.Write("BMP");
					for (int j = 0; j < BmpSize; j++) {
						for (int x = 0; x < BmpSize; x++) {
							int colorArgb = Convert.ToInt32(WinCEAPI.TranslatorColorToInt(VELRETORColors.ActiveBackColor));
							try {
								// A pixel outside a smaller loaded image throws, and the
								// background colour is written in its place, so every External
								// slot always takes exactly BmpSize * BmpSize ints.
								colorArgb = Convert.ToInt32(WinCEAPI.TranslatorColorToInt(AxbitmapBuffer[i].BMP.GetPixel(j, x)));
							} catch {
								colorArgb = Convert.ToInt32(WinCEAPI.TranslatorColorToInt(VELRETORColors.ActiveBackColor));
							}
							binWriter.Write(colorArgb);
						}
					}
				}
			}
			for (int i = 0; i < SpecbitmapBuffer.Length; i++) {
				if (SpecbitmapBuffer[i].Type == enumBMP.Default) {
					binWriter.Write("BMPDef");
				} else {
					binWriter.Write("BMP");
					for (int j = 0; j < BmpSize; j++) {
						for (int x = 0; x < BmpSize; x++) {
							int colorArgb = Convert.ToInt32(WinCEAPI.TranslatorColorToInt(VELRETORColors.ActiveBackColor));
							try {
								colorArgb = Convert.ToInt32(WinCEAPI.TranslatorColorToInt(SpecbitmapBuffer[i].BMP.GetPixel(j, x)));
							} catch {
								colorArgb = Convert.ToInt32(WinCEAPI.TranslatorColorToInt(VELRETORColors.ActiveBackColor));
							}
							binWriter.Write(colorArgb);
						}
					}
				}
			}
		}

		/// <summary>
		/// Clear runs first, so every slot holds a fresh placeholder before reading starts;
		/// External pixels are then written into that bitmap. The base class reads its part of the
		/// stream before this control's block.
		/// </summary>
		public override void Open(BinaryReader br, int fileVersion) {
			this.Clear();
			base.Open(br, fileVersion);
			// Versions 22 and below store no size or count, so 20 Spec slots are assumed. Versions
			// 21 and below store no slot images at all.
			int NumBmp = 20;
			if (22 < fileVersion) {
				this.BmpSize = br.ReadInt32();
				NumBmp = br.ReadInt32();
			}
			if (21 < fileVersion) {
				for (int j = 0; j < AxbitmapBuffer.Length; j++) {
					// Versions below 32 have no type tags: every slot is read as BmpSize * BmpSize
					// raw pixels and marked External.
					if (32 <= fileVersion) {
						if (br.ReadString() == "BMPDef") {
							AxbitmapBuffer[j].Type = enumBMP.Default;
							AxbitmapBuffer[j].BMP = new Bitmap(MSG_Language.BmpAxisLeer);
						} else {
							AxbitmapBuffer[j].Type = enumBMP.External;
							for (int x = 0; x < BmpSize; x++) {
								for (int y = 0; y < BmpSize; y++) {
									// A pixel whose read or SetPixel throws is skipped, and the
									// rest of the slot still loads.
									try {
										Color color = WinCEAPI.TranslatorIntToColor(br.ReadInt32());
										AxbitmapBuffer[j].BMP.SetPixel(x, y, color);
									} catch {
									}
								}
							}
						}
					} else {
						AxbitmapBuffer[j].Type = enumBMP.External;
						for (int x = 0; x < BmpSize; x++) {
							for (int y = 0; y < BmpSize; y++) {
								try {
									Color color = WinCEAPI.TranslatorIntToColor(br.ReadInt32());
									AxbitmapBuffer[j].BMP.SetPixel(x, y, color);
								} catch {
								}
							}
						}
					}
					Invalidate(AxRectangle[j]);
				}
				if (32 <= fileVersion) {
					for (int j = 0; j < NumBmp; j++) {
						string LoadType = br.ReadString();
						// When the stored count exceeds the 20 Spec slots, the loop stops and
						// those slots keep the placeholders set by Clear.
						if (NumBmp > SpecbitmapBuffer.Length) {
							break;
						}
						if (LoadType == "BMPDef") {
							SpecbitmapBuffer[j].Type = enumBMP.Default;
							SpecbitmapBuffer[j].BMP = new Bitmap(MSG_Language.BmpSpecLeer);
						} else {
							SpecbitmapBuffer[j].Type = enumBMP.External;
							for (int x = 0; x < BmpSize; x++) {
								for (int y = 0; y < BmpSize; y++) {
									try {
										Color color = WinCEAPI.TranslatorIntToColor(br.ReadInt32());
										SpecbitmapBuffer[j].BMP.SetPixel(x, y, color);
									} catch {
									}
								}
							}
						}
						Invalidate(SpecRectangle[j]);
					}
				} else {
					for (int j = 0; j < NumBmp; j++) {
						if (NumBmp > SpecbitmapBuffer.Length) {
							break;
						}
						SpecbitmapBuffer[j].Type = enumBMP.External;
						for (int x = 0; x < BmpSize; x++) {
							for (int y = 0; y < BmpSize; y++) {
								try {
									Color color = WinCEAPI.TranslatorIntToColor(br.ReadInt32());
									SpecbitmapBuffer[j].BMP.SetPixel(x, y, color);
								} catch {
								}
							}
						}
						Invalidate(SpecRectangle[j]);
					}
				}
			}
		}

		/// <summary>
		/// After resetting every slot, it calls the scroll handler so SetControlLocation lays out
		/// and repaints the whole control.
		/// </summary>
		public void Clear() {
			for (int i = 0; i < AxRectangle.Length; i++) {
				ClearAx(i);
			}
			for (int i = 0; i < SpecRectangle.Length; i++) {
				ClearSpec(i);
			}
			Invalidate();
			vScrollBar1_ValueChanged(vScrollBar1, new EventArgs());
		}

		/// <summary>
		/// Ignores indexes outside 0-8, including the -1 "no selection" value. It rebuilds the
		/// placeholder with the same size rule and position formula as SetControlLocation, and
		/// leaves repainting to the caller.
		/// </summary>
		void ClearAx(int index) {
			if ((-1 < index) && (index < AxRectangle.Length)) {
				Pen framePen = new Pen(System.Drawing.SystemColors.ControlDarkDark);
				int InitPos = ((4 * BmpSize) + 30 - (3 * BmpSize) - 20) / 2;
				int x = index % 3;
				int y = index / 3;
				AxRectangle[index] = new Rectangle();
				AxbitmapBuffer[index].Type = enumBMP.Default;
				if (40 == BmpSize) {
					AxbitmapBuffer[index].BMP = new Bitmap(MSG_Language.BmpAxisLeer);
				} else {
					AxbitmapBuffer[index].BMP = new Bitmap(BmpSize, BmpSize);
				}
				AxgraphicsBuffer[index] = Graphics.FromImage(AxbitmapBuffer[index].BMP);
				if (40 != BmpSize) {
					AxgraphicsBuffer[index].FillRectangle(new SolidBrush(VELRETORColors.ActiveBackColor), 0, 0, BmpSize, BmpSize);
					AxgraphicsBuffer[index].DrawRectangle(framePen, new Rectangle(0, 0, BmpSize - 1, BmpSize - 1));
				}
				AxRectangle[index].Location = new Point(InitPos + 10 + (x * (BmpSize + 10)), BSavePicture.Location.Y + buttonHeight * 2 + 10 + (y * (BmpSize + 10)));
				AxRectangle[index].Size = new Size(BmpSize, BmpSize);
			}
		}

		/// <summary>
		/// Same reset for Spec slots 0-19, using the two-block layout from SetControlLocation.
		/// </summary>
		void ClearSpec(int index) {
			if ((-1 < index) && (index < SpecRectangle.Length)) {
				Pen framePen = new Pen(System.Drawing.SystemColors.ControlDarkDark);
				int x = index % 4;
				int y = index / 4;
				SpecRectangle[index] = new Rectangle();
				if (index > 7) {
					x = (index - 8) / 6 + 4;
					y = (((index - 8) % 6) - 3);
				}
				SpecbitmapBuffer[index].Type = enumBMP.Default;
				if (40 == BmpSize) {
					SpecbitmapBuffer[index].BMP = new Bitmap(MSG_Language.BmpSpecLeer);
				} else {
					SpecbitmapBuffer[index].BMP = new Bitmap(BmpSize, BmpSize);
				}
				SpecgraphicsBuffer[index] = Graphics.FromImage(SpecbitmapBuffer[index].BMP);
				if (40 != BmpSize) {
					SpecgraphicsBuffer[index].FillRectangle(new SolidBrush(VELRETORColors.ActiveBackColor), 0, 0, BmpSize, BmpSize);
					SpecgraphicsBuffer[index].DrawRectangle(framePen, new Rectangle(0, 0, BmpSize - 1, BmpSize - 1));
				}
				if (index > 7) {
					SpecRectangle[index].Location = new Point(10 + (x * (BmpSize + 10)), AxRectangle[AxRectangle.Length - 1].Location.Y + BmpSize + 10 + (y * (BmpSize + 10)));
				} else {
					SpecRectangle[index].Location = new Point(10 + (x * (BmpSize + 10)), AxRectangle[AxRectangle.Length - 1].Location.Y + BmpSize + (BmpSize / 2) + 10 + (y * (BmpSize + 10)));
				}
				SpecRectangle[index].Size = new Size(BmpSize, BmpSize);
			}
		}

		void vScrollBar1_ValueChanged(object sender, EventArgs e) {
			SetControlLocation();
		}

		/// <summary>
		/// Renders every slot into one bitmap that copies the on-screen layout, with the scroll and
		/// button rows removed. Unscrolled at BmpSize 40, the image is 310 x 313 and the top Ax row
		/// sits at y = 10 instead of 77.
		/// </summary>
		void BSavePicture_Click(object sender, EventArgs e) {
			FileDialogSaveNew velretorSaveFileDialog1 = new FileDialogSaveNew();
			if (velretorOpenFileDialog1.InitialDirectory.Length > 3) {
				velretorSaveFileDialog1.InitialDirectory = velretorOpenFileDialog1.InitialDirectory;
			}
			velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterBmp;
			if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK) {
				Point exportPos = new Point(), SpecPos;
				exportPos.X = SpecRectangle[SpecRectangle.Length - 1].Location.X + SpecRectangle[SpecRectangle.Length - 1].Width + 10;
				exportPos.Y = SpecRectangle[SpecRectangle.Length - 1].Location.Y + SpecRectangle[SpecRectangle.Length - 1].Height + 10;
				// Subtracting the 64 pixels of buttons while adding back Value * 5 turns the
				// scrolled on-screen bottom edge into an unscrolled height measured from the grid.
				exportPos.Y -= buttonHeight * 2 - (vScrollBar1.Value * 5);
				Bitmap ExportBMP = new Bitmap(exportPos.X, exportPos.Y);
				Graphics clearPainter = Graphics.FromImage(ExportBMP);
				clearPainter.FillRectangle(new SolidBrush(VELRETORColors.ActiveBackColor), 0, 0, exportPos.X, exportPos.Y);
				clearPainter.Dispose();
				int InitPos = ((4 * BmpSize) + 30 - (3 * BmpSize) - 20) / 2;
				int x = 0;
				int y = 0;
				for (int i = 0; i < AxRectangle.Length; i++) {
					x = i % 3;
					y = i / 3;
					SpecPos = new Point(InitPos + 10 + (x * (BmpSize + 10)), 10 + (y * (BmpSize + 10)));
					for (int width = 0; width < this.BmpSize; width++) {
						for (int height = 0; height < this.BmpSize; height++) {
							Color axColor;
							try {
								axColor = AxbitmapBuffer[i].BMP.GetPixel(width, height);
							} catch {
								axColor = VELRETORColors.ActiveBackColor;
							}
							ExportBMP.SetPixel(SpecPos.X + width, SpecPos.Y + height, axColor);
						}
					}
				}
				Color pixelcolor = Color.Empty;
				for (int i = 0; i < SpecRectangle.Length; i++) {
					x = i % 4;
					y = i / 4;
					if (i > 7) {
						x = (i - 8) / 6 + 4;
						// Unlike the on-screen formula, the row here is not shifted by -3, because
						// the export's origin is already at the top Ax row.
						y = ((i - 8) % 6);
						SpecPos = new Point(10 + (x * (BmpSize + 10)), 10 + (y * (BmpSize + 10)));
					} else {
						// Puts slots 0-7 at y = 180 and 230: the on-screen positions 247 and 297
						// minus the same 67-pixel shift.
						SpecPos = new Point(10 + (x * (BmpSize + 10)), 10 + (2 * (BmpSize + 10)) + (BmpSize / 2) + BmpSize + 10 + (y * (BmpSize + 10)));
					}
					for (int width = 0; width < this.BmpSize; width++) {
						for (int height = 0; height < this.BmpSize; height++) {
							pixelcolor = Color.Empty;
							try {
								pixelcolor = SpecbitmapBuffer[i].BMP.GetPixel(width, height);
							} catch {
								pixelcolor = VELRETORColors.ActiveBackColor;
							}
							ExportBMP.SetPixel(SpecPos.X + width, SpecPos.Y + height, pixelcolor);
						}
					}
				}
				// Appends ".bmp" when the chosen name is shorter than five characters or lacks
				// that extension.
				if ((velretorSaveFileDialog1.FileName.Length < 5) || (velretorSaveFileDialog1.FileName.Substring(velretorSaveFileDialog1.FileName.Length - 4).ToLower() != ".bmp")) {
					velretorSaveFileDialog1.FileName = velretorSaveFileDialog1.FileName + ".bmp";
				}
				ExportBMP.Save(velretorSaveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			velretorSaveFileDialog1.Dispose();
		}

		void BDel_Click(object sender, EventArgs e) {
			if (!EditDisabled) {
				if (LastAxSelected > -1) {
					ClearAx(LastAxSelected);
					Invalidate();
				}
				if (LastSpecSelected > -1) {
					ClearSpec(LastSpecSelected);
					Invalidate();
				}
			}
		}

		void BLoad_Click(object sender, EventArgs e) {
			if (!EditDisabled) {
				if (LastAxSelected > -1) {
					VELRETORKeyboard_Ax_Click(LastAxSelected);
				}
				if (LastSpecSelected > -1) {
					VELRETORKeyboard_Spec_Click(LastSpecSelected);
				}
			}
		}

		/// <summary>
		/// Saves the selected slot's stored bitmap as-is. For Spec slots 0-7 the suggested name
		/// counts down, so slot 2 is offered as "ExportSpec05.bmp"; slots 8 and up keep their own
		/// number.
		/// </summary>
		void BExport_Click(object sender, EventArgs e) {
			if ((LastAxSelected < 0) && (LastSpecSelected < 0)) {
				return;
			}
			FileDialogSaveNew velretorSaveFileDialog1 = new FileDialogSaveNew();
			if (velretorOpenFileDialog1.InitialDirectory.Length > 3) {
				velretorSaveFileDialog1.InitialDirectory = velretorOpenFileDialog1.InitialDirectory;
			}
			velretorSaveFileDialog1.Filter = CommonText.TextFilesFilterBmp;
			if (LastAxSelected > -1) {
				velretorSaveFileDialog1.FileName = "ExportAx" + LastAxSelected.ToString().PadLeft(2, '0') + ".bmp";
			}
			if (LastSpecSelected > -1) {
				if (LastSpecSelected < 8) {
					velretorSaveFileDialog1.FileName = "ExportSpec" + (7 - LastSpecSelected).ToString().PadLeft(2, '0') + ".bmp";
				} else {
					velretorSaveFileDialog1.FileName = "ExportSpec" + LastSpecSelected.ToString().PadLeft(2, '0') + ".bmp";
				}
			}
			if (velretorSaveFileDialog1.ShowDialog() == DialogResult.OK) {
				Bitmap ExportBMP = null;
				if (LastAxSelected > -1) {
					ExportBMP = AxbitmapBuffer[LastAxSelected].BMP;
				}
				if (LastSpecSelected > -1) {
					ExportBMP = SpecbitmapBuffer[LastSpecSelected].BMP;
				}
				if ((velretorSaveFileDialog1.FileName.Length < 5) || (velretorSaveFileDialog1.FileName.Substring(velretorSaveFileDialog1.FileName.Length - 4).ToLower() != ".bmp")) {
					velretorSaveFileDialog1.FileName = velretorSaveFileDialog1.FileName + ".bmp";
				}
				ExportBMP.Save(velretorSaveFileDialog1.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			velretorSaveFileDialog1.Dispose();
		}

		public void SetCallBack(PlcMessageView.ClassCallback callback) {
			this.CallBack = callback;
		}

		/// <summary>
		/// Each wheel event moves exactly one scroll unit (5 pixels), whatever the size of Clicks
		/// or Delta: a negative Delta scrolls down. The result is clamped to the range the scroll
		/// bar can reach.
		/// </summary>
		public void ScrollWheel(int Clicks, int Delta) {
			if (vScrollBar1 == null) {
				return;
			}
			int val = vScrollBar1.Value;
			if (Delta < 0) {
				val++;
			} else {
				val--;
			}
			if (val > (vScrollBar1.Maximum - (vScrollBar1.LargeChange - 1))) {
				val = vScrollBar1.Maximum - (vScrollBar1.LargeChange - 1);
			}
			if (val < vScrollBar1.Minimum) {
				val = vScrollBar1.Minimum;
			}
			vScrollBar1.Value = val;
		}

	}
}
