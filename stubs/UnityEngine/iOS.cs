// Stand-in for the Unity engine: the UnityEngine.iOS namespace, which src only imports.
namespace UnityEngine.iOS
{
	// The iOS device: nobody asks it anything here.
	public static class Device
	{
	}
}
