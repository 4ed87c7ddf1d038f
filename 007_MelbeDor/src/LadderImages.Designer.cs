namespace MelbeDor
{
	
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class LadderImages {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LadderImages() {
        }
        
        public static void Dispose()
        {
            if (fABMPIcon != null)
                fABMPIcon = ResourceManager.GetObject("fABMPIcon", resourceCulture);
            if (fAddIcon != null)
                fAddIcon = ResourceManager.GetObject("fAddIcon", resourceCulture);
            if (fBBMPIcon != null)
                fBBMPIcon = ResourceManager.GetObject("fBBMPIcon", resourceCulture);
            if (fClosedBMPIcon != null)
                fClosedBMPIcon = ResourceManager.GetObject("fClosedBMPIcon", resourceCulture);
            if (fCMPIcon != null)
                fCMPIcon = ResourceManager.GetObject("fCMPIcon", resourceCulture);
            if (fCntIcon != null)
                fCntIcon = ResourceManager.GetObject("fCntIcon", resourceCulture);
            if (fDifdIcon != null)
                fDifdIcon = ResourceManager.GetObject("fDifdIcon", resourceCulture);
            if (fDifuIcon != null)
                fDifuIcon = ResourceManager.GetObject("fDifuIcon", resourceCulture);
            if (fDivideIcon != null)
                fDivideIcon = ResourceManager.GetObject("fDivideIcon", resourceCulture);
            if (fEndIcon != null)
                fEndIcon = ResourceManager.GetObject("fEndIcon", resourceCulture);
            if (fFPAcosIcon != null)
                fFPAcosIcon = ResourceManager.GetObject("fFPAcosIcon", resourceCulture);
            if (fFPAddIcon != null)
                fFPAddIcon = ResourceManager.GetObject("fFPAddIcon", resourceCulture);
            if (fFPAsinIcon != null)
                fFPAsinIcon = ResourceManager.GetObject("fFPAsinIcon", resourceCulture);
            if (fFPAtanIcon != null)
                fFPAtanIcon = ResourceManager.GetObject("fFPAtanIcon", resourceCulture);
            if (fFPCompareIcon != null)
                fFPCompareIcon = ResourceManager.GetObject("fFPCompareIcon", resourceCulture);
            if (fFPCosIcon != null)
                fFPCosIcon = ResourceManager.GetObject("fFPCosIcon", resourceCulture);
            if (fFPDed2RadIcon != null)
                fFPDed2RadIcon = ResourceManager.GetObject("fFPDed2RadIcon", resourceCulture);
            if (fFPDivideIcon != null)
                fFPDivideIcon = ResourceManager.GetObject("fFPDivideIcon", resourceCulture);
            if (fFPExpIcon != null)
                fFPExpIcon = ResourceManager.GetObject("fFPExpIcon", resourceCulture);
            if (fFPFixIcon != null)
                fFPFixIcon = ResourceManager.GetObject("fFPFixIcon", resourceCulture);
            if (fFPFltIcon != null)
                fFPFltIcon = ResourceManager.GetObject("fFPFltIcon", resourceCulture);
            if (fFPlogIcon != null)
                fFPlogIcon = ResourceManager.GetObject("fFPlogIcon", resourceCulture);
            if (fFPMultiplyIcon != null)
                fFPMultiplyIcon = ResourceManager.GetObject("fFPMultiplyIcon", resourceCulture);
            if (fFPPwrIcon != null)
                fFPPwrIcon = ResourceManager.GetObject("fFPPwrIcon", resourceCulture);
            if (fFPRad2DegIcon != null)
                fFPRad2DegIcon = ResourceManager.GetObject("fFPRad2DegIcon", resourceCulture);
            if (fFPSinIcon != null)
                fFPSinIcon = ResourceManager.GetObject("fFPSinIcon", resourceCulture);
            if (fFPSqrtIcon != null)
                fFPSqrtIcon = ResourceManager.GetObject("fFPSqrtIcon", resourceCulture);
            if (fFPSubtractIcon != null)
                fFPSubtractIcon = ResourceManager.GetObject("fFPSubtractIcon", resourceCulture);
            if (fFPTanIcon != null)
                fFPTanIcon = ResourceManager.GetObject("fFPTanIcon", resourceCulture);
            if (fJmeIcon != null)
                fJmeIcon = ResourceManager.GetObject("fJmeIcon", resourceCulture);
            if (fJmpIcon != null)
                fJmpIcon = ResourceManager.GetObject("fJmpIcon", resourceCulture);
            if (fLBMPIcon != null)
                fLBMPIcon = ResourceManager.GetObject("fLBMPIcon", resourceCulture);
            if (fMessageDblIcon != null)
                fMessageDblIcon = ResourceManager.GetObject("fMessageDblIcon", resourceCulture);
            if (fMovIcon != null)
                fMovIcon = ResourceManager.GetObject("fMovIcon", resourceCulture);
            if (fMultiplyIcon != null)
                fMultiplyIcon = ResourceManager.GetObject("fMultiplyIcon", resourceCulture);
            if (fMvnIcon != null)
                fMvnIcon = ResourceManager.GetObject("fMvnIcon", resourceCulture);
            if (fNormalLIcon != null)
                fNormalLIcon = ResourceManager.GetObject("fNormalLIcon", resourceCulture);
            if (fOpenedBMPIcon != null)
                fOpenedBMPIcon = ResourceManager.GetObject("fOpenedBMPIcon", resourceCulture);
            if (fOutBmpIcon != null)
                fOutBmpIcon = ResourceManager.GetObject("fOutBmpIcon", resourceCulture);
            if (fOutNotIcon != null)
                fOutNotIcon = ResourceManager.GetObject("fOutNotIcon", resourceCulture);
            if (fResetIcon != null)
                fResetIcon = ResourceManager.GetObject("fResetIcon", resourceCulture);
            if (fRETIcon != null)
                fRETIcon = ResourceManager.GetObject("fRETIcon", resourceCulture);
            if (fReversibleIcon != null)
                fReversibleIcon = ResourceManager.GetObject("fReversibleIcon", resourceCulture);
            if (fSBNIcon != null)
                fSBNIcon = ResourceManager.GetObject("fSBNIcon", resourceCulture);
            if (fSBSIcon != null)
                fSBSIcon = ResourceManager.GetObject("fSBSIcon", resourceCulture);
            if (fSetIcon != null)
                fSetIcon = ResourceManager.GetObject("fSetIcon", resourceCulture);
            if (fShASLIcon != null)
                fShASLIcon = ResourceManager.GetObject("fShASLIcon", resourceCulture);
            if (fShASRIcon != null)
                fShASRIcon = ResourceManager.GetObject("fShASRIcon", resourceCulture);
            if (fShRLNCIcon != null)
                fShRLNCIcon = ResourceManager.GetObject("fShRLNCIcon", resourceCulture);
            if (fShRRNCIcon != null)
                fShRRNCIcon = ResourceManager.GetObject("fShRRNCIcon", resourceCulture);
            if (fSimpleLineIcon != null)
                fSimpleLineIcon = ResourceManager.GetObject("fSimpleLineIcon", resourceCulture);
            if (fSubtractIcon != null)
                fSubtractIcon = ResourceManager.GetObject("fSubtractIcon", resourceCulture);
            if (fTBMPIcon != null)
                fTBMPIcon = ResourceManager.GetObject("fTBMPIcon", resourceCulture);
            if (fTimerIcon != null)
                fTimerIcon = ResourceManager.GetObject("fTimerIcon", resourceCulture);
            if (fUpsideDnTBMPIcon != null)
                fUpsideDnTBMPIcon = ResourceManager.GetObject("fUpsideDnTBMPIcon", resourceCulture);
            if (fVerticalIcon != null)
                fVerticalIcon = ResourceManager.GetObject("fVerticalIcon", resourceCulture);
            if (fCOMIcon != null)
                fCOMIcon = ResourceManager.GetObject("fCOMIcon", resourceCulture);
            if (fANDWIcon != null)
                fANDWIcon = ResourceManager.GetObject("fANDWIcon", resourceCulture);
            if (fORWIcon != null)
                fORWIcon = ResourceManager.GetObject("fORWIcon", resourceCulture);
            if (fSectionIcon != null)
                fSectionIcon = ResourceManager.GetObject("fSectionIcon", resourceCulture);
            if (fFSHLIcon != null)
                fFSHLIcon = ResourceManager.GetObject("fFSHLIcon", resourceCulture);
            if (fFSHRIcon != null)
                fFSHRIcon = ResourceManager.GetObject("fFSHRIcon", resourceCulture);
            if (fMsgIcon != null)
                fMsgIcon = ResourceManager.GetObject("fMsgIcon", resourceCulture);
            if (fFPMovIcon != null)
                fFPMovIcon = ResourceManager.GetObject("fFPMovIcon", resourceCulture);
            if (fCtUpIcon != null)
                fCtUpIcon = ResourceManager.GetObject("fCtUpIcon", resourceCulture);
            if (fCtreIcon != null)
                fCtreIcon = ResourceManager.GetObject("fCtreIcon", resourceCulture);
            if (fAlrIcon != null)
                fAlrIcon = ResourceManager.GetObject("fAlrIcon", resourceCulture);
            if (fRemIcon != null)
                fRemIcon = ResourceManager.GetObject("fRemIcon", resourceCulture);
            if (fMsgfIcon != null)
                fMsgfIcon = ResourceManager.GetObject("fMsgfIcon", resourceCulture);
            if (fAlrfIcon != null)
                fAlrfIcon = ResourceManager.GetObject("fAlrfIcon", resourceCulture);
            if (fRemfIcon != null)
                fRemfIcon = ResourceManager.GetObject("fRemfIcon", resourceCulture);
            if (fTemporaryRelayIcon != null)
                fTemporaryRelayIcon = ResourceManager.GetObject("fTemporaryRelayIcon", resourceCulture);
            if (fSwitchIcon != null)
                fSwitchIcon = ResourceManager.GetObject("fSwitchIcon", resourceCulture);
            if (fCaseIcon != null)
                fCaseIcon = ResourceManager.GetObject("fCaseIcon", resourceCulture);
            if (fSwitchEndIcon != null)
                fSwitchEndIcon = ResourceManager.GetObject("fSwitchEndIcon", resourceCulture);
            if (fCtDnIcon != null)
                fCtDnIcon = ResourceManager.GetObject("fCtDnIcon", resourceCulture);
            if (fCmpxIcon != null)
                fCmpxIcon = ResourceManager.GetObject("fCmpxIcon", resourceCulture);
            if (fBCDIcon != null)
                fBCDIcon = ResourceManager.GetObject("fBCDIcon", resourceCulture);
            if (fBINIcon != null)
                fBINIcon = ResourceManager.GetObject("fBINIcon", resourceCulture);
            if (fGetPocketNumbIcon != null)
                fGetPocketNumbIcon = ResourceManager.GetObject("fGetPocketNumbIcon", resourceCulture);
            if (fSetPocketNumbIcon != null)
                fSetPocketNumbIcon = ResourceManager.GetObject("fSetPocketNumbIcon", resourceCulture);
            if (fCprIcon != null)
                fCprIcon = ResourceManager.GetObject("fCprIcon", resourceCulture);
            if (fCneIcon != null)
                fCneIcon = ResourceManager.GetObject("fCneIcon", resourceCulture);
            if (fCltIcon != null)
                fCltIcon = ResourceManager.GetObject("fCltIcon", resourceCulture);
            if (fCleIcon != null)
                fCleIcon = ResourceManager.GetObject("fCleIcon", resourceCulture);
            if (fCgtIcon != null)
                fCgtIcon = ResourceManager.GetObject("fCgtIcon", resourceCulture);
            if (fCgeIcon != null)
                fCgeIcon = ResourceManager.GetObject("fCgeIcon", resourceCulture);
            if (fTmrIcon != null)
                fTmrIcon = ResourceManager.GetObject("fTmrIcon", resourceCulture);
            if (fDctIcon != null)
                fDctIcon = ResourceManager.GetObject("fDctIcon", resourceCulture);
            if (fTmdIcon != null)
                fTmdIcon = ResourceManager.GetObject("fTmdIcon", resourceCulture);
            if (fTpulseIcon != null)
                fTpulseIcon = ResourceManager.GetObject("fTpulseIcon", resourceCulture);
            if (fNewCntrIcon != null)
                fNewCntrIcon = ResourceManager.GetObject("fNewCntrIcon", resourceCulture);
            if (fNewCntIcon != null)
                fNewCntIcon = ResourceManager.GetObject("fNewCntIcon", resourceCulture);
            if (fRotIcon != null)
                fRotIcon = ResourceManager.GetObject("fRotIcon", resourceCulture);
            if (fChangeTooLIcon != null)
                fChangeTooLIcon = ResourceManager.GetObject("fChangeTooLIcon", resourceCulture);
            if (fShtrIcon != null)
                fShtrIcon = ResourceManager.GetObject("fShtrIcon", resourceCulture);
            if (fAshlIcon != null)
                fAshlIcon = ResourceManager.GetObject("fAshlIcon", resourceCulture);
            if (fAshrIcon != null)
                fAshrIcon = ResourceManager.GetObject("fAshrIcon", resourceCulture);
            if (fArtlIcon != null)
                fArtlIcon = ResourceManager.GetObject("fArtlIcon", resourceCulture);
            if (fArtrIcon != null)
                fArtrIcon = ResourceManager.GetObject("fArtrIcon", resourceCulture);
            if (fNewTimerIcon != null)
                fNewTimerIcon = ResourceManager.GetObject("fNewTimerIcon", resourceCulture);
            if (fNegIcon != null)
                fNegIcon = ResourceManager.GetObject("fNegIcon", resourceCulture);
            if (fNewAndIcon != null)
                fNewAndIcon = ResourceManager.GetObject("fNewAndIcon", resourceCulture);
			if (fNewOrIcon != null)
                fNewOrIcon = ResourceManager.GetObject("fNewOrIcon", resourceCulture);
			if (fNewXorIcon != null)
                fNewXorIcon = ResourceManager.GetObject("fNewXorIcon", resourceCulture);
			if (fNewAddIcon != null)
                fNewAddIcon = ResourceManager.GetObject("fNewAddIcon", resourceCulture);
			if (fNewSubIcon != null)
                fNewSubIcon = ResourceManager.GetObject("fNewSubIcon", resourceCulture);
			if (fNewMulIcon != null)
                fNewMulIcon = ResourceManager.GetObject("fNewMulIcon", resourceCulture);
			if (fNewDivIcon != null)
                fNewDivIcon = ResourceManager.GetObject("fNewDivIcon", resourceCulture);
			if (fFlltIcon != null)
				fFlltIcon = ResourceManager.GetObject("fFlltIcon", resourceCulture);
			if (fFlleIcon != null)
				fFlleIcon = ResourceManager.GetObject("fFlleIcon", resourceCulture);
			if (fFleqIcon != null)
				fFleqIcon = ResourceManager.GetObject("fFleqIcon", resourceCulture);
			if (fFlneIcon != null)
				fFlneIcon = ResourceManager.GetObject("fFlneIcon", resourceCulture);
			if (fFlgeIcon != null)
				fFlgeIcon = ResourceManager.GetObject("fFlgeIcon", resourceCulture);
			if (fFlgtIcon != null)
				fFlgtIcon = ResourceManager.GetObject("fFlgtIcon", resourceCulture);
			if (fSelectionIcon != null)
				fSelectionIcon = ResourceManager.GetObject("fSelectionIcon", resourceCulture);
            if (fMoveCommandIcon != null)
                fMoveCommandIcon = ResourceManager.GetObject("fMoveCommandIcon", resourceCulture);

        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MelbeDor.LadderImages", typeof(LadderImages).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        private static object fABMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ABMPIcon {
            get {
                if (LadderImages.fABMPIcon == null)
					LadderImages.fABMPIcon = ResourceManager.GetObject("ABMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fABMPIcon));
            }
        }
        
        private static object fAddIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddIcon {
            get {
                if (LadderImages.fAddIcon == null)
					LadderImages.fAddIcon = ResourceManager.GetObject("AddIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fAddIcon));
            }
        }
        
        private static object fBBMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BBMPIcon {
            get {
                if (LadderImages.fBBMPIcon == null)
					LadderImages.fBBMPIcon = ResourceManager.GetObject("BBMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fBBMPIcon));
            }
        }
        
        private static object fClosedBMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ClosedBMPIcon {
            get {
                if (LadderImages.fClosedBMPIcon == null)
					LadderImages.fClosedBMPIcon = ResourceManager.GetObject("ClosedBMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fClosedBMPIcon));
            }
        }
        
        private static object fCMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CMPIcon {
            get {
                if (LadderImages.fCMPIcon == null)
					LadderImages.fCMPIcon = ResourceManager.GetObject("CMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCMPIcon));
            }
        }
        
        private static object fCntIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CntIcon {
            get {
                if (LadderImages.fCntIcon == null)
					LadderImages.fCntIcon = ResourceManager.GetObject("CntIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCntIcon));
            }
        }
        
        private static object fDifdIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DifdIcon {
            get {
                if (LadderImages.fDifdIcon == null)
					LadderImages.fDifdIcon = ResourceManager.GetObject("DifdIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fDifdIcon));
            }
        }
        
        private static object fDifuIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DifuIcon {
            get {
                if (LadderImages.fDifuIcon == null)
					LadderImages.fDifuIcon = ResourceManager.GetObject("DifuIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fDifuIcon));
            }
        }
        
        private static object fDivideIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DivideIcon {
            get {
                if (LadderImages.fDivideIcon == null)
					LadderImages.fDivideIcon = ResourceManager.GetObject("DivideIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fDivideIcon));
            }
        }
        
        private static object fEndIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap EndIcon {
            get {
                if (LadderImages.fEndIcon == null)
					LadderImages.fEndIcon = ResourceManager.GetObject("EndIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fEndIcon));
            }
        }
        
        private static object fFPAcosIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPAcosIcon {
            get {
                if (LadderImages.fFPAcosIcon == null)
					LadderImages.fFPAcosIcon = ResourceManager.GetObject("FPAcosIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPAcosIcon));
            }
        }
        
        private static object fFPAddIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPAddIcon {
            get {
                if (LadderImages.fFPAddIcon == null)
					LadderImages.fFPAddIcon = ResourceManager.GetObject("FPAddIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPAddIcon));
            }
        }
        
        private static object fFPAsinIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPAsinIcon {
            get {
                if (LadderImages.fFPAsinIcon == null)
					LadderImages.fFPAsinIcon = ResourceManager.GetObject("FPAsinIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPAsinIcon));
            }
        }
        
        private static object fFPAtanIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPAtanIcon {
            get {
                if (LadderImages.fFPAtanIcon == null)
					LadderImages.fFPAtanIcon = ResourceManager.GetObject("FPAtanIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPAtanIcon));
            }
        }
        
        private static object fFPCompareIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPCompareIcon {
            get {
                if (LadderImages.fFPCompareIcon == null)
					LadderImages.fFPCompareIcon = ResourceManager.GetObject("FPCompareIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPCompareIcon));
            }
        }
        
        private static object fFPCosIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPCosIcon {
            get {
                if (LadderImages.fFPCosIcon == null)
					LadderImages.fFPCosIcon = ResourceManager.GetObject("FPCosIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPCosIcon));
            }
        }
        
        private static object fFPDed2RadIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPDed2RadIcon {
            get {
                if (LadderImages.fFPDed2RadIcon == null)
					LadderImages.fFPDed2RadIcon = ResourceManager.GetObject("FPDed2RadIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPDed2RadIcon));
            }
        }
        
        private static object fFPDivideIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPDivideIcon {
            get {
                if (LadderImages.fFPDivideIcon == null)
					LadderImages.fFPDivideIcon = ResourceManager.GetObject("FPDivideIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPDivideIcon));
            }
        }
        
        private static object fFPExpIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPExpIcon {
            get {
                if (LadderImages.fFPExpIcon == null)
					LadderImages.fFPExpIcon = ResourceManager.GetObject("FPExpIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPExpIcon));
            }
        }
        
        private static object fFPFixIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPFixIcon {
            get {
                if (LadderImages.fFPFixIcon == null)
					LadderImages.fFPFixIcon = ResourceManager.GetObject("FPFixIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPFixIcon));
            }
        }
        
        private static object fFPFltIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPFltIcon {
            get {
                if (LadderImages.fFPFltIcon == null)
					LadderImages.fFPFltIcon = ResourceManager.GetObject("FPFltIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPFltIcon));
            }
        }
        
        private static object fFPlogIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPlogIcon {
            get {
                if (LadderImages.fFPlogIcon == null)
					LadderImages.fFPlogIcon = ResourceManager.GetObject("FPlogIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPlogIcon));
            }
        }
        
        private static object fFPMultiplyIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPMultiplyIcon {
            get {
                if (LadderImages.fFPMultiplyIcon == null)
					LadderImages.fFPMultiplyIcon = ResourceManager.GetObject("FPMultiplyIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPMultiplyIcon));
            }
        }
        
        private static object fFPPwrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPPwrIcon {
            get {
                if (LadderImages.fFPPwrIcon == null)
					LadderImages.fFPPwrIcon = ResourceManager.GetObject("FPPwrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPPwrIcon));
            }
        }
        
        private static object fFPRad2DegIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPRad2DegIcon {
            get {
                if (LadderImages.fFPRad2DegIcon == null)
					LadderImages.fFPRad2DegIcon = ResourceManager.GetObject("FPRad2DegIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPRad2DegIcon));
            }
        }
        
        private static object fFPSinIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPSinIcon {
            get {
                if (LadderImages.fFPSinIcon == null)
					LadderImages.fFPSinIcon = ResourceManager.GetObject("FPSinIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPSinIcon));
            }
        }
        
        private static object fFPSqrtIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPSqrtIcon {
            get {
                if (LadderImages.fFPSqrtIcon == null)
					LadderImages.fFPSqrtIcon = ResourceManager.GetObject("FPSqrtIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPSqrtIcon));
            }
        }
        
        private static object fFPSubtractIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPSubtractIcon {
            get {
                if (LadderImages.fFPSubtractIcon == null)
					LadderImages.fFPSubtractIcon = ResourceManager.GetObject("FPSubtractIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPSubtractIcon));
            }
        }
        
        private static object fFPTanIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPTanIcon {
            get {
                if (LadderImages.fFPTanIcon == null)
					LadderImages.fFPTanIcon = ResourceManager.GetObject("FPTanIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPTanIcon));
            }
        }
        
        private static object fJmeIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap JmeIcon {
            get {
                if (LadderImages.fJmeIcon == null)
					LadderImages.fJmeIcon = ResourceManager.GetObject("JmeIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fJmeIcon));
            }
        }
        
        private static object fJmpIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap JmpIcon {
            get {
                if (LadderImages.fJmpIcon == null)
					LadderImages.fJmpIcon = ResourceManager.GetObject("JmpIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fJmpIcon));
            }
        }
        
        private static object fLBMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap LBMPIcon {
            get {
                if (LadderImages.fLBMPIcon == null)
					LadderImages.fLBMPIcon = ResourceManager.GetObject("LBMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fLBMPIcon));
            }
        }
        
        private static object fMessageDblIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MessageDblIcon {
            get {
                if (LadderImages.fMessageDblIcon == null)
					LadderImages.fMessageDblIcon = ResourceManager.GetObject("MessageDblIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fMessageDblIcon));
            }
        }
        
        private static object fMovIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MovIcon {
            get {
                if (LadderImages.fMovIcon == null)
					LadderImages.fMovIcon = ResourceManager.GetObject("MovIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fMovIcon));
            }
        }
        
        private static object fMultiplyIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MultiplyIcon {
            get {
                if (LadderImages.fMultiplyIcon == null)
					LadderImages.fMultiplyIcon = ResourceManager.GetObject("MultiplyIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fMultiplyIcon));
            }
        }
        
        private static object fMvnIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MvnIcon {
            get {
                if (LadderImages.fMvnIcon == null)
					LadderImages.fMvnIcon = ResourceManager.GetObject("MvnIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fMvnIcon));
            }
        }
        
        private static object fNormalLIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NormalLIcon {
            get {
                if (LadderImages.fNormalLIcon == null)
					LadderImages.fNormalLIcon = ResourceManager.GetObject("NormalLIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNormalLIcon));
            }
        }
        
        private static object fOpenedBMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OpenedBMPIcon {
            get {
                if (LadderImages.fOpenedBMPIcon == null)
					LadderImages.fOpenedBMPIcon = ResourceManager.GetObject("OpenedBMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fOpenedBMPIcon));
            }
        }
        
        private static object fOutBmpIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutBmpIcon {
            get {
                if (LadderImages.fOutBmpIcon == null)
					LadderImages.fOutBmpIcon = ResourceManager.GetObject("OutBmpIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fOutBmpIcon));
            }
        }
        
        private static object fOutNotIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap OutNotIcon {
            get {
                if (LadderImages.fOutNotIcon == null)
					LadderImages.fOutNotIcon = ResourceManager.GetObject("OutNotIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fOutNotIcon));
            }
        }
        
        private static object fResetIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ResetIcon {
            get {
                if (LadderImages.fResetIcon == null)
					LadderImages.fResetIcon = ResourceManager.GetObject("ResetIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fResetIcon));
            }
        }
        
        private static object fRETIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RETIcon {
            get {
                if (LadderImages.fRETIcon == null)
					LadderImages.fRETIcon = ResourceManager.GetObject("RETIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fRETIcon));
            }
        }
        
        private static object fReversibleIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ReversibleIcon {
            get {
                if (LadderImages.fReversibleIcon == null)
					LadderImages.fReversibleIcon = ResourceManager.GetObject("ReversibleIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fReversibleIcon));
            }
        }
        
        private static object fSBNIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SBNIcon {
            get {
                if (LadderImages.fSBNIcon == null)
					LadderImages.fSBNIcon = ResourceManager.GetObject("SBNIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSBNIcon));
            }
        }
        
        private static object fSBSIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SBSIcon {
            get {
                if (LadderImages.fSBSIcon == null)
					LadderImages.fSBSIcon = ResourceManager.GetObject("SBSIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSBSIcon));
            }
        }
        
        private static object fSetIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SetIcon {
            get {
                if (LadderImages.fSetIcon == null)
					LadderImages.fSetIcon = ResourceManager.GetObject("SetIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSetIcon));
            }
        }

        private static object fShASLIcon;
        internal static System.Drawing.Bitmap ShASLIcon {
            get {
                if (LadderImages.fShASLIcon == null)
					LadderImages.fShASLIcon = ResourceManager.GetObject("ShASLIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fShASLIcon));
            }
        }
        
        private static object fShASRIcon;
        internal static System.Drawing.Bitmap ShASRIcon {
            get {
                if (LadderImages.fShASRIcon == null)
					LadderImages.fShASRIcon = ResourceManager.GetObject("ShASRIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fShASRIcon));
            }
        }
        
        private static object fShRLNCIcon;
        internal static System.Drawing.Bitmap ShRLNCIcon {
            get {
                if (LadderImages.fShRLNCIcon == null)
					LadderImages.fShRLNCIcon = ResourceManager.GetObject("ShRLNCIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fShRLNCIcon));
            }
        }
        
        private static object fShRRNCIcon;
        internal static System.Drawing.Bitmap ShRRNCIcon {
            get {
                if (LadderImages.fShRRNCIcon == null)
					LadderImages.fShRRNCIcon = ResourceManager.GetObject("ShRRNCIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fShRRNCIcon));
            }
        }
        
        private static object fSimpleLineIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SimpleLineIcon {
            get {
                if (LadderImages.fSimpleLineIcon == null)
					LadderImages.fSimpleLineIcon = ResourceManager.GetObject("SimpleLineIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSimpleLineIcon));
            }
        }
        
        private static object fSubtractIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SubtractIcon {
            get {
                if (LadderImages.fSubtractIcon == null)
					LadderImages.fSubtractIcon = ResourceManager.GetObject("SubtractIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSubtractIcon));
            }
        }
        
        private static object fTBMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TBMPIcon {
            get {
                if (LadderImages.fTBMPIcon == null)
					LadderImages.fTBMPIcon = ResourceManager.GetObject("TBMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fTBMPIcon));
            }
        }
        
        private static object fTimerIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TimerIcon {
            get {
                if (LadderImages.fTimerIcon == null)
					LadderImages.fTimerIcon = ResourceManager.GetObject("TimerIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fTimerIcon));
            }
        }
        
        private static object fUpsideDnTBMPIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap UpsideDnTBMPIcon {
            get {
                if (LadderImages.fUpsideDnTBMPIcon == null)
					LadderImages.fUpsideDnTBMPIcon = ResourceManager.GetObject("UpsideDnTBMPIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fUpsideDnTBMPIcon));
            }
        }
        
        private static object fVerticalIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap VerticalIcon {
            get {
                if (LadderImages.fVerticalIcon == null)
					LadderImages.fVerticalIcon = ResourceManager.GetObject("VerticalIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fVerticalIcon));
            }
        }
        
        private static object fCOMIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap COMIcon {
            get {
                if (LadderImages.fCOMIcon == null)
					LadderImages.fCOMIcon = ResourceManager.GetObject("COMIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCOMIcon));
            }
        }
        
        private static object fANDWIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ANDWIcon {
            get {
                if (LadderImages.fANDWIcon == null)
					LadderImages.fANDWIcon = ResourceManager.GetObject("ANDWIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fANDWIcon));
            }
        }
        
        private static object fORWIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ORWIcon {
            get {
                if (LadderImages.fORWIcon == null)
					LadderImages.fORWIcon = ResourceManager.GetObject("ORWIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fORWIcon));
            }
        }
        
        private static object fSectionIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SectionIcon {
            get {
                if (LadderImages.fSectionIcon == null)
                    LadderImages.fSectionIcon = ResourceManager.GetObject("SectionIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fSectionIcon));
            }
        }

        private static object fFSHLIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FSHLIcon {
            get {
                if (LadderImages.fFSHLIcon == null)
                    LadderImages.fFSHLIcon = ResourceManager.GetObject("FSHLIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fFSHLIcon));
            }
        }

        private static object fFSHRIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FSHRIcon {
            get {
                if (LadderImages.fFSHRIcon == null)
					LadderImages.fFSHRIcon = ResourceManager.GetObject("FSHRIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFSHRIcon));
            }
        }
        
        private static object fMsgIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MsgIcon {
            get {
                if (LadderImages.fMsgIcon == null)
					LadderImages.fMsgIcon = ResourceManager.GetObject("MsgIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fMsgIcon));
            }
        }
        
        private static object fFPMovIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap FPMovIcon {
            get {
                if (LadderImages.fFPMovIcon == null)
					LadderImages.fFPMovIcon = ResourceManager.GetObject("FPMovIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fFPMovIcon));
            }
        }
        
        private static object fCtUpIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CtUpIcon {
            get {
                if (LadderImages.fCtUpIcon == null)
					LadderImages.fCtUpIcon = ResourceManager.GetObject("CtUpIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCtUpIcon));
            }
        }
        
        private static object fCtreIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CtreIcon {
            get {
                if (LadderImages.fCtreIcon == null)
					LadderImages.fCtreIcon = ResourceManager.GetObject("Ctre", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCtreIcon));
            }
        }
        
        private static object fAlrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AlrIcon {
            get {
                if (LadderImages.fAlrIcon == null)
					LadderImages.fAlrIcon = ResourceManager.GetObject("AlrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fAlrIcon));
            }
        }
        
        private static object fRemIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RemIcon {
            get {
                if (LadderImages.fRemIcon == null)
					LadderImages.fRemIcon = ResourceManager.GetObject("RemIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fRemIcon));
            }
        }
        
        private static object fMsgfIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MsgfIcon {
            get {
                if (LadderImages.fMsgfIcon == null)
					LadderImages.fMsgfIcon = ResourceManager.GetObject("MsgfIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fMsgfIcon));
            }
        }
        
        private static object fAlrfIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AlrfIcon {
            get {
                if (LadderImages.fAlrfIcon == null)
					LadderImages.fAlrfIcon = ResourceManager.GetObject("AlrfIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fAlrfIcon));
            }
        }
        
        private static object fRemfIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RemfIcon {
            get {
                if (LadderImages.fRemfIcon == null)
					LadderImages.fRemfIcon = ResourceManager.GetObject("RemfIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fRemfIcon));
            }
        }
        
        private static object fTemporaryRelayIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TemporaryRelayIcon {
            get {
                if (LadderImages.fTemporaryRelayIcon == null)
					LadderImages.fTemporaryRelayIcon = ResourceManager.GetObject("TemporaryRelayIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fTemporaryRelayIcon));
            }
        }
        
        private static object fSwitchIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SwitchIcon {
            get {
                if (LadderImages.fSwitchIcon == null)
					LadderImages.fSwitchIcon = ResourceManager.GetObject("SwitchIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSwitchIcon));
            }
        }
        
        private static object fCaseIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CaseIcon {
            get {
                if (LadderImages.fCaseIcon == null)
					LadderImages.fCaseIcon = ResourceManager.GetObject("CaseIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCaseIcon));
            }
        }
        
        private static object fSwitchEndIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SwitchEndIcon {
            get {
                if (LadderImages.fSwitchEndIcon == null)
					LadderImages.fSwitchEndIcon = ResourceManager.GetObject("SwitchEndIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSwitchEndIcon));
            }
        }
        
        private static object fCtDnIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CtDnIcon {
            get {
                if (LadderImages.fCtDnIcon == null)
					LadderImages.fCtDnIcon = ResourceManager.GetObject("CtDnIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCtDnIcon));
            }
        }
        
        private static object fCmpxIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CmpxIcon {
            get {
                if (LadderImages.fCmpxIcon == null)
					LadderImages.fCmpxIcon = ResourceManager.GetObject("CmpxIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCmpxIcon));
            }
        }
        
        private static object fBCDIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BCDIcon {
            get {
                if (LadderImages.fBCDIcon == null)
					LadderImages.fBCDIcon = ResourceManager.GetObject("BCDIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fBCDIcon));
            }
        }
        
        private static object fBINIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BINIcon {
            get {
                if (LadderImages.fBINIcon == null)
					LadderImages.fBINIcon = ResourceManager.GetObject("BINIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fBINIcon));
            }
        }
        
        private static object fGetPocketNumbIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap GetPocketNumbIcon {
            get {
                if (LadderImages.fGetPocketNumbIcon == null)
					LadderImages.fGetPocketNumbIcon = ResourceManager.GetObject("GetPocketNumbIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fGetPocketNumbIcon));
            }
        }
        
        private static object fSetPocketNumbIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MoveTooLIcon {
            get {
                if (LadderImages.fSetPocketNumbIcon == null)
					LadderImages.fSetPocketNumbIcon = ResourceManager.GetObject("MoveTooLIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fSetPocketNumbIcon));
            }
        }
        
        private static object fCprIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CprIcon {
            get {
                if (LadderImages.fCprIcon == null)
					LadderImages.fCprIcon = ResourceManager.GetObject("CprIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCprIcon));
            }
        }
        
        private static object fCneIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CneIcon {
            get {
                if (LadderImages.fCneIcon == null)
					LadderImages.fCneIcon = ResourceManager.GetObject("CneIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCneIcon));
            }
        }
        
        private static object fCltIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CltIcon {
            get {
                if (LadderImages.fCltIcon == null)
					LadderImages.fCltIcon = ResourceManager.GetObject("CltIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCltIcon));
            }
        }
        
        private static object fCleIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CleIcon {
            get {
                if (LadderImages.fCleIcon == null)
					LadderImages.fCleIcon = ResourceManager.GetObject("CleIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCleIcon));
            }
        }
        
        private static object fCgtIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CgtIcon {
            get {
                if (LadderImages.fCgtIcon == null)
					LadderImages.fCgtIcon = ResourceManager.GetObject("CgtIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCgtIcon));
            }
        }
        
        private static object fCgeIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CgeIcon {
            get {
                if (LadderImages.fCgeIcon == null)
					LadderImages.fCgeIcon = ResourceManager.GetObject("CgeIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCgeIcon));
            }
        }
        
        private static object fTmrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TmrIcon {
            get {
                if (LadderImages.fTmrIcon == null)
					LadderImages.fTmrIcon = ResourceManager.GetObject("TmrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fTmrIcon));
            }
        }
        
        private static object fDctIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DctIcon {
            get {
                if (LadderImages.fDctIcon == null)
					LadderImages.fDctIcon = ResourceManager.GetObject("DctIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fDctIcon));
            }
        }
        
        private static object fTmdIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TmdIcon {
            get {
                if (LadderImages.fTmdIcon == null)
					LadderImages.fTmdIcon = ResourceManager.GetObject("TmdIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fTmdIcon));
            }
        }
        
        private static object fTpulseIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap TpulseIcon {
            get {
                if (LadderImages.fTpulseIcon == null)
					LadderImages.fTpulseIcon = ResourceManager.GetObject("TpulseIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fTpulseIcon));
            }
        }
        
        private static object fNewCntrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewCntrIcon {
            get {
                if (LadderImages.fNewCntrIcon == null)
					LadderImages.fNewCntrIcon = ResourceManager.GetObject("NewCntrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNewCntrIcon));
            }
        }
        
        private static object fNewCntIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewCntIcon {
            get {
                if (LadderImages.fNewCntIcon == null)
					LadderImages.fNewCntIcon = ResourceManager.GetObject("NewCntIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNewCntIcon));
            }
        }
        
        private static object fRotIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RotIcon {
            get {
                if (LadderImages.fRotIcon == null)
					LadderImages.fRotIcon = ResourceManager.GetObject("RotIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fRotIcon));
            }
        }
        
        private static object fCustomIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap CustomIcon {
            get {
                if (LadderImages.fCustomIcon == null)
					LadderImages.fCustomIcon = ResourceManager.GetObject("CustomIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fCustomIcon));
            }
        }
        
        private static object fChangeTooLIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ChangeTooLIcon {
            get {
                if (LadderImages.fChangeTooLIcon == null)
					LadderImages.fChangeTooLIcon = ResourceManager.GetObject("ChangeTooLIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fChangeTooLIcon));
            }
        }
        
        private static object fShtrIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ShtrIcon {
            get {
                if (LadderImages.fShtrIcon == null)
					LadderImages.fShtrIcon = ResourceManager.GetObject("ShtrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fShtrIcon));
            }
        }
        
        private static object fAshlIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AshlIcon {
            get {
                if (LadderImages.fAshlIcon == null)
					LadderImages.fAshlIcon = ResourceManager.GetObject("AshlIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fAshlIcon));
            }
        }
        
        private static object fAshrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AshrIcon {
            get {
                if (LadderImages.fAshrIcon == null)
					LadderImages.fAshrIcon = ResourceManager.GetObject("AshrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fAshrIcon));
            }
        }
        
        private static object fArtlIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ArtlIcon {
            get {
                if (LadderImages.fArtlIcon == null)
					LadderImages.fArtlIcon = ResourceManager.GetObject("ArtlIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fArtlIcon));
            }
        }
        
        private static object fArtrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ArtrIcon {
            get {
                if (LadderImages.fArtrIcon == null)
					LadderImages.fArtrIcon = ResourceManager.GetObject("ArtrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fArtrIcon));
            }
        }

        private static object fMacrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MacrIcon {
            get {
                if (LadderImages.fMacrIcon == null)
                    LadderImages.fMacrIcon = ResourceManager.GetObject("MacrIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fMacrIcon));
            }
        }

        private static object fMacwIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MacwIcon {
            get {
                if (LadderImages.fMacwIcon == null)
                    LadderImages.fMacwIcon = ResourceManager.GetObject("MacwIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fMacwIcon));
            }
        }

        private static object fRegWIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap RegWIcon {
            get {
                if (LadderImages.fRegWIcon == null)
                    LadderImages.fRegWIcon = ResourceManager.GetObject("RegWIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fRegWIcon));
            }
        }

        private static object fSchWIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap SchWIcon {
            get {
                if (LadderImages.fSchWIcon == null)
                    LadderImages.fSchWIcon = ResourceManager.GetObject("SchWIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fSchWIcon));
            }
        }

        private static object fMaxWIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MaxWIcon {
            get {
                if (LadderImages.fMaxWIcon == null)
                    LadderImages.fMaxWIcon = ResourceManager.GetObject("MaxWIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fMaxWIcon));
            }
        }

        private static object fScpIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ScpIcon {
            get {
                if (LadderImages.fScpIcon == null)
                    LadderImages.fScpIcon = ResourceManager.GetObject("ScpIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fScpIcon));
            }
        }

        private static object fNewTimerIcon;
        
        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewTimerIcon {
            get {
                if (LadderImages.fNewTimerIcon == null)
					LadderImages.fNewTimerIcon = ResourceManager.GetObject("NewTimerIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNewTimerIcon));
            }
        }
        
        private static object fNegIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NegIcon {
            get {
                if (LadderImages.fNegIcon == null)
					LadderImages.fNegIcon = ResourceManager.GetObject("NegIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNegIcon));
            }
        }
        
        private static object fNewAndIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewAndIcon {
            get {
                if (LadderImages.fNewAndIcon == null)
					LadderImages.fNewAndIcon = ResourceManager.GetObject("NewAndIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNewAndIcon));
            }
        }
        
        private static object fNewOrIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap NewOrIcon {
            get {
                if (LadderImages.fNewOrIcon == null)
					LadderImages.fNewOrIcon = ResourceManager.GetObject("NewOrIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(LadderImages.fNewOrIcon));
            }
        }

		private static object fNewXorIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap NewXorIcon {
			get {
				if (LadderImages.fNewXorIcon == null)
					LadderImages.fNewXorIcon = ResourceManager.GetObject("NewXorIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fNewXorIcon));
			}
		}

		private static object fNewAddIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap NewAddIcon {
			get {
				if (LadderImages.fNewAddIcon == null)
					LadderImages.fNewAddIcon = ResourceManager.GetObject("NewAddIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fNewAddIcon));
			}
		}

		private static object fNewSubIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap NewSubIcon {
			get {
				if (LadderImages.fNewSubIcon == null)
					LadderImages.fNewSubIcon = ResourceManager.GetObject("NewSubIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fNewSubIcon));
			}
		}

		private static object fNewMulIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap NewMulIcon {
			get {
				if (LadderImages.fNewMulIcon == null)
					LadderImages.fNewMulIcon = ResourceManager.GetObject("NewMulIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fNewMulIcon));
			}
		}

		private static object fNewDivIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap NewDivIcon {
			get {
				if (LadderImages.fNewDivIcon == null)
					LadderImages.fNewDivIcon = ResourceManager.GetObject("NewDivIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fNewDivIcon));
			}
		}

		private static object fFlltIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap FlltIcon {
			get {
				if (LadderImages.fFlltIcon == null)
					LadderImages.fFlltIcon = ResourceManager.GetObject("FlltIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fFlltIcon));
			}
		}

		private static object fFlleIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap FlleIcon {
			get {
				if (LadderImages.fFlleIcon == null)
					LadderImages.fFlleIcon = ResourceManager.GetObject("FlleIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fFlleIcon));
			}
		}

		private static object fFleqIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap FleqIcon {
			get {
				if (LadderImages.fFleqIcon == null)
					LadderImages.fFleqIcon = ResourceManager.GetObject("FleqIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fFleqIcon));
			}
		}

		private static object fFlneIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap FlneIcon {
			get {
				if (LadderImages.fFlneIcon == null)
					LadderImages.fFlneIcon = ResourceManager.GetObject("FlneIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fFlneIcon));
			}
		}

		private static object fFlgeIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap FlgeIcon {
			get {
				if (LadderImages.fFlgeIcon == null)
					LadderImages.fFlgeIcon = ResourceManager.GetObject("FlgeIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fFlgeIcon));
			}
		}

		private static object fFlgtIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap FlgtIcon {
			get {
				if (LadderImages.fFlgtIcon == null)
					LadderImages.fFlgtIcon = ResourceManager.GetObject("FlgtIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fFlgtIcon));
			}
		}
		
		private static object fSelectionIcon;

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		/// </summary>
		internal static System.Drawing.Bitmap SelectionIcon {
			get {
				if (LadderImages.fSelectionIcon == null)
					LadderImages.fSelectionIcon = ResourceManager.GetObject("SelectionIcon", resourceCulture);
				return ((System.Drawing.Bitmap)(LadderImages.fSelectionIcon));
			}
		}

        private static object fMoveCommandIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MoveCommandIcon {
            get {
                if (LadderImages.fMoveCommandIcon == null)
                    LadderImages.fMoveCommandIcon = ResourceManager.GetObject("MoveCommandIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fMoveCommandIcon));
            }
        }

        private static object fMReadIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MReadIcon {
            get {
                if (LadderImages.fMReadIcon == null)
                    LadderImages.fMReadIcon = ResourceManager.GetObject("MReadIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fMReadIcon));
            }
        }

        private static object fMWriteIcon;

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MWriteIcon {
            get {
                if (LadderImages.fMWriteIcon == null)
                    LadderImages.fMWriteIcon = ResourceManager.GetObject("MWriteIcon", resourceCulture);

                return ((System.Drawing.Bitmap)(LadderImages.fMWriteIcon));
            }
        }
    }
}
