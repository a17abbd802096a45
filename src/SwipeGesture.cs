/*
 * Turns raw touches into TouchInfo reports and four-way swipe events. Each frame, Update passes
 * every active touch to HandleTouch. HandleTouch updates the start, current and last positions,
 * asks Process for a direction on Moved and Ended, and raises OnTouch; Process raises OnSwipe
 * itself. All fingers share one set of position and timing fields. Instance finds or creates the
 * component, but does not create one once the application is quitting.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public delegate void OnTouchHandler(TouchInfo touchInfo);
public delegate void OnSwipeHandler(SwipeDirection direction);

public class TouchInfo
{
    public int touchFingerId;
    public Vector3 touchPosition;
    public TouchPhase touchPhase;
    public Vector2 deltaPosition;
    public GameObject selectedGameObject;
    public float gestureTime;
    public float gestureDistance;
    public SwipeDirection direction;
}

public class SwipeGesture : MonoBehaviour
{
    public event OnSwipeHandler OnSwipe;
    public event OnTouchHandler OnTouch;

    private EventSystem eventSystem;
    private GameObject lastPressedGO;
    public LayerMask UILayers;
    public bool captureEventsOnUI;
    public float maxSwipeTime = 99;
    public float minSwipeDist;
    private Vector3 fingerStartPos = Vector3.zero;
    private Vector3 fingerLastPos = Vector3.zero;
    private Vector3 fingerTouchPos = Vector3.zero;
	private Vector2 direction;
    public float gestureDist;
    private float fingerStartTime = 0;
    private bool isSwipe = false;
    private float resScale;

    private static SwipeGesture instance;
    /// <summary>
    /// Set on quit, so Instance stops creating a new object during teardown and returns whatever is
    /// stored, which may be null.
    /// </summary>
    private static bool isShuttingDown = false;

    /// <summary>
    /// Converts the screen start point through the main camera. The point is zeroed after Ended or
    /// Canceled, so it only means something while a touch is in progress.
    /// </summary>
    public Vector3 FingerStartPos
    {
        get
        {
            return Camera.main.ScreenToWorldPoint(fingerStartPos);
        }
    }

    public static SwipeGesture Instance
    {
        get
        {
            if (instance == null)
            {
                if (isShuttingDown == false)
                {
                    // first try to find existing object
                    instance = FindObjectOfType(typeof(SwipeGesture)) as SwipeGesture;

                    if (instance == null)
                    {
                        GameObject obj = new GameObject("SwipeGesture");
                        instance = obj.AddComponent<SwipeGesture>();
                    }
                }
            }

            return instance;
        }
    }

    private void Awake()
    {
        eventSystem = (EventSystem)FindObjectOfType(typeof(EventSystem));
        // The reference size is 1080 by 1920, so on a 540 by 960 screen resScale is 3000 / 1500 =
        // 2 and every measured distance doubles.
        resScale = ResScale(1080, 1920);
    }
    
    void OnApplicationQuit()
    {
        isShuttingDown = true;
    }

    void Update()
    {
        foreach (Touch t in Input.touches)
        {
            HandleTouch(t.fingerId, t.position, t.phase, t.deltaPosition);
        }
    }

    /// <summary>
    /// Compares the summed width and height of a reference resolution with the screen's, so a
    /// smaller screen gives a factor above 1.
    /// </summary>
    public static float ResScale(float projectTargetResWidth = 1920, float projectTargetResHeight = 1080)
    {
        return (projectTargetResWidth + projectTargetResHeight) / (Screen.width + Screen.height);
    }

    void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase, Vector2 deltaPosition)
    {
        // The selected UI object is recorded even when nobody listens, and the early return also
        // skips the fingerLastPos update.
        lastPressedGO = eventSystem.currentSelectedGameObject;
        if (OnTouch == null && OnSwipe == null)
        {
            return;
        }

        TouchInfo touchInfo = new TouchInfo();

        switch (touchPhase)
        {
            case TouchPhase.Began:
                isSwipe = true;
                fingerStartTime = Time.time;
                fingerStartPos = touchPosition;
                fingerTouchPos = touchPosition;
                break;

            case TouchPhase.Moved:
                fingerTouchPos = touchPosition;
                // gestureDist is the scaled step since the previous touch report, not the distance
                // from where the finger went down.
                gestureDist = Vector3.Distance(touchPosition, fingerLastPos) * resScale;
                touchInfo.direction = Process();
                break;

            // A cancelled touch clears the gesture without calling Process, so it never raises
            // OnSwipe.
            case TouchPhase.Canceled:
                isSwipe = false;
                fingerStartPos = Vector3.zero;
                fingerTouchPos = Vector3.zero;
                break;
            case TouchPhase.Ended:
                fingerTouchPos = touchPosition;
                gestureDist = Vector3.Distance(touchPosition, fingerLastPos) * resScale;
                touchInfo.direction = Process();
                isSwipe = false;
                fingerStartPos = Vector3.zero;
                fingerTouchPos = Vector3.zero;
                break;
        }

        touchInfo.touchFingerId = touchFingerId;
        touchInfo.touchPosition = Camera.main.ScreenToWorldPoint(touchPosition);
        touchInfo.touchPhase = touchPhase;
        touchInfo.deltaPosition = deltaPosition;
        touchInfo.selectedGameObject = lastPressedGO;
        touchInfo.gestureTime = Time.time - fingerStartTime;
        touchInfo.gestureDistance = gestureDist;
        if (OnTouch != null) OnTouch(touchInfo);

        // Stored after the listeners run, so the next report measures its step from this position.
        fingerLastPos = touchPosition;
    }

    SwipeDirection Process()
    {
        float timeSinceStarted = Time.time - fingerStartTime;

        // Any Moved frame that passes the thresholds raises a swipe, so one long drag can raise
        // several.
        if (isSwipe && timeSinceStarted < maxSwipeTime && gestureDist > minSwipeDist)
        {
            // The direction also comes from the last step rather than from the start point.
            direction = fingerTouchPos - fingerLastPos;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            if (angle < 0)
            {
                angle += 360;
            }
            if (angle > 360)
            {
                angle -= 360;
            }

            Vector2 axisDirection = Vector2.zero;
            // The larger axis wins and a tie goes vertical: a step of (3, -5) gives DOWN, and (5,
            // 5) gives UP.
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
            {
                axisDirection = Vector2.right * Mathf.Sign(direction.x);
            }
            else
            {
                axisDirection = Vector2.up * Mathf.Sign(direction.y);
            }
           
            if (axisDirection.x != 0)
            {
                if (axisDirection.x > 0)
                {
                    if (OnSwipe != null) OnSwipe(SwipeDirection.RIGHT);
                    return SwipeDirection.RIGHT;
                }
                else
                {
                    if (OnSwipe != null) OnSwipe(SwipeDirection.LEFT);
                    return SwipeDirection.LEFT;
                }
            }
            else if (axisDirection.y != 0)
            {
                if (axisDirection.y > 0)
                {
                    if (OnSwipe != null) OnSwipe(SwipeDirection.UP);
                    return SwipeDirection.UP;
               }
                else
                {
                    if (OnSwipe != null) OnSwipe(SwipeDirection.DOWN);
                    return SwipeDirection.DOWN;
               }
            }
        }

        // Returned when any threshold fails, and OnSwipe is not raised then.
        return SwipeDirection.NULL;

    }
}
