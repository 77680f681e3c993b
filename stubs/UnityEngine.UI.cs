// Stand-in for Unity's UI module: the scripts only name its namespace, which resolves when it is
// declared inside the same compilation.
namespace UnityEngine.UI
{
}
