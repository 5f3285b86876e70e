/*
 * Builds a quadratic Bezier arc from startPos to targetPos, with a control point above the
 * midpoint between this object and the target, and rebuilds it when the target moves. Start
 * resolves both ends from the start and target transforms when they are set, and Update keeps them
 * current. ShowPreview and HidePreview place or park the spheres that Update moves along the
 * curve.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour
{
    public Transform start;
    public Vector3 startPos;

    public Transform target;
    public Vector3 targetPos;

    public int SpheresCount = 0;

    Vector3 targetLastPosition;

    Vector3 center;
    public Bezier3 curve;

    float timer;

    ///////////////////////////////////////////////////////////////////////////
    // Preview spheres
    ///////////////////////////////////////////////////////////////////////////

    bool isPreviewEnabled;
    public GameObject spherePrefab;
    public bool displayPreview;
    GameObject[] spheres;

    ///////////////////////////////////////////////////////////////////////////
    // Unity events
    ///////////////////////////////////////////////////////////////////////////

    void Start()
    {
        // From level index 5 on, the inspector's sphere count is replaced by 40.
        if (Application.loadedLevel >= 5)
            SpheresCount = 40;

        //Initial values
        if (start != null)
        {
            startPos = start.position;
        }
        else if (startPos == Vector3.zero)
        {
            // startPos is taken from this object only when no start transform is set and startPos
            // was left at zero.
            startPos = transform.position;
        }
        if(target != null)
        {
            targetPos = target.position;
        }

        changeBezier();

        if (displayPreview == false)
        {
            // The preview stays off even when displayPreview creates the spheres; only ShowPreview
            // turns it on.
            isPreviewEnabled = false;
        }
        else
        {
            // Create spheres
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; ++i)
            {
                spheres[i] = Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity) as GameObject;
            }
        }

        if(target != null)
        {
            targetLastPosition = target.position;
        }
        else
        {
            targetLastPosition = targetPos;
        }
    }

    void Update()
    {
        //Update target position
        if (target != null)
        {
            targetPos = target.position;
        }

        //Update start position
        if (start != null)
        {
            // A moved start only updates startPos. The curve picks it up at the next rebuild, and
            // only a target move triggers one.
            if (start.position != startPos)
            {
                startPos = start.position;
            }
        }

        //Update curve
        if (targetPos != targetLastPosition)
        {
            // targetLastPosition is refreshed only while the preview is on, so with the preview
            // off the curve is rebuilt every frame once the target has moved.
            changeBezier();
        }

        //Preview display
        if (isPreviewEnabled)
        {
            //If position of the spheres dosent change - equations will not be calculated
            if (targetPos != targetLastPosition)
            {
                for (int si = 0; si < spheres.Length; ++si)
                {
                    // si * 0.1 / (Length / 10) equals si / Length, so with 40 spheres t steps by
                    // 0.025 from 0 to 0.975 and no sphere sits on the target.
                    spheres[si].transform.position = curve.GetPoint(si * 0.1f / (spheres.Length / 10f));
                }
            }

            if (target != null)
            {
                targetLastPosition = target.position;
            }
            else
            {
                targetLastPosition = targetPos;
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////
    // Private methods
    ///////////////////////////////////////////////////////////////////////////

    void changeBezier()
    {
        Vector3 direction = targetPos - transform.position;
        // MoveTowards by half the distance gives the midpoint, measured from this object rather
        // than startPos, and the control point is raised by half the distance. Example: from
        // (0,0,0) to (10,0,0) the control point is (5,5,0).
        Vector3 center2 = Vector3.MoveTowards(transform.position, targetPos, direction.magnitude / 2);

        center = center2 + Vector3.up * direction.magnitude / 2;
        curve = new Bezier3(startPos, center, targetPos);
    }

    ///////////////////////////////////////////////////////////////////////////
    // Public methods
    ///////////////////////////////////////////////////////////////////////////

    public void ShowPreview()
    {
        if(spheres == null)
        {
            // Create spheres
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; ++i)
            {
                spheres[i] = Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity) as GameObject;
            }
        }
        // Laid on the curve at once, as Update moves them only when the target moves.
        for (int si = 0; si < spheres.Length; ++si)
        {
            spheres[si].transform.position = curve.GetPoint(si * 0.1f / (spheres.Length / 10f));
        }
        isPreviewEnabled = true;
    }

    public void HidePreview()
    {
        isPreviewEnabled = false;
        // Expects the spheres to exist, either from Start with displayPreview on or from an
        // earlier ShowPreview.
        for (int i = 0; i < spheres.Length; ++i)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
}

//Bezier Curve
/// <summary>
/// Quadratic Bezier with end points a and c and control point b.
/// </summary>
public class Bezier3 {
    public Vector3 a;
    public Vector3 b;
    public Vector3 c;

    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public virtual Vector3 GetPoint(float t)
    {
        // The weights (1-t)^2, 2t(1-t) and t^2 sum to 1. With a (0,0,0), b (5,5,0) and c (10,0,0),
        // t 0.5 gives (5,2.5,0), the peak, at half the control point's height.
        float tm = 1 - t;
        float p = (tm * tm);
        float q = 2 * t * tm;
        float r = (t * t);

        return new Vector3(
        a.x * p + b.x * q + c.x * r,
        a.y * p + b.y * q + c.y * r,
        a.z * p + b.z * q + c.z * r);
    }
}
