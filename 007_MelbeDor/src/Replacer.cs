/*
 * Replaces whole tokens in a string, where tokens are separated by the listed splitter characters,
 * and keeps the splitters in the output.
 */
using System;

namespace MelbeDor
{
	internal class Replacer
	{
		string where;
		int splitterIndex;
		char currentSplitter;

		char[] splitters = { ' ', '@', '%', '!', '$', '#', ',', ':'};

		public Replacer(string iWhere)
		{
			where = iWhere;
		}

		/// <summary>
		/// Consumes where up to and including the next splitter, so an instance supports only one
		/// Replace.
		/// </summary>
		string Next()
		{
			splitterIndex=where.IndexOfAny(splitters);
			if(splitterIndex==-1) return where;
			string s=where.Substring(0, splitterIndex);
			currentSplitter=where[splitterIndex];
			where=where.Substring(splitterIndex+1);
			return s;
		}

		/// <summary>
		/// Example: "a,b a" with Replace("a", "x") yields "x,b x".
		/// </summary>
		public string Replace(string what, string replaceTo)
		{
			string s="";

			do
			{
				string s1=Next();
				if(s1==what) s1=replaceTo;
				s+=s1;
				if(splitterIndex!=-1) s+=currentSplitter;
			} while (splitterIndex!=-1);

			return s;
		}

		public static string StaticReplace(string iWhere, string iWhat, string iReplaceTo)
		{
			Replacer r=new Replacer(iWhere);
			return r.Replace(iWhat, iReplaceTo);
		}

	}
}
