/*
 * Turns one-finger drags on the left 80% of the screen into yaw and pitch of this transform,
 * applied relative to its starting local rotation. Update does nothing while GamePlayController
 * reports the game over or paused. Otherwise it takes the first qualifying touch and scales its
 * offset from a smoothed previous point by the saved "sens" sensitivity and frame time. It then
 * wraps and clamps the angles and rebuilds the rotation. Stun adds a pitch offset that fades each
 * frame.
 */
using UnityEngine;

public class MouseLooking : MonoBehaviour
{
    public float sensitivityX = 1F;
    public float sensitivityY = 1F;

    public float minimumX = -360;
    public float maximumX = 360;

    public float minimumY = -60;
    public float maximumY = 60;

    public float delayMouse = 1F;

    float rotationX = 0F;
    float rotationY = 0F;

    float rotationXtemp = 0F;
    float rotationYtemp = 0F;

    Quaternion originalRotation;

    float stunY;

    Vector2 controllerPositionTemp;
    Vector2 controllerPositionNext;
    public Texture2D tex;

    Rect bounds;
    private int width;
    GamePlayController gpc;

    void Awake()
    {
        bounds = new Rect(0, 0, Screen.width / 6, Screen.height);
        if (!PlayerPrefs.HasKey("sens")) {
            // Default sensitivity, written once; Start copies it into both axes.
            PlayerPrefs.SetFloat("sens", 0.4f);
        }
        Debug.Log("Mouse looking called");
    }

    void Start()
    {
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;
        originalRotation = transform.localRotation;

        print("Sensy" + PlayerPrefs.GetFloat("sens"));
        sensitivityX = PlayerPrefs.GetFloat("sens");
        sensitivityY = PlayerPrefs.GetFloat("sens");
        gpc = (GamePlayController)FindObjectOfType(typeof(GamePlayController));
    }

    void Update()
    {
        if (GamePlayController.isOver || gpc.getPauseStatus())
        {
            return;
        }
        // Y always follows X, so a separate sensitivityY value never lasts.
        sensitivityY = sensitivityX;
        // Closes 1/20 of the remaining gap each frame; after Stun(10) it falls to 9.5, then 9.025,
        // which makes the decay depend on frame rate.
        stunY += (0 - stunY) / 20;
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Only touches left of 80% of the width steer, and the break means only the first such
            // touch counts.
            if (Input.GetTouch(i).position.x < Screen.width * 0.8f)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // Screen y is flipped here, so the minus sign below turns an upward drag into
                    // a positive rotationY.
                    controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
                    controllerPositionTemp = controllerPositionNext;
                }
                else
                {
                    controllerPositionNext = new Vector2(Input.GetTouch(i).position.x, Screen.height - Input.GetTouch(i).position.y);
                    Vector2 distanceFromMe = (controllerPositionNext - controllerPositionTemp);
                    // For example, with a sensitivity of 0.4, a 100 px offset and a frame time of
                    // 0.02 s, this adds 0.8°. The reference point then moves halfway toward the
                    // finger, so a finger that stops keeps turning the view by shrinking steps (50
                    // px, then 25 px).
                    rotationX = rotationXtemp + distanceFromMe.x * sensitivityX * Time.deltaTime;
                    rotationY = rotationYtemp + (-distanceFromMe.y) * sensitivityY * Time.deltaTime;
                    controllerPositionTemp = Vector2.Lerp(controllerPositionTemp, controllerPositionNext, 0.5f);
                }
                break;
            }
        }
        // A full turn resets the angle to 0, which gives the same heading, and the stored value
        // resets with it.
        if (rotationX >= 360)
        {
            rotationX = 0;
            rotationXtemp = 0f;
        }
        if (rotationX <= -360)
        {
            rotationX = 0;
            rotationXtemp = 0f;
        }
        // With the default limits of ±360 the X clamp has no effect, while pitch is held to ±60°.
        rotationX = ClampAngle(rotationX, minimumX, maximumX);

        rotationY = ClampAngle(rotationY, minimumY, maximumY);

        Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
        Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);

        // Yaw about up is applied before pitch about left, both after the starting rotation, so
        // pitch turns about the already-yawed axis.
        transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        rotationXtemp = rotationX;
        rotationYtemp = rotationY;
    }

    /// <summary>
    /// The offset is added outside the pitch clamp, so it can push the view past minimumY or
    /// maximumY until it fades.
    /// </summary>
    void Stun(float val)
    {
        stunY = val;
    }

    /// <summary>
    /// Wraps the angle by at most one turn and then clamps it; for example, 400 becomes 40 and
    /// stays there with limits of ±60, while -70 clamps to -60.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
