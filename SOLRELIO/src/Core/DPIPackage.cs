/*
 * Loads a package assembly from a folder, but only after checking that its public key token
 * matches the configured one. It then reads a Settings.xml resource embedded in that assembly into
 * a map from each key attribute to its value attribute, which GetAssemblyFullName serves.
 * AssemblyPackageInformation carries the folder, name and expected token into the DPIPackage
 * constructor, which runs Load at once. Afterwards callers read embedded resources through
 * GetFileStream and loose files under the package folder through the path-based getters. The
 * embedded-resource lookups find something only after LoadPackageAssembly has set
 * _PackageAssembly.
 */
namespace SOLRELIO.Core
{
	using System.IO;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Linq;
    using SOLRELIO.Util;
    using System;

    
	/// <summary>
	/// This class used to hold the individual package's configuration information.
	/// </summary>
	public class AssemblyPackageInformation
	{
		public string Name
		{ get { return _Name; } }

		public string Version
		{ get { return _Version; } }

		public string PublicKeyToken
		{ get { return _PublicKeyToken; } }

		public string Path
		{ get { return _Path; } }
		/// <summary>
		/// Values are stored as given. Path is the folder that holds {Name}.dll and the loose
		/// files. PublicKeyToken must be lowercase hex to pass LoadPackageAssembly's comparison.
		/// </summary>
		public AssemblyPackageInformation(string name, string version, string publicKeyToken, string path)
		{
			_Name = name;
			_Version = version;
			_PublicKeyToken = publicKeyToken;
			_Path = path;
		}

		private string _Name = string.Empty;
		private string _Version = string.Empty;
		private string _PublicKeyToken = string.Empty;
		private string _Path = string.Empty;
	}

	public class DPIPackage : IDPIPackage
	{
		/// <summary>
		/// Only the AssemblyPackageInformation constructor sets _PackageInfo, which Load and
		/// GetFileAbsoultePath dereference. An instance built from an application path alone has no
		/// package, so those calls fail on it.
		/// </summary>
		public DPIPackage(string appPath)
		{
			_AppPath = appPath;
		}

		public DPIPackage(AssemblyPackageInformation packageInfo)
		{
			_PackageInfo = packageInfo;
			// The result of Load is discarded. A failed load still yields an object, but with a
			// null package assembly and an empty dependency map; only the log shows what failed.
			this.Load();
			// AppplicationPath is replaced by the package folder whether or not Load succeeded.
			AppplicationPath = _PackageInfo.Path;
		}

		/// <summary>
		/// The package assembly must load first, because the dependency list is read from its
		/// embedded Settings.xml; if that step fails the second is skipped. LoadDependentAssemblies
		/// returns true in every path, so false here means only that the package assembly did not
		/// load.
		/// </summary>
		public bool Load()
		{
			Boolean isLoaded = true;
			isLoaded &= this.LoadPackageAssembly();
			if (!isLoaded)
			{
				Log.Error("DPIPackage:Load. Failed to Package Assembly.");
				return isLoaded;
			}

			isLoaded &= this.LoadDependentAssemblies();
			if (!isLoaded)
			{
				Log.Error("DPIPackage:Load. Failed to load dependent assemblies.");
			}

			Log.Debug("DPIPackage:Load. Package assembly and dependent assemblies are loaded sucessfully.");
			return isLoaded;
		}

		public string GetFileAbsoultePath(string resourcePath)
		{
			Guard.StringNotNullOrEmpty(resourcePath, "resourcePath");
			// Path.Combine returns the second argument alone when it is rooted, and a leading
			// backslash makes it rooted on Windows. TrimStart removes every leading backslash, so
			// "\Images\a.png" resolves to the package folder plus "Images\a.png".
			if (resourcePath.StartsWith("\\")) resourcePath = resourcePath.TrimStart('\\');
			return Path.Combine(_PackageInfo.Path, resourcePath);
		}

		private string GetResourcePath(string resourceName)
		{
			string filePath = string.Empty;

			if (_PackageAssembly != null)
			{
				string[] resourcePaths = _PackageAssembly.GetManifestResourceNames();
				// Manifest resource names carry a namespace prefix, so this is a substring match
				// and the first name in manifest order wins; "Settings.xml" would also match a
				// name ending in "MySettings.xml". With no match the method returns null; with no
				// assembly it returns an empty string.
				filePath = resourcePaths.Where(p => p.Contains(resourceName)).FirstOrDefault();
				if (string.IsNullOrEmpty(filePath))
				{
					Log.Error(string.Format("DPIPackage::GetFilePath: Resource {0} is not found in package assembly {1}", resourceName, _PackageAssembly.FullName));
				}
			}
			else
			{
				Log.Error(string.Format("DPIPackage::GetFilePath: Unable to load resource {0}. Package assembly is null.", resourceName));
			}
			return filePath;
		}

		/// <summary>
		/// Returns null when the resource is not found or no package assembly is loaded; the caller
		/// owns the returned stream and must dispose it.
		/// </summary>
		public Stream GetFileStream(string resourceName)
		{
			Stream fileStream = null;
			string resourcePath = GetResourcePath(resourceName);
			if (!string.IsNullOrEmpty(resourcePath))
			{
				fileStream = _PackageAssembly.GetManifestResourceStream(resourcePath);
			}
			else
			{
				Log.Error(string.Format("DPIPackage::GetFileStream. Unable to get {0} resource stream", resourceName));
			}
			return fileStream;
		}

		/// <summary>
		/// Returns null when the file does not exist; otherwise the caller must dispose the open
		/// reader.
		/// </summary>
		public StreamReader GetFileStreamReader(string relativePath)
		{
			string absolutePath = GetFileAbsoultePath(relativePath);
			StreamReader streamReader = null;
			if (File.Exists(absolutePath))
			{
				streamReader = new StreamReader(absolutePath);
			}
			return streamReader;
		}

		/// <summary>
		/// Returns an empty string both for a missing file and for an empty one, so the result
		/// alone cannot tell them apart.
		/// </summary>
		public string GetFileContent(string relativePath)
		{
			string fileContent = string.Empty;
			string absolutePath = GetFileAbsoultePath(relativePath);
			if (File.Exists(absolutePath))
			{
				using (StreamReader streamReader = new StreamReader(absolutePath))
				{
					fileContent = streamReader.ReadToEnd();
					streamReader.Close();
					streamReader.Dispose();
				}
			}
			return fileContent;
		}

		/// <summary>
		/// Copies BaseStream instead of reading through the reader, so the bytes come back
		/// undecoded, byte-order mark included; returns null when the file is missing.
		/// </summary>
		public byte[] GetFileBinaryData(string relativePath)
		{
			byte[] fileBinaryData = null;
			string absolutePath = GetFileAbsoultePath(relativePath);
			if (File.Exists(absolutePath))
			{
				using (StreamReader streamReader = new StreamReader(absolutePath))
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						streamReader.BaseStream.CopyTo(memoryStream);
						fileBinaryData = memoryStream.ToArray();
						memoryStream.Close();
						memoryStream.Dispose();
					}
					streamReader.Close();
					streamReader.Dispose();
				}
			}
			return fileBinaryData;
		}

		public string AppplicationPath
		{
			get { return _AppPath; }
			set { _AppPath = value; }
		}

		/// <summary>
		/// Uses the dictionary's default case-sensitive ordinal comparison on the key attribute
		/// from Settings.xml; a miss is logged and returns an empty string.
		/// </summary>
		public string GetAssemblyFullName(string assemblyName)
		{
			if (!_DependentAssembliesMap.ContainsKey(assemblyName))
			{
				Log.Error(string.Format("DPIPackage::GetAssemblyFullName: Full name is not found for the assembly {0}", assemblyName));
				return string.Empty;
			}
			else
				return _DependentAssembliesMap[assemblyName];
		}

		private bool LoadDependentAssemblies()
		{
			string settingsFileName = "Settings.xml";
			Stream settingsFileContent = GetFileStream(settingsFileName);
			if (settingsFileContent != null)
			{
				// Malformed XML makes XDocument.Load throw; that is not caught here, so it escapes
				// Load and the constructor.
				XDocument xDoc = XDocument.Load(settingsFileContent);
				var appSettings = xDoc.Descendants("appSettings");
				Log.Debug("DPIPackage::LoadDependentAssemblies: Reading Dependent Assemblies from Settings.Xml File");
                // Descendants() walks elements nested at any depth under each appSettings element.
                // Each element with both a key and a value attribute becomes one map entry; any
                // other element is skipped.
                foreach (var appSetting in appSettings.Descendants())
                {
                    if (appSetting == null) continue;

                    var attributes = appSetting.Attributes();
                    if (attributes == null) continue;
                    var nameAttribute = attributes.Where(A => A.Name == "key").FirstOrDefault();
                    var versionAttribute = attributes.Where(A => A.Name == "value").FirstOrDefault();

                    if (nameAttribute == null || null == versionAttribute) continue;
                    var name = nameAttribute.Value;
                    var version = versionAttribute.Value;
                    // A key that repeats makes Dictionary.Add throw, and that exception is not
                    // caught here either.
                    _DependentAssembliesMap.Add(name, version);
                    Log.Debug(string.Format("DPIPackage::LoadDependentAssemblies: Assembly Name ={0} Full Name ={1}", name, version));
                }
			}
			else
			{
				Log.Error(string.Format("DPIPackage::LoadDependentAssemblies: {0} is not found in the package assembly.", settingsFileName));
			}
			// Returns true even when Settings.xml is missing; that case is only logged.
			return true;
		}

		private bool LoadPackageAssembly()
		{
			// The path is built with a literal backslash: Path "Pkg" and Name "Core" give
			// "Pkg\Core.dll".
			string packageAssemblyPath = string.Format("{0}\\{1}.dll", _PackageInfo.Path, this._PackageInfo.Name);
			if (!File.Exists(packageAssemblyPath))
			{
				Log.Error(string.Format("DPIPackage::LoadPackageAssembly: File not found in the path {0}", packageAssemblyPath));
				return false;
			}
			AssemblyName assemblyName = null;
			try
			{
				// GetAssemblyName reads only the file's metadata, so the token is checked before
				// the assembly is loaded into the process.
				assemblyName = AssemblyName.GetAssemblyName(packageAssemblyPath);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("DPIPackage::LoadPackageAssembly: Package Assembly load failed. Unable to get Package Assembly Information. Exception details {0} ", ex.Message));
				return false;
			}

			if (assemblyName == null)
			{
				Log.Error(string.Format("DPIPackage::LoadPackageAssembly: Package Assembly load failed. Unable to get Package Assembly Information."));
				return false;
			}

			byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
			// Each token byte becomes two lowercase hex digits, so bytes 0x0A, 0xFF give "0aff".
			// The comparison below is ordinal, so the configured token must be lowercase with no
			// separators.
			string receivedPublicKeyToken = string.Concat(publicKeyToken.Select(i => i.ToString("x2")));

			if (receivedPublicKeyToken != _PackageInfo.PublicKeyToken)
			{
                Log.Error("Config Assembly : Public Key Tokens are not matching " + receivedPublicKeyToken + " AND " + _PackageInfo.PublicKeyToken);
				return false;
			}

			try
			{
				// GetResourcePath and GetFileStream work against the assembly loaded here.
				_PackageAssembly = Assembly.LoadFrom(packageAssemblyPath);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("DPIPackage::LoadPackageAssembly: Pac kage Assembly load failed. Unable to load package assembly. Exception details {0} ", ex.Message));
				return false;
			}
			Log.Debug("DPIPackage::LoadPackageAssembly: Package Assembly loaded sucessfully ");
			return true;
		}

		private string _AppPath = string.Empty;
		private AssemblyPackageInformation _PackageInfo = null;
		Dictionary<string, string> _DependentAssembliesMap = new Dictionary<string, string>();
		Assembly _PackageAssembly = null;
	}
}
