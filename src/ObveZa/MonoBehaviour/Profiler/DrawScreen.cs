/*
 * Declares an internal delegate that takes no arguments and returns a string.
 */
namespace ObveZa.MonoBehaviour.Profiler {
	internal delegate string DrawScreen();
}
