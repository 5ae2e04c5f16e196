using UnityEngine;

public class BobbingScript : MonoBehaviour
{
    public float height;

    [Range(1f, 4f)]
    public float speed;

    float counter;
    float movementSign;
    float prevVal, curVal;

    bool isBobbing;
    // Update is called once per frame
    void Update()
    {

        if (isBobbing)
        {

            counter += speed * 90f * Time.deltaTime;
            counter = Mathf.Repeat(counter, 180f);

            curVal = Mathf.Sin(counter * Mathf.Deg2Rad);

            movementSign = Mathf.Sign(curVal - prevVal);
            prevVal = curVal;

            transform.Translate(0, movementSign * height * Time.deltaTime, 0);
        }
    }

    public void bob(bool flag)
    {
        isBobbing = flag;
    }

    void OnDrawGizmos()
    {
        // Display a red sphere at the world origin as a gizmo.
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(Vector3.zero, 0.5f);
    }
}
