/*
 * Plays a short lunge. PlayAnim starts a move of xDistance along local x and back, and Update
 * steps animVel units per frame, not scaled by time.
 */
using UnityEngine;

public class AnimAtk : MonoBehaviour
{
    public float animVel;
    public float xDistance;

    float gotoX;
    bool onAnim;
    bool onBack;

    // Start is called before the first frame update
    void Start()
    {
        // The target is fixed from the starting position, so every lunge returns to the same
        // start; for example, x 2 with xDistance 1.5 gives a forward target of 3.5.
        gotoX = transform.localPosition.x + xDistance;
    }

    // Update is called once per frame
    void Update()
    {
        if (onAnim)
        {
            if(onBack)
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector2(gotoX - xDistance, transform.localPosition.y), animVel);
            else    
                transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector2(gotoX, transform.localPosition.y), animVel);

            // Exact equality holds because MoveTowards lands on the target once it is within one
            // step. Reaching the start again while returning ends the animation.
            if(transform.localPosition.x == gotoX) {
                onBack = true;
            } else if(onBack && transform.localPosition.x == gotoX - xDistance) {
                onBack = false;
            onAnim = false;
            }
        }
    }

    /// <summary>
    /// Calling this mid-lunge changes nothing, and the current lunge simply continues.
    /// </summary>
    public void PlayAnim() {
        onAnim = true;
    }
}
