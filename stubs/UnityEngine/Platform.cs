// Stand-in for the Unity engine, not the engine: scene loading, which only remembers the scene
// asked for, and the Android bridge, which throws off Android as Unity's does.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int activeIndex;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            activeIndex = sceneBuildIndex;
        }
    }
}

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new PlatformNotSupportedException("AndroidJavaObject " + className + " needs Android");
        }

        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
