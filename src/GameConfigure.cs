// Several first-commit files (the shop's and the score screen's) open the namespace GameConfigure
// with `using`, though they use none of its types; C# needs a type in a namespace for it to exist,
// so this empty marker holds it.
namespace GameConfigure {
	internal static class GameConfigureNamespace {
	}
}
