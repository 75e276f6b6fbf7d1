/*
 * Small animations for a GameObject, switched on in the Inspector. Start reads the Image on the
 * same object and launches whichever are enabled: random Z rotation, scale up, scale down, scale
 * ping-pong and color ping-pong. Update spins the object every frame on the axis chosen by
 * rotationDirection. Public methods start and stop the color ping-pong, cross-fade the image
 * alpha, and run or reset a continuous Z spin, with the color and spin coroutines kept in fields
 * so they can be stopped. The scale coroutines all write localScale, so with more than one enabled
 * they overwrite each other each frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class all_GameObjectUtils : MonoBehaviour
{

    [Header("Rotation")]
    public bool randomZrotation;
    /// <summary>
    /// Update applies this every frame at rotationSpeed degrees per second. Backward spins about
    /// the up axis, Forward about down, Right about forward and Left about back.
    /// </summary>
    public RotationDirection rotationDirection = RotationDirection.Backward;
    public float rotationSpeed;


    [Header("ScaleUp")]
    public bool ScaleUp;
    public float scaleUpTime = 1f;
    public float scaleUpStartTime;
    public float scaleUpStartSize;
    public float scaleUpEndSize = 1f;

    [Header("ScaleDown")]
    public bool ScaleDown;
    public float scaleDownTime = 1f;
    public float scaleDownStartTime;
    public float scaleDownStartSize = 1f;
    public float scaleDownEndSize;

    [Header("PingPongSize")]
    public bool pingPongScale;
    public float endSize = 1f;
    public float time = 1f;
    public float startSize;

    [Header("PingPongColor")]
    public bool pingPongColor;
    public Color startColor = Color.white;
    public Color endColor = Color.red;
    public float colorLerpSpeed = 1f;
    public Image image;

    private bool rotateZ;
    IEnumerator rotateCoroutine;
    IEnumerator colorPingPongCoroutine;

    // Use this for initialization
    void Start()
    {
        // Overwrites any Image assigned in the Inspector; the color and cross-fade code needs an
        // Image on this object.
        image = this.GetComponent<Image>();

        //Randomize Z rotation
        if (randomZrotation)
            this.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        if (ScaleUp)
            StartCoroutine(ScaleUpIE());
        if (ScaleDown)
            StartCoroutine(ScaleDownIE());
        if (pingPongScale)
            StartCoroutine(ScalePingPongIE());
        if (pingPongColor)
            StartColorPingPong();
    }

    // Update is called once per frame
    void Update()
    {
        switch (rotationDirection)
        {
            case RotationDirection.Backward:
                this.transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
                break;
            case RotationDirection.Forward:
                this.transform.Rotate(Vector3.down * rotationSpeed * Time.deltaTime);
                break;
            case RotationDirection.Right:
                this.transform.Rotate(Vector3.forward * rotationSpeed * Time.deltaTime);
                break;
            case RotationDirection.Left:
                this.transform.Rotate(Vector3.back * rotationSpeed * Time.deltaTime);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After the delay, the scale each frame is elapsed seconds times scaleUpEndSize, and then it
    /// snaps to scaleUpEndSize. With scaleUpTime 1 and an end size of 2, half a second in gives 1.
    /// </summary>
    IEnumerator ScaleUpIE()
    {
        yield return new WaitForSeconds(scaleUpStartTime);
        this.transform.localScale = new Vector3(scaleUpStartSize, scaleUpStartSize, scaleUpStartSize);
        float timeCounter = scaleUpTime;

        while (timeCounter > 0)
        {
            this.transform.localScale = new Vector3(scaleUpEndSize * (scaleUpTime - timeCounter), scaleUpEndSize * (scaleUpTime - timeCounter), scaleUpEndSize * (scaleUpTime - timeCounter));
            timeCounter = timeCounter - Time.deltaTime;
            yield return null;
        }
        this.transform.localScale = new Vector3(scaleUpEndSize, scaleUpEndSize, scaleUpEndSize);
        yield return null;
    }

    IEnumerator ScaleDownIE()
    {
        yield return new WaitForSeconds(scaleDownStartTime);
        this.transform.localScale = new Vector3(scaleDownStartSize, scaleDownStartSize, scaleDownStartSize);
        float timeCounter = 0;

        while (timeCounter < scaleDownTime)
        {
            // Linear from start to end size: start 1, end 0, scaleDownTime 2 and 0.5 s elapsed
            // give 1 - 1 * 0.25 = 0.75.
            this.transform.localScale = new Vector3(scaleDownStartSize - ((scaleDownStartSize - scaleDownEndSize) * (timeCounter / scaleDownTime)), scaleDownStartSize - ((scaleDownStartSize - scaleDownEndSize) * (timeCounter / scaleDownTime)), scaleDownStartSize - ((scaleDownStartSize - scaleDownEndSize) * (timeCounter / scaleDownTime)));
            timeCounter += Time.deltaTime;
            yield return null;
        }
        this.transform.localScale = new Vector3(scaleDownEndSize, scaleDownEndSize, scaleDownEndSize);
        yield return null;
    }

    /// <summary>
    /// One cycle grows for time seconds, then shrinks, then starts a fresh copy of itself while
    /// pingPongScale is true. With time 1, endSize 2 and startSize 0.5, the second half goes 2 -
    /// 1.5 * elapsed down to 0.5.
    /// </summary>
    IEnumerator ScalePingPongIE()
    {
        float timeCounter = time;
        while (timeCounter > 0)
        {
            this.transform.localScale = new Vector3(endSize * (time - timeCounter), endSize * (time - timeCounter), endSize * (time - timeCounter));
            timeCounter = timeCounter - Time.deltaTime;
            yield return null;
        }
        this.transform.localScale = new Vector3(endSize, endSize, endSize);
        timeCounter = time;
        while (timeCounter > 0)
        {
            this.transform.localScale = new Vector3(endSize - (endSize - startSize) * (time - timeCounter), endSize - (endSize - startSize) * (time - timeCounter), endSize - (endSize - startSize) * (time - timeCounter));
            timeCounter = timeCounter - Time.deltaTime;
            yield return null;
        }
        this.transform.localScale = new Vector3(startSize, startSize, startSize);
        // Clearing pingPongScale stops the cycle only after the current one ends at startSize.
        if (pingPongScale)
            StartCoroutine(ScalePingPongIE());
        yield return null;
    }

    /// <summary>
    /// Start a ping-pong between the starting- and end color
    /// </summary>
    public void StartColorPingPong()
    {
        // Stored so StopColorPingPongRoutine can stop it; a second call replaces the reference
        // without stopping the earlier coroutine.
        colorPingPongCoroutine = PingPongColorIE();
        StartCoroutine(colorPingPongCoroutine);
    }

    /// <summary>
    /// Stop the ping-pong between the starting- and end color
    /// </summary>
    public void StopColorPingPong()
    {
        //Disables the boolean in the coroutine that does the ping-pong
        pingPongColor = false;
        //Changes to starting color when boolean has stopped
        StartCoroutine(StopColorPingPongRoutine());
    }

    /// <summary>
    /// Waits until the the boolean's been changed and then stops the ping-pong
    /// </summary>
    /// <returns>coroutine</returns>
    IEnumerator StopColorPingPongRoutine()
    {
        // Waiting until the frame ends gives the running loop a chance to see the cleared flag
        // before it is stopped; either way the image ends on startColor.
        yield return new WaitForEndOfFrame();
        if (colorPingPongCoroutine != null)
            StopCoroutine(colorPingPongCoroutine);
        image.color = startColor;
    }

    /// <summary>
    /// Changes from startColor to endColor back and forth
    /// </summary>
    /// <returns>coroutine</returns>
    IEnumerator PingPongColorIE()
    {
        // The flag is set here, so calling StartColorPingPong re-enables the loop even after
        // StopColorPingPong.
        pingPongColor = true;
        float startTime = 0f;

        while (pingPongColor)
        {
            // Mathf.PingPong(t, 1) rises from 0 to 1 and falls back. With colorLerpSpeed 1 the
            // image is endColor at 1 s and startColor again at 2 s; a speed of 2 halves those
            // times.
            startTime += Time.deltaTime;
            // PingPong returns a value of 0 to maxLength around the parameter t (startTime).
            image.color = Color.Lerp(startColor, endColor, Mathf.PingPong(startTime * colorLerpSpeed, 1));
            yield return null;
        }
        image.color = startColor;
        yield return null;
    }

    /// <summary>
    /// Default UI Image CrossFadeAlpha
    /// </summary>
    /// <param name="alpha">end alpha of the image</param>
    /// <param name="time">crossfade te time of the image</param>
    public void CrossFadeAlphaInImage(float alpha, float time)
    {
        StartCoroutine(CrossFadeAlphaInImageIE(alpha, time));
    }

    /// <summary>
    /// CorotineIE for CrossFadeAlphaInImage() function
    /// </summary>
    /// <param name="alpha">end alpha of the image</param>
    /// <param name="time">crossfade te time of the image</param>
    IEnumerator CrossFadeAlphaInImageIE(float alpha, float time)
    {
        // Graphic.CrossFadeAlpha runs the tween itself, in scaled time since ignoreTimeScale is
        // false; the wait only keeps this coroutine alive for that duration.
        image.CrossFadeAlpha(alpha, time, false);
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Rotates the image with given speed
    /// </summary>
    /// <param name="speed">speed of the rotation</param>
    public void RotateImageInZ(float speed)
    {
        rotateZ = true;
        rotateCoroutine = RotateImageInZIE(speed);
        StartCoroutine(rotateCoroutine);
    }

    /// <summary>
    /// Turns about the back axis by speed times Time.deltaTime degrees after each
    /// WaitForFixedUpdate, until ResetRotateImage clears rotateZ.
    /// </summary>
    IEnumerator RotateImageInZIE(float speed)
    {
        while (rotateZ)
        {
            this.transform.Rotate(Vector3.back * speed * Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }

    public void ResetRotateImage()
    {
        rotateZ = false;
        if (rotateCoroutine != null)
            StopCoroutine(rotateCoroutine);
        // Sets the rotation to identity, which also discards any random Z angle set in Start and
        // any rotation added by Update.
        this.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}
