using UnityEngine;
 
[ExecuteInEditMode()]
public class BezierScript : MonoBehaviour
{
    // Begining of the Line
    public GameObject start;
    // Middle of the Line
    public GameObject middle;
    // End of the Line
    public GameObject end;
    // Color of the Line
    public Color color;
    // Width of the Line
    public float width = 0.2f;
    // Number of Points on the Line
    public int numberOfPoints = 20;
    // Line Renderer used so we can see the curve
    private LineRenderer lineRenderer;

    void Start()
    {
        // Add the Line Renderer so we can visualize, if we didn't have it
        lineRenderer = GetComponent<LineRenderer>();
        if (null == lineRenderer)
        {
            gameObject.AddComponent<LineRenderer>();
        }

        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.useWorldSpace = true;
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
    }

    void Update()
    {
        lineRenderer.SetColors(color, color);
        lineRenderer.SetWidth(width, width);

        // Setting the vertex count which is the same as the number of points in our line
        if (numberOfPoints > 0)
        {
            lineRenderer.SetVertexCount(numberOfPoints);
        }

        // Get the position of all three points
        Vector3 pA = start.transform.position;
        Vector3 pB = middle.transform.position;
        Vector3 pC = end.transform.position;
        float t = 0f;
        // Position it'self
        Vector3 pPos = Vector3.zero;

        // Loop through the number of points and setup the Bezier curve
        for (int i = 0; i < numberOfPoints; i++)
        {
            // get the t between 0 and 1
            t = i / (numberOfPoints - 1.0f);
            pPos = (1.0f - t) * (1.0f - t) * pA + 2.0f * (1.0f - t) * t * pB + t * t * pC;
            lineRenderer.SetPosition(i, pPos);
        }
    }
}
