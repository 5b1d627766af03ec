// Stand-in for namespaces of Unity and its Standard Assets that files import without using anything
// from them (UnityEngine.UI, UnityStandardAssets.ImageEffects). An empty namespace exists only in the
// compilation that declares it, so the game's project compiles this file itself.
namespace UnityEngine.UI
{
}

namespace UnityStandardAssets.ImageEffects
{
}
