/*
 * Drives the camera's height after other updates each frame. While playing, it follows the player
 * with an eased lead offset from LevelState. After the game ends, it sinks toward a floor that
 * tracks the lava. It is kept so the leading player stays in view, and it can slide down for the
 * end screen. Only y moves: x and z stay at their start values, and a shake offset is added on
 * top.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
    Vector3 startPosition;

    float startY;
    float endY;

    float actualBottom;
    float actualBottomSpeed;

    bool ended;

    float maxVelocityFactor = 4;

    float currentVelocityOffset;
    float currentVelocityOffsetVelocity;

	void Start () 
	{
	    // The floor starts at the camera's first height, so during play the camera never goes
	    // below where it began.
	    this.actualBottom = this.startY = transform.position.y;

        this.startPosition = this.transform.position;
        // Y is zeroed so that destPosition alone sets the camera's height.
        this.startPosition.y = 0;
	}

	void LateUpdate () 
	{
        float position = LevelState.Instance.GetPlayerPositionCenter();
        float targetOffset = LevelState.Instance.CameraFocusRange(position);

        if (LevelState.Instance.State != GameState.Started)
        {
            targetOffset = 0;//This only runs up when the game is "playing"
        }

        // Easing the lead over about 0.8 seconds keeps focus changes from snapping. Outside play
        // the target is zero, so the lead eases back out.
        this.currentVelocityOffset = Mathf.SmoothDamp(this.currentVelocityOffset, targetOffset, 
            ref this.currentVelocityOffsetVelocity, 0.8f);
        //////////////////////////////////// how much is the offset between the ninja and the camera

        if (LevelState.Instance.State == GameState.Ended)
        {
            if (!this.ended)
            {
                // On the first ended frame the floor jumps to the last in-play camera height. It
                // then eases toward the start height plus the lava height, so the view does not
                // snap.
                this.ended = true;
                this.actualBottom = this.endY;
            }

            float bottom = startY + LevelState.Instance.LavaHeight;
            this.actualBottom = Mathf.SmoothDamp(this.actualBottom, bottom, ref this.actualBottomSpeed, 0.5f);
        }
        else
            this.endY = this.transform.position.y;

        // The lead is limited to three quarters of the half-height, so ±7.5 with an orthographic
        // size of 10. The result is then raised to at least the floor.
        float destPosition = Mathf.Max(position + Mathf.Clamp(this.currentVelocityOffset, -this.camera.orthographicSize * 0.75f,
            this.camera.orthographicSize * 0.75f), this.actualBottom);

        // orthographicSize is the half-height, so with the leader at 50 and size 10 the camera
        // centre stays at or above 40. This keeps the leader inside the top edge.
        float limiter = LevelState.Instance.LeadingPlayerHeight() - this.camera.orthographicSize;

        if (destPosition < limiter)
        {
            destPosition = limiter;
        }

        ////////////////////// this little trick below is the end screen animation
        if (LevelState.Instance.OutTransition > 0)
        {
            // At an OutTransition of 1 the camera drops by one full screen height.
            destPosition -= LevelState.Instance.OutTransition * this.camera.orthographicSize * 2;
        }
        
        this.transform.position = this.startPosition + Vector3.up * destPosition + ShakeManager.ShakeAmount;
	}

    void OnDrawGizmos()
    {
        // Marks the camera's height with a red line from x -10 to 10.
        Debug.DrawLine(Vector3.right * 10 + transform.position.y * Vector3.up, Vector3.left * 10 + Vector3.up * transform.position.y, Color.red);
    }
}
