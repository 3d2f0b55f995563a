using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.IO;

namespace CabineTRACK.CALVENEX.RGStation
{
    public partial class AppConfig
    {
        /// <summary>
        /// It describes the entry assembly, found once when the class is first used, not the
        /// library this code is compiled into when the two differ.
        /// </summary>
        public static class AssemblyInfo
        {

            #region Public Properties

            //*********************************************************************
            /// <summary>get the assembly name</summary>
            //*********************************************************************
            public static String AssemblyName { get { return _assembly.GetName().Name; } }

            //*********************************************************************
            /// <summary>get the assembly title</summary>
            //*********************************************************************
            public static String Title
            {
                // The result is cached on first read; an assembly with no title attribute caches
                // the empty string, so the attribute lookup is never repeated.
                get
                {
                    if (_title == null)
                    {
                        // GetAssemblyAttribute returns null when the attribute is absent, and as
                        // operator would hide that same case, so the explicit cast plus null check
                        // cover it.
                        AssemblyTitleAttribute t = (AssemblyTitleAttribute)GetAssemblyAttribute(typeof(AssemblyTitleAttribute));
                        if (t != null) _title = t.Title;
                        else _title = "";
                    }
                    return _title;
                }
            }

            //*********************************************************************
            /// <summary>get the assembly description</summary>
            //*********************************************************************
            public static String Description
            {
                // This caches the value the same way, with the empty string when no attribute is
                // present.
                get
                {
                    if (_description == null)
                    {
                        AssemblyDescriptionAttribute t = (AssemblyDescriptionAttribute)GetAssemblyAttribute(typeof(AssemblyDescriptionAttribute));
                        if (t != null) _description = t.Description;
                        else _description = "";
                    }
                    return _description;
                }
            }

            //*********************************************************************
            /// <summary>get the assembly product name</summary>
            //*********************************************************************
            public static String ProductName
            {
                // This caches the value the same way, with the empty string when no attribute is
                // present.
                get
                {
                    if (_productName == null)
                    {
                        AssemblyProductAttribute t = (AssemblyProductAttribute)GetAssemblyAttribute(typeof(AssemblyProductAttribute));
                        if (t != null) _productName = t.Product;
                        else _productName = "";
                    }
                    return _productName;
                }
            }

            //*********************************************************************
            /// <summary>get the assembly company name</summary>
            //*********************************************************************
            public static String CompanyName
            {
                // This caches the value the same way, with the empty string when no attribute is
                // present.
                get
                {
                    if (_companyName == null)
                    {
                        AssemblyCompanyAttribute t = (AssemblyCompanyAttribute)GetAssemblyAttribute(typeof(AssemblyCompanyAttribute));
                        if (t != null) _companyName = t.Company;
                        else _companyName = "";
                    }
                    return _companyName;
                }
            }

            //*********************************************************************
            /// <summary>get the assembly copyright</summary>
            //*********************************************************************
            public static String Copyright
            {
                // This caches the value the same way, with the empty string when no attribute is
                // present.
                get
                {
                    if (_copyright == null)
                    {
                        AssemblyCopyrightAttribute t = (AssemblyCopyrightAttribute)GetAssemblyAttribute(typeof(AssemblyCopyrightAttribute));
                        if (t != null) _copyright = t.Copyright;
                        else _copyright = "";
                    }
                    return _copyright;
                }
            }

            //*********************************************************************
            /// <summary>get the assembly trademark</summary>
            //*********************************************************************
            public static String Trademark
            {
                // This caches the value the same way, with the empty string when no attribute is
                // present.
                get
                {
                    if (_trademark == null)
                    {
                        AssemblyTrademarkAttribute t = (AssemblyTrademarkAttribute)GetAssemblyAttribute(typeof(AssemblyTrademarkAttribute));
                        if (t != null) _trademark = t.Trademark;
                        else _trademark = "";
                    }
                    return _trademark;
                }
            }

            //*********************************************************************
            /// <summary>get the assembly version</summary>
            //*********************************************************************
            public static Version Version { get { return _assembly.GetName().Version; } }

            //*********************************************************************
            /// <summary>get the process working set</summary>
            //*********************************************************************
            public static Int64 WorkingSet { get { return Environment.WorkingSet; } }

            //*********************************************************************
            /// <summary>get the current stack trace</summary>
            //*********************************************************************
            public static string StackTrace { get { return Environment.StackTrace; } }

            #endregion

            #region Methods
            //*********************************************************************
            //  GetAssemblyAttribute
            //
            //*********************************************************************
            //
            // summary>
            // request an assembly attribute
            //*********************************************************************
            private static Object GetAssemblyAttribute(Type attributeType)
            {
                // The inherit flag is ignored for assemblies; only the first match is used if
                // several are present.
                Object[] attributes = _assembly.GetCustomAttributes(attributeType, true);
                // A missing attribute gives null rather than an exception; each caller turns that
                // into an empty string.
                if (attributes.Length == 0) return null;
                return attributes[0];
            }

            //*********************************************************************
            /// <summary>get the assembly directory path</summary>
            //*********************************************************************
            public static string DirectoryPath { get { return Path.GetDirectoryName(_assembly.Location); } }

            //*********************************************************************
            /// <summary>get the assemblies loaded in the current domain</summary>
            //*********************************************************************
            public static ReadOnlyCollection<Assembly> LoadedAssemblies
            {
                // A new snapshot is made on each read, so assemblies loaded later show up only on
                // the next call.
                get
                {
                    var assemblies = new Collection<Assembly>();
                    var domainAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                    for (int i = 0; i < domainAssemblies.Length; i++)
                    {
                        assemblies.Add(domainAssemblies[i]);
                    }
                    // Wrapping the list stops callers from changing it through this collection,
                    // though they can still use the Assembly objects inside.
                    return new ReadOnlyCollection<Assembly>(assemblies);
                }
            }

            //*********************************************************************
            /// <summary>the assembly being described</summary>
            //*********************************************************************
            private static Assembly _assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            /// <summary>
            /// Null means not read yet; the getters above rely on this to tell an uncached value
            /// from an empty attribute.
            /// </summary>
            private static String _description = null;
            private static String _title = null;
            private static String _productName = null;
            private static String _companyName = null;
            private static String _trademark = null;
            private static String _copyright = null;

            #endregion
        }
    }
}
