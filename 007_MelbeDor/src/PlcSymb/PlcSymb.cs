/*
 * Keeps the PLC symbol table: each tPlcSymb maps a symbolic name to a physical address, to a
 * constant, or to an offset and bit relative to another symbol. tPlcSymbTable indexes every symbol
 * twice, by name and by PhysKey (address text plus name). A symbol based on another stores only
 * the base's name and looks it up through its table on each access. The base records its
 * dependents' names in BasedOnMe, so ChangeItem can remove, update and re-add them together.
 * Symbols are read and written in a versioned binary form, filled from editor strings by FillSymb,
 * loaded from the controller by LoadFromCpp, and used by FindPhysicalName to turn symbolic operand
 * text into address text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.IO;
using System.Resources;
using TelmeDor;
using MelbeDor;
using MelbeDor.PlcInterpreter;
using AlnoTo;

namespace PlcSymb
{
    public class tPlcSymb
    {
        /// <summary>
        /// Cleared by a successful FillSymb; nothing here sets it.
        /// </summary>
        public bool damaged;
        /// <summary>
        /// -1 means no bit; FillSymb sets -1 for plain addresses and when no bit is given.
        /// </summary>
        public int fBit = -1;
        /// <summary>
        /// Own address index; when a base is set, Index ignores it and builds on the base's Index
        /// instead.
        /// </summary>
        private int fIndex;
        /// <summary>
        /// Tag type; when another symbol is based on this one with a bit, a non-negative value gets
        /// the bit added in FillSymb, and AddStr prints other types as a two-digit suffix.
        /// </summary>
        private int fType;
        public string Name;
        public string Comment;
        /// <summary>
        /// Added to the base's Index, or to fIndex without a base, and for a based constant to the
        /// base's intConstant.
        /// </summary>
        public int Offset;
        public double doubleConstant;
        public int intConstant;
        public GroupEnum Group;
        /// <summary>
        /// Name of the symbol this one is based on, or null or empty for none; SetBaseName and
        /// ResetBaseName keep the base's BasedOnMe in step with it.
        /// </summary>
        private string fBaseName;
        /// <summary>
        /// Table used to resolve BaseName; Base, SetBaseName and DeleteOldBase all go through it.
        /// </summary>
        private tPlcSymbTable fTable;
        /// <summary>
        /// Names of symbols whose BaseName is this symbol; ChangeItem uses it to move dependents
        /// when this symbol changes.
        /// </summary>
        public List<string> BasedOnMe = new List<string>();
        /// <summary>
        /// A default NumberFormatInfo, so AddStr prints float constants with '.' as the decimal
        /// separator whatever the UI culture is.
        /// </summary>
        private System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();

        public int Type
        {
            get
            {
                return fType;
            }
        }

        /// <summary>
        /// Looked up by name on every access, so it follows the table's current entry and returns
        /// null if the base is no longer there.
        /// </summary>
        private tPlcSymb Base
        {
            get
            {
                if (BaseName == null || BaseName == "")
                {
                    return null;
                }
                return fTable.GetSymb(BaseName);
            }
        }

        public int Bit
        {
            get { return fBit; }
            set { fBit = value; }
        }

        public string BaseName
        {
            get { return fBaseName; }
        }

        /// <summary>
        /// Detaches from the current base, removing this name from that base's BasedOnMe.
        /// </summary>
        public void ResetBaseName()
        {
            DeleteOldBase();
            fBaseName = "";
        }

        /// <summary>
        /// Setting the same name again does nothing; a new name first unregisters from the old
        /// base, then registers this name with the new one. An unknown base shows a message and
        /// throws ApplicationException.
        /// </summary>
        public void SetBaseName(string val)
        {
            if (fBaseName != val)
            {
                DeleteOldBase();
                tPlcSymb baseptr = fTable.GetSymb(val);
                if (baseptr == null)
                {
                    VELRETORMessageBox.Show(null, PLC_Language.Err42 + ": " + val);
                    throw new System.ApplicationException(PLC_Language.Err42);
                }
                baseptr.BasedOnMe.Add(Name);
                fBaseName = val;
            }
        }

        /// <summary>
        /// Does nothing when there is no base or when the base is no longer in the table.
        /// </summary>
        private void DeleteOldBase()
        {
            tPlcSymb oldbase = null;
            if (fBaseName != null && fBaseName != "")
            {
                oldbase = fTable.GetSymb(fBaseName);
                if (oldbase != null)
                {
                    oldbase.BasedOnMe.Remove(this.Name);
                }
            }
        }

        /// <summary>
        /// Reads the fields in the order Save writes them. Bit exists only from format version 7
        /// and intConstant from version 21, so older files leave them at their defaults. fBaseName
        /// is assigned directly, without an entry in the base's BasedOnMe.
        /// </summary>
        public void Open(BinaryReader br, int ver)
        {
            Name = br.ReadString();
            fType = br.ReadInt32();
            fIndex = br.ReadInt32();
            Comment = br.ReadString();
            fBaseName = br.ReadString();
            Offset = br.ReadInt32();
            if (ver >= 7)
            {
                Bit = br.ReadInt32();
            }
            doubleConstant = br.ReadDouble();
            if (ver >= 21)
            {
                intConstant = br.ReadInt32();
            }
            Group = (GroupEnum)br.ReadInt32();
            // An NC symbol takes its comment from the localized resource keyed by Name when one
            // exists; a failed lookup keeps the stored comment.
            if (Group == GroupEnum.NC)
            {
                try
                {
                    System.Object NCsym = PLC_NCSymb.ResourceManager.GetObject(Name, TelmeDor.Language.Culture);
                    if (NCsym != null)
                    {
                        Comment = NCsym.ToString();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Always writes the newest layout, including Bit and intConstant, so reading it back needs
        /// Open with a version of 21 or more.
        /// </summary>
        public void Save(BinaryWriter bw)
        {
            try
            {
                bw.Write(Name);
                bw.Write(Type);
                bw.Write(fIndex);
                // BinaryWriter.Write(string) rejects null, so a null comment is stored as an empty
                // string.
                if (Comment == null)
                {
                    Comment = "";
                }
                bw.Write(Comment);
            }
            catch
            {
                VELRETORMessageBox.Show(null, "File Save error: " + Name);
            }
            // A missing base is written as an empty string, which Open reads back as no base.
            if (BaseName == null || BaseName == "")
            {
                bw.Write("");
            }
            else
            {
                bw.Write(BaseName);
            }
            bw.Write(Offset);
            bw.Write(Bit);
            bw.Write(doubleConstant);
            bw.Write(intConstant);
            bw.Write((int)Group);
        }

        /// <summary>
        /// Resolves through the base chain: a base at Index 100 and an Offset of 4 give 104;
        /// without a base the result is fIndex + Offset.
        /// </summary>
        public int Index
        {
            get
            {
                if (Base != null)
                {
                    return Base.Index + Offset;
                }
                return fIndex + Offset;
            }
        }

        public tPlcSymb(tPlcSymbTable iTable)
        {
            fTable = iTable;
        }


        /// <summary>
        /// Creates a symbol without a base; BasedOnMe starts empty.
        /// </summary>
        public tPlcSymb(string iName, string iComment, int iIndex, int iType, GroupEnum iGroup, tPlcSymbTable iTable)
        {
            this.Name = iName;
            this.Comment = iComment;
            this.fIndex = iIndex;
            this.fType = iType;
            this.Group = iGroup;
            this.fTable = iTable;
        }

        /// <summary>
        /// Seven columns: name, address, comment, base, offset, bit and group. Base, offset and bit
        /// stay blank without a base, and the bit column is blank when Bit is negative.
        /// </summary>
        public ListViewItem ListViewItem
        {
            get
            {
                if (Base != null)
                {
                    string no = Bit.ToString();
                    if (Bit < 0)
                    {
                        no = "";
                    }
                    return new ListViewItem(new string[] { Name, AddStr, Comment, BaseName, Offset.ToString(), no, Group.ToString() });
                }
                else
                {
                    return new ListViewItem(new string[] { Name, AddStr, Comment, "", "", "" , Group.ToString()});
                }
            }
        }

        /// <summary>
        /// Parses editor input into this symbol and returns false when any step throws. Fields
        /// assigned before the failure keep their new values, which is why AddSymb and ChangeItem
        /// fill a throwaway symbol first. Without a base, the physical name decides the kind: '#12'
        /// gives a Const with intConstant 12, '*1.5' a ConstFloat 1.5, '0100.03' index 100 with
        /// type 3, and '0100' index 100 with type -1.
        /// </summary>
        public bool FillSymb(string newSymbolicName, string newPhysicalName, string newComment, string newBase,
            string newOffset, string newBit, GroupEnum iGroup)
        {
            try
            {
                Name = newSymbolicName;
                if (newOffset == "")
                {
                    Offset = 0;
                }

                if (newBase == null || newBase == "")
                {
                    this.ResetBaseName();
                    // An empty physical name throws here and ends in return false.
                    if (newPhysicalName[0] == '#')
                    {
                        fType = (int)Tags.TagType.Const;
                        intConstant = Convert.ToInt32(newPhysicalName.Substring(1));
                    }
                    else if (newPhysicalName[0] == '*')
                    {
                        fType = (int)Tags.TagType.ConstFloat;
                        System.Globalization.NumberFormatInfo NFI = new System.Globalization.NumberFormatInfo();
                        // A fresh NumberFormatInfo parses with '.' as the decimal separator,
                        // matching how AddStr prints the value.
                        doubleConstant = Convert.ToDouble(newPhysicalName.Substring(1), NFI);
                    }
                    else
                    {
                        string[] spl = newPhysicalName.Split('.');
                        fIndex = Convert.ToInt32(spl[0]);
                        Bit = -1;
                        if (spl.Length > 1)
                        {
                            fType = Convert.ToInt32(spl[1]);
                        }
                        else
                        {
                            fType = -1;
                        }
                    }
                }
                else
                {
                    // Registers this name in the base's BasedOnMe; an unknown base throws, which
                    // ends in return false.
                    SetBaseName(newBase);
                    if (newOffset == null || newOffset == "")
                    {
                        Offset = 0;
                    }
                    else
                    {
                        Offset = Convert.ToInt32(newOffset);
                    }
                    Comment = newComment;

                    // The type is derived from the base. With no bit, the base type is copied.
                    // With a bit and a non-negative base type, the bit is added, so base type 0
                    // with bit 3 gives 3. An Int or Float base takes the bit number as the type,
                    // and any other base keeps its own type.
                    if (newBit == null || newBit == "")
                    {
                        Bit = -1;
                        fType = Base.Type;
                    }
                    else
                    {
                        Bit = Convert.ToInt32(newBit);
                        if (0 <= Base.Type)
                        {
                            fType = Base.Type + Bit;
                        }
                        else if (Base.Type == (int)Tags.TagType.Int || Base.Type == (int)Tags.TagType.Float)
                        {
                            fType = Bit;
                        }
                        else
                        {
                            fType = Base.Type;
                        }
                    }
                    // Copies the base's own fIndex, but Index still goes through Base and adds
                    // Offset.
                    fIndex = Base.fIndex;
                }
            }
            catch
            {
                return false;
            }
            // Only a successful fill clears damaged and sets the comment and the group.
            damaged = false;
            Comment = newComment;
            Group = iGroup;
            return true;
        }
        /// <summary>
        /// Formats the address text used by PhysKey and by the address column. Int and Float print
        /// the four-digit Index (12 gives '0012'). ConstFloat prints '*' plus the value. Const
        /// prints '#' plus the constant, or the base's intConstant plus Offset when based. Any
        /// other type prints Index and a two-digit type, such as '0012.05'.
        /// </summary>
        public string AddStr
        {
            get
            {
                int ind;
                switch (Type)
                {
                    case (int)Tags.TagType.Int:
                    case (int)Tags.TagType.Float:
                        ind = Index;
                        return ind.ToString("0000");
                    case (int)Tags.TagType.ConstFloat:
                        return "*" + doubleConstant.ToString(nfi);
                    case (int)Tags.TagType.Const:
                        if (Base != null)
                        {
                            ind = Base.intConstant + Offset;
                            return "#" + ind.ToString();
                        }
                        else
                        {
                            return "#" + intConstant.ToString();
                        }
                    default:
                        ind = Index;
                        string add = ind.ToString("0000") + '.';
                        ind = Type;
                        add = add + ind.ToString("00");
                        return add;
                }
            }
        }

        /// <summary>
        /// Gives the reference form that GetReferenceData parses: base 'Motor' with Bit 3 and
        /// Offset 2 gives 'Motor.03,#2', and with Bit -1 gives 'Motor,#2'. A base with an empty
        /// name, or no base, falls back to AddStr.
        /// </summary>
        public string AddressRefStr
        {
            get
            {
                if (Base != null)
                {
                    string inp = "";
                    if (Base.Name != "")
                    {
                        inp = Base.Name;
                        if (0 <= Bit)
                        {
                            inp = inp + "." + Bit.ToString("00");
                        }
                        inp = inp + ",#" + Offset.ToString();
                    }
                    else
                    {
                        inp = AddStr;
                    }
                    return inp;
                }
                else return AddStr;
            }
        }

        /// <summary>
        /// Computed each time from the current address and name, so it changes when either changes,
        /// while fByPhys keeps the key an entry was added with.
        /// </summary>
        public string PhysKey
        {
            get { return AddStr + Name; }
        }

        // vrati 1 pro konstantu, pokud je zapsana spravne.
        // vrati -1 pro primou adresu nebo pro nesrovnalosti
        // vrati 0 pokud jde povazovat za okruh a pokud je zabpsan spravne
        // in je logical address: x.b,#n
        // out [0] Name, [1] offset(or "") [2] bit(or "")
        public int GetReferenceData(string input, ref string[] oBase)
        {
            try
            {
                // oBase needs room for three entries. For example, 'Motor.03,#2' splits into
                // 'Motor.03' and '#2', then into 'Motor' and '03', filling oBase with 'Motor',
                // '2', '3' and returning 0; plain 'Motor' gives 'Motor', '0', '' and 0.
                string[] referSpl = input.Split(',');
                string[] dotSpl = referSpl[0].Split('.');
                // A first part accepted by AddSymbolForm.AllNum counts as a direct address and
                // gives -1 before the constant check runs.
                if (MelbeDor.AddSymbolForm.AllNum(dotSpl[0]))
                {
                    return -1;
                }
                if (input[0] == '*' || input[0] == '#')
                {
                    return 1;
                }
                string if_name = dotSpl[0];
                bool is_offset = false;
                bool is_bit = false;
                // A negative offset is ignored, so this step sets nothing for it.
                if (referSpl.Length == 2 && referSpl[1][0] == '#')
                {
                    int offset = Convert.ToInt32(referSpl[1].Substring(1));
                    if (0 <= offset)
                    {
                        oBase[1] = offset.ToString();
                        oBase[2] = "";
                        is_offset = true;
                    }
                }
                if (dotSpl.Length == 2 && dotSpl.Length == 2)
                {
                    int bit = Convert.ToInt32(dotSpl[1]);
                    // Bits outside 0..31 are ignored; a bit without an offset reports the offset
                    // as '0'.
                    if (0 <= bit && bit < 32)
                    {
                        if (!is_offset)
                        {
                            oBase[1] = "0";
                        }
                        oBase[2] = bit.ToString();
                        is_bit = true;
                    }
                }
                if (is_offset || is_bit)
                {
                    oBase[0] = if_name;
                    return 0;
                }
                if (dotSpl.Length == 1 && referSpl.Length == 1)
                {
                    if (input == dotSpl[0] && input == referSpl[0])
                    {
                        oBase[0] = if_name;
                        oBase[1] = "0";
                        oBase[2] = "";
                        return 0;
                    }
                }

            }
            catch { }
            // Reached for forms that match no case above and for exceptions such as an empty input
            // or a non-numeric offset or bit.
            return -1;
        }

        public enum GroupEnum { Normal = 0, Import = 1, NC = 2 };
    }

    /// <summary>
    /// Every symbol is held in both sorted lists, one keyed by Name and one by PhysKey; AddSymb,
    /// Remove and DelSymb change both, so the counts stay equal.
    /// </summary>
    public class tPlcSymbTable
    {
        private SortedList<string, tPlcSymb> fBySymb = new SortedList<string, tPlcSymb>();
        private SortedList<string, tPlcSymb> fByPhys = new SortedList<string, tPlcSymb>();

        /// <summary>
        /// Characters that split an operand in FindPhysicalName; their order of appearance is kept
        /// so the text can be rebuilt.
        /// </summary>
        private static char[] separators = { '.', ':', ',' };
        private IEnumerator<KeyValuePair<string, tPlcSymb>> fEnumBySymb;
        private IEnumerator<KeyValuePair<string, tPlcSymb>> fEnumByPhys;

        private static bool IsSeparator(char c)
        {
            foreach (char o in separators)
            {
                if (c == o)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns only the separator characters in order; 'A.B,C' gives '.,'.
        /// </summary>
        private static string SplitSeparators(string inp)
        {
            string seps = "";
            string snd = inp;
            for (int i = 0; i < snd.Length; i++)
            {
                char c = snd[i];
                if (IsSeparator(c))
                {
                    seps = seps + c.ToString();
                }
            }
            return seps;
        }

        /// <summary>
        /// Replaces each symbol in the operand with its address text and rejoins the parts with the
        /// original separators. A part after a '.' is handled as a bit unless the rebuilt text so
        /// far starts with '*', so the fractional digits of a float constant such as '*1.5' are
        /// left alone.
        /// </summary>
        public string FindPhysicalName(string inp)
        {
            if (inp == null) return null;
            if (inp == "") return "";
            string seps = SplitSeparators(inp);
            if (seps.Length == 0)
            {
                Replace(ref inp);
            }
            else
            {
                string[] sp = inp.Split(separators);
                inp = "";
                for (int i = 0; i < sp.Length; i++)
                {
                    string item = sp[i];
                    if (i - 1 >= 0 && seps[i - 1] == '.' && inp[0] != '*')
                    {
                        Replace(ref item, true);
                    }
                    else
                    {
                        Replace(ref item, false);
                    }
                    // Split yields one more part than there are separators, so the last part is
                    // appended without one.
                    if (i < seps.Length)
                    {
                        inp = inp + item + seps[i];
                    }
                    else
                    {
                        inp = inp + item;
                    }
                }

            }
            return inp;
        }

        public void Replace(ref string inp)
        {
            Replace(ref inp, false);
        }

        /// <summary>
        /// While the whole string is a symbol name, it is swapped for that symbol's address, so an
        /// address that is itself a symbol name is resolved again.
        /// </summary>
        public void subReplace(ref string findWhat)
        {
            tPlcSymb symb;
            while (GetSymb(findWhat, out symb))
            {
                findWhat = findWhat.Replace(symb.Name, symb.AddStr);
            }
        }

        /// <summary>
        /// Sets aside a leading '@', '!', '#' or '%', resolves the rest, and puts the prefix back.
        /// In bit mode, a numeric result of four digits starting with '00' and below 32 is cut to
        /// its last two digits, so '0003' after a dot becomes '03'.
        /// </summary>
        private void Replace(ref string inp, bool bit)
        {
            string findWhat = inp;
            string first = "";
            if (inp.Length == 0)
            {
                return;
            }
            if (inp[0] == '@' || inp[0] == '!' || inp[0] == '#' || inp[0] == '%')
            {
                findWhat = inp.Substring(1);
                first = inp[0].ToString();
            }
            subReplace(ref findWhat);
            inp = first + findWhat;

            // A result that PlcArg.AllNum rejects is returned as resolved, with no bit trimming.
            if (!PlcArg.AllNum(findWhat))
            {
                inp = first + findWhat;
                return;
            }

            try
            {
                int test = Convert.ToInt32(findWhat);
                if (bit && findWhat.Length == 4 && findWhat[0] == '0' && findWhat[1] == '0' && 0 <= test && test < 32)
                {
                    inp = first + findWhat.Substring(2);
                }
            }
            catch
            {
                // A number too large for Int32 keeps the resolved text unchanged.
                inp = first + findWhat;
            }
        }

        public void Open(BinaryReader br, int FileVersion, MelbeDor.PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            Open(br, FileVersion, MelbeDor.ImportSymbolsForm.ImportResults.OverWrite, iWriteStatus);
        }

        /// <summary>
        /// Reads a count, then that many symbols. A name or PhysKey already present throws with the
        /// symbol name, and the symbols read so far stay in the table. Progress is reported about
        /// every 1%: 1000 symbols give a step of 10 and messages 1%, 2% up to 100%, while fewer
        /// than 200 give a step of 1 and one message per symbol.
        /// </summary>
        public void Open(BinaryReader br, int FileVersion, MelbeDor.ImportSymbolsForm.ImportResults iRes,
            MelbeDor.PlcForm.tWriteToStatusDelegate iWriteStatus)
        {
            int count = br.ReadInt32();
            int stepIncrement = count / 100;
            if (stepIncrement < 1) stepIncrement = 1;
            for (int i = 0; i < count; i++)
            {
                tPlcSymb item = new tPlcSymb(this);
                item.Open(br, FileVersion);
                if (!AddSymb(item))
                {
                    throw new System.Exception("\"" + item.Name + "\" " + MelbeDor.PLC_Language.Err_PlcSymb_already);
                }
                int actValue = i + 1;
                if (iWriteStatus != null)
                {
                    if (actValue % stepIncrement == 0 || count == actValue)
                    {
                        iWriteStatus(MelbeDor.PLC_Language.State_LoadingSymbols + "... " +
                                (actValue * 100 / count).ToString() + "%");
                    }
                }

            }
        }

        /// <summary>
        /// Expects a non-empty string; a leading character accepted by PlcArg.IsSign is dropped
        /// before the lookup, and an unknown name gives an empty string.
        /// </summary>
        public string FindSymbolComment(string inp)
        {
            if(PlcArg.IsSign(inp[0])){
                inp = inp.Remove(0,1);
            }
            tPlcSymb symb = GetSymb(inp);
            if (symb != null)
                return symb.Comment;
            else
                return String.Empty;
        }

        /// <summary>
        /// Re-keys fByPhys entries whose stored key no longer equals their current PhysKey. Keys
        /// are collected first and changed afterwards because a SortedList cannot be modified while
        /// its Keys are being enumerated; Add throws if a new key is already taken.
        /// </summary>
        public void RepairInvalidPhysKeys()
        {
            List<string> oldKeys = new List<string>();
            List<tPlcSymb> newItems = new List<tPlcSymb>();
            foreach (string phyKey in fByPhys.Keys)
            {
                tPlcSymb item = fByPhys[phyKey];
                if (item.PhysKey != phyKey)
                {
                    oldKeys.Add(phyKey);
                    newItems.Add(item);
                }
            }
            for (int i = 0; i < oldKeys.Count; i++)
            {
                fByPhys.Remove(oldKeys[i]);
                fByPhys.Add(newItems[i].PhysKey, newItems[i]);
            }
        }

        /// <summary>
        /// IndexOfKey already returns -1 for a missing key; the catch turns the exception for a
        /// null key into -1 as well.
        /// </summary>
        public int IndexOfSymbList(string Value)
        {
            try
            { return fBySymb.IndexOfKey(Value); }
            catch
            { return -1; }
        }

        public int IndexOfPhysList(string Value)
        {
            try
            { return fByPhys.IndexOfKey(Value); }
            catch
            { return -1; }
        }

        /// <summary>
        /// Shows a message if the two lists differ in size, then reports the size of the name list.
        /// </summary>
        public int Count
        {
            get
            {
                if (fBySymb.Count != fByPhys.Count)
                {
                    VELRETORMessageBox.Show(null, "Error: fBySymb.Count != fByPhys.Count");
                }
                return fBySymb.Count;
            }
        }

        public bool ContainsSym(string key)
        {
            return fBySymb.ContainsKey(key);
        }

        public bool ContainsPhys(string key)
        {
            return fByPhys.ContainsKey(key);
        }

        /// <summary>
        /// Builds the new symbol on a throwaway object, so a failed parse leaves the table
        /// unchanged; also returns false when the name or PhysKey is already in use.
        /// </summary>
        public bool AddSymb(string newSymbolicName, string newPhysicalName, string newComment, string newBase,
            string newOffset, string newBit, tPlcSymb.GroupEnum iGroup)
        {
            tPlcSymb TestsymItem = new tPlcSymb(this);
            if (!TestsymItem.FillSymb(newSymbolicName, newPhysicalName, newComment, newBase, newOffset, newBit, iGroup))
            {
                return false;
            }
            if (AddSymb(TestsymItem))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the symbol named oldSymbolicName in place and returns it through PlcSymb. Its
        /// dependents are removed first and re-added after it, because their PhysKey comes from its
        /// address, and they are rebased on newSymbolicName on the way back. Returns false if the
        /// trial fill fails, the symbol cannot be removed, or the re-add is rejected.
        /// </summary>
        public bool ChangeItem(string oldSymbolicName, string newSymbolicName, string newPhysicalName, string newComment, string newBase,
            string newOffset, string newBit, ref tPlcSymb PlcSymb)
        {
            bool res;
            PlcSymb = GetSymb(oldSymbolicName);
            if (PlcSymb == null)
                return false;
            tPlcSymb TestsymItem = new tPlcSymb(this);
            bool valid = TestsymItem.FillSymb(newSymbolicName, newPhysicalName, newComment, newBase, newOffset, newBit, PlcSymb.Group);
            // The trial fill may have added its name to a base's BasedOnMe; this removes that
            // entry again.
            TestsymItem.ResetBaseName();
            if (!valid)
                return false;

            // odvolani a odstraneni vsech symbolu uzivajiciho stareho symbolu; prirazeni do seznamu fa_PlcSymb
            List<tPlcSymb> fa_PlcSymb = new List<tPlcSymb>();
            foreach (string symbName in PlcSymb.BasedOnMe) {
                tPlcSymb delSymbol = GetSymb(symbName);
                if (delSymbol == null)
                    continue;
                Remove(delSymbol);
                fa_PlcSymb.Add(delSymbol);
            }

            // odstraneni puvodniho symbolu, priovnani nove; pokud problem - false
            if (!Remove(PlcSymb))
            {
                // Puts the removed dependents back under their unchanged keys.
                foreach (tPlcSymb restored in fa_PlcSymb)
                    AddSymb(restored);
                return false;
            }
            // Filled only after Remove, since Remove finds the entries by the old Name and
            // PhysKey.
            PlcSymb.FillSymb(newSymbolicName, newPhysicalName, newComment, newBase, newOffset, newBit, PlcSymb.Group);
            // After a rename the list is rebuilt below, because SetBaseName adds each dependent's
            // name again.
            if (newSymbolicName != oldSymbolicName)
            {
                PlcSymb.BasedOnMe.Clear(); // odstraneni zastaralych odkazu
            }
            res = AddSymb(PlcSymb);

            foreach  (tPlcSymb dltedSymbol in fa_PlcSymb){
                // With an unchanged name, SetBaseName does nothing; after a rename it finds no
                // base under the old name and registers with the renamed symbol.
                dltedSymbol.SetBaseName(newSymbolicName);
                AddSymb(dltedSymbol);
            }
            return res;
        }

        /// <summary>
        /// Removes by the current PhysKey and Name; if the PhysKey is not found, nothing is removed
        /// and false is returned.
        /// </summary>
        public bool Remove(tPlcSymb PlcSymb)
        {
            string items = PlcSymb.PhysKey;
            if (!fByPhys.Remove(items))
            {
                return false;
            }
            if (!fBySymb.Remove(PlcSymb.Name))
            {
                return false;
            }
            return true;
        }

        public bool GetSymb(string Symb, out tPlcSymb PlcSymb)
        {
            bool res = fBySymb.TryGetValue(Symb, out PlcSymb);
            return res;
        }

        public tPlcSymb GetSymb(string Symb)
        {
            tPlcSymb PlcSymb;
            bool res = fBySymb.TryGetValue(Symb, out PlcSymb);
            return (res) ? PlcSymb : null;
        }

        /// <summary>
        ///  inicializace pro GetBySymbNext
        /// </summary>
        public void GetBySymbInit()
        {
            // Starts a cursor shared by all callers; calling Init again restarts any walk in
            // progress.
            fEnumBySymb = fBySymb.GetEnumerator();
        }

        /// <param name="PlcSymb">vraci aktualni datovou polozku pro symbolicke jmeno</param>
        /// <returns>vraci true, pokud existuje dalsi polozka</returns>
        public bool GetBySymbNext(ref tPlcSymb PlcSymb)
        {
            // A change to the list since Init makes MoveNext throw, and a missing Init leaves the
            // enumerator null; both end the walk with false.
            try
            {
                if (fEnumBySymb.MoveNext())
                {
                    PlcSymb = fEnumBySymb.Current.Value;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  inicializace pro GetByPhysNext
        /// </summary>
        public void GetByPhysInit()
        {
            fEnumByPhys = fByPhys.GetEnumerator();
        }

        /// <param name="PlcSymb">vraci aktualni datovou polozku pro fyzicke jmeno</param>
        /// <returns>vraci true, pokud existuje dalsi polozka</returns>
        public bool GetByPhysNext(ref tPlcSymb PlcSymb)
        {
            // Same cursor rules as GetBySymbNext, in PhysKey order.
            try
            {
                if (fEnumByPhys.MoveNext())
                {
                    PlcSymb = fEnumByPhys.Current.Value;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Both keys are checked before either list changes, so a rejected symbol leaves the table
        /// untouched.
        /// </summary>
        public bool AddSymb(tPlcSymb PlcSymb)
        {
            if (fByPhys.ContainsKey(PlcSymb.PhysKey) || fBySymb.ContainsKey(PlcSymb.Name))
            {
                return false;
            }
            fByPhys.Add(PlcSymb.PhysKey, PlcSymb);
            fBySymb.Add(PlcSymb.Name, PlcSymb);
            return true;
        }

        /// <summary>
        /// False for an unknown name; otherwise removes the PhysKey entry first, then the name
        /// entry.
        /// </summary>
        public bool DelSymb(string Symb)
        {
            tPlcSymb item;
            bool res = fBySymb.TryGetValue(Symb, out item);
            return (res && fByPhys.Remove(item.PhysKey) && fBySymb.Remove(item.Name));
        }

        public void Clear()
        {
            fBySymb.Clear();
            fByPhys.Clear();
        }

        /// <summary>
        /// Collects matches before deleting, because deleting during the walk would end the shared
        /// cursor early.
        /// </summary>
        public void DeleteGroup(tPlcSymb.GroupEnum group)
        {
            List<tPlcSymb> lista = new List<tPlcSymb>();
            GetBySymbInit();
            tPlcSymb symb = null;
            while (GetBySymbNext(ref symb))
            {
                if (symb.Group == group)
                {
                    lista.Add(symb);
                }
            }
            foreach (tPlcSymb item in lista)
            {
                DelSymb(item.Name);
            }
        }

        /// <summary>
        /// Removes every tab character.
        /// </summary>
        private string FilterTabulatator(string input)
        {
            int len = input.Length;
            string res = "";
            for (int i = 0; i < len; i++)
            {
                if (input[i] != '\t') res = res + input[i];
            }
            return res;
        }

        /// <summary>
        /// Pulls symbols from the controller by index, starting at 0, until GetPlcSymb returns 0.
        /// New names are added to the NC group. Existing names are rewritten through ChangeItem
        /// with the new address text, which keeps their group and moves their dependents. Any
        /// exception stops the loop with a message.
        /// </summary>
        public void LoadFromCpp()
        {
            try
            {
                byte result = 1;
                uint index = 0;
                string var_name = "";
                string descName = "";
                int address = 0;
                int type = 0;
                MelbeDor.PLC_NCSymb.Culture = TelmeDor.Language.Culture;

                while (result != 0)
                {
                    result = AlnoTo.Direct.PLC.PLCStates.GetPlcSymb(index, ref var_name, ref address, ref type, ref descName);
                    if (result != 0)
                    {
                        // A localized resource for the name replaces the controller's description.
                        System.Object NCsym = PLC_NCSymb.ResourceManager.GetObject(var_name, TelmeDor.Language.Culture);
                        if (NCsym != null)
                        {
                            descName = NCsym.ToString();
                        }
                        // Tabs are stripped from the comment, with a message naming the symbol.
                        if (descName.IndexOf('\t') >= 0)
                        {
                            descName = FilterTabulatator(descName);
                            VELRETORMessageBox.Show("Invalid tabulator: " + var_name);
                        }
                        tPlcSymb item = GetSymb(var_name);
                        // Added as is for a new name; for an existing name only its AddStr is
                        // used, so address 100 with type 3 passes '0100.03' for FillSymb to parse
                        // back.
                        tPlcSymb symb = new tPlcSymb(var_name, descName, address, type, tPlcSymb.GroupEnum.NC, this);
                        if (item == null)
                        {
                            AddSymb(symb);
                        }
                        else
                        {
                            if (!ChangeItem(var_name, var_name, symb.AddStr, descName, "", "", "", ref item))
                                VELRETORMessageBox.Show("SymbolReplaceError"); 
                        }
                        index++;
                    }
                }
            }
            catch (System.ApplicationException ex)
            {
                // Shows the message of errors such as the unknown-base exception thrown by
                // SetBaseName for a dependent.
                VELRETORMessageBox.Show(ex.Message);
            }
            catch
            {
                VELRETORMessageBox.Show("Reading NC symbol failed");
            }
        }
    }
}
