using MelbeDor.Icons;
namespace MelbeDor
{
	partial class PlcForm
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlcForm));
			this.CrossReferenceList = new System.Windows.Forms.ListView();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.miFile = new TelmeDor.VelretorMenuItem();
			this.miNew = new TelmeDor.VelretorMenuItem();
			this.miOpen = new TelmeDor.VelretorMenuItem();
			this.miExportPlc = new TelmeDor.VelretorMenuItem();
			this.miSave = new TelmeDor.VelretorMenuItem();
			this.miSaveAs = new TelmeDor.VelretorMenuItem();
			this.miExport = new TelmeDor.VelretorMenuItem();
			this.miExport_xls = new System.Windows.Forms.MenuItem();
			this.miImport = new TelmeDor.VelretorMenuItem();
			this.miImport_xls = new System.Windows.Forms.MenuItem();
			this.exportNCSymbols = new TelmeDor.VelretorMenuItem();
			this.importNCSymbols = new TelmeDor.VelretorMenuItem();
			this.exportScopeSymbols = new TelmeDor.VelretorMenuItem();
			this.importScopeSymbols = new TelmeDor.VelretorMenuItem();
			this.menuItem3 = new TelmeDor.VelretorMenuItem();
			this.resetRemarkItem = new TelmeDor.VelretorMenuItem();
			this.miRefreshInterVal = new TelmeDor.VelretorMenuItem();
			this.miImpSymDefRef = new TelmeDor.VelretorMenuItem();
			this.miExportLadder = new TelmeDor.VelretorMenuItem();
			this.miImportLadder = new TelmeDor.VelretorMenuItem();
			this.miRow0 = new TelmeDor.VelretorMenuItem();
			this.miRow1 = new TelmeDor.VelretorMenuItem();
			this.miRecent = new TelmeDor.VelretorMenuItem();
			this.miRow2 = new TelmeDor.VelretorMenuItem();
			this.miEdit = new TelmeDor.VelretorMenuItem();
			this.miEditCut = new TelmeDor.VelretorMenuItem();
			this.miCopy = new TelmeDor.VelretorMenuItem();
			this.miPaste = new TelmeDor.VelretorMenuItem();
			this.miUndo = new TelmeDor.VelretorMenuItem();
			this.miRedo = new TelmeDor.VelretorMenuItem();
			this.miDelete = new TelmeDor.VelretorMenuItem();
			this.miFind = new TelmeDor.VelretorMenuItem();
			this.miDeleteSelectedLines = new TelmeDor.VelretorMenuItem();
			this.miCreateLinesAndPaste = new TelmeDor.VelretorMenuItem();
			this.miInvertCondition = new TelmeDor.VelretorMenuItem();
			this.itemSelect = new TelmeDor.VelretorMenuItem();
			this.itemGo = new TelmeDor.VelretorMenuItem();
			this.miCompare = new TelmeDor.VelretorMenuItem();
			this.menuItem1 = new TelmeDor.VelretorMenuItem();
			this.miSymFindAllRef = new TelmeDor.VelretorMenuItem();
			this.miSymDelete = new TelmeDor.VelretorMenuItem();
			this.miSymEdit = new TelmeDor.VelretorMenuItem();
			this.miSymAdd = new TelmeDor.VelretorMenuItem();
			this.miSymCheck = new TelmeDor.VelretorMenuItem();
			this.miSymSortBySym = new TelmeDor.VelretorMenuItem();
			this.miSymSortByPhys = new TelmeDor.VelretorMenuItem();
			this.miLoadNC = new TelmeDor.VelretorMenuItem();
			this.menuItemDelNC = new TelmeDor.VelretorMenuItem();
			this.menuDelImported = new TelmeDor.VelretorMenuItem();
			this.miRun = new TelmeDor.VelretorMenuItem();
			this.MiLine = new TelmeDor.VelretorMenuItem();
			this.miDelLine = new TelmeDor.VelretorMenuItem();
			this.miInsLine = new TelmeDor.VelretorMenuItem();
			this.miInsertColumn = new TelmeDor.VelretorMenuItem();
			this.itNavBck = new TelmeDor.VelretorMenuItem();
			this.itNavFor = new TelmeDor.VelretorMenuItem();
			this.miCurrElem = new TelmeDor.VelretorMenuItem();
			this.menuItem4 = new TelmeDor.VelretorMenuItem();
			this.mihelp = new TelmeDor.VelretorMenuItem();
			this.miversion = new TelmeDor.VelretorMenuItem();
			this.miLang = new TelmeDor.VelretorMenuItem();
			this.miComp = new TelmeDor.VelretorMenuItem();
			this.miStart = new TelmeDor.VelretorMenuItem();
			this.miStop = new TelmeDor.VelretorMenuItem();
			this.miCodeBox = new TelmeDor.VelretorMenuItem();
			this.MiGreenEn = new TelmeDor.VelretorMenuItem();
			this.splitter1 = new TelmeDor.TouchSplitter();
			this.menuItem2 = new TelmeDor.VelretorMenuItem();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.X1box = new System.Windows.Forms.TextBox();
			this.Y1box = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.myStatusBar = new System.Windows.Forms.StatusBar();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ladderDiagram1 = new MelbeDor.LadderDiagramCtrl();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.ladderDiagram2 = new MelbeDor.LadderDiagramCtrl();
			this.largePanelRight = new System.Windows.Forms.Panel();
			this.rightBottomTabs = new System.Windows.Forms.TabControl();
			this.SymbolsPage = new System.Windows.Forms.TabPage();
			this.fSymbolicView = new MelbeDor.SymbolicListView();
			this.MessagePage = new System.Windows.Forms.TabPage();
			this.plcMessageView1 = new RaldeRex.PlcMessageView();
			this.PlcButtonsPage = new System.Windows.Forms.TabPage();
			this.plcButtons1 = new RaldeRex.PlcButtons();
			this.newPlcButtons1 = new RaldeRex.newPlcButtons();
			this.MCodesPage = new System.Windows.Forms.TabPage();
			this.mCodesView1 = new RaldeRex.MCodesView();
			this.NewKeyboardPage = new System.Windows.Forms.TabPage();
			this.newKeyboard = new RaldeRex.newKeyboard();
			this.splitterInPanelRight = new TelmeDor.TouchSplitter();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage21 = new System.Windows.Forms.TabPage();
			this.tabPage22 = new System.Windows.Forms.TabPage();
			this.reviewBox = new System.Windows.Forms.TreeView();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.summaryBox = new TelmeDor.NumericTextBox();
			this.largePanelLeft = new System.Windows.Forms.Panel();
			this.splitterInPanelLeft = new TelmeDor.TouchSplitter();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.Messages = new System.Windows.Forms.TabPage();
			this.Buttons = new System.Windows.Forms.TabPage();
			this.panelDown = new System.Windows.Forms.Panel();
			this.splitter2 = new TelmeDor.TouchSplitter();
			this.panel1 = new GroupPanel();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.fixcompGroup = new GroupIcon();
			this.floatcompGroup = new GroupIcon();
			this.selectionModeIcon1 = new SelectionModeIcon();
			this.sbsGroup = new GroupIcon();
			this.toolGroup = new GroupIcon();
			this.convertGroup = new GroupIcon();
			this.floatGroup = new GroupIcon();
			this.adbGroup = new GroupIcon();
			this.movGroup = new GroupIcon();
			this.msgGroup = new GroupIcon();
			this.timGroup = new GroupIcon();
			this.outsGroup = new GroupIcon();
			this.lineGroup = new GroupIcon();
			this.openFileDialogPlc = new CalraDor.FileDialogOpenNew(this.components);
			this.saveFileDialogPlc = new CalraDor.FileDialogSaveNew(this.components);
			this.ClientPanel.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.largePanelRight.SuspendLayout();
			this.rightBottomTabs.SuspendLayout();
			this.SymbolsPage.SuspendLayout();
			this.MessagePage.SuspendLayout();
			this.PlcButtonsPage.SuspendLayout();
			this.MCodesPage.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage21.SuspendLayout();
			this.tabPage22.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.largePanelLeft.SuspendLayout();
			this.panelDown.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// captionBar
			// 
			resources.ApplyResources(this.captionBar, "captionBar");
			// 
			// ClientPanel
			// 
			this.ClientPanel.Controls.Add(this.panelDown);
			this.ClientPanel.Controls.Add(this.splitter2);
			this.ClientPanel.Controls.Add(this.panel1);
			this.ClientPanel.Controls.Add(this.myStatusBar);
			resources.ApplyResources(this.ClientPanel, "ClientPanel");
			// 
			// CrossReferenceList
			// 
			resources.ApplyResources(this.CrossReferenceList, "CrossReferenceList");
			this.CrossReferenceList.Name = "CrossReferenceList";
			this.CrossReferenceList.View = System.Windows.Forms.View.List;
			this.CrossReferenceList.ItemActivate += new System.EventHandler(this.CrossReferenceList_ItemActivate);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.miFile);
			this.mainMenu1.MenuItems.Add(this.miEdit);
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.miRun);
			this.mainMenu1.MenuItems.Add(this.MiLine);
			this.mainMenu1.MenuItems.Add(this.itNavBck);
			this.mainMenu1.MenuItems.Add(this.itNavFor);
			this.mainMenu1.MenuItems.Add(this.miCurrElem);
			this.mainMenu1.MenuItems.Add(this.menuItem4);
			this.mainMenu1.MenuItems.Add(this.miLang);
			// 
			// miFile
			// 
			this.miFile.MenuItems.Add(this.miNew);
			this.miFile.MenuItems.Add(this.miOpen);
			this.miFile.MenuItems.Add(this.miExportPlc);
			this.miFile.MenuItems.Add(this.miSave);
			this.miFile.MenuItems.Add(this.miSaveAs);
			this.miFile.MenuItems.Add(this.miRow0);
			this.miFile.MenuItems.Add(this.miExport_xls);
			this.miFile.MenuItems.Add(this.miImport_xls);
			this.miFile.MenuItems.Add(this.exportScopeSymbols);
			this.miFile.MenuItems.Add(this.importScopeSymbols);
			this.miFile.MenuItems.Add(this.menuItem3);
			this.miFile.MenuItems.Add(this.resetRemarkItem);
			this.miFile.MenuItems.Add(this.miRefreshInterVal);
			this.miFile.MenuItems.Add(this.miExportLadder);
			this.miFile.MenuItems.Add(this.miImportLadder);
			this.miFile.MenuItems.Add(this.miRow1);
			this.miFile.MenuItems.Add(this.miRecent);
			this.miFile.MenuItems.Add(this.miRow2);
			resources.ApplyResources(this.miFile, "miFile");
			this.miFile.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miNew
			// 
			resources.ApplyResources(this.miNew, "miNew");
			this.miNew.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miNew.Click += new System.EventHandler(this.miNew_Click);
			// 
			// miOpen
			// 
			resources.ApplyResources(this.miOpen, "miOpen");
			this.miOpen.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miExportPlc
			// 
			resources.ApplyResources(this.miExportPlc, "miExportPlc");
			this.miExportPlc.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miExportPlc.Click += new System.EventHandler(this.miExportPlc_Click);
			// 
			// miSave
			// 
			resources.ApplyResources(this.miSave, "miSave");
			this.miSave.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// miSaveAs
			// 
			resources.ApplyResources(this.miSaveAs, "miSaveAs");
			this.miSaveAs.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
			// 
			// miRow0
			// 
			resources.ApplyResources(this.miRow0, "miRow0");
			this.miRow0.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// miExport
			// 
			resources.ApplyResources(this.miExport, "miExport");
			this.miExport.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miExport.Click += new System.EventHandler(this.miExport_Click);
			// 
			// miExport_xls
			// 
			resources.ApplyResources(this.miExport_xls, "miExport_xls");
			this.miExport_xls.Click += new System.EventHandler(this.miExport_xls_Click);
			// 
			// miImport
			// 
			resources.ApplyResources(this.miImport, "miImport");
			this.miImport.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miImport.Click += new System.EventHandler(this.miImport_Click);
			// 
			// miImport_xls
			// 
			resources.ApplyResources(this.miImport_xls, "miImport_xls");
			this.miImport_xls.Click += new System.EventHandler(this.miImport_xls_Click);
			// 
			// exportNCSymbols
			// 
			resources.ApplyResources(this.exportNCSymbols, "exportNCSymbols");
			this.exportNCSymbols.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.exportNCSymbols.Click += new System.EventHandler(this.exportNCSymbols_Click);
			// 
			// importNCSymbols
			// 
			resources.ApplyResources(this.importNCSymbols, "importNCSymbols");
			this.importNCSymbols.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.importNCSymbols.Click += new System.EventHandler(this.importNCSymbols_Click);
			// 
			// exportScopeSymbols
			// 
			resources.ApplyResources(this.exportScopeSymbols, "exportScopeSymbols");
			this.exportScopeSymbols.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.exportScopeSymbols.Click += new System.EventHandler(this.exportScopeSymbols_Click);
			// 
			// importScopeSymbols
			// 
			resources.ApplyResources(this.importScopeSymbols, "importScopeSymbols");
			this.importScopeSymbols.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.importScopeSymbols.Click += new System.EventHandler(this.importScopeSymbols_Click);
			// 
			// menuItem3
			// 
			resources.ApplyResources(this.menuItem3, "menuItem3");
			this.menuItem3.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// resetRemarkItem
			// 
			resources.ApplyResources(this.resetRemarkItem, "resetRemarkItem");
			this.resetRemarkItem.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.resetRemarkItem.Click += new System.EventHandler(this.resetRemarkItem_Click);
			// 
			// miRefreshInterVal
			// 
			resources.ApplyResources(this.miRefreshInterVal, "miRefreshInterVal");
			this.miRefreshInterVal.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miRefreshInterVal.Click += new System.EventHandler(this.miRefreshInterVal_Click);
			// 
			// miImpSymDefRef
			// 
			resources.ApplyResources(this.miImpSymDefRef, "miImpSymDefRef");
			this.miImpSymDefRef.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miImpSymDefRef.Click += new System.EventHandler(this.miImpSymDefRef_Click);
			// 
			// miExportLadder
			// 
			resources.ApplyResources(this.miExportLadder, "miExportLadder");
			this.miExportLadder.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miExportLadder.Click += new System.EventHandler(this.miExportLadder_Click);
			// 
			// miImportLadder
			// 
			resources.ApplyResources(this.miImportLadder, "miImportLadder");
			this.miImportLadder.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miImportLadder.Click += new System.EventHandler(this.miImportLadder_Click);
			// 
			// miRow1
			// 
			resources.ApplyResources(this.miRow1, "miRow1");
			this.miRow1.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// miRecent
			// 
			resources.ApplyResources(this.miRecent, "miRecent");
			this.miRecent.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// miRow2
			// 
			resources.ApplyResources(this.miRow2, "miRow2");
			this.miRow2.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// miEdit
			// 
			this.miEdit.MenuItems.Add(this.miEditCut);
			this.miEdit.MenuItems.Add(this.miCopy);
			this.miEdit.MenuItems.Add(this.miPaste);
			this.miEdit.MenuItems.Add(this.miUndo);
			this.miEdit.MenuItems.Add(this.miRedo);
			this.miEdit.MenuItems.Add(this.miDelete);
			this.miEdit.MenuItems.Add(this.miFind);
			this.miEdit.MenuItems.Add(this.miDeleteSelectedLines);
			this.miEdit.MenuItems.Add(this.miCreateLinesAndPaste);
			this.miEdit.MenuItems.Add(this.miInvertCondition);
			this.miEdit.MenuItems.Add(this.itemSelect);
			this.miEdit.MenuItems.Add(this.itemGo);
			this.miEdit.MenuItems.Add(this.miCompare);
			resources.ApplyResources(this.miEdit, "miEdit");
			this.miEdit.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miEditCut
			// 
			resources.ApplyResources(this.miEditCut, "miEditCut");
			this.miEditCut.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miEditCut.Click += new System.EventHandler(this.miEditCut_Click);
			// 
			// miCopy
			// 
			resources.ApplyResources(this.miCopy, "miCopy");
			this.miCopy.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
			// 
			// miPaste
			// 
			resources.ApplyResources(this.miPaste, "miPaste");
			this.miPaste.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miPaste.Click += new System.EventHandler(this.miPaste_Click);
			// 
			// miUndo
			// 
			resources.ApplyResources(this.miUndo, "miUndo");
			this.miUndo.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miUndo.Click += new System.EventHandler(this.miUndo_Click);
			// 
			// miRedo
			// 
			resources.ApplyResources(this.miRedo, "miRedo");
			this.miRedo.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miRedo.Click += new System.EventHandler(this.miRedo_Click);
			// 
			// miDelete
			// 
			resources.ApplyResources(this.miDelete, "miDelete");
			this.miDelete.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miFind
			// 
			resources.ApplyResources(this.miFind, "miFind");
			this.miFind.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miFind.Click += new System.EventHandler(this.miFind_Click);
			// 
			// miDeleteSelectedLines
			// 
			resources.ApplyResources(this.miDeleteSelectedLines, "miDeleteSelectedLines");
			this.miDeleteSelectedLines.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miDeleteSelectedLines.Click += new System.EventHandler(this.miDeleteSelectedLines_Click);
			// 
			// miCreateLinesAndPaste
			// 
			resources.ApplyResources(this.miCreateLinesAndPaste, "miCreateLinesAndPaste");
			this.miCreateLinesAndPaste.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miCreateLinesAndPaste.Click += new System.EventHandler(this.miCreateLinesAndPaste_Click);
			// 
			// miInvertCondition
			// 
			resources.ApplyResources(this.miInvertCondition, "miInvertCondition");
			this.miInvertCondition.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miInvertCondition.Click += new System.EventHandler(this.miInvertCondition_Click);
			// 
			// itemSelect
			// 
			resources.ApplyResources(this.itemSelect, "itemSelect");
			this.itemSelect.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.itemSelect.Click += new System.EventHandler(this.itemSelect_Click);
			// 
			// itemGo
			// 
			resources.ApplyResources(this.itemGo, "itemGo");
			this.itemGo.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.itemGo.Click += new System.EventHandler(this.itemGo_Click);
			// 
			// miCompare
			// 
			resources.ApplyResources(this.miCompare, "miCompare");
			this.miCompare.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miCompare.Click += new System.EventHandler(this.miCompare_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.miSymFindAllRef);
			this.menuItem1.MenuItems.Add(this.miSymDelete);
			this.menuItem1.MenuItems.Add(this.miSymEdit);
			this.menuItem1.MenuItems.Add(this.miSymAdd);
			this.menuItem1.MenuItems.Add(this.miSymCheck);
			this.menuItem1.MenuItems.Add(this.miSymSortBySym);
			this.menuItem1.MenuItems.Add(this.miSymSortByPhys);
			this.menuItem1.MenuItems.Add(this.miLoadNC);
			this.menuItem1.MenuItems.Add(this.menuItemDelNC);
			this.menuItem1.MenuItems.Add(this.menuDelImported);
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miSymFindAllRef
			// 
			resources.ApplyResources(this.miSymFindAllRef, "miSymFindAllRef");
			this.miSymFindAllRef.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymFindAllRef.Click += new System.EventHandler(this.miSymFindAllRef_Click);
			// 
			// miSymDelete
			// 
			resources.ApplyResources(this.miSymDelete, "miSymDelete");
			this.miSymDelete.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymDelete.Click += new System.EventHandler(this.miSymDelete_Click);
			// 
			// miSymEdit
			// 
			resources.ApplyResources(this.miSymEdit, "miSymEdit");
			this.miSymEdit.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymEdit.Click += new System.EventHandler(this.miSymEdit_Click);
			// 
			// miSymAdd
			// 
			resources.ApplyResources(this.miSymAdd, "miSymAdd");
			this.miSymAdd.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymAdd.Click += new System.EventHandler(this.miSymAdd_Click);
			// 
			// miSymCheck
			// 
			resources.ApplyResources(this.miSymCheck, "miSymCheck");
			this.miSymCheck.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymCheck.Click += new System.EventHandler(this.miSymCheck_Click);
			// 
			// miSymSortBySym
			// 
			resources.ApplyResources(this.miSymSortBySym, "miSymSortBySym");
			this.miSymSortBySym.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymSortBySym.Click += new System.EventHandler(this.miSymSortBySym_Click);
			// 
			// miSymSortByPhys
			// 
			resources.ApplyResources(this.miSymSortByPhys, "miSymSortByPhys");
			this.miSymSortByPhys.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miSymSortByPhys.Click += new System.EventHandler(this.miSymSortByPhys_Click);
			// 
			// miLoadNC
			// 
			resources.ApplyResources(this.miLoadNC, "miLoadNC");
			this.miLoadNC.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miLoadNC.Click += new System.EventHandler(this.miLoadNC_Click);
			// 
			// menuItemDelNC
			// 
			resources.ApplyResources(this.menuItemDelNC, "menuItemDelNC");
			this.menuItemDelNC.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.menuItemDelNC.Click += new System.EventHandler(this.menuItemDelNC_Click);
			// 
			// menuDelImported
			// 
			resources.ApplyResources(this.menuDelImported, "menuDelImported");
			this.menuDelImported.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.menuDelImported.Click += new System.EventHandler(this.menuDelImported_Click);
			// 
			// miRun
			// 
			resources.ApplyResources(this.miRun, "miRun");
			this.miRun.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// MiLine
			// 
			this.MiLine.MenuItems.Add(this.miDelLine);
			this.MiLine.MenuItems.Add(this.miInsLine);
			this.MiLine.MenuItems.Add(this.miInsertColumn);
			resources.ApplyResources(this.MiLine, "MiLine");
			this.MiLine.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miDelLine
			// 
			resources.ApplyResources(this.miDelLine, "miDelLine");
			this.miDelLine.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miDelLine.Click += new System.EventHandler(this.miDelLine_Click);
			// 
			// miInsLine
			// 
			resources.ApplyResources(this.miInsLine, "miInsLine");
			this.miInsLine.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miInsLine.Click += new System.EventHandler(this.miInsLine_Click);
			// 
			// miInsertColumn
			// 
			resources.ApplyResources(this.miInsertColumn, "miInsertColumn");
			this.miInsertColumn.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miInsertColumn.Click += new System.EventHandler(this.miInsertColumn_Click);
			// 
			// itNavBck
			// 
			resources.ApplyResources(this.itNavBck, "itNavBck");
			this.itNavBck.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.itNavBck.Click += new System.EventHandler(this.itNavBck_Click);
			// 
			// itNavFor
			// 
			resources.ApplyResources(this.itNavFor, "itNavFor");
			this.itNavFor.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.itNavFor.Click += new System.EventHandler(this.itNavFor_Click);
			// 
			// miCurrElem
			// 
			resources.ApplyResources(this.miCurrElem, "miCurrElem");
			this.miCurrElem.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// menuItem4
			// 
			this.menuItem4.MenuItems.Add(this.mihelp);
			this.menuItem4.MenuItems.Add(this.miversion);
			resources.ApplyResources(this.menuItem4, "menuItem4");
			this.menuItem4.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// mihelp
			// 
			resources.ApplyResources(this.mihelp, "mihelp");
			this.mihelp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// miversion
			// 
			resources.ApplyResources(this.miversion, "miversion");
			this.miversion.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miversion.Click += new System.EventHandler(this.miversion_Click);
			this.miversion.Command += new TelmeDor.VelretorMenuItem.tCommand(this.miversion_Command);
			// 
			// miLang
			// 
			resources.ApplyResources(this.miLang, "miLang");
			this.miLang.Type = TelmeDor.VelretorMenuItem.tItemMode.Normal;
			// 
			// miComp
			// 
			resources.ApplyResources(this.miComp, "miComp");
			this.miComp.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miComp.Click += new System.EventHandler(this.miComp_Click);
			// 
			// miStart
			// 
			resources.ApplyResources(this.miStart, "miStart");
			this.miStart.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miStart.Click += new System.EventHandler(this.miStart_Click);
			// 
			// miStop
			// 
			resources.ApplyResources(this.miStop, "miStop");
			this.miStop.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.miStop.Click += new System.EventHandler(this.miStop_Click);
			// 
			// miCodeBox
			// 
			resources.ApplyResources(this.miCodeBox, "miCodeBox");
			this.miCodeBox.Type = TelmeDor.VelretorMenuItem.tItemMode.Check;
			this.miCodeBox.Click += new System.EventHandler(this.miCodeBox_Click);
			// 
			// MiGreenEn
			// 
			resources.ApplyResources(this.MiGreenEn, "MiGreenEn");
			this.MiGreenEn.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			this.MiGreenEn.Click += new System.EventHandler(this.MiGreenEn_Click);
			this.MiGreenEn.Command += new TelmeDor.VelretorMenuItem.tCommand(this.MiGreenEn_Command);
			// 
			// splitter1
			// 
			resources.ApplyResources(this.splitter1, "splitter1");
			this.splitter1.Name = "splitter1";
			// 
			// menuItem2
			// 
			resources.ApplyResources(this.menuItem2, "menuItem2");
			this.menuItem2.Type = TelmeDor.VelretorMenuItem.tItemMode.Command;
			// 
			// textBox1
			// 
			resources.ApplyResources(this.textBox1, "textBox1");
			this.textBox1.Name = "textBox1";
			// 
			// X1box
			// 
			resources.ApplyResources(this.X1box, "X1box");
			this.X1box.Name = "X1box";
			// 
			// Y1box
			// 
			resources.ApplyResources(this.Y1box, "Y1box");
			this.Y1box.Name = "Y1box";
			// 
			// button1
			// 
			resources.ApplyResources(this.button1, "button1");
			this.button1.Name = "button1";
			// 
			// myStatusBar
			// 
			resources.ApplyResources(this.myStatusBar, "myStatusBar");
			this.myStatusBar.Name = "myStatusBar";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.ladderDiagram1);
			resources.ApplyResources(this.tabPage1, "tabPage1");
			this.tabPage1.Name = "tabPage1";
			// 
			// ladderDiagram1
			// 
			this.ladderDiagram1.AutoScroll = true;
			this.ladderDiagram1.AutoScrollMargin = new System.Drawing.Size(18, 18);
			this.ladderDiagram1.AutoScrollPosition = new System.Drawing.Point(0, 0);
			this.ladderDiagram1.BackColor = System.Drawing.SystemColors.Window;
			this.ladderDiagram1.bMouseDown = false;
			resources.ApplyResources(this.ladderDiagram1, "ladderDiagram1");
			this.ladderDiagram1.Name = "ladderDiagram1";
			this.ladderDiagram1.ModifiedEvent += new MelbeDor.LadderDiagramCtrl.TranslateEventHandler(this.ladderDiagram1_EvTranslated);
			this.ladderDiagram1.GetModifiedEvent += new MelbeDor.LadderDiagramCtrl.GetModifiedEventHandler(this.GetModified);
			this.ladderDiagram1.ResetModifedEvent += new MelbeDor.LadderDiagramCtrl.ResetModifiedEventHandler(this.ResetModified);
			this.ladderDiagram1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ladderDiagram1_MouseMove);
			this.ladderDiagram1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ladderDiagram1_MouseUp);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.ladderDiagram2);
			resources.ApplyResources(this.tabPage2, "tabPage2");
			this.tabPage2.Name = "tabPage2";
			// 
			// ladderDiagram2
			// 
			this.ladderDiagram2.AutoScroll = true;
			this.ladderDiagram2.AutoScrollMargin = new System.Drawing.Size(18, 18);
			this.ladderDiagram2.AutoScrollPosition = new System.Drawing.Point(0, 0);
			this.ladderDiagram2.BackColor = System.Drawing.SystemColors.Window;
			this.ladderDiagram2.bMouseDown = false;
			resources.ApplyResources(this.ladderDiagram2, "ladderDiagram2");
			this.ladderDiagram2.Name = "ladderDiagram2";
			this.ladderDiagram2.ModifiedEvent += new MelbeDor.LadderDiagramCtrl.TranslateEventHandler(this.ladderDiagram1_EvTranslated);
			this.ladderDiagram2.GetModifiedEvent += new MelbeDor.LadderDiagramCtrl.GetModifiedEventHandler(this.GetModified);
			this.ladderDiagram2.ResetModifedEvent += new MelbeDor.LadderDiagramCtrl.ResetModifiedEventHandler(this.ResetModified);
			// 
			// largePanelRight
			// 
			this.largePanelRight.Controls.Add(this.rightBottomTabs);
			this.largePanelRight.Controls.Add(this.splitterInPanelRight);
			this.largePanelRight.Controls.Add(this.tabControl2);
			resources.ApplyResources(this.largePanelRight, "largePanelRight");
			this.largePanelRight.Name = "largePanelRight";
			// 
			// rightBottomTabs
			// 
			this.rightBottomTabs.Controls.Add(this.SymbolsPage);
			this.rightBottomTabs.Controls.Add(this.MessagePage);
			this.rightBottomTabs.Controls.Add(this.PlcButtonsPage);
			this.rightBottomTabs.Controls.Add(this.MCodesPage);
			this.rightBottomTabs.Controls.Add(this.NewKeyboardPage);
			resources.ApplyResources(this.rightBottomTabs, "rightBottomTabs");
			this.rightBottomTabs.Name = "rightBottomTabs";
			this.rightBottomTabs.SelectedIndex = 0;
			// 
			// SymbolsPage
			// 
			this.SymbolsPage.Controls.Add(this.fSymbolicView);
			resources.ApplyResources(this.SymbolsPage, "SymbolsPage");
			this.SymbolsPage.Name = "SymbolsPage";
			// 
			// fSymbolicView
			// 
			resources.ApplyResources(this.fSymbolicView, "fSymbolicView");
			this.fSymbolicView.ForeColor = System.Drawing.SystemColors.WindowFrame;
			this.fSymbolicView.FullRowSelect = true;
			this.fSymbolicView.Name = "fSymbolicView";
			this.fSymbolicView.View = System.Windows.Forms.View.Details;
			this.fSymbolicView.GotFocus += new System.EventHandler(this.fSymbolicView_GotFocus);
			this.fSymbolicView.LostFocus += new System.EventHandler(this.fSymbolicView_LostFocus);
			this.fSymbolicView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.SymbolicView_ColumnClick);
			this.fSymbolicView.SelectedIndexChanged += new System.EventHandler(this.SymbolicView_SelectedIndexChanged);
			// 
			// MessagePage
			// 
			this.MessagePage.Controls.Add(this.plcMessageView1);
			resources.ApplyResources(this.MessagePage, "MessagePage");
			this.MessagePage.Name = "MessagePage";
			// 
			// plcMessageView1
			// 
			resources.ApplyResources(this.plcMessageView1, "plcMessageView1");
			this.plcMessageView1.EditDisabled = true;
			this.plcMessageView1.Name = "plcMessageView1";
			// 
			// PlcButtonsPage
			// 
			this.PlcButtonsPage.Controls.Add(this.plcButtons1);
			resources.ApplyResources(this.PlcButtonsPage, "PlcButtonsPage");
			this.PlcButtonsPage.Name = "PlcButtonsPage";
			// 
			// plcButtons1
			// 
			resources.ApplyResources(this.plcButtons1, "plcButtons1");
			this.plcButtons1.EditDisabled = true;
			this.plcButtons1.Name = "plcButtons1";
			// 
			// newPlcButtons1
			// 
			resources.ApplyResources(this.newPlcButtons1, "newPlcButtons1");
			this.newPlcButtons1.EditDisabled = true;
			this.newPlcButtons1.Name = "newPlcButtons1";
			// 
			// MCodesPage
			// 
			this.MCodesPage.Controls.Add(this.mCodesView1);
			resources.ApplyResources(this.MCodesPage, "MCodesPage");
			this.MCodesPage.Name = "MCodesPage";
			// 
			// mCodesView1
			// 
			resources.ApplyResources(this.mCodesView1, "mCodesView1");
			this.mCodesView1.EditDisabled = true;
			this.mCodesView1.Name = "mCodesView1";
			// 
			// NewKeyboardPage
			// 
			this.NewKeyboardPage.Controls.Add(this.newKeyboard);
			resources.ApplyResources(this.NewKeyboardPage, "KeyboardPage");
			this.NewKeyboardPage.Name = "NewKeyboardPage";
			// 
			// newKeyboard
			// 
			resources.ApplyResources(this.newKeyboard, "velretorKeyboard1");
			this.newKeyboard.EditDisabled = true;
			this.newKeyboard.Name = "velretorKeyboard1";
			// 
			// splitterInPanelRight
			// 
			resources.ApplyResources(this.splitterInPanelRight, "splitterInPanelRight");
			this.splitterInPanelRight.Name = "splitterInPanelRight";
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabPage21);
			this.tabControl2.Controls.Add(this.tabPage22);
			this.tabControl2.Controls.Add(this.tabPage3);
			resources.ApplyResources(this.tabControl2, "tabControl2");
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
			// 
			// tabPage21
			// 
			this.tabPage21.Controls.Add(this.CrossReferenceList);
			resources.ApplyResources(this.tabPage21, "tabPage21");
			this.tabPage21.Name = "tabPage21";
			// 
			// tabPage22
			// 
			this.tabPage22.Controls.Add(this.reviewBox);
			resources.ApplyResources(this.tabPage22, "tabPage22");
			this.tabPage22.Name = "tabPage22";
			// 
			// reviewBox
			// 
			resources.ApplyResources(this.reviewBox, "reviewBox");
			this.reviewBox.Name = "reviewBox";
			this.reviewBox.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.reviewBox_AfterSelect);
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.summaryBox);
			resources.ApplyResources(this.tabPage3, "tabPage3");
			this.tabPage3.Name = "tabPage3";
			// 
			// summaryBox
			// 
			this.summaryBox.AllEnabled = true;
			resources.ApplyResources(this.summaryBox, "summaryBox");
			this.summaryBox.Name = "summaryBox";
			this.summaryBox.TextChanged += new System.EventHandler(this.summaryBox_TextChanged);
			// 
			// largePanelLeft
			// 
			this.largePanelLeft.Controls.Add(this.tabControl1);
			this.largePanelLeft.Controls.Add(this.splitterInPanelLeft);
			resources.ApplyResources(this.largePanelLeft, "largePanelLeft");
			this.largePanelLeft.Name = "largePanelLeft";
			// 
			// splitterInPanelLeft
			// 
			resources.ApplyResources(this.splitterInPanelLeft, "splitterInPanelLeft");
			this.splitterInPanelLeft.Name = "splitterInPanelLeft";
			// 
			// textBox2
			// 
			resources.ApplyResources(this.textBox2, "textBox2");
			this.textBox2.Name = "textBox2";
			// 
			// Messages
			// 
			resources.ApplyResources(this.Messages, "Messages");
			this.Messages.Name = "Messages";
			// 
			// Buttons
			// 
			resources.ApplyResources(this.Buttons, "Buttons");
			this.Buttons.Name = "Buttons";
			// 
			// panelDown
			// 
			this.panelDown.Controls.Add(this.largePanelLeft);
			this.panelDown.Controls.Add(this.splitter1);
			this.panelDown.Controls.Add(this.largePanelRight);
			resources.ApplyResources(this.panelDown, "panelDown");
			this.panelDown.Name = "panelDown";
			// 
			// splitter2
			// 
			resources.ApplyResources(this.splitter2, "splitter2");
			this.splitter2.Name = "splitter2";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.comboBox1);
			this.panel1.Controls.Add(this.fixcompGroup);
			this.panel1.Controls.Add(this.floatcompGroup);
			this.panel1.Controls.Add(this.selectionModeIcon1);
			this.panel1.Controls.Add(this.sbsGroup);
			this.panel1.Controls.Add(this.toolGroup);
			this.panel1.Controls.Add(this.convertGroup);
			this.panel1.Controls.Add(this.floatGroup);
			this.panel1.Controls.Add(this.adbGroup);
			this.panel1.Controls.Add(this.movGroup);
			this.panel1.Controls.Add(this.msgGroup);
			this.panel1.Controls.Add(this.timGroup);
			this.panel1.Controls.Add(this.outsGroup);
			this.panel1.Controls.Add(this.lineGroup);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// comboBox1
			// 
			this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1"),
            resources.GetString("comboBox1.Items2"),
            resources.GetString("comboBox1.Items3"),
            resources.GetString("comboBox1.Items4"),
            resources.GetString("comboBox1.Items5"),
            resources.GetString("comboBox1.Items6"),
            resources.GetString("comboBox1.Items7"),
            resources.GetString("comboBox1.Items8"),
            resources.GetString("comboBox1.Items9"),
            resources.GetString("comboBox1.Items10"),
            resources.GetString("comboBox1.Items11"),
            resources.GetString("comboBox1.Items12"),
            resources.GetString("comboBox1.Items13"),
            resources.GetString("comboBox1.Items14"),
            resources.GetString("comboBox1.Items15"),
            resources.GetString("comboBox1.Items16"),
            resources.GetString("comboBox1.Items17"),
            resources.GetString("comboBox1.Items18"),
            resources.GetString("comboBox1.Items19")});
			resources.ApplyResources(this.comboBox1, "comboBox1");
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// fixcompGroup
			// 
			resources.ApplyResources(this.fixcompGroup, "fixcompGroup");
			this.fixcompGroup.Name = "fixcompGroup";
			// 
			// floatcompGroup
			// 
			resources.ApplyResources(this.floatcompGroup, "floatcompGroup");
			this.floatcompGroup.Name = "floatcompGroup";
			// 
			// selectionModeIcon1
			// 
			resources.ApplyResources(this.selectionModeIcon1, "selectionModeIcon1");
			this.selectionModeIcon1.Name = "selectionModeIcon1";
			this.selectionModeIcon1.Click += new System.EventHandler(this.selectionModeIcon1_Click);
			// 
			// sbsGroup
			// 
			resources.ApplyResources(this.sbsGroup, "sbsGroup");
			this.sbsGroup.Name = "sbsGroup";
			// 
			// toolGroup
			// 
			resources.ApplyResources(this.toolGroup, "toolGroup");
			this.toolGroup.Name = "toolGroup";
			// 
			// convertGroup
			// 
			resources.ApplyResources(this.convertGroup, "convertGroup");
			this.convertGroup.Name = "convertGroup";
			// 
			// floatGroup
			// 
			resources.ApplyResources(this.floatGroup, "floatGroup");
			this.floatGroup.Name = "floatGroup";
			// 
			// adbGroup
			// 
			resources.ApplyResources(this.adbGroup, "adbGroup");
			this.adbGroup.Name = "adbGroup";
			// 
			// movGroup
			// 
			resources.ApplyResources(this.movGroup, "movGroup");
			this.movGroup.Name = "movGroup";
			// 
			// msgGroup
			// 
			resources.ApplyResources(this.msgGroup, "msgGroup");
			this.msgGroup.Name = "msgGroup";
			// 
			// timGroup
			// 
			resources.ApplyResources(this.timGroup, "timGroup");
			this.timGroup.Name = "timGroup";
			// 
			// outsGroup
			// 
			resources.ApplyResources(this.outsGroup, "outsGroup");
			this.outsGroup.Name = "outsGroup";
			// 
			// lineGroup
			// 
			resources.ApplyResources(this.lineGroup, "lineGroup");
			this.lineGroup.Name = "lineGroup";
			// 
			// PlcForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.ClientSizeMain = new System.Drawing.Size(972, 439);
			this.Menu = this.mainMenu1;
			this.Name = "PlcForm";
			this.ClientPanel.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.largePanelRight.ResumeLayout(false);
			this.rightBottomTabs.ResumeLayout(false);
			this.SymbolsPage.ResumeLayout(false);
			this.MessagePage.ResumeLayout(false);
			this.PlcButtonsPage.ResumeLayout(false);
			this.MCodesPage.ResumeLayout(false);
			this.NewKeyboardPage.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage21.ResumeLayout(false);
			this.tabPage22.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.largePanelLeft.ResumeLayout(false);
			this.panelDown.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
