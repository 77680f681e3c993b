/*
 * Places one letter model at a time in the AR scene and lets the user turn it, driven by touch and
 * by string commands from the Android layer. Each frame, Update runs the lifecycle checks. On a
 * new touch it raycasts into ARCore data and replaces the previous model and anchor with the
 * current letter's prefab at the hit; a one-finger drag rotates the model. The public string
 * methods mostly compare their argument with "Yes" and set fields such as modelname,
 * isObjectSelected and deleteObject, which the next Update reads. Other members reach Java through
 * AndroidJavaClass for toasts and native buttons, or handle screenshots, audio, plane visibility
 * and scene loading.
 */
using System;

namespace GoogleARCore.Examples.HelloAR
{
    using System.Collections;
    using System.Collections.Generic;
    using GoogleARCore;
    using GoogleARCore.Examples.Common;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;

    /// <summary>
    /// Places one model chosen by letter where a tap hits an ARCore plane or feature point, turns
    /// it with a one-finger drag, and takes the Android side's string commands ("Yes" or
    /// otherwise).
    /// </summary>
    public class ObjectPlacerController : MonoBehaviour
    {
        /// <summary>
        /// The tap handler uses this camera's position to decide whether a plane was hit from its
        /// underside.
        /// </summary>
        public Camera FirstPersonCamera;

        public GameObject DetectedPlanePrefab;

        /// <summary>
        /// Prefabs for the letters A to Z. The tap handler picks one by matching modelname against
        /// its letter, so each letter needs its prefab assigned before that letter can be placed.
        /// </summary>
        public GameObject objectA;
        public GameObject objectB;
        public GameObject objectC;
        public GameObject objectD;
        public GameObject objectE;
        public GameObject objectF;
        public GameObject objectG;
        public GameObject objectH;
        public GameObject objectI;
        public GameObject objectJ;
        public GameObject objectK;
        public GameObject objectL;
        public GameObject objectM;
        public GameObject objectN;
        public GameObject objectO;
        public GameObject objectP;
        public GameObject objectQ;
        public GameObject objectR;
        public GameObject objectS;
        public GameObject objectT;
        public GameObject objectU;
        public GameObject objectV;
        public GameObject objectW;
        public GameObject objectX;
        public GameObject objectY;
        public GameObject objectZ;

        /// <summary>
        /// The rotation in degrees need to apply to model when it is placed.
        /// </summary>
        private const float k_ModelRotation = 180.0f;

        /// <summary>
        /// True if the app is in the process of quitting due to an ARCore connection error,
        /// otherwise false.
        /// </summary>
        private bool m_IsQuitting = false;

        /// <summary>
        /// The AR Object we can interact
        /// </summary>
        GameObject arObject;

        /// <summary>
        /// The anchor of the model last placed; it is removed when the next model is anchored.
        /// </summary>
        Anchor anchor;

        float rotationRate = 3f;

        float initialFingersDistance;

        Vector3 initialScale;

        Touch touch;

        int temp = 0;

        bool zoomEnabled = false;

        bool rotationEnabled = false;

        int fingerCount = 0;

        Vector3 fingerDelta;

        /// <summary>
        /// Letter of the model the next tap places. The tap switch only knows the uppercase strings
        /// "A" to "Z", so ChangeAlphapet must pass exactly one of those.
        /// </summary>
        string modelname = "A";

        /// <summary>
        /// Spoken clip for each letter, played on the first placement of a model and by PlaySpeak.
        /// </summary>
        public AudioClip audio_a;
        public AudioClip audio_b;
        public AudioClip audio_c;
        public AudioClip audio_d;
        public AudioClip audio_e;
        public AudioClip audio_f;
        public AudioClip audio_g;
        public AudioClip audio_h;
        public AudioClip audio_i;
        public AudioClip audio_j;
        public AudioClip audio_k;
        public AudioClip audio_l;
        public AudioClip audio_m;
        public AudioClip audio_n;
        public AudioClip audio_o;
        public AudioClip audio_p;
        public AudioClip audio_q;
        public AudioClip audio_r;
        public AudioClip audio_s;
        public AudioClip audio_t;
        public AudioClip audio_u;
        public AudioClip audio_v;
        public AudioClip audio_w;
        public AudioClip audio_x;
        public AudioClip audio_y;
        public AudioClip audio_z;

        /// <summary>
        /// Starts true so the first placement plays its clip and shows the native buttons. The tap
        /// handler then clears it, and only whichObjectSelected("Yes") sets it again, so later taps
        /// move the model silently.
        /// </summary>
        bool isObjectSelected = true;

        AudioSource audioSource;

        /// <summary>
        /// One-shot request set by DeleteObject and consumed at the end of the next Update.
        /// </summary>
        bool deleteObject;

        /// <summary>
        /// Java helper instance and the current activity, both fetched again on each
        /// ShowAndHideButtons call.
        /// </summary>
        AndroidJavaObject buttonsObject;

        AndroidJavaObject activityContext;

        public void Start()
        {
            // The AudioSource must sit on this same GameObject. GetComponent returns null
            // otherwise, and every later audio call here would then throw.
            audioSource = GetComponent<AudioSource>();
        }

        /// <summary>
        /// The Unity Update() method.
        /// </summary>
        public void Update()
        {
            // Runs first so the back key, the sleep timeout and error quitting are handled even in
            // frames with no touch.
            _UpdateApplicationLifecycle();

            // Get planes of all types; you can customize filter as needed.
            Session.GetTrackables<DetectedPlane>(m_AllPlanes, TrackableQueryFilter.All);

            bool planesLoaded = true;

            // planesLoaded ends false as soon as any plane reports Tracking, and the loop stops at
            // the first such plane.
            for (int i = 0; i < m_AllPlanes.Count; i++)
            {
                if (m_AllPlanes[i].TrackingState == TrackingState.Tracking)
                {
                    planesLoaded = false;
                    break;
                }
            }

            // Only the first touch is read. A second finger matters only in that it blocks the
            // drag rotation below, which needs exactly one touch.
            if (Input.touchCount > 0)
            {
                touch = Input.GetTouch(0);

                // Placement happens once per touch, in the frame the finger goes down, not while
                // it is held.
                if (touch.phase == TouchPhase.Began) {
                    // Raycast against the location the player touched to search for planes.
                    TrackableHit hit;
                    // Accepts hits inside a detected plane's polygon, or on a feature point with
                    // an estimated surface normal, so the hit pose carries an orientation either
                    // way.
                    TrackableHitFlags raycastFilter = TrackableHitFlags.PlaneWithinPolygon |
                        TrackableHitFlags.FeaturePointWithSurfaceNormal;

                    // Casts a ray from the touch position in screen pixels. When nothing matching
                    // the filter is hit, the tap does nothing.
                    if (Frame.Raycast(touch.position.x, touch.position.y, raycastFilter, out hit))
                    {
                        // The dot product of the camera-to-hit vector with the plane's up normal
                        // is negative when the camera is below the plane. For example, a camera at
                        // y=0 and a hit at y=1 with an upward normal give (0,-1,0)·(0,1,0) = -1,
                        // so the tap only logs and places nothing.
                        if (hit.Trackable is DetectedPlane &&
                        Vector3.Dot(FirstPersonCamera.transform.position - hit.Pose.position,
                        hit.Pose.rotation * Vector3.up) < 0)
                        {
                            Debug.Log("Hit at back of the current DetectedPlane");
                        }
                        else
                        {
                            // Every letter case follows the same steps; only the prefab and clip
                            // differ, and any string other than "A" to "Z" reaches the default.
                            switch (modelname)
                            {
                                // The previous model is destroyed before the new one is
                                // instantiated, so at most one model exists. The new one starts at
                                // the hit pose without a parent.
                                case "A":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    // Instantiate AR Object to the hit Unity coordinates
                                    arObject = Instantiate(objectA, hit.Pose.position, hit.Pose.rotation);
                                    // The sound and native buttons fire only while
                                    // isObjectSelected is true and then switch it off. A second
                                    // tap with the same selection therefore relocates the model
                                    // without replaying the clip.
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_a;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "B":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectB, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_b;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "C":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectC, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_c;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "D":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectD, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_d;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "E":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectE, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_e;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "F":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectF, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_f;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "G":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectG, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_g;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "H":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectH, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_h;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "I":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectI, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_i;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "J":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectJ, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_j;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "K":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectK, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_k;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "L":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectL, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_l;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "M":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectM, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_m;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "N":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectN, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_n;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "O":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectO, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_o;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "P":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectP, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_p;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "Q":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectQ, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_q;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "R":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectR, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_r;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "S":
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectS, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_s;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "T":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectT, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_t;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "U":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectU, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_u;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "V":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectV, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_v;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "W":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectW, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_w;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "X":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectX, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_x;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "Y":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectY, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_y;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                case "Z":
                                    // destroys object
                                    if (arObject != null)
                                    {
                                        Destroy(arObject);
                                    }
                                    arObject = Instantiate(objectZ, hit.Pose.position, hit.Pose.rotation);
                                    if (isObjectSelected)
                                    {
                                        audioSource.clip = audio_z;
                                        audioSource.Play();
                                        ShowAndHideButtons();
                                        isObjectSelected = false;
                                    }
                                    break;
                                // An unknown letter places nothing and leaves the current model as it is.
                                default:
                                    return;
                            }
                            // Rotate the AR object, so it faces the first-person Camera
                            arObject.transform.Rotate(0, k_ModelRotation, 0, Space.Self);

                            // Anchor the created Anchor in the place where the user touch the screen,
                            // in place of the previous one, whose model is gone
                            if (anchor != null)
                            {
                                // Destroying the old anchor's GameObject removes anything still
                                // parented to it. The new model is unaffected because it was
                                // instantiated without a parent and is moved under the new anchor
                                // just below.
                                Destroy(anchor.gameObject);
                            }
                            // Anchoring to the hit's trackable lets ARCore keep the pose fixed to
                            // that plane or feature point as its tracking estimate is refined.
                            anchor = hit.Trackable.CreateAnchor(hit.Pose);

                            // Associate the created AR Object with the Anchor
                            arObject.transform.parent = anchor.transform;
                        }
                    }
                }
                else if (touch.phase == TouchPhase.Moved && Input.touchCount == 1)
                {
                    // A drag with exactly one finger turns the model. Nothing happens when no
                    // model exists, e.g. after DeleteObject or ClearScene.
                    if (arObject != null)
                    {
                        fingerDelta = touch.deltaPosition;
                        // Rotates about the world up axis by half the horizontal finger movement,
                        // negated; a 10 pixel move to the right turns the model -5 degrees. The z
                        // term stays zero because deltaPosition is two-dimensional.
                        arObject.transform.Rotate(new Vector3(0, -fingerDelta.x, fingerDelta.z * 0.5f) * 0.5f, Space.World);
                    }
                }
            }

            // Runs after touch handling, so a model placed in the same frame as a pending delete
            // request is destroyed in that frame too. The anchor is kept and is only replaced on
            // the next placement.
            if (deleteObject)
            {
                if (arObject != null)
                {
                    Destroy(arObject);
                }
                // Cleared whether or not a model existed, so a request made while nothing is
                // placed does not carry over to a later placement.
                deleteObject = false;
            }

        }

        private void runOnUiThread()
        {

        }

        /// <summary>
        /// Check and update the application lifecycle.
        /// </summary>
        private void _UpdateApplicationLifecycle()
        {
            // Exit the app when the 'back' button is pressed.
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.Quit();
            }

            // Only allow the screen to sleep when not tracking.
            if (Session.Status != SessionStatus.Tracking)
            {
                // The sleep timeout is in seconds, so the screen may dim after 15 seconds without
                // input while tracking is lost or not yet started.
                Screen.sleepTimeout = 15;
            }
            else
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }

            // After the first error the remaining checks stop, so the toast and the delayed quit
            // are scheduled once rather than every frame.
            if (m_IsQuitting)
            {
                return;
            }

            // Quit if ARCore was unable to connect and give Unity some time for the toast to
            // appear.
            if (Session.Status == SessionStatus.ErrorPermissionNotGranted)
            {
                // Missing camera permission is checked first so it gets its own message instead of
                // the general one below.
                _ShowAndroidToastMessage("Camera permission is needed to run this application.");
                m_IsQuitting = true;
                // Invoke finds the method by its name string, so renaming _DoQuit would stop the
                // delayed quit. The half-second delay gives the toast time to appear.
                Invoke("_DoQuit", 0.5f);
            }
            else if (Session.Status.IsError())
            {
                // Any other error status ends the same way, with a general message.
                _ShowAndroidToastMessage(
                    "ARCore encountered a problem connecting.  Please start the app again.");
                m_IsQuitting = true;
                Invoke("_DoQuit", 0.5f);
            }
        }

        /// <summary>
        /// Actually quit the application.
        /// </summary>
        private void _DoQuit()
        {
            Application.Quit();
        }

        /// <summary>
        /// Show an Android toast message.
        /// </summary>
        /// <param name="message">Message string to show in the toast.</param>
        private void _ShowAndroidToastMessage(string message)
        {
            // The activity comes from the static currentActivity field of Unity's Android player
            // class; if it is null, no toast is shown.
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            if (unityActivity != null)
            {
                AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
                // The toast is built and shown inside runOnUiThread because Android creates toasts
                // on its UI thread, not on the thread Unity scripts run on.
                unityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    // A duration of 0 is Android's Toast.LENGTH_SHORT.
                    AndroidJavaObject toastObject = toastClass.CallStatic<AndroidJavaObject>("makeText", unityActivity,
                        message, 0);
                    toastObject.Call("show");
                }));
            }
        }

        /// <summary>
        /// Grabs the screen through theTexture2D and hands it to NativeGallery.SaveImageToGallery
        /// under the given file name. It then destroys the texture, because each capture allocates
        /// a new one.
        /// </summary>
        public void SaveImage(string imageName)
        {
            Texture2D tex = theTexture2D();
            NativeGallery.SaveImageToGallery(tex, "KidsAR", imageName);
            Destroy(tex);
        }

        /// <summary>
        /// Each call fetches the activity and the Java helper singleton again, gives the helper
        /// that activity as its context, and then asks it to show its buttons. The tap handler
        /// calls it on a model's first placement.
        /// </summary>
        public void ShowAndHideButtons()
        {
            AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            // Java helper class from the Android side; its static instance method returns the
            // object whose setContext and ShowButtons methods are called below.
            AndroidJavaClass buttons = new AndroidJavaClass("com.telteza.kidsar.utils.ShowButtons");
            buttonsObject = buttons.CallStatic<AndroidJavaObject>("instance");
            buttonsObject.Call("setContext", activityContext);

            //this inner runOnUiThread block is so that the following call will be scheduled as an event on the Android UI thread.  (The thread Unity is running on is not the Android UI thread.)
            activityContext.Call("runOnUiThread",
                new AndroidJavaRunnable(() => {
                    buttonsObject.Call("ShowButtons", "This is a Toast message");
                }));
        }

        /// <summary>
        /// The comparison is exact and case-sensitive. Only "Yes" re-enables the clip and buttons
        /// for the next placement; any other value, including null, disables them.
        /// </summary>
        public void whichObjectSelected(string objectSelected)
        {
            if (objectSelected == "Yes")
            {
                isObjectSelected = true;
            }
            else
            {
                isObjectSelected = false;
            }
        }

        /// <summary>
        /// Reused buffer that Update refills each frame with every plane ARCore knows about,
        /// whatever its tracking state.
        /// </summary>
        List<DetectedPlane> m_AllPlanes = new List<DetectedPlane>();

        /// <summary>
        /// The mapping is inverted: "Yes" hides the plane visuals and any other string shows them.
        /// </summary>
        public void DisablePlane(string willDisable)
        {
            if(willDisable == "Yes")
            {
                onToggleplanes(false);
            }
            else
            {
                onToggleplanes(true);
            }         
        }

        /// <summary>
        /// Creates a screen-sized RGB texture from the current frame buffer. Each call makes a new
        /// Texture2D, which the caller destroys.
        /// </summary>
        public Texture2D theTexture2D()
        {
            // Screen-sized texture with no mipmaps; RGB24 keeps no alpha channel.
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            // ReadPixels copies from the currently active render target, starting at the
            // bottom-left corner, so the image holds whatever was last rendered there when this
            // runs.
            tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            // Apply uploads the read pixels to the GPU copy of the texture.
            tex.Apply();
            return tex;
        }

        /// <summary>
        /// "Yes" restarts whatever clip is loaded, which is the last one set by a placement or by
        /// PlaySpeak. Any other value stops playback.
        /// </summary>
        public void PlayAudio(string WillPlay)
        {
            if (WillPlay == "Yes")
            {
               audioSource.Play();
            }
            else
            {
                audioSource.Stop();
            }
        }

        /// <summary>
        /// Shows a short native toast with the fixed text "Zoom", built on the UI thread in the
        /// same way as _ShowAndroidToastMessage.
        /// </summary>
        public void ZoomTheObject()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            if (unityActivity != null)
            {
                AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
                unityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    AndroidJavaObject toastObject = toastClass.CallStatic<AndroidJavaObject>("makeText", unityActivity,
                        "Zoom", 0);
                    toastObject.Call("show");
                }));
            }
        }

        /// <summary>
        /// Takes effect on the next tap, and the model already placed stays. A value outside "A" to
        /// "Z", such as a lowercase letter, makes later taps place nothing.
        /// </summary>
        public void ChangeAlphapet(string alphapetName)
        {
            modelname = alphapetName;
        }

        /// <summary>
        /// Only sets the flag, which Update acts on at the end of its next run. A value other than
        /// "Yes" cancels a request not yet processed.
        /// </summary>
        public void DeleteObject(string willDelete)
        {
            if (willDelete == "Yes")
            {
                deleteObject = true;
            }
            else
            {
                deleteObject = false;
            }
        }

        /// <summary>
        /// Only the exact text "Yes" quits; other values are ignored.
        /// </summary>
        public void QuiteTheApplication(string willQuit)
        {
            if(willQuit == "Yes")
            {
                Application.Quit();
            }
        }

        /// <summary>
        /// Finds the active objects tagged "plane" and switches both their Renderer and their
        /// DetectedPlaneVisualizer. Each tagged object must carry both components, and planes
        /// created after this call are not touched by it.
        /// </summary>
        public void onToggleplanes(bool flag)
        {
            GameObject[] objList = GameObject.FindGameObjectsWithTag("plane");
            foreach (GameObject obj in objList)
            {
                Renderer renderer = obj.GetComponent<Renderer>();
                DetectedPlaneVisualizer visualizer = obj.GetComponent<DetectedPlaneVisualizer>();
                renderer.enabled = flag;
                visualizer.enabled = flag;
            }
        }

        /// <summary>
        /// Loads through a coroutine so the current frame is not blocked while the scene loads.
        /// </summary>
        public void ChangeTheScene(string thescenename)
        {
            StartCoroutine(LoadMyScenes(thescenename));
        }

        /// <summary>
        /// Maps the exact menu title to a scene name, and any title not listed ends the coroutine
        /// without loading. The named scenes must be in the build settings for LoadSceneAsync to
        /// find them.
        /// </summary>
        IEnumerator LoadMyScenes(string thescenename)
        {
            AsyncOperation asyncOperation = null;
            switch (thescenename)
            {
                case "LEARN ALPHABETS":
                    asyncOperation = SceneManager.LoadSceneAsync("AlphapetScene");
                    break;
                case "KNOW ABOUT FRUITS & VEGETABLES":
                    asyncOperation = SceneManager.LoadSceneAsync("FruitScene");
                    break;
                case "KNOW ABOUT ANIMALS":
                    asyncOperation = SceneManager.LoadSceneAsync("AnimalScene");
                    break;
                default:
                    yield break;
            }
            // Yields once per frame until the load reports done.
            while (!asyncOperation.isDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// "Yes" removes the current model and hides the plane visuals. The anchor stays, and
        /// isObjectSelected is not reset.
        /// </summary>
        public void ClearScene(string willClear)
        {
            if (willClear == "Yes")
            {
               if(arObject != null)
                {
                    Destroy(arObject);
                }
                onToggleplanes(false);
            }
        }

        /// <summary>
        /// Loads the clip named by the exact string, "audio_a" to "audio_z", and plays it from the
        /// start. Unknown names leave the current clip and playback unchanged, and the chosen clip
        /// stays loaded, so PlayAudio("Yes") replays it.
        /// </summary>
        public void PlaySpeak(string audioname)
        {
            switch (audioname)
            {
                case "audio_a":
                    audioSource.clip = audio_a;
                    audioSource.Play();
                    break;
                case "audio_b":
                    audioSource.clip = audio_b;
                    audioSource.Play();
                    break;
                case "audio_c":
                    audioSource.clip = audio_c;
                    audioSource.Play();
                    break;
                case "audio_d":
                    audioSource.clip = audio_d;
                    audioSource.Play();
                    break;
                case "audio_e":
                    audioSource.clip = audio_e;
                    audioSource.Play();
                    break;
                case "audio_f":
                    audioSource.clip = audio_f;
                    audioSource.Play();
                    break;
                case "audio_g":
                    audioSource.clip = audio_g;
                    audioSource.Play();
                    break;
                case "audio_h":
                    audioSource.clip = audio_h;
                    audioSource.Play();
                    break;
                case "audio_i":
                    audioSource.clip = audio_i;
                    audioSource.Play();
                    break;
                case "audio_j":
                    audioSource.clip = audio_j;
                    audioSource.Play();
                    break;
                case "audio_k":
                    audioSource.clip = audio_k;
                    audioSource.Play();
                    break;
                case "audio_l":
                    audioSource.clip = audio_l;
                    audioSource.Play();
                    break;
                case "audio_m":
                    audioSource.clip = audio_m;
                    audioSource.Play();
                    break;
                case "audio_n":
                    audioSource.clip = audio_n;
                    audioSource.Play();
                    break;
                case "audio_o":
                    audioSource.clip = audio_o;
                    audioSource.Play();
                    break;
                case "audio_p":
                    audioSource.clip = audio_p;
                    audioSource.Play();
                    break;
                case "audio_q":
                    audioSource.clip = audio_q;
                    audioSource.Play();
                    break;
                case "audio_r":
                    audioSource.clip = audio_r;
                    audioSource.Play();
                    break;
                case "audio_s":
                    audioSource.clip = audio_s;
                    audioSource.Play();
                    break;
                case "audio_t":
                    audioSource.clip = audio_t;
                    audioSource.Play();
                    break;
                case "audio_u":
                    audioSource.clip = audio_u;
                    audioSource.Play();
                    break;
                case "audio_v":
                    audioSource.clip = audio_v;
                    audioSource.Play();
                    break;
                case "audio_w":
                    audioSource.clip = audio_w;
                    audioSource.Play();
                    break;
                case "audio_x":
                    audioSource.clip = audio_x;
                    audioSource.Play();
                    break;
                case "audio_y":
                    audioSource.clip = audio_y;
                    audioSource.Play();
                    break;
                case "audio_z":
                    audioSource.clip = audio_z;
                    audioSource.Play();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The argument is ignored; any call stops playback if a clip is playing.
        /// </summary>
        public void StopPlayAudio(string willStop)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }

    }
}
