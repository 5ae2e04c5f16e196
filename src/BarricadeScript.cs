/*
 * Splits a barricade into pieces that fly off one at a time as a health percentage falls, and can
 * put them all back. BarricadeScript.breakPiece maps the percentage to a single piece index and
 * asks that BarricadePiece to throw itself. Each piece saves its local pose in Awake, turns into a
 * non-kinematic rigidbody with a random push, and deactivates itself one second later.
 * resetBarrier puts every piece back in its saved pose and reactivates it.
 */
using UnityEngine;

public class BarricadePiece : MonoBehaviour
{
    private const float RECYCLE_TIME = 1f;
    /// <summary>
    /// Set by throwPiece and cleared only by reset; recycle leaves it true, so a recycled piece
    /// cannot be thrown again until reset runs.
    /// </summary>
    bool isAnimating;

    Vector3 StartingPosition;
    Vector3 StartingRotation;
    
    public bool Animating {
        get { return isAnimating; }
    }

	void Awake () {	
        StartingPosition = transform.localPosition;
        StartingRotation = transform.localEulerAngles;
	}
	
	public void reset() {
        // Cancels a pending recycle, so a reset less than a second after a throw does not get
        // undone when the timer fires.
        CancelInvoke("recycle");
        rigidbody.isKinematic = true;
        transform.localPosition = StartingPosition;
        transform.localEulerAngles = StartingRotation;
        isAnimating = false;
        gameObject.SetActive(true);
	}
	
	public void throwPiece() {
        isAnimating = true;
        rigidbody.isKinematic = false;
        // The integer overload of Random.Range excludes its maximum, so x and y come out between
        // -200 and 180, and z between 100 and 180.
        float xForce = Random.Range(-10, 10) * 20;
        float yForce = Random.Range(-10, 10) * 20;
        float zForce = Random.Range(5, 10) * 20;
        Vector3 force  =   new Vector3(xForce, yForce, zForce);
        rigidbody.AddForce(force);

        Invoke("recycle", RECYCLE_TIME);
	}

    public void recycle()
    {
        rigidbody.isKinematic = true;
        gameObject.SetActive(false);
    }
	
}

public class BarricadeScript : MonoBehaviour
{
    public BarricadePiece[] pieces;

    void Awake()
    {
    }

    /// <summary>
    /// Only the band the value falls in matters: 0.5 throws piece 1, 0.1 throws piece 3, zero or
    /// below throws piece 4, and 0.8 or more throws nothing. This needs at least five pieces.
    /// </summary>
    public void breakPiece(float percentage)
    {
        if (percentage <= 0f)
        {
            disablePiece(4);
            return;
        }
        if (percentage < 0.2f)
        {
            disablePiece(3);
            return;
        }
        if (percentage < 0.4f)
        {
            disablePiece(2);
            return;
        }
        if (percentage < 0.6f)
        {
            disablePiece(1);
            return;
        }
        if (percentage < 0.8f)
        {
            disablePiece(0);
            return;
        }
    }

    void disablePiece(int id)
    {
        // Repeated calls for the same band do not re-throw a piece that is already flying.
        if (!pieces[id].Animating)
        {
            pieces[id].throwPiece();
        }
    }

    public void resetBarrier()
    {
        for (int i = 0; i < pieces.Length; i++)
        {
            pieces[i].reset();
        }
    }
}
