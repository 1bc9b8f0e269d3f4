// Stand-in: third-party namespaces that the game names only in `using` lines (DOTween, the
// engine's UI module, a Spine module); they hold no type the game uses. An empty namespace is
// seen only inside its own assembly, so src/Game.csproj compiles this file with the game.
namespace DG.Tweening { }
namespace Spine.Unity.Modules { }
namespace UnityEngine.UI { }
