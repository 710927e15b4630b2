using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws a polyline by stretching one image per segment between consecutive points.
/// </summary>
public class SimpleUILine : MonoBehaviour {
    public Color color;      //The color for the Line
    public float width;            //The width on pixels for the Line
    public Image imagePrefab;   //The Line prefab, generic square with an Image component. Ex: White 1x1 pixel square.
    private Image[] images = new Image[0]; //Array of images generated for the line

    private Vector2[] points;   //Extremes for the line segments

    /// <summary>
    /// Old segments are destroyed before rebuilding, so the line always has points.Length - 1
    /// images.
    /// </summary>
    public void SetPoints(Vector2[] _points) {
        if (images.Length > 0) {
            for (int i = 0; i < images.Length; i++) {
                Destroy(images[i].gameObject);
            }
        }

        points = _points;

        // Needs at least one point; an empty array gives a size of -1 and throws.
        images = new Image[points.Length - 1];

        for (int i = 0; i < images.Length; i++) {
            // Segments are parented to this object's parent, so points are in that parent's
            // anchored space.
            images[i] = Instantiate(imagePrefab, this.transform.parent);
            images[i].color = this.color;
        }

        Draw();
    }

    void Draw() {

        if (images.Length > 0) {

            for (int index = 1; index < points.Length; index++) {

                Vector2 prev = points[index - 1];
                Vector2 next = points[index];
                Vector2 difference = next - prev;

                //Set image in right dimensions and place it
                images[index - 1].rectTransform.sizeDelta = new Vector2(difference.magnitude, width);
                // Pivot on the left edge makes rotation turn about the segment start at prev.
                images[index - 1].rectTransform.pivot = new Vector2(0, 0.5f);
                // Segment angle in degrees; from (0,0) to (10,10) gives 45.
                float angle = Mathf.Atan2(
                    difference.y,
                    difference.x
                ) * 180 / Mathf.PI;
                images[index - 1].rectTransform.rotation = Quaternion.Euler(0, 0, angle);
                images[index - 1].rectTransform.anchoredPosition = new Vector3(
                    prev.x,
                    prev.y,
                    0
                );
            }
        }
    }
}
