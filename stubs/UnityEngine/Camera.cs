// Stand-in for Unity's Camera: Camera.main and the orthographic and perspective projections (no rendering).
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public Color backgroundColor { get; set; }
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => World.GameObjects().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // Half extents of the view at distance 1 (perspective) or at any distance (orthographic).
        Vector2 HalfView => orthographic ? new Vector2(orthographicSize * aspect, orthographicSize)
            : new Vector2(Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2) * aspect, Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2));

        /// <summary>
        /// Screen coordinates here always span the full Screen.width and Screen.height, whereas
        /// Unity maps them through the camera's viewport rect (pixelRect), so a camera drawing into
        /// part of the screen converts differently there.
        /// </summary>
        Vector2 Ndc(Vector3 s) => new Vector2(s.x / Screen.width * 2 - 1, s.y / Screen.height * 2 - 1);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector2 n = Ndc(position), h = HalfView;
            Vector3 local = orthographic ? new Vector3(n.x * h.x, n.y * h.y, position.z) : new Vector3(n.x * h.x, n.y * h.y, 1) * position.z;
            return transform.position + transform.rotation * local;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 n = Ndc(position), h = HalfView;
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
            Vector3 dir = transform.rotation * new Vector3(n.x * h.x, n.y * h.y, 1);
            return new Ray(transform.position + dir * nearClipPlane, dir.normalized);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 h = HalfView;
            float d = orthographic ? 1 : local.z;
            return new Vector3((local.x / d / h.x + 1) / 2 * Screen.width, (local.y / d / h.y + 1) / 2 * Screen.height, local.z);
        }
    }
}
