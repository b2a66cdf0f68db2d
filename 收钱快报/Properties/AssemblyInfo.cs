using System.Runtime.CompilerServices;

// 测试通过程序自己的内部成员（Resources、Settings 等）检查各项功能
[assembly: InternalsVisibleTo("Tests")]

// 程序版本：标题、登录与检查更新都用它（软件运行.版本号）
[assembly: System.Reflection.AssemblyVersion(收钱快报.软件运行.版本号)]
[assembly: System.Reflection.AssemblyFileVersion(收钱快报.软件运行.版本号)]
