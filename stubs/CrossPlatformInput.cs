// Stand-in for Unity Standard Assets' CrossPlatformInput (not served by any registry): the virtual
// joystick axes read the engine stand-in's Input axes.
namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxisRaw(string name) => UnityEngine.Input.GetAxisRaw(name);
    }
}
