using System.Runtime.CompilerServices;

// 测试通过程序自己的内部成员（Resources、Settings 等）检查各项功能
[assembly: InternalsVisibleTo("Tests")]
