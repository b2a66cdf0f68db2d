// 替身：代替 Windows UI 自动化的 UIAutomationTypes.dll（这里的桌面上没有可自动化的东西）。
// 程序按 UIAutomationTypes, Version=4.0.0.0 引用它；Mono 没有这个程序集，就从程序所在文件夹加载这个替身。
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("UIAutomationTypes（替身）")]
[assembly: AssemblyDescription("Windows UI 自动化的替身：桌面上没有可自动化的东西")]
[assembly: AssemblyVersion("4.0.0.0")]
[assembly: AssemblyFileVersion("4.0.0.0")]
// 自动化元素、条件、模式在 UIAutomationClient 里，它要用这里的内部构造函数创建标识
[assembly: InternalsVisibleTo("UIAutomationClient")]
