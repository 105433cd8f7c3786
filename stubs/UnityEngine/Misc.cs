// Stand-in for the Unity engine (not the engine): camera, textures, fonts, colliders, resources,
// and the SceneManagement and UI namespaces that src/ names. Nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Font : Object { }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size;
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets() { }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    if (go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>A plain orthographic projection: the camera's position is the screen's centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3((p.x / halfWidth + 1) * Screen.width / 2, (p.y / halfHeight + 1) * Screen.height / 2, p.z);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Named by src/ (OwnTrack's using); nothing of it is called.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.UI
{
    /// <summary>Held in a field by Shop; nothing of it is called.</summary>
    public class Selectable : Behaviour { }
}
