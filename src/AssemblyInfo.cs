[assembly: System.Reflection.AssemblyVersion((string)("2.50.0.3"))]
[assembly: System.Reflection.AssemblyCompany((string)("Branovik"))]
[assembly: System.Reflection.AssemblyCopyright((string)("Copyright © 2018"))]
[assembly: System.Reflection.AssemblyFileVersion((string)("2.50.0.3"))]
