/*
 * Builds runtime classes derived from Elements.Custom by recording the IL for each class's
 * constructor as a list of instruction objects, then replaying that list through a SystemCF
 * Reflection.Emit ILGenerator. CustomModule owns one dynamic assembly and module, and
 * CreateNewType and Open both create their types in it. Save writes the type count and then each
 * CustomType. Each CustomType writes its name, its instruction count and, for each instruction,
 * its class name followed by that instruction's data. Every instruction class writes its base
 * fields before its own, and its BinaryReader constructor reads them back in that same order, so
 * Save and the reading constructors must change together.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using OpCode = SystemCF.Reflection.Emit.OpCode;
using OpCodes = SystemCF.Reflection.Emit.OpCodes;
using ModuleBuilder = SystemCF.Reflection.Emit.ModuleBuilder;
using AssemblyBuilder = SystemCF.Reflection.Emit.AssemblyBuilder;
using AssemblyBuilderAccess = SystemCF.Reflection.Emit.AssemblyBuilderAccess;
using TypeBuilder = SystemCF.Reflection.Emit.TypeBuilder;
using ConstructorBuilder = SystemCF.Reflection.Emit.ConstructorBuilder;
using MethodAttributes = System.Reflection.MethodAttributes;
using CallingConventions = System.Reflection.CallingConventions;
using ILGenerator = SystemCF.Reflection.Emit.ILGenerator;
using FieldInfo = SystemCF.Reflection.FieldInfo;
using ConstructorInfo = SystemCF.Reflection.ConstructorInfo;
using MethodInfo = SystemCF.Reflection.MethodInfo;
using TypeAttributes = System.Reflection.TypeAttributes;


namespace MelbeDor
{
    /// <summary>
    /// An instruction with an opcode and no operand, and the base for the operand-carrying kinds;
    /// the Cecil code is kept as data and mapped to an emit opcode only when emitting.
    /// </summary>
    public class InstrUsingNoParam
    {
        protected Mono.Cecil.Cil.Code code;
        public InstrUsingNoParam(Mono.Cecil.Cil.Code iCode) { code = iCode; }
        /// <summary>
        /// Maps only six Cecil codes, so any other code throws ApplicationException at emit time;
        /// for example, Code.Stfld becomes OpCodes.Stfld.
        /// </summary>
        protected OpCode Decode(Mono.Cecil.Cil.Code code)
        {
            switch (code)
            {
                case Mono.Cecil.Cil.Code.Ldarg_0:
                    return OpCodes.Ldarg_0;
                case Mono.Cecil.Cil.Code.Ldarg_1:
                    return OpCodes.Ldarg_1;
                case Mono.Cecil.Cil.Code.Call:
                    return OpCodes.Call;
                case Mono.Cecil.Cil.Code.Ret:
                    return OpCodes.Ret;
                case Mono.Cecil.Cil.Code.Ldstr:
                    return OpCodes.Ldstr;
                case Mono.Cecil.Cil.Code.Stfld:
                    return OpCodes.Stfld;
            }
            throw new ApplicationException();
        }
        /// <summary>
        /// The code is stored as a 32-bit int; the BinaryReader constructor below reads that int
        /// and casts it back to a Code.
        /// </summary>
        public virtual void Save(BinaryWriter bw) { bw.Write(Convert.ToInt32(code)); }
        public InstrUsingNoParam(BinaryReader br) { code = (Mono.Cecil.Cil.Code)br.ReadInt32(); }
        public virtual void Emit(ILGenerator gen) { gen.Emit(Decode(code)); }
    }

    /// <summary>
    /// Carries a string operand; in this document it is only used with Ldstr.
    /// </summary>
    public class InstrUsingString : InstrUsingNoParam
    {
        private string str;
        public InstrUsingString(Mono.Cecil.Cil.Code iCode,string iStr)
            :base(iCode) { str = iStr; }
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            // BinaryWriter length-prefixes the string, and that prefix is what lets the
            // BinaryReader constructor's ReadString take it back.
            bw.Write(str);
        }
        public InstrUsingString(BinaryReader br)
            :base(br){ str = br.ReadString(); }
        public override void Emit(ILGenerator gen)
        {
            gen.Emit(Decode(code),str);
        }
    }

    /// <summary>
    /// Carries a field operand as a declaring type and a field name; the field itself is looked up
    /// only when emitting.
    /// </summary>
    public class InstrUsingField : InstrUsingNoParam
    {
        private Type type;
        private string field;
        public InstrUsingField(Mono.Cecil.Cil.Code iCode,Type iType,string iField)
            :base(iCode) { type = iType;field = iField; }
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(type.FullName);
            bw.Write(field);
        }
        public InstrUsingField(BinaryReader br)
            :base(br)
        {
            // Reading accepts only the full name of Elements.Custom and throws
            // InvalidDataException for any other type name.
            type = ResolveElementType(br.ReadString());
            field = br.ReadString();
        }
        private static Type ResolveElementType(string typeName)
        {
            Type elementType = typeof(MelbeDor.Elements.Custom);
            if (typeName != elementType.FullName) throw new InvalidDataException();
            return elementType;
        }
        public override void Emit(ILGenerator gen)
        {
            // The name is resolved at emit time, so a renamed or missing field shows up here
            // rather than when the list is saved or read.
            FieldInfo fi = (FieldInfo)type.GetField(field);
            gen.Emit(Decode(code),fi);
        }
    }

    /// <summary>
    /// Holds the declaring type and parameter types shared by the method and constructor operands,
    /// which select their target by those types.
    /// </summary>
    public abstract class InstrUsingMethodBase : InstrUsingNoParam
    {
        protected Type type;       
        protected Type[] args;    
        public InstrUsingMethodBase(Mono.Cecil.Cil.Code iCode,Type iType, Type[] iArgs)
            :base(iCode) 
        {
            type = iType; args = iArgs; 
        }
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            // The type is written with ToString, and the reading ResolveElementType below compares
            // against ToString, whereas InstrUsingField writes and compares FullName; each writer
            // matches its own reader.
            bw.Write(type.ToString());
            // The count goes first so the reading constructor knows how many parameter type names
            // follow.
            bw.Write(args.Length);
            foreach (Type arg in args)
            {
                bw.Write(arg.FullName);
            }
        }
        public InstrUsingMethodBase(BinaryReader br)
            :base(br)
        {
            type = ResolveElementType(br.ReadString());
            int n = br.ReadInt32();
            args = new Type[n];
            // Type.GetType is given a full name with no assembly, so it only finds types in the
            // calling assembly or mscorlib; a name it cannot find leaves null in that slot.
            for (int i = 0; i < n; i++) args[i] = Type.GetType(br.ReadString());
        }
        private static Type ResolveElementType(string typeName)
        {
            Type elementType = typeof(MelbeDor.Elements.Custom);
            if (typeName != elementType.ToString()) throw new InvalidDataException();
            return elementType;
        }
    }

    /// <summary>
    /// Adds a method name, which is written after the base fields and used together with the
    /// parameter types to pick an overload.
    /// </summary>
    public class InstrUsingMethod : InstrUsingMethodBase
    {
        private string name;
        public InstrUsingMethod(Mono.Cecil.Cil.Code iCode,Type iType,Type[] iArgs,string iName)
            :base(iCode,iType, iArgs) { name = iName; }
        public override void Save(BinaryWriter bw)
        {
            base.Save(bw);
            bw.Write(name);
        }
        public InstrUsingMethod(BinaryReader br)
            :base(br)
        {
            name = br.ReadString();
        }
        public override void Emit(ILGenerator gen)
        {
            MethodInfo mi = (MethodInfo)type.GetMethod(name, args);
            gen.Emit(Decode(code), mi);
        }
    }
    
    /// <summary>
    /// Adds no data of its own; the constructor is chosen by parameter types alone.
    /// </summary>
    public class InstrUsingConstr : InstrUsingMethodBase
    {
        public InstrUsingConstr(Mono.Cecil.Cil.Code iCode,Type iType, Type[] iArgs)
            : base(iCode,iType, iArgs) { }
        public InstrUsingConstr(BinaryReader br)
            : base(br){ }
        public override void Emit(ILGenerator gen)
        {
            ConstructorInfo ci = (ConstructorInfo)type.GetConstructor(args);
            gen.Emit(Decode(code), ci);
        }
    }

    /// <summary>
    /// A named generated type together with the instruction list that forms its single constructor
    /// body.
    /// </summary>
    public class CustomType
    {
        private string fName;
        public string Name { get { return fName; } }
        private List<InstrUsingNoParam> InstrList = new List<InstrUsingNoParam>();
 
        /// <summary>
        /// Every generated type gets one public constructor taking a LadderDiagramCtrl, which the
        /// recorded body loads with Ldarg_1 and passes to the base constructor.
        /// </summary>
        private SystemCF.Type[] constructorArgs = new SystemCF.Type[] { (SystemCF.Type)typeof(LadderDiagramCtrl) };
        public CustomType(string iName, List<InstrUsingNoParam> iInstrList)
        {
            fName = iName;InstrList = iInstrList;
        }
        public void Save(BinaryWriter bw)
        {
            bw.Write(fName);
            bw.Write(InstrList.Count);
            foreach (InstrUsingNoParam Instr in InstrList)
            {
                // The instruction's class name is written before its data so the reading
                // constructor can choose which class to build.
                bw.Write(Instr.GetType().FullName);
                Instr.Save(bw);
            }
        }
        public CustomType(BinaryReader br)
        {

            fName = br.ReadString();
            int n = br.ReadInt32();
            InstrUsingNoParam T;
            for (int i = 0; i < n; i++)
            {
                // The cases match the names written by Save; an unknown name falls back to
                // InstrUsingNoParam, which reads only the opcode int.
                switch (br.ReadString())
                {
                    case "MelbeDor.InstrUsingNoParam":
                        T = new InstrUsingNoParam(br);
                        break;
                    case "MelbeDor.InstrUsingString":
                        T = new InstrUsingString(br);
                        break;
                    case "MelbeDor.InstrUsingField":
                        T = new InstrUsingField(br);
                        break;
                    case "MelbeDor.InstrUsingConstr":
                        T = new InstrUsingConstr(br);
                        break;
                    case "MelbeDor.InstrUsingMethod":
                        T = new InstrUsingMethod(br);
                        break;
                    default:
                        T = new InstrUsingNoParam(br);
                        break;
                }
                InstrList.Add(T);
            }
        }
        /// <summary>
        /// Replays the instructions, in list order, into a generator supplied by the caller; Create
        /// runs the same loop on its own constructor.
        /// </summary>
        public void Emit(ILGenerator gen)
        {
            foreach (InstrUsingNoParam Instr in InstrList)
            {
                Instr.Emit(gen);
            }
        }
        public SystemCF.Type Create(ModuleBuilder mb)
        {
            // Defines a public type, sets Elements.Custom as its parent, defines the constructor,
            // fills it from the list and finishes the type with CreateType.
            TypeBuilder tb = mb.DefineType(fName, TypeAttributes.Public);
            tb.SetParent((SystemCF.Type)typeof(MelbeDor.Elements.Custom));
            ConstructorBuilder ctorbldr = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, constructorArgs);
            ILGenerator msil = ctorbldr.GetILGenerator();
            foreach (InstrUsingNoParam Instr in InstrList)
            {
                Instr.Emit(msil);
            }    
            return tb.CreateType();
        }
    }

    public class CustomModule
    {
        private AssemblyName aName;
        private AssemblyBuilder ab;
        public ModuleBuilder mb;
        private List<CustomType> CustomTypes = new List<CustomType>();
        /// <summary>
        /// RunAndSave lets the types be used in this process and also lets the module be written
        /// out as CustomAssembly.dll.
        /// </summary>
        public CustomModule()
        {                       
            aName = new AssemblyName();
            aName.Name = "CustomAssembly";
            ab = SystemCF.AppDomain.CurrentDomain.DefineDynamicAssembly(aName, AssemblyBuilderAccess.RunAndSave);
            mb = ab.DefineDynamicModule(aName.Name, aName.Name + ".dll");         
        }
        public void Save(BinaryWriter bw)
        {
            bw.Write(CustomTypes.Count);
            foreach (CustomType T in CustomTypes)
            {
                T.Save(bw);
            }
        }
       
        /// <summary>
        /// Reads the count written by Save and appends the types to the existing list; each one is
        /// created in this module at once and attached to a new CustomIcon carrying its name.
        /// </summary>
        public void Open(BinaryReader br,PlcProgram prog)
        {
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                CustomType T = new CustomType(br);
                CustomTypes.Add(T);
                Icons.CustomIcon icon = new Icons.CustomIcon(prog);
                icon.Name = T.Name;
                icon.Elem = T.Create(mb);
            }
        }

        /// <summary>
        /// For example, name "T1" and wires "A" and "B" give 13 instructions: ldarg.0, ldarg.1, a
        /// call to the base constructor, ldarg.0, ldstr "T1", stfld CustomName, then ldarg.0, ldstr
        /// and a call to AddWire(string) for each of "A" and "B", and finally ret.
        /// </summary>
        public SystemCF.Type CreateNewType(string name,ListBox.ObjectCollection wires)
        {
            List<InstrUsingNoParam> li = new List<InstrUsingNoParam>();
            li.Add(new InstrUsingNoParam(Mono.Cecil.Cil.Code.Ldarg_0));
            li.Add(new InstrUsingNoParam(Mono.Cecil.Cil.Code.Ldarg_1));
            li.Add(new InstrUsingConstr(Mono.Cecil.Cil.Code.Call, typeof(MelbeDor.Elements.Custom), new Type[] { typeof(LadderDiagramCtrl) }));
            li.Add(new InstrUsingNoParam(Mono.Cecil.Cil.Code.Ldarg_0));
            li.Add(new InstrUsingString(Mono.Cecil.Cil.Code.Ldstr, name));
            li.Add(new InstrUsingField(Mono.Cecil.Cil.Code.Stfld, typeof(MelbeDor.Elements.Custom), "CustomName"));
            // Each item in the collection is cast to string by the foreach, so a non-string item
            // throws InvalidCastException.
            foreach(string wire in wires)
            {
                li.Add(new InstrUsingNoParam(Mono.Cecil.Cil.Code.Ldarg_0));
                li.Add(new InstrUsingString(Mono.Cecil.Cil.Code.Ldstr, wire));
                li.Add(new InstrUsingMethod(Mono.Cecil.Cil.Code.Call, typeof(MelbeDor.Elements.Custom), new Type[]{typeof(string)},"AddWire"));
            }
            li.Add(new InstrUsingNoParam(Mono.Cecil.Cil.Code.Ret));           
            
           
            CustomType T = new CustomType(name, li);
            // The type is kept in the list so that a later Save writes it.
            CustomTypes.Add(T);
            return T.Create(mb);
        }
    }
}
