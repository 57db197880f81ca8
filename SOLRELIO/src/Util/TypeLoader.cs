/*
 * Turns a type string of the form "type, assembly" into a Type by loading the assembly and asking
 * it for the type; LoadType wraps Load and drops the assembly.
 */
using System;
using System.Reflection;

using SOLRELIO.Core;
using SOLRELIO.Util;

namespace SOLRELIO.Util
{
	public class TypeLoader
	{
		#region member variable

		/// <summary>
		/// Held only for the Package property; the static loaders do not use it.
		/// </summary>
		IDPIPackage _Package = null;

		#endregion

		#region properties

		public IDPIPackage Package
		{
			get
			{
				return _Package;
			}
		}

		#endregion

		#region constructor

		public TypeLoader(IDPIPackage package)
		{
			_Package = package;
		}

		#endregion

		#region public methods

		public static Type LoadType(string path)
		{
			Type targetType = null;
			Assembly assembly = null;
			Load(path, out targetType, out assembly);
			return targetType;
		}

		public static void Load(string path, out Type loadedType, out Assembly loadedAssembly)
		{
			Guard.StringNotNullOrEmpty(path, "path");

			loadedAssembly = null;
			loadedType = null;

            string assemblyPath = string.Empty;
			try
			{
				string[] pattern;
				//will specify the type and asm.
				pattern = path.Split(new char[] { ',' });
				string sTypeName = pattern[0].Trim();
				
				for (int i = 1; i < pattern.Length; i++)
				{
					assemblyPath = assemblyPath + pattern[i].Trim() + ",";
				}

			    // Drops the trailing comma added by the loop. Example: "Ns.Foo, Lib" gives type
			    // "Ns.Foo" and assembly "Lib".
			    assemblyPath = assemblyPath.TrimEnd(new char[] { assemblyPath[assemblyPath.Length - 1] });
				loadedAssembly = Assembly.Load(assemblyPath);
				loadedType = loadedAssembly.GetType(sTypeName);
			}
			catch (Exception ex)
			{
				// Any exception, such as for a path with no comma, is logged and not rethrown;
				// loadedType then stays null, so LoadType returns null.
				Log.Error("Could not find " + assemblyPath + " Assembly. Exception : " + ex.Message);
			}
		}

		#endregion

	}
}
