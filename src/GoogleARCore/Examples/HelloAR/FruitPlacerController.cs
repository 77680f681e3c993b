using System.Collections;
using System.Collections.Generic;
using GoogleARCore;
using GoogleARCore.Examples.Common;
using UnityEngine;
using SceneManager = UnityEngine.SceneManagement.SceneManager;

#if UNITY_EDITOR
using Input = GoogleARCore.InstantPreviewInput;
#endif

namespace GoogleARCore.Examples.HelloAR
{
    /// <summary>
    /// Controls the HelloAR example.
    /// </summary>
    public class FruitPlacerController : MonoBehaviour
    {
        /// <summary>
        /// The first-person camera being used to render the passthrough camera image (i.e. AR background).
        /// </summary>
        public Camera FirstPersonCamera;

		/// <summary>
		/// The rotation in degrees need to apply to model when the model is placed.
		/// </summary>
		private const float k_ModelRotation = 180.0f;

		public GameObject DetectedPlanePrefab;
		public GameObject apple;
		public GameObject banana;
		public GameObject cherry;
		public GameObject dragonfruit;
		public GameObject EggFruit;
		public GameObject fig;
		public GameObject grapes;
		public GameObject HoneydewMelon;
		public GameObject IvyFruit;
		public GameObject jackFruit;
		public GameObject kiwi;
		public GameObject lemon;
		public GameObject mango;
		public GameObject Nectarine;
		public GameObject orange;
		public GameObject papaya;
		public GameObject Quince;
		public GameObject rasberry;
		public GameObject strawberry;
		public GameObject tomato;
		public GameObject Ugni;
		public GameObject VelvetBean;
		public GameObject watermelon;
		public GameObject Ximenia;
		public GameObject Yam;
		public GameObject Zucchini;

		/// <summary>
		/// True if the app is in the process of quitting due to an ARCore connection
		/// error, otherwise false.
		/// </summary>
		private bool m_IsQuitting = false;
        private List<DetectedPlane> m_AllPlanes = new List<DetectedPlane>();

		private float rotationRate = 3f;

		private string modelname="APPLE";
		private bool isObjectSelected = true;

		private GameObject arObject;
		private Anchor anchor;
		private float initialFingersDistance;
		private Vector3 initialScale;
		Touch touch;
		int temp;

		private bool zoomEnabled;
		private bool rotationEnabled;
		private int fingerCount;

		public void Start()
		{
			audioSource = GetComponent<AudioSource>();
		}

		public AudioClip audio_apple,audio_banana,audio_cherry,audio_dragonfruit,audio_eggfruit,audio_fig,audio_grape,audio_honeydrewmelon,audio_ivyfruit,audio_jackfruit,
		audio_kiwi,audio_lemon,audio_mango,audio_nectarine,audio_orange,audio_papaya,audio_quince,audio_raspberry,audio_strawberry,audio_tomato,audio_ugni,audio_velvetbean,
		audio_watermelon,audio_ximenia,audio_yam,audio_zucchini;

		private AudioSource audioSource;

		private bool deleteObject = false;

		private AndroidJavaObject buttonsObject;
		private AndroidJavaObject activityContext = null;

		private Animator animator;

		private Vector3 fingerDelta;



		public void Update()
        {

            _UpdateApplicationLifecycle();
            Session.GetTrackables<DetectedPlane>(m_AllPlanes, TrackableQueryFilter.All);
            bool showSearchingUI = true;

            for (int i = 0; i < m_AllPlanes.Count; i++)
            {
                if (m_AllPlanes[i].TrackingState == TrackingState.Tracking)
                {
                    showSearchingUI = false;
                    break;
                }
            }

            if (Input.touchCount > 0)
            {


                touch = Input.GetTouch(0);


                if(touch.phase==TouchPhase.Began)
				{
                    TrackableHit hit;
                    TrackableHitFlags raycastFilter = TrackableHitFlags.PlaneWithinPolygon |
                        TrackableHitFlags.FeaturePointWithSurfaceNormal;

                    if (Frame.Raycast(touch.position.x,touch.position.y, raycastFilter, out hit))
                    {
                        if ((hit.Trackable is DetectedPlane) &&
                            Vector3.Dot(FirstPersonCamera.transform.position - hit.Pose.position,
                                hit.Pose.rotation * Vector3.up) < 0)
                        {
                            Debug.Log("Hit at back of the current DetectedPlane");
                        }
                        else
                        {
							switch (modelname) {
							case "APPLE":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (apple, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_apple;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
								break;
							case "BANANA":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (banana, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_banana;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "CHERRY":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (cherry, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_cherry;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "DRAGON FRUIT":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (dragonfruit, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_dragonfruit;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
								break;
							case "EGG FRUIT":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (EggFruit, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_eggfruit;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "FIG":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (fig, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_fig;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "GRAPE":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (grapes, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_grape;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "HONEYDEW MELON":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (HoneydewMelon, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_honeydrewmelon;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "IVY FRUIT":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (IvyFruit, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_ivyfruit;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "JACK FRUIT":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (jackFruit, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_jackfruit;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "KIWI":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (kiwi, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_kiwi;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "LEMON":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (lemon, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_lemon;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "MANGO":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (mango, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_mango;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "NECTARINE":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (Nectarine, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_nectarine;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "ORANGE":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (orange, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_orange;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "PAPAYA":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (papaya, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_papaya;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "QUINCE":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (Quince, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_quince;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "RASPBERRY":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (rasberry, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_raspberry;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "STRAWBERRY":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (strawberry, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_strawberry;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "TOMATO":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (tomato, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_tomato;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "UGNI":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (Ugni, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_ugni;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "VELVET BEAN":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (VelvetBean, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_velvetbean;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "WATER MELON":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (watermelon, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_watermelon;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "XIMENIA":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (Ximenia, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_ximenia;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "YAM":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (Yam, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_yam;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							case "ZUCCHINI":
								if (arObject != null) {
									Destroy (arObject);
								}
								arObject = Instantiate (Zucchini, hit.Pose.position, hit.Pose.rotation);
								if (isObjectSelected) {
									audioSource.clip = audio_zucchini;
									audioSource.Play ();
									ShowAndHideButtons ();
									isObjectSelected = false;
								}
									break;
							default:
								return;
							}

							// Compensate for the hitPose rotation facing away from the raycast (i.e.
							// camera).
							arObject.transform.Rotate (0, k_ModelRotation, 0, Space.Self);

							// Create an anchor to allow ARCore to track the hitpoint as understanding of
							// the physical world evolves; it replaces the previous one, whose model is gone.
							if (anchor != null) {
								Destroy (anchor.gameObject);
							}
							anchor = hit.Trackable.CreateAnchor(hit.Pose);

							// Make the model a child of the anchor.
							arObject.transform.parent = anchor.transform;
						}	
					}
				}

			}

			if (touch.phase == TouchPhase.Moved && Input.touchCount == 1 && arObject != null)
			{
				fingerDelta = touch.deltaPosition;
				arObject.transform.Rotate (new Vector3(0,-fingerDelta.x,fingerDelta.z*0.5f) * 0.5f,Space.World);

			}





			
			if(deleteObject)
			{
				if (arObject != null) {
					Destroy (arObject);
				}
				deleteObject = false;
			}
			

			

		}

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
                Screen.sleepTimeout = SleepTimeout.SystemSetting;
            }
            else
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }

            if (m_IsQuitting)
            {
                return;
            }

            // Quit if ARCore was unable to connect and give Unity some time for the toast to appear.
            if (Session.Status == SessionStatus.ErrorPermissionNotGranted)
            {
				_ShowAndroidToastMessage("Camera permission is needed to run this application.");
                m_IsQuitting = true;
                Invoke("_DoQuit", 0.5f);
            }
            else if (Session.Status.IsError())
            {
				_ShowAndroidToastMessage("ARCore encountered a problem connecting.  Please start the app again.");
                m_IsQuitting = true;
                Invoke("_DoQuit", 0.5f);
            }
        }

        private void _DoQuit()
        {
            Application.Quit();
        }

        private void _ShowAndroidToastMessage(string message)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

            if (unityActivity != null)
            {
                AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
                unityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                {
                    AndroidJavaObject toastObject = toastClass.CallStatic<AndroidJavaObject>("makeText", unityActivity, message, 0);
                    toastObject.Call("show");
                }));
            }
        }

		public void SaveImage(string imageName)
		{
			Texture2D tex2D = theTexture2D();
			NativeGallery.SaveImageToGallery(tex2D, "KidsAR", imageName);
			Destroy (tex2D);
		}

		/// <summary>
		/// Enable or Disable the detectedPlane
		/// </summary>
		/// <param name="willDisable">Will disable.</param>

		public void DisablePlane(string willDisable)
		{
			if (willDisable == "Yes")
			{
				onToggleplanes (false);
			}
			else
			{
				onToggleplanes (true);
			}
		}

		public void whichObjectSelected(string objectSelected)
		{
			if (objectSelected == "Yes") {
				isObjectSelected = true;
			} else {
				isObjectSelected = false;
			}
		}

		public Texture2D theTexture2D()
		{

			Texture2D tex2D = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

			tex2D.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
			tex2D.Apply();

			return tex2D;
		}

		public void PlayAudio(string WillPlay)
		{
			if (WillPlay == "Yes") {
				audioSource.Play ();
			} else {
				audioSource.Stop ();
			}
		}

		public void ZoomTheObject()
		{
			// Show an Android toast message.
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			if (unityActivity != null)
			{
				AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
				unityActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
					{
						AndroidJavaObject toastObject = toastClass.CallStatic<AndroidJavaObject>("makeText", unityActivity, "Zoom", 0);
						toastObject.Call("show");
					}));
			}
		}

		public void ChangeAlphapet(string alphapetName)
		{
			modelname = alphapetName;
		}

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

		public void QuiteTheApplication(string willQuit)
		{
			if (willQuit == "Yes") {
				Application.Quit ();
			}
		}

		public void onToggleplanes(bool flag)
		{
			GameObject[] allPlanes = GameObject.FindGameObjectsWithTag ("plane");
			foreach (GameObject plane in allPlanes) {
				Renderer renderer = plane.GetComponent <Renderer> ();
				DetectedPlaneVisualizer visualizer = plane.GetComponent<DetectedPlaneVisualizer> ();
				renderer.enabled = flag;
				visualizer.enabled = flag;
		    }
		}

		public void ChangeTheScene(string thescenename)
		{
			StartCoroutine(LoadMyScenes(thescenename));
		}

        IEnumerator LoadMyScenes(string thescenename)
		{
			AsyncOperation asyncOperation=null;

			switch(thescenename)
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
			while (!asyncOperation.isDone) {
				yield return null;
			}
		}

		public void ClearScene(string willClear)
		{
			if (willClear == "Yes")
			{
				if (arObject != null) {
					Destroy (arObject);
				}
				onToggleplanes (false);
			}
		}


		public void PlaySpeak(string audioname)
		{
			switch(audioname)
			{
			case "audio_apple":
				audioSource.clip = audio_apple;
				audioSource.Play ();
				break;
			case "audio_banana":
				audioSource.clip = audio_banana;
				audioSource.Play ();
				break;
			case "audio_cherry":
				audioSource.clip = audio_cherry;
				audioSource.Play ();
				break;
			case "audio_dragonfruit":
				audioSource.clip = audio_dragonfruit;
				audioSource.Play ();
				break;
			case "audio_eggfruit":
				audioSource.clip = audio_eggfruit;
				audioSource.Play ();
				break;
			case "audio_fig":
				audioSource.clip = audio_fig;
				audioSource.Play ();
				break;
			case "audio_grape":
				audioSource.clip = audio_grape;
				audioSource.Play ();
				break;
			case "audio_honeydrewmelon":
				audioSource.clip = audio_honeydrewmelon;
				audioSource.Play ();
				break;
			case "audio_ivyfruit":
				audioSource.clip = audio_ivyfruit;
				audioSource.Play ();
				break;
			case "audio_jackfruit":
				audioSource.clip = audio_jackfruit;
				audioSource.Play ();
				break;
			case "audio_kiwi":
				audioSource.clip = audio_kiwi;
				audioSource.Play ();
				break;
			case "audio_lemon":
				audioSource.clip = audio_lemon;
				audioSource.Play ();
				break;
			case "audio_mango":
				audioSource.clip = audio_mango;
				audioSource.Play ();
				break;
			case "audio_nectarine":
				audioSource.clip = audio_nectarine;
				audioSource.Play ();
				break;
			case "audio_orange":
				audioSource.clip = audio_orange;
				audioSource.Play ();
				break;
			case "audio_papaya":
				audioSource.clip = audio_papaya;
				audioSource.Play ();
				break;
			case "audio_quince":
				audioSource.clip = audio_quince;
				audioSource.Play ();
				break;
			case "audio_raspberry":
				audioSource.clip = audio_raspberry;
				audioSource.Play ();
				break;
			case "audio_strawberry":
				audioSource.clip = audio_strawberry;
				audioSource.Play ();
				break;
			case "audio_tomato":
				audioSource.clip = audio_tomato;
				audioSource.Play ();
				break;
			case "audio_ugni":
				audioSource.clip = audio_ugni;
				audioSource.Play ();
				break;
			case "audio_velvetbean":
				audioSource.clip = audio_velvetbean;
				audioSource.Play ();
				break;
			case "audio_watermelon":
				audioSource.clip = audio_watermelon;
				audioSource.Play ();
				break;
			case "audio_ximenia":
				audioSource.clip = audio_ximenia;
				audioSource.Play ();
				break;
			case "audio_yam":
				audioSource.clip = audio_yam;
				audioSource.Play ();
				break;
			case "audio_zucchini":
				audioSource.clip = audio_zucchini;
				audioSource.Play ();
				break;
			}

		}


		public void ShowAndHideButtons()
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activityContext = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaClass buttons = new AndroidJavaClass("com.telteza.kidsar.utils.ShowButtons");
			buttonsObject = buttons.CallStatic<AndroidJavaObject>("instance");
			buttonsObject.Call ("setContext", activityContext);

			activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
				{
					buttonsObject.Call("ShowButtons","This is a Toast message");
				}));

		}

		public void StopPlayAudio(string willStop)
		{
			if(audioSource.isPlaying)
				audioSource.Stop();
		}

		private void runOnUiThread()
		{
			Debug.Log ("I'm running on the Java UI thread!");
		}

		public void ChangeTheVariable(string getvariable)
		{
		}


    }
}
