/*
 * A parameterless callback type that returns nothing, visible only inside this assembly.
 */
namespace AppodealAds.Unity.iOS
{
	internal delegate void AppodealNativeDelegate();
}
