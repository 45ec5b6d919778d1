using System;
using System.Collections.Generic;
using System.Reflection;

namespace Syvidex.Services
{
	/// <summary>
	/// Loads assemblies and finds the classes in them.
	/// </summary>
	public class AssemblyManager
	{
		private readonly List<Assembly> assemblies = new List<Assembly>();

		/// <summary>
		/// Loads an assembly by file path, or by name when no such file exists.
		/// </summary>
		public Assembly LoadAssembly(string assemblyName)
		{
			Assembly asm = System.IO.File.Exists(assemblyName) ? Assembly.LoadFrom(assemblyName) : Assembly.Load(assemblyName);
			assemblies.Add(asm);
			return asm;
		}

		/// <summary>
		/// Gets the non-abstract classes of the loaded assemblies that implement the interface with the given full name.
		/// </summary>
		public IEnumerable<Type> GetClassesWithInterface(string interfaceFullName)
		{
			foreach (Assembly asm in assemblies)
				foreach (Type t in asm.GetTypes())
					if (t.IsClass && !t.IsAbstract && t.GetInterface(interfaceFullName) != null)
						yield return t;
		}
	}
}
