namespace TelmeDor
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  internal class ResourceDirectory
  {

    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal ResourceDirectory()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        if ((resourceMan == null))
        {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("TelmeDor.ResourceDirectory", typeof(ResourceDirectory).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    internal static string Aborted
    {
      get
      {
        return ResourceManager.GetString("Aborted", resourceCulture);
      }
    }

    internal static string AskDelAll
    {
      get
      {
        return ResourceManager.GetString("AskDelAll", resourceCulture);
      }
    }

    internal static string AskDontMatch
    {
      get
      {
        return ResourceManager.GetString("AskDontMatch", resourceCulture);
      }
    }

    internal static string AuthorizationLevel
    {
      get
      {
        return ResourceManager.GetString("AuthorizationLevel", resourceCulture);
      }
    }

    internal static byte[] buttonClick
    {
      get
      {
        return ((byte[])(ResourceManager.GetObject("buttonClick", resourceCulture)));
      }
    }

    internal static string ChannelIndex
    {
      get
      {
        return ResourceManager.GetString("ChannelIndex", resourceCulture);
      }
    }

    internal static string CloseReally
    {
      get
      {
        return ResourceManager.GetString("CloseReally", resourceCulture);
      }
    }

    internal static string Codedecoder
    {
      get
      {
        return ResourceManager.GetString("Codedecoder", resourceCulture);
      }
    }

    internal static string Continue
    {
      get
      {
        return ResourceManager.GetString("Continue", resourceCulture);
      }
    }

    internal static string CopyDontChange
    {
      get
      {
        return ResourceManager.GetString("CopyDontChange", resourceCulture);
      }
    }

    internal static string CopyDontCopy
    {
      get
      {
        return ResourceManager.GetString("CopyDontCopy", resourceCulture);
      }
    }

    internal static string COPYERROR
    {
      get
      {
        return ResourceManager.GetString("COPYERROR", resourceCulture);
      }
    }

    internal static string CopyExistsFile
    {
      get
      {
        return ResourceManager.GetString("CopyExistsFile", resourceCulture);
      }
    }

    internal static string CopyForm
    {
      get
      {
        return ResourceManager.GetString("CopyForm", resourceCulture);
      }
    }

    internal static string CopyFrom
    {
      get
      {
        return ResourceManager.GetString("CopyFrom", resourceCulture);
      }
    }

    internal static string CopyMove
    {
      get
      {
        return ResourceManager.GetString("CopyMove", resourceCulture);
      }
    }

    internal static string CopyNoAuthorization
    {
      get
      {
        return ResourceManager.GetString("CopyNoAuthorization", resourceCulture);
      }
    }

    internal static string CopyNoFreeSpace
    {
      get
      {
        return ResourceManager.GetString("CopyNoFreeSpace", resourceCulture);
      }
    }

    internal static string CopyNOSelf
    {
      get
      {
        return ResourceManager.GetString("CopyNOSelf", resourceCulture);
      }
    }

    internal static string CopyOverwrite
    {
      get
      {
        return ResourceManager.GetString("CopyOverwrite", resourceCulture);
      }
    }

    internal static string COPYSUCCESS
    {
      get
      {
        return ResourceManager.GetString("COPYSUCCESS", resourceCulture);
      }
    }

    internal static string CopyTo
    {
      get
      {
        return ResourceManager.GetString("CopyTo", resourceCulture);
      }
    }

    internal static string CurrentResolution
    {
      get
      {
        return ResourceManager.GetString("CurrentResolution", resourceCulture);
      }
    }

    internal static string DataError
    {
      get
      {
        return ResourceManager.GetString("DataError", resourceCulture);
      }
    }

    internal static string Delete
    {
      get
      {
        return ResourceManager.GetString("Delete", resourceCulture);
      }
    }

    internal static string DeleteDate
    {
      get
      {
        return ResourceManager.GetString("DeleteDate", resourceCulture);
      }
    }

    internal static string DeleteOrigPath
    {
      get
      {
        return ResourceManager.GetString("DeleteOrigPath", resourceCulture);
      }
    }

    internal static string DeleteToRecycle
    {
      get
      {
        return ResourceManager.GetString("DeleteToRecycle", resourceCulture);
      }
    }

    internal static string Demo
    {
      get
      {
        return ResourceManager.GetString("Demo", resourceCulture);
      }
    }

    internal static string DemoNoSave
    {
      get
      {
        return ResourceManager.GetString("DemoNoSave", resourceCulture);
      }
    }

    internal static string DiskNumberFileDir
    {
      get
      {
        return ResourceManager.GetString("DiskNumberFileDir", resourceCulture);
      }
    }

    internal static string DiskSizeFree
    {
      get
      {
        return ResourceManager.GetString("DiskSizeFree", resourceCulture);
      }
    }

    internal static string EditorCannotSave
    {
      get
      {
        return ResourceManager.GetString("EditorCannotSave", resourceCulture);
      }
    }

    internal static string EditorCaption
    {
      get
      {
        return ResourceManager.GetString("EditorCaption", resourceCulture);
      }
    }

    internal static string EditorChangeBreak
    {
      get
      {
        return ResourceManager.GetString("EditorChangeBreak", resourceCulture);
      }
    }

    internal static string EditorChangeHappened
    {
      get
      {
        return ResourceManager.GetString("EditorChangeHappened", resourceCulture);
      }
    }

    internal static string EditorCRLF
    {
      get
      {
        return ResourceManager.GetString("EditorCRLF", resourceCulture);
      }
    }

    internal static string EditorInsert
    {
      get
      {
        return ResourceManager.GetString("EditorInsert", resourceCulture);
      }
    }

    internal static string EditorLFtoEnd
    {
      get
      {
        return ResourceManager.GetString("EditorLFtoEnd", resourceCulture);
      }
    }

    internal static string EditorLineNumber
    {
      get
      {
        return ResourceManager.GetString("EditorLineNumber", resourceCulture);
      }
    }

    internal static string EditorLnCol
    {
      get
      {
        return ResourceManager.GetString("EditorLnCol", resourceCulture);
      }
    }

    internal static string EditorLooking
    {
      get
      {
        return ResourceManager.GetString("EditorLooking", resourceCulture);
      }
    }

    internal static string EditorLookingChange
    {
      get
      {
        return ResourceManager.GetString("EditorLookingChange", resourceCulture);
      }
    }

    internal static string EditorModified
    {
      get
      {
        return ResourceManager.GetString("EditorModified", resourceCulture);
      }
    }

    internal static string EditorModifiedMessage
    {
      get
      {
        return ResourceManager.GetString("EditorModifiedMessage", resourceCulture);
      }
    }

    internal static string EditorNoname
    {
      get
      {
        return ResourceManager.GetString("EditorNoname", resourceCulture);
      }
    }

    internal static string EditorNoSave
    {
      get
      {
        return ResourceManager.GetString("EditorNoSave", resourceCulture);
      }
    }

    internal static string EditorOnlyRead
    {
      get
      {
        return ResourceManager.GetString("EditorOnlyRead", resourceCulture);
      }
    }

    internal static string EditorOnlyThisDir
    {
      get
      {
        return ResourceManager.GetString("EditorOnlyThisDir", resourceCulture);
      }
    }

    internal static string EditorOverwrite
    {
      get
      {
        return ResourceManager.GetString("EditorOverwrite", resourceCulture);
      }
    }

    internal static string EditorReplaceWhat
    {
      get
      {
        return ResourceManager.GetString("EditorReplaceWhat", resourceCulture);
      }
    }

    internal static string EditorReplaceWhereto
    {
      get
      {
        return ResourceManager.GetString("EditorReplaceWhereto", resourceCulture);
      }
    }

    internal static string EditorRowNumber
    {
      get
      {
        return ResourceManager.GetString("EditorRowNumber", resourceCulture);
      }
    }

    internal static string EditorTextNotFound
    {
      get
      {
        return ResourceManager.GetString("EditorTextNotFound", resourceCulture);
      }
    }

    internal static string EditorUnmodified
    {
      get
      {
        return ResourceManager.GetString("EditorUnmodified", resourceCulture);
      }
    }

    internal static string EMGrequired
    {
      get
      {
        return ResourceManager.GetString("EMGrequired", resourceCulture);
      }
    }

    internal static string ERROR_BAD_NETPATH
    {
      get
      {
        return ResourceManager.GetString("ERROR_BAD_NETPATH", resourceCulture);
      }
    }

    internal static string ERROR_DEVICE_ALREADY_REMEMBERED
    {
      get
      {
        return ResourceManager.GetString("ERROR_DEVICE_ALREADY_REMEMBERED", resourceCulture);
      }
    }

    internal static string ERROR_INVALID_PARAMETER
    {
      get
      {
        return ResourceManager.GetString("ERROR_INVALID_PARAMETER", resourceCulture);
      }
    }

    internal static string ERROR_INVALID_PASSWORD
    {
      get
      {
        return ResourceManager.GetString("ERROR_INVALID_PASSWORD", resourceCulture);
      }
    }

    internal static string ERROR_NETWORK_ACCESS_DENIED
    {
      get
      {
        return ResourceManager.GetString("ERROR_NETWORK_ACCESS_DENIED", resourceCulture);
      }
    }

    internal static string ERROR_NETWORK_BUSY
    {
      get
      {
        return ResourceManager.GetString("ERROR_NETWORK_BUSY", resourceCulture);
      }
    }

    internal static string ErrorNoChangeProgRunText
    {
      get
      {
        return ResourceManager.GetString("ErrorNoChangeProgRunText", resourceCulture);
      }
    }

    internal static string ErrorText
    {
      get
      {
        return ResourceManager.GetString("ErrorText", resourceCulture);
      }
    }

    internal static string ExceptionArgument
    {
      get
      {
        return ResourceManager.GetString("ExceptionArgument", resourceCulture);
      }
    }

    internal static string ExceptionArgumentNull
    {
      get
      {
        return ResourceManager.GetString("ExceptionArgumentNull", resourceCulture);
      }
    }

    internal static string ExceptionDirectoryNotFound
    {
      get
      {
        return ResourceManager.GetString("ExceptionDirectoryNotFound", resourceCulture);
      }
    }

    internal static string ExceptionFileNotFound
    {
      get
      {
        return ResourceManager.GetString("ExceptionFileNotFound", resourceCulture);
      }
    }

    internal static string ExceptionIO
    {
      get
      {
        return ResourceManager.GetString("ExceptionIO", resourceCulture);
      }
    }

    internal static string ExceptionNotSupported
    {
      get
      {
        return ResourceManager.GetString("ExceptionNotSupported", resourceCulture);
      }
    }

    internal static string ExceptionPathTooLong
    {
      get
      {
        return ResourceManager.GetString("ExceptionPathTooLong", resourceCulture);
      }
    }

    internal static string ExceptionUnauthorizedAccess
    {
      get
      {
        return ResourceManager.GetString("ExceptionUnauthorizedAccess", resourceCulture);
      }
    }

    internal static string FileDialogBrowse
    {
      get
      {
        return ResourceManager.GetString("FileDialogBrowse", resourceCulture);
      }
    }

    internal static string FileDialogBrowser
    {
      get
      {
        return ResourceManager.GetString("FileDialogBrowser", resourceCulture);
      }
    }

    internal static string FileDialogInvalidChar
    {
      get
      {
        return ResourceManager.GetString("FileDialogInvalidChar", resourceCulture);
      }
    }

    internal static string FileDialogName
    {
      get
      {
        return ResourceManager.GetString("FileDialogName", resourceCulture);
      }
    }

    internal static string FileDialogNotFound
    {
      get
      {
        return ResourceManager.GetString("FileDialogNotFound", resourceCulture);
      }
    }

    internal static string FileDialogOpen
    {
      get
      {
        return ResourceManager.GetString("FileDialogOpen", resourceCulture);
      }
    }

    internal static string FileDialogSave
    {
      get
      {
        return ResourceManager.GetString("FileDialogSave", resourceCulture);
      }
    }

    internal static string FileDialogType
    {
      get
      {
        return ResourceManager.GetString("FileDialogType", resourceCulture);
      }
    }

    internal static string FileDisableList
    {
      get
      {
        return ResourceManager.GetString("FileDisableList", resourceCulture);
      }
    }

    internal static string FileFilterEditor
    {
      get
      {
        return ResourceManager.GetString("FileFilterEditor", resourceCulture);
      }
    }

    internal static string FileFilterEditorSave
    {
      get
      {
        return ResourceManager.GetString("FileFilterEditorSave", resourceCulture);
      }
    }

    internal static string FilesFilterAll
    {
      get
      {
        return ResourceManager.GetString("FilesFilterAll", resourceCulture);
      }
    }

    internal static string FilesFilterAna
    {
      get
      {
        return ResourceManager.GetString("FilesFilterAna", resourceCulture);
      }
    }

    internal static string FilesFilterBmp
    {
      get
      {
        return ResourceManager.GetString("FilesFilterBmp", resourceCulture);
      }
    }

    internal static string FilesFilterBtn
    {
      get
      {
        return ResourceManager.GetString("FilesFilterBtn", resourceCulture);
      }
    }

    internal static string FilesFilterCsv
    {
      get
      {
        return ResourceManager.GetString("FilesFilterCsv", resourceCulture);
      }
    }

    internal static string FilesFilterCsv1
    {
      get
      {
        return ResourceManager.GetString("FilesFilterCsv1", resourceCulture);
      }
    }

    internal static string FilesFilterDxf
    {
      get
      {
        return ResourceManager.GetString("FilesFilterDxf", resourceCulture);
      }
    }

    internal static string FilesFilterGif
    {
      get
      {
        return ResourceManager.GetString("FilesFilterGif", resourceCulture);
      }
    }

    internal static string FilesFilterIni
    {
      get
      {
        return ResourceManager.GetString("FilesFilterIni", resourceCulture);
      }
    }

    internal static string FilesFilterJpg
    {
      get
      {
        return ResourceManager.GetString("FilesFilterJpg", resourceCulture);
      }
    }

    internal static string FilesFilterLog
    {
      get
      {
        return ResourceManager.GetString("FilesFilterLog", resourceCulture);
      }
    }

    internal static string FilesFilterMcd
    {
      get
      {
        return ResourceManager.GetString("FilesFilterMcd", resourceCulture);
      }
    }

    internal static string FilesFilterMes
    {
      get
      {
        return ResourceManager.GetString("FilesFilterMes", resourceCulture);
      }
    }

    internal static string FilesFilterMsl
    {
      get
      {
        return ResourceManager.GetString("FilesFilterMsl", resourceCulture);
      }
    }

    internal static string FilesFilterNcs
    {
      get
      {
        return ResourceManager.GetString("FilesFilterNcs", resourceCulture);
      }
    }

    internal static string FilesFilterVelretor
    {
      get
      {
        return ResourceManager.GetString("FilesFilterVelretor", resourceCulture);
      }
    }

    internal static string FilesFilterPar
    {
      get
      {
        return ResourceManager.GetString("FilesFilterPar", resourceCulture);
      }
    }

    internal static string FilesFilterPlc
    {
      get
      {
        return ResourceManager.GetString("FilesFilterPlc", resourceCulture);
      }
    }

    internal static string FilesFilterPng
    {
      get
      {
        return ResourceManager.GetString("FilesFilterPng", resourceCulture);
      }
    }

    internal static string FilesFilterPrg
    {
      get
      {
        return ResourceManager.GetString("FilesFilterPrg", resourceCulture);
      }
    }

    internal static string FilesFilterSco
    {
      get
      {
        return ResourceManager.GetString("FilesFilterSco", resourceCulture);
      }
    }

    internal static string FilesFilterSpf
    {
      get
      {
        return ResourceManager.GetString("FilesFilterSpf", resourceCulture);
      }
    }

    internal static string FilesFilterStl
    {
      get
      {
        return ResourceManager.GetString("FilesFilterStl", resourceCulture);
      }
    }

    internal static string FilesFilterSym
    {
      get
      {
        return ResourceManager.GetString("FilesFilterSym", resourceCulture);
      }
    }

    internal static string FilesFilterTxt
    {
      get
      {
        return ResourceManager.GetString("FilesFilterTxt", resourceCulture);
      }
    }

    internal static string FilesFilterWch
    {
      get
      {
        return ResourceManager.GetString("FilesFilterWch", resourceCulture);
      }
    }

    internal static string FilesFilterXml
    {
      get
      {
        return ResourceManager.GetString("FilesFilterXml", resourceCulture);
      }
    }

    internal static string FilesFilterXsd
    {
      get
      {
        return ResourceManager.GetString("FilesFilterXsd", resourceCulture);
      }
    }

    internal static string FilesFilterXyz
    {
      get
      {
        return ResourceManager.GetString("FilesFilterXyz", resourceCulture);
      }
    }

    internal static string FilesFilterZI
    {
      get
      {
        return ResourceManager.GetString("FilesFilterZI", resourceCulture);
      }
    }

    internal static string FilesFilterZip
    {
      get
      {
        return ResourceManager.GetString("FilesFilterZip", resourceCulture);
      }
    }

    internal static string FindBreak
    {
      get
      {
        return ResourceManager.GetString("FindBreak", resourceCulture);
      }
    }

    internal static string FindCancel
    {
      get
      {
        return ResourceManager.GetString("FindCancel", resourceCulture);
      }
    }

    internal static string FindFiles
    {
      get
      {
        return ResourceManager.GetString("FindFiles", resourceCulture);
      }
    }

    internal static string FindForm
    {
      get
      {
        return ResourceManager.GetString("FindForm", resourceCulture);
      }
    }

    internal static string FindGoto
    {
      get
      {
        return ResourceManager.GetString("FindGoto", resourceCulture);
      }
    }

    internal static string FindNoFiles
    {
      get
      {
        return ResourceManager.GetString("FindNoFiles", resourceCulture);
      }
    }

    internal static string FindResult
    {
      get
      {
        return ResourceManager.GetString("FindResult", resourceCulture);
      }
    }

    internal static string FindSearch
    {
      get
      {
        return ResourceManager.GetString("FindSearch", resourceCulture);
      }
    }

    internal static string FindStop
    {
      get
      {
        return ResourceManager.GetString("FindStop", resourceCulture);
      }
    }

    internal static string FindWhat
    {
      get
      {
        return ResourceManager.GetString("FindWhat", resourceCulture);
      }
    }

    internal static string FindWhere
    {
      get
      {
        return ResourceManager.GetString("FindWhere", resourceCulture);
      }
    }

    internal static string FontName
    {
      get
      {
        return ResourceManager.GetString("FontName", resourceCulture);
      }
    }

    internal static string FontSize
    {
      get
      {
        return ResourceManager.GetString("FontSize", resourceCulture);
      }
    }

    internal static string FontStyle
    {
      get
      {
        return ResourceManager.GetString("FontStyle", resourceCulture);
      }
    }

    internal static string FontStyleBold
    {
      get
      {
        return ResourceManager.GetString("FontStyleBold", resourceCulture);
      }
    }

    internal static string FontStyleItalic
    {
      get
      {
        return ResourceManager.GetString("FontStyleItalic", resourceCulture);
      }
    }

    internal static string FontStyleRegular
    {
      get
      {
        return ResourceManager.GetString("FontStyleRegular", resourceCulture);
      }
    }

    internal static string FormChannel
    {
      get
      {
        return ResourceManager.GetString("FormChannel", resourceCulture);
      }
    }

    internal static string ImportThisFile
    {
      get
      {
        return ResourceManager.GetString("ImportThisFile", resourceCulture);
      }
    }

    internal static string ImportThisFileOpen
    {
      get
      {
        return ResourceManager.GetString("ImportThisFileOpen", resourceCulture);
      }
    }

    internal static string INSERT_AFTER
    {
      get
      {
        return ResourceManager.GetString("INSERT_AFTER", resourceCulture);
      }
    }

    internal static string INSERT_BEFORE
    {
      get
      {
        return ResourceManager.GetString("INSERT_BEFORE", resourceCulture);
      }
    }

    internal static string JumpRow
    {
      get
      {
        return ResourceManager.GetString("JumpRow", resourceCulture);
      }
    }

    internal static string LogViewer_caption
    {
      get
      {
        return ResourceManager.GetString("LogViewer_caption", resourceCulture);
      }
    }

    internal static string LogViewer_machine
    {
      get
      {
        return ResourceManager.GetString("LogViewer_machine", resourceCulture);
      }
    }

    internal static string MENU_TXT_ADD
    {
      get
      {
        return ResourceManager.GetString("MENU_TXT_ADD", resourceCulture);
      }
    }

    internal static string MENU_TXT_MODIFY
    {
      get
      {
        return ResourceManager.GetString("MENU_TXT_MODIFY", resourceCulture);
      }
    }

    internal static string MenuExport
    {
      get
      {
        return ResourceManager.GetString("MenuExport", resourceCulture);
      }
    }

    internal static string MenuFont
    {
      get
      {
        return ResourceManager.GetString("MenuFont", resourceCulture);
      }
    }

    internal static string MenuImport
    {
      get
      {
        return ResourceManager.GetString("MenuImport", resourceCulture);
      }
    }

    internal static string MenuNew
    {
      get
      {
        return ResourceManager.GetString("MenuNew", resourceCulture);
      }
    }

    internal static string MenuOnlyOne
    {
      get
      {
        return ResourceManager.GetString("MenuOnlyOne", resourceCulture);
      }
    }

    internal static string MenuRefresh
    {
      get
      {
        return ResourceManager.GetString("MenuRefresh", resourceCulture);
      }
    }

    internal static string MenuWindow
    {
      get
      {
        return ResourceManager.GetString("MenuWindow", resourceCulture);
      }
    }

    internal static string miAbort
    {
      get
      {
        return ResourceManager.GetString("miAbort", resourceCulture);
      }
    }

    internal static string miAll
    {
      get
      {
        return ResourceManager.GetString("miAll", resourceCulture);
      }
    }

    internal static string miApply
    {
      get
      {
        return ResourceManager.GetString("miApply", resourceCulture);
      }
    }

    internal static string miAttr
    {
      get
      {
        return ResourceManager.GetString("miAttr", resourceCulture);
      }
    }

    internal static string miCancel
    {
      get
      {
        return ResourceManager.GetString("miCancel", resourceCulture);
      }
    }

    internal static string miClose
    {
      get
      {
        return ResourceManager.GetString("miClose", resourceCulture);
      }
    }

    internal static string miDate
    {
      get
      {
        return ResourceManager.GetString("miDate", resourceCulture);
      }
    }

    internal static string miDeselectAll
    {
      get
      {
        return ResourceManager.GetString("miDeselectAll", resourceCulture);
      }
    }

    internal static string miDirectory
    {
      get
      {
        return ResourceManager.GetString("miDirectory", resourceCulture);
      }
    }

    internal static string miExt
    {
      get
      {
        return ResourceManager.GetString("miExt", resourceCulture);
      }
    }

    internal static string miIgnore
    {
      get
      {
        return ResourceManager.GetString("miIgnore", resourceCulture);
      }
    }

    internal static string miName
    {
      get
      {
        return ResourceManager.GetString("miName", resourceCulture);
      }
    }

    internal static string miNo
    {
      get
      {
        return ResourceManager.GetString("miNo", resourceCulture);
      }
    }

    internal static string miOK
    {
      get
      {
        return ResourceManager.GetString("miOK", resourceCulture);
      }
    }

    internal static string miRetry
    {
      get
      {
        return ResourceManager.GetString("miRetry", resourceCulture);
      }
    }

    internal static string miSave
    {
      get
      {
        return ResourceManager.GetString("miSave", resourceCulture);
      }
    }

    internal static string miSelectAll
    {
      get
      {
        return ResourceManager.GetString("miSelectAll", resourceCulture);
      }
    }

    internal static string miSize
    {
      get
      {
        return ResourceManager.GetString("miSize", resourceCulture);
      }
    }

    internal static string miYes
    {
      get
      {
        return ResourceManager.GetString("miYes", resourceCulture);
      }
    }

    internal static string Notacceptcode
    {
      get
      {
        return ResourceManager.GetString("Notacceptcode", resourceCulture);
      }
    }

    internal static string On_off
    {
      get
      {
        return ResourceManager.GetString("On_off", resourceCulture);
      }
    }

    internal static string PaletteID
    {
      get
      {
        return ResourceManager.GetString("PaletteID", resourceCulture);
      }
    }

    internal static string PalettePath
    {
      get
      {
        return ResourceManager.GetString("PalettePath", resourceCulture);
      }
    }

    internal static string PaletteProgNr
    {
      get
      {
        return ResourceManager.GetString("PaletteProgNr", resourceCulture);
      }
    }

    internal static string PaletteStatus
    {
      get
      {
        return ResourceManager.GetString("PaletteStatus", resourceCulture);
      }
    }

    internal static string QuestionText
    {
      get
      {
        return ResourceManager.GetString("QuestionText", resourceCulture);
      }
    }

    internal static string ReadProcess
    {
      get
      {
        return ResourceManager.GetString("ReadProcess", resourceCulture);
      }
    }

    internal static string Renumbering
    {
      get
      {
        return ResourceManager.GetString("Renumbering", resourceCulture);
      }
    }

    internal static string RenumberingBlank
    {
      get
      {
        return ResourceManager.GetString("RenumberingBlank", resourceCulture);
      }
    }

    internal static string RenumberingChar
    {
      get
      {
        return ResourceManager.GetString("RenumberingChar", resourceCulture);
      }
    }

    internal static string RenumberingStart
    {
      get
      {
        return ResourceManager.GetString("RenumberingStart", resourceCulture);
      }
    }

    internal static string RenumberingStep
    {
      get
      {
        return ResourceManager.GetString("RenumberingStep", resourceCulture);
      }
    }

    internal static string SaveFailed
    {
      get
      {
        return ResourceManager.GetString("SaveFailed", resourceCulture);
      }
    }

    internal static string Security_bGenerate
    {
      get
      {
        return ResourceManager.GetString("Security_bGenerate", resourceCulture);
      }
    }

    internal static string Security_bOpen
    {
      get
      {
        return ResourceManager.GetString("Security_bOpen", resourceCulture);
      }
    }

    internal static string Security_bSet
    {
      get
      {
        return ResourceManager.GetString("Security_bSet", resourceCulture);
      }
    }

    internal static string Security_cDist
    {
      get
      {
        return ResourceManager.GetString("Security_cDist", resourceCulture);
      }
    }

    internal static string Security_cOpt
    {
      get
      {
        return ResourceManager.GetString("Security_cOpt", resourceCulture);
      }
    }

    internal static string Security_cPay
    {
      get
      {
        return ResourceManager.GetString("Security_cPay", resourceCulture);
      }
    }

    internal static string Security_FileFilter
    {
      get
      {
        return ResourceManager.GetString("Security_FileFilter", resourceCulture);
      }
    }

    internal static string Security_iAxes
    {
      get
      {
        return ResourceManager.GetString("Security_iAxes", resourceCulture);
      }
    }

    internal static string Security_iChannel
    {
      get
      {
        return ResourceManager.GetString("Security_iChannel", resourceCulture);
      }
    }

    internal static string Security_iCheckCode
    {
      get
      {
        return ResourceManager.GetString("Security_iCheckCode", resourceCulture);
      }
    }

    internal static string Security_iCheckDat
    {
      get
      {
        return ResourceManager.GetString("Security_iCheckDat", resourceCulture);
      }
    }

    internal static string Security_iEndDate
    {
      get
      {
        return ResourceManager.GetString("Security_iEndDate", resourceCulture);
      }
    }

    internal static string Security_iErr_Code
    {
      get
      {
        return ResourceManager.GetString("Security_iErr_Code", resourceCulture);
      }
    }

    internal static string Security_iErr_Dev
    {
      get
      {
        return ResourceManager.GetString("Security_iErr_Dev", resourceCulture);
      }
    }

    internal static string Security_iErr_File
    {
      get
      {
        return ResourceManager.GetString("Security_iErr_File", resourceCulture);
      }
    }

    internal static string Security_iError
    {
      get
      {
        return ResourceManager.GetString("Security_iError", resourceCulture);
      }
    }

    internal static string Security_iMill
    {
      get
      {
        return ResourceManager.GetString("Security_iMill", resourceCulture);
      }
    }

    internal static string Security_iRobot
    {
      get
      {
        return ResourceManager.GetString("Security_iRobot", resourceCulture);
      }
    }

    internal static string Security_iSerial
    {
      get
      {
        return ResourceManager.GetString("Security_iSerial", resourceCulture);
      }
    }

    internal static string Security_iSpindles
    {
      get
      {
        return ResourceManager.GetString("Security_iSpindles", resourceCulture);
      }
    }

    internal static string Security_iTurn
    {
      get
      {
        return ResourceManager.GetString("Security_iTurn", resourceCulture);
      }
    }

    internal static string Security_lAddTime
    {
      get
      {
        return ResourceManager.GetString("Security_lAddTime", resourceCulture);
      }
    }

    internal static string Security_lFileOpr
    {
      get
      {
        return ResourceManager.GetString("Security_lFileOpr", resourceCulture);
      }
    }

    internal static string Security_OP03_Measure
    {
      get
      {
        return ResourceManager.GetString("Security_OP03_Measure", resourceCulture);
      }
    }

    internal static string Security_OP04_HSHP
    {
      get
      {
        return ResourceManager.GetString("Security_OP04_HSHP", resourceCulture);
      }
    }

    internal static string Security_OP05_5DMach
    {
      get
      {
        return ResourceManager.GetString("Security_OP05_5DMach", resourceCulture);
      }
    }

    internal static string Security_sDataErr
    {
      get
      {
        return ResourceManager.GetString("Security_sDataErr", resourceCulture);
      }
    }

    internal static string Security_sSaving
    {
      get
      {
        return ResourceManager.GetString("Security_sSaving", resourceCulture);
      }
    }

    internal static string Security_sSuccess
    {
      get
      {
        return ResourceManager.GetString("Security_sSuccess", resourceCulture);
      }
    }

    internal static string Security_sWait
    {
      get
      {
        return ResourceManager.GetString("Security_sWait", resourceCulture);
      }
    }

    internal static string SetAllSaveReg
    {
      get
      {
        return ResourceManager.GetString("SetAllSaveReg", resourceCulture);
      }
    }

    internal static string SetDateTime
    {
      get
      {
        return ResourceManager.GetString("SetDateTime", resourceCulture);
      }
    }

    internal static string SetIncorrectData
    {
      get
      {
        return ResourceManager.GetString("SetIncorrectData", resourceCulture);
      }
    }

    internal static string SetIPAddress
    {
      get
      {
        return ResourceManager.GetString("SetIPAddress", resourceCulture);
      }
    }

    internal static string SetOpCompleted
    {
      get
      {
        return ResourceManager.GetString("SetOpCompleted", resourceCulture);
      }
    }

    internal static string SetRestartReq
    {
      get
      {
        return ResourceManager.GetString("SetRestartReq", resourceCulture);
      }
    }

    internal static string SetSaveComplete
    {
      get
      {
        return ResourceManager.GetString("SetSaveComplete", resourceCulture);
      }
    }

    internal static string SetValueNotCorrect
    {
      get
      {
        return ResourceManager.GetString("SetValueNotCorrect", resourceCulture);
      }
    }

    internal static string TextAskForEnable
    {
      get
      {
        return ResourceManager.GetString("TextAskForEnable", resourceCulture);
      }
    }

    internal static string TextCoordAxis
    {
      get
      {
        return ResourceManager.GetString("TextCoordAxis", resourceCulture);
      }
    }

    internal static string TextCoordPaste
    {
      get
      {
        return ResourceManager.GetString("TextCoordPaste", resourceCulture);
      }
    }

    internal static string TextHeight
    {
      get
      {
        return ResourceManager.GetString("TextHeight", resourceCulture);
      }
    }

    internal static string TextPercent
    {
      get
      {
        return ResourceManager.GetString("TextPercent", resourceCulture);
      }
    }

    internal static string TextProgList
    {
      get
      {
        return ResourceManager.GetString("TextProgList", resourceCulture);
      }
    }

    internal static string TextSetSize
    {
      get
      {
        return ResourceManager.GetString("TextSetSize", resourceCulture);
      }
    }

    internal static string TextViewRead
    {
      get
      {
        return ResourceManager.GetString("TextViewRead", resourceCulture);
      }
    }

    internal static string TextWidth
    {
      get
      {
        return ResourceManager.GetString("TextWidth", resourceCulture);
      }
    }

    internal static string UnitDeg
    {
      get
      {
        return ResourceManager.GetString("UnitDeg", resourceCulture);
      }
    }

    internal static string UnitInch
    {
      get
      {
        return ResourceManager.GetString("UnitInch", resourceCulture);
      }
    }

    internal static string UnitMm
    {
      get
      {
        return ResourceManager.GetString("UnitMm", resourceCulture);
      }
    }

    internal static string UNKNOWN
    {
      get
      {
        return ResourceManager.GetString("UNKNOWN", resourceCulture);
      }
    }

    internal static string Unregistredcontrol
    {
      get
      {
        return ResourceManager.GetString("Unregistredcontrol", resourceCulture);
      }
    }

    internal static string ViewActRep
    {
      get
      {
        return ResourceManager.GetString("ViewActRep", resourceCulture);
      }
    }

    internal static string ViewBGoto
    {
      get
      {
        return ResourceManager.GetString("ViewBGoto", resourceCulture);
      }
    }

    internal static string ViewBSearch
    {
      get
      {
        return ResourceManager.GetString("ViewBSearch", resourceCulture);
      }
    }

    internal static string ViewLevel
    {
      get
      {
        return ResourceManager.GetString("ViewLevel", resourceCulture);
      }
    }

    internal static string ViewRow
    {
      get
      {
        return ResourceManager.GetString("ViewRow", resourceCulture);
      }
    }

    internal static string ViewSearchFileNotfound
    {
      get
      {
        return ResourceManager.GetString("ViewSearchFileNotfound", resourceCulture);
      }
    }

    internal static string ViewSearchNotfound
    {
      get
      {
        return ResourceManager.GetString("ViewSearchNotfound", resourceCulture);
      }
    }

    internal static string ViewSearchNotNumber
    {
      get
      {
        return ResourceManager.GetString("ViewSearchNotNumber", resourceCulture);
      }
    }

    internal static string ViewSearchRun
    {
      get
      {
        return ResourceManager.GetString("ViewSearchRun", resourceCulture);
      }
    }

    internal static string Visible
    {
      get
      {
        return ResourceManager.GetString("Visible", resourceCulture);
      }
    }

    internal static string WarnAccessPlc
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc", resourceCulture);
      }
    }

    internal static string WarnAccessPlc00
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc00", resourceCulture);
      }
    }

    internal static string WarnAccessPlc01
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc01", resourceCulture);
      }
    }

    internal static string WarnAccessPlc02
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc02", resourceCulture);
      }
    }

    internal static string WarnAccessPlc03
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc03", resourceCulture);
      }
    }

    internal static string WarnAccessPlc04
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc04", resourceCulture);
      }
    }

    internal static string WarnAccessPlc05
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc05", resourceCulture);
      }
    }

    internal static string WarnAccessPlc06
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc06", resourceCulture);
      }
    }

    internal static string WarnAccessPlc07
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc07", resourceCulture);
      }
    }

    internal static string WarnAccessPlc08
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc08", resourceCulture);
      }
    }

    internal static string WarnAccessPlc09
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc09", resourceCulture);
      }
    }

    internal static string WarnAccessPlc10
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc10", resourceCulture);
      }
    }

    internal static string WarnAccessPlc11
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc11", resourceCulture);
      }
    }

    internal static string WarnAccessPlc12
    {
      get
      {
        return ResourceManager.GetString("WarnAccessPlc12", resourceCulture);
      }
    }

    internal static string Warning
    {
      get
      {
        return ResourceManager.GetString("Warning", resourceCulture);
      }
    }

    internal static string ZipExceptionPack
    {
      get
      {
        return ResourceManager.GetString("ZipExceptionPack", resourceCulture);
      }
    }

    internal static string ZipExceptionUnpack
    {
      get
      {
        return ResourceManager.GetString("ZipExceptionUnpack", resourceCulture);
      }
    }

    internal static string ZipPasswordNeedPack
    {
      get
      {
        return ResourceManager.GetString("ZipPasswordNeedPack", resourceCulture);
      }
    }

    internal static string ZipPasswordNeedUnpack
    {
      get
      {
        return ResourceManager.GetString("ZipPasswordNeedUnpack", resourceCulture);
      }
    }

    internal static string ZipPasswordReq
    {
      get
      {
        return ResourceManager.GetString("ZipPasswordReq", resourceCulture);
      }
    }
  }
}
