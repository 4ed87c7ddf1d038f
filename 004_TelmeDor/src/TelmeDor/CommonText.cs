namespace TelmeDor
{
    /// <summary>Texts that all parts share: menu captions, messages and file dialog filters.</summary>
    public static class CommonText
    {
        public static string LogCaption = "Log";
        public static string LogMachine = "Machine";
        public static string MenuExport = "Export";
        public static string MenuFont = "Font";
        public static string MenuNew = "New";
        public static string MenuOnlyOne = "Only one";
        public static string MenuOpen = "Open";
        public static string MenuRefresh = "Refresh";
        public static string MenuWindow = "Window";
        public static string TextAborted = "Aborted";
        public static string TextAccessPlc = "Access to the PLC";
        public static string TextAccessPlcDIR = "Directory";
        public static string TextAccessPlcPRGE = "Program edit";
        public static string TextClose = "Close";
        public static string TextEMGrequired = "Emergency stop required";
        public static string TextFileNotFound = "File not found";
        public static string TextFilesFilterAll = "All files (*.*)|*.*";
        public static string TextFilesFilterAna = "Analyzer files (*.ana)|*.ana";
        public static string TextFilesFilterBmp = "Bitmap files (*.bmp)|*.bmp";
        public static string TextFilesFilterBtn = "Button files (*.btn)|*.btn";
        public static string TextFilesFilterCsv = "CSV files (*.csv)|*.csv";
        public static string TextFilesFilterCsv1 = "CSV files (*.csv)|*.csv";
        public static string TextFilesFilterGif = "GIF files (*.gif)|*.gif";
        public static string TextFilesFilterJpg = "JPEG files (*.jpg)|*.jpg";
        public static string TextFilesFilterLog = "Log files (*.log)|*.log";
        public static string TextFilesFilterMcd = "M-code files (*.mcd)|*.mcd";
        public static string TextFilesFilterMes = "Message files (*.mes)|*.mes";
        public static string TextFilesFilterMsl = "Message list files (*.msl)|*.msl";
        public static string TextFilesFilterNcs = "NC symbol files (*.ncs)|*.ncs";
        public static string TextFilesFilterPlc = "PLC files (*.plc)|*.plc";
        public static string TextFilesFilterPng = "PNG files (*.png)|*.png";
        public static string TextFilesFilterPrg = "Program files (*.prg)|*.prg";
        public static string TextFilesFilterSco = "Scope files (*.sco)|*.sco";
        public static string TextFilesFilterTxt = "Text files (*.txt)|*.txt";
        public static string TextFilesFilterVelretor = "VELRETOR files (*.nc)|*.nc";
        public static string TextFilesFilterWch = "Watch files (*.wch)|*.wch";
        public static string TextImportThisFile = "Import this file?";
        public static string TextIncorrectData = "Incorrect data";
        public static string TextInvalidFile = "Invalid file";
        public static string TextMenuApply = "Apply";
        public static string TextMenuCancel = "Cancel";
        public static string TextMenuOk = "OK";
    }
}
