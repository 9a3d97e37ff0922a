using UnityEngine;

/// <summary>
/// The object's mark on the map, ready as soon as the component is added; drawing it is the
/// renderer's part.
/// </summary>
public class IndicateObjOnMap : MonoBehaviour
{
    public class MapMark
    {
        public Color color;

        public void SetColor(Color color)
        {
            this.color = color;
        }
    }

    public MapMark Mark { get; private set; }

    void Awake()
    {
        Mark = new MapMark();
    }
}
