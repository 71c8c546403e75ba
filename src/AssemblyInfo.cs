[assembly: System.Reflection.AssemblyVersion("2.50.0.3")]
[assembly: System.Reflection.AssemblyCompany("Branovik")]
[assembly: System.Reflection.AssemblyCopyright("Copyright © 2018")]
[assembly: System.Reflection.AssemblyFileVersion("2.50.0.3")]
