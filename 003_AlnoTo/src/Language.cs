/*
 * Serves localized text from a ResourceManager that the getter builds on first use over the
 * assembly's AlnoTo.Language resources. Every string property passes its own fixed key plus the
 * static resourceCulture to GetString. Because resourceCulture is one static field, assigning
 * Culture changes the language of every later read from any thread. Leaving it null defers to each
 * thread's current UI culture.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;


namespace AlnoTo
{
	/// <summary>
	/// Strongly typed accessors over the "AlnoTo.Language" resource set; each property returns the
	/// string for its own key in the current Culture.
	/// </summary>
	[DebuggerNonUserCode]
	public class Language
	{
		/// <summary>
		/// Cached after the first read of ResourceManager and kept for the life of the process;
		/// every property reaches the resources through it.
		/// </summary>
		private static ResourceManager resourceMan;

		/// <summary>
		/// Null until Culture is assigned; GetString treats a null culture as the calling thread's
		/// CurrentUICulture.
		/// </summary>
		private static CultureInfo resourceCulture;
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static ResourceManager ResourceManager
		{
			get
			{
				// The check is not locked, so two threads arriving together can each build a
				// manager. The last assignment wins, and both managers read the same resource set,
				// so the strings returned do not differ.
				if (resourceMan == null)
				{
					// The base name must match the embedded resource AlnoTo.Language.resources in
					// this assembly; satellite assemblies for other cultures are found under the
					// same base name.
					ResourceManager resourceManager = new ResourceManager("AlnoTo.Language", typeof(Language).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		
		/// <summary>
		/// Marked Advanced, so editors may hide it from completion lists; it still behaves as a
		/// normal static property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			// No validation: any CultureInfo, or null, is stored as is and used by the next
			// GetString call.
			set
			{
				resourceCulture = value;
			}
		}

		/// <summary>
		/// GetString falls back from the requested culture through its parents to the neutral
		/// resources, for example de-AT to de to neutral. It returns null only if the key is absent
		/// from all of them.
		/// </summary>
		public static string AccessPlc
		{
			get
			{
				return ResourceManager.GetString("AccessPlc", resourceCulture);
			}
		}

		/// <summary>
		/// The key literal, not the property name, selects the resource. The match is
		/// case-sensitive, so renaming a key here or in the resource file without changing the
		/// other yields null rather than an error.
		/// </summary>
		public static string AccessPlc00_DIR
		{
			get
			{
				return ResourceManager.GetString("AccessPlc00_DIR", resourceCulture);
			}
		}

		public static string AccessPlc01_PRGE
		{
			get
			{
				return ResourceManager.GetString("AccessPlc01_PRGE", resourceCulture);
			}
		}

		public static string AccessPlc02_WOFFS
		{
			get
			{
				return ResourceManager.GetString("AccessPlc02_WOFFS", resourceCulture);
			}
		}

		public static string AccessPlc03_COMPG
		{
			get
			{
				return ResourceManager.GetString("AccessPlc03_COMPG", resourceCulture);
			}
		}

		public static string AccessPlc04_COMPW
		{
			get
			{
				return ResourceManager.GetString("AccessPlc04_COMPW", resourceCulture);
			}
		}

		public static string AccessPlc05_TLTAB
		{
			get
			{
				return ResourceManager.GetString("AccessPlc05_TLTAB", resourceCulture);
			}
		}

		public static string AccessPlc06_MAC
		{
			get
			{
				return ResourceManager.GetString("AccessPlc06_MAC", resourceCulture);
			}
		}

		public static string AccessPlc07_TRCTR
		{
			get
			{
				return ResourceManager.GetString("AccessPlc07_TRCTR", resourceCulture);
			}
		}

		public static string AccessPlc08_RUNAUT
		{
			get
			{
				return ResourceManager.GetString("AccessPlc08_RUNAUT", resourceCulture);
			}
		}

		public static string AccessPlc09_RUNMDI
		{
			get
			{
				return ResourceManager.GetString("AccessPlc09_RUNMDI", resourceCulture);
			}
		}

		public static string AccessPlc10_PAR
		{
			get
			{
				return ResourceManager.GetString("AccessPlc10_PAR", resourceCulture);
			}
		}

		public static string AccessPlc11_PLC
		{
			get
			{
				return ResourceManager.GetString("AccessPlc11_PLC", resourceCulture);
			}
		}

		public static string AccessPlc12_SVRC
		{
			get
			{
				return ResourceManager.GetString("AccessPlc12_SVRC", resourceCulture);
			}
		}

		public static string AccessPlc13_PTTAB
		{
			get
			{
				return ResourceManager.GetString("AccessPlc13_PTTAB", resourceCulture);
			}
		}

		/// <summary>
		/// If neither the neutral resources nor a satellite can be found at all, GetString throws
		/// MissingManifestResourceException instead of returning null.
		/// </summary>
		public static string ErrorNoChangeProgRunText
		{
			get
			{
				return ResourceManager.GetString("ErrorNoChangeProgRunText", resourceCulture);
			}
		}

		public static string ErrorProgBadPath
		{
			get
			{
				return ResourceManager.GetString("ErrorProgBadPath", resourceCulture);
			}
		}

		public static string ExceptionFileNotFound
		{
			get
			{
				return ResourceManager.GetString("ExceptionFileNotFound", resourceCulture);
			}
		}

		/// <summary>
		/// The RT_LOAD keys carry their number as part of the name, and each is a separate lookup;
		/// no property here computes its key from a number.
		/// </summary>
		public static string RT_LOAD
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD", resourceCulture);
			}
		}

		public static string RT_LOAD001
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD001", resourceCulture);
			}
		}

		public static string RT_LOAD002
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD002", resourceCulture);
			}
		}

		public static string RT_LOAD003
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD003", resourceCulture);
			}
		}

		public static string RT_LOAD004
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD004", resourceCulture);
			}
		}

		public static string RT_LOAD005
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD005", resourceCulture);
			}
		}

		public static string RT_LOAD006
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD006", resourceCulture);
			}
		}

		public static string RT_LOAD007
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD007", resourceCulture);
			}
		}

		public static string RT_LOAD008
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD008", resourceCulture);
			}
		}

		public static string RT_LOAD009
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD009", resourceCulture);
			}
		}

		public static string RT_LOAD010
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD010", resourceCulture);
			}
		}

		public static string RT_LOAD011
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD011", resourceCulture);
			}
		}

		public static string RT_LOAD012
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD012", resourceCulture);
			}
		}

		public static string RT_LOAD013
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD013", resourceCulture);
			}
		}

		public static string RT_LOAD014
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD014", resourceCulture);
			}
		}

		public static string RT_LOAD017
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD017", resourceCulture);
			}
		}

		/// <summary>
		/// If a resource stored under one of these keys is not a string, GetString throws
		/// InvalidOperationException.
		/// </summary>
		public static string RT_LOAD100
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD100", resourceCulture);
			}
		}

		public static string RT_LOAD101
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD101", resourceCulture);
			}
		}

		public static string RT_LOAD102
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD102", resourceCulture);
			}
		}

		public static string RT_LOAD103
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD103", resourceCulture);
			}
		}

		public static string RT_LOAD104
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD104", resourceCulture);
			}
		}

		public static string RT_LOAD105
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD105", resourceCulture);
			}
		}

		public static string RT_LOAD106
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD106", resourceCulture);
			}
		}

		public static string RT_LOAD107
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD107", resourceCulture);
			}
		}

		public static string RT_LOAD108
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD108", resourceCulture);
			}
		}

		public static string RT_LOAD109
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD109", resourceCulture);
			}
		}

		public static string RT_LOAD999
		{
			get
			{
				return ResourceManager.GetString("RT_LOAD999", resourceCulture);
			}
		}

		/// <summary>
		/// Each property looks the resource up again on every access, so a Culture change takes
		/// effect on the next read; no old text is held here.
		/// </summary>
		public static string SBL_EStop
		{
			get
			{
				return ResourceManager.GetString("SBL_EStop", resourceCulture);
			}
		}

		public static string SBL_LastBlock
		{
			get
			{
				return ResourceManager.GetString("SBL_LastBlock", resourceCulture);
			}
		}

		public static string SBL_NoJog
		{
			get
			{
				return ResourceManager.GetString("SBL_NoJog", resourceCulture);
			}
		}

		public static string SBL_NoSearchState
		{
			get
			{
				return ResourceManager.GetString("SBL_NoSearchState", resourceCulture);
			}
		}

		public static string SBL_SendingError
		{
			get
			{
				return ResourceManager.GetString("SBL_SendingError", resourceCulture);
			}
		}

		public static string Security_OP03_Measure
		{
			get
			{
				return ResourceManager.GetString("Security_OP03_Measure", resourceCulture);
			}
		}

		public static string Security_OP04_HSHP
		{
			get
			{
				return ResourceManager.GetString("Security_OP04_HSHP", resourceCulture);
			}
		}

		/// <summary>
		/// Follows the same pattern as the rest: one fixed key, the shared culture, and null when
		/// the key is absent.
		/// </summary>
		public static string Security_OP05_5DMach
		{
			get
			{
				return ResourceManager.GetString("Security_OP05_5DMach", resourceCulture);
			}
		}
	}
}
