// Stand-in for the engine's Camera: only finding the main camera.
namespace UnityEngine
{
    /// <summary>
    /// A camera component.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// First enabled Camera on an active GameObject tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject l_gameObject in GameObject.All)
                {
                    Camera l_camera = l_gameObject.GetComponent<Camera>();
                    if (l_camera != null && l_camera.enabled && l_gameObject.activeInHierarchy && l_gameObject.CompareTag("MainCamera"))
                    {
                        return l_camera;
                    }
                }
                return null;
            }
        }
    }
}
