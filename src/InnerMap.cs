using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Minimap Innerbound object - masked by the minimap UI
/// </summary>
[RequireComponent(typeof(Image))]
[AddComponentMenu("MiniMap/Inner map")]
public class InnerMap : MonoBehaviour
{
    private RectTransform _innerMapRect;
    public RectTransform InnerMapRect
    {
        get
        {
            // Fetched once and cached on first access.
            if (!_innerMapRect)
            {
                _innerMapRect = gameObject.GetComponent<RectTransform>();
            }
            return _innerMapRect;
        }

    }

    /// <summary>
    /// Gets the radius of the minimap's masked bound (across the x and y axis)
    /// </summary>
    /// <returns>The minimap's radius</returns>
    public float getMapRadius()
    {
        // Corner 0 is the bottom-left in local space. The radius is the smaller half-extent, e.g.
        // a 200x100 centred rect gives corner (-100, -50) and radius 50.
        Vector3[] corners = new Vector3[4];
        InnerMapRect.GetLocalCorners(corners);

        float radius;

        if (Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y))
        {
            radius = Mathf.Abs(corners[0].x);
        }
        else
        {
            radius = Mathf.Abs(corners[0].y);
        }

        return radius;

    }

}
