// Stand-in for the game engine (UnityEngine): an orthographic camera. It sees orthographicSize
// world units above and below its centre (1 unless a view sets it) and the screen's aspect across.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float orthographicSize = 1f;

        /// <summary>
        /// The world point at a screen point (pixels from the bottom left) and z world units in
        /// front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * Screen.width / Screen.height;
            var local = new Vector3(
                (position.x / Screen.width * 2f - 1f) * halfWidth,
                (position.y / Screen.height * 2f - 1f) * halfHeight,
                position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
