/*
 * Writes and reads object graphs in a compact binary form, with each value preceded by its type's
 * full name. Classes marked with the SerializableAttribute declared here are written as their
 * MustSerialized public fields in turn, and anything else must be a primitive, string, byte[] or
 * char[]. Serialize and Deserialize recurse through fields in the same GetFields order, so both
 * sides need the same type definitions. When reading, class names are resolved in the executing
 * assembly and other names among core library types, where a default prototype value picks the
 * BinaryReader call.
 */
using System;
using System.IO;
using System.Reflection;
using MelbeDor;



namespace General
{
    /// <summary>
    /// Marks a type whose MustSerialized fields are written one by one instead of as a single
    /// simple value; inside this namespace the name refers to this attribute, not
    /// System.SerializableAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SerializableAttribute : Attribute { }
    
    /// <summary>
    /// Selects a public field for writing; unmarked fields are skipped on both sides and keep what
    /// the parameterless constructor gives them after reading.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class MustSerializedAttribute : Attribute { }




    public class BinaryFormatter
    {
        
        private static bool IsSerializable(Type type)
        {
            foreach(Attribute a in Attribute.GetCustomAttributes(type))
            {
                if(a is SerializableAttribute) return true;
            }
            return false;
        }

        private static bool MustSerialized(FieldInfo fi)
        {
            foreach(Attribute a in Attribute.GetCustomAttributes(fi))
            {
                if(a is MustSerializedAttribute) return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the raw value with no type tag of its own, because Serialize has already written
        /// the type name the reader branches on. Arrays carry an Int32 element count first, strings
        /// use BinaryWriter's own length prefix, and any other type, such as decimal or DateTime,
        /// throws.
        /// </summary>
        private static void SerializeSimpleData(BinaryWriter bw, object o)
        {
            if(o is Boolean ) { bw.Write((Boolean)o); return; }
            if(o is Byte    ) { bw.Write((Byte)o); return; }
            if(o is Byte[]  ) { bw.Write(((Byte[])o).Length); bw.Write((Byte[])o); return; }
            if(o is Char    ) { bw.Write((Char)o); return; }
            if(o is Char[]  ) { bw.Write(((Char[])o).Length); bw.Write((Char[])o); return; }
            if(o is Double  ) { bw.Write((Double)o); return; }
            if(o is Single  ) { bw.Write((Single)o); return; }
            if(o is Int32   ) { bw.Write((Int32)o); return; }
            if(o is Int64   ) { bw.Write((Int64)o); return; }
            if(o is SByte   ) { bw.Write((SByte)o); return; }
            if(o is Int16   ) { bw.Write((Int16)o); return; }
            if(o is String  ) { bw.Write((String)o); return; }
            if(o is UInt32  ) { bw.Write((UInt32)o); return; }
            if(o is UInt64  ) { bw.Write((UInt64)o); return; }
            if(o is UInt16  ) { bw.Write((UInt16)o); return; }
            
            throw new System.ApplicationException(PLC_Language.Err_InvalidType_serialization);
        
        }
        
        /// <summary>
        /// obj is only a type probe; the branches mirror SerializeSimpleData one for one and must
        /// stay in step, or every later record is read from the wrong offset.
        /// </summary>
        private static object DeSerializeSimpleData(BinaryReader br, object obj)
        {
           if(obj is Boolean ) { return br.ReadBoolean(); }
           if(obj is Byte    ) { return br.ReadByte(); }
           if(obj is Byte[]  ) { int l=ReadLength(br); return br.ReadBytes(l); }
           if(obj is Char    ) { return br.ReadChar(); }
           if(obj is Char[]  ) { int l = ReadLength(br); return br.ReadChars(l); }
           if(obj is Double  ) { return br.ReadDouble(); }
           if(obj is Single  ) { return br.ReadSingle(); }
           if(obj is Int32   ) { return br.ReadInt32(); }
           if(obj is Int64   ) { return br.ReadInt64(); }
           if(obj is SByte   ) { return br.ReadSByte(); }
           if(obj is Int16   ) { return br.ReadInt16(); }
           if(obj is String  ) { return br.ReadString(); }
           if(obj is UInt32  ) { return br.ReadUInt32(); }
           if(obj is UInt64  ) { return br.ReadUInt64(); }
           if(obj is UInt16  ) { return br.ReadUInt16(); }
          
           throw new System.ApplicationException(PLC_Language.Err_InvalidType_deserialization);
            
        }

        /// <summary>
        /// Looks the name up among types of the assembly that defines object and returns a default
        /// value of that type. For example, "System.Int32" gives a boxed 0 and "System.Byte[]" an
        /// empty array, while unknown or non-primitive names give null.
        /// </summary>
        private static object CreateSimpleInstance(string name)
        {
            Type t = typeof(object).Assembly.GetType(name);
            if (t == typeof(String)) return String.Empty;
            if (t == typeof(Byte[])) return new Byte[0];
            if (t == typeof(Char[])) return new Char[0];
            if (t != null && t.IsPrimitive) return Activator.CreateInstance(t);
            return null;
        }

        /// <summary>
        /// On a seekable stream, a count larger than the bytes left fails with EndOfStreamException
        /// before ReadBytes or ReadChars is asked for that many items.
        /// </summary>
        private static int ReadLength(BinaryReader br)
        {
            int l = br.ReadInt32();
            Stream s = br.BaseStream;
            if (l > 0 && s.CanSeek && l > s.Length - s.Position)
                throw new EndOfStreamException();
            return l;
        }
        
       /// <summary>
       /// Example: an int field holding 5 is written as the string "System.Int32" followed by four
       /// bytes, and a marked object is written as its full name followed by one such record per
       /// marked field, recursively.
       /// </summary>
       public static void Serialize(BinaryWriter bw, object graph)
       {
        // A null field is written as an empty type name, which Deserialize reads back as null.
        if (graph == null) { bw.Write(string.Empty); return; }
        Type tp = graph.GetType();
        
        bw.Write(tp.FullName);

        if(IsSerializable(tp))
        {
            // Deserialize walks GetFields the same way, so records are matched to fields purely by
            // position.
            foreach(FieldInfo fi in tp.GetFields())
	        {
                if(MustSerialized(fi))
                  Serialize(bw, fi.GetValue(graph));
	        }
        }
        else
        {
            SerializeSimpleData(bw, graph);
        }

        
       }
       public static object Deserialize(BinaryReader br)
       {
        object obj;
        Assembly a = System.Reflection.Assembly.GetExecutingAssembly();

        string name = br.ReadString();
        if (name.Length == 0) return null;
        // A type found in this assembly without the attribute throws, so only marked classes are
        // built by reflection.
        Type requested = a.GetType(name);
        if (requested != null && !IsSerializable(requested))
            throw new System.ApplicationException(PLC_Language.Err_InvalidType_deserialization);
        // Names not found here fall back to CreateSimpleInstance, whose prototype value steers
        // DeSerializeSimpleData.
        obj = requested != null ? a.CreateInstance(name) : CreateSimpleInstance(name);
        
        Type tp = obj.GetType();

        if(IsSerializable(tp))
        {
            foreach(FieldInfo fi in tp.GetFields())
            {
                // Each recursive call consumes exactly one record, which keeps the stream aligned
                // with the field order.
                if(MustSerialized(fi))
                    fi.SetValue(obj, Deserialize(br));
            }
        }
        else 
        {
           // The prototype is replaced by the value actually read.
           obj = DeSerializeSimpleData(br, obj); 
           
        }
        
        
        return obj;
       }
    
    
    
    }
}
