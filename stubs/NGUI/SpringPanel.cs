// Stand-in for the NGUI UI toolkit: a spring easing a scroll view's panel toward a target. No view
// here has one and nothing adds one, so it keeps only what the game sets when it stops one.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;
}
