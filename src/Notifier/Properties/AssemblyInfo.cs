using System.Reflection;
using Notifier;

[assembly: AssemblyVersion(ApplicationVersion.Version)]
