// Stand-in for Unity's engine (UnityEngine), which can't be had outside Unity: just the members
// that the plug-in and its example call, so that their code builds and runs as a console program.
namespace UnityEngine
{
    /// <summary>
    /// Base of everything in a scene.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// Unity keeps the object across scene loads; this stand-in has no scenes to unload.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }

    /// <summary>
    /// A part attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
    }

    /// <summary>
    /// Base of script components.
    /// </summary>
    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// A named object of the scene that components are attached to.
    /// </summary>
    public class GameObject : Object
    {
        /// <summary>
        /// Creates an object with the given name; the stand-in has no scene to show it in.
        /// </summary>
        public GameObject(string name)
        {
        }

        /// <summary>
        /// Creates a component of type T attached to this object and returns it.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            return new T();
        }
    }
}
