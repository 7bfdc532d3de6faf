using UnityEngine;

/// <summary>
/// Provides the RectTransform of the MiniMap marker group
/// </summary>
[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
    private RectTransform _rectTransform;

    public RectTransform MarkerGroupRect
    {
        get
        {
            // Cached on first access. RequireComponent ensures a RectTransform is present.
            if (!_rectTransform)
            {
                _rectTransform = gameObject.GetComponent<RectTransform>();
            }
            return _rectTransform;
        }

    }
}
