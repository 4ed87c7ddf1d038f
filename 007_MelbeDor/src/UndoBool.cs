/*
 * Holds one public bool field, B, which is set in the constructor.
 */
namespace MelbeDor 
{ 
    public class UndoBool  
    { 
        public bool B; 
 
        public UndoBool(bool iB) 
        { 
          B = iB; 
        } 
    } 
} 
