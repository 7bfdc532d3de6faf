using UnityEngine;

/// <summary>
/// Main MiniMap UI Map Icon Script for the Clock Hand and the Player Arrow
/// </summary>
[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour
{
    private RectTransform _arrowRect;
    public RectTransform ArrowRect
    {
        get
        {
            // Cached on first access. If the component is missing an error is logged and null is
            // returned.
            if (!_arrowRect)
            {
                _arrowRect = gameObject.GetComponent<RectTransform>();
                if (!_arrowRect)
                {
                    Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
                }
            }
            return _arrowRect;
        }

    }

    /// <summary>
    /// Rotates the arrow/clockhand in UI
    /// </summary>
    /// <param name="quat">A quaternion for the angle of rotation</param>
    public void rotate(Quaternion quat)
    {
        // Sets the world rotation, not the local one.
        ArrowRect.rotation = quat;
    }

}
