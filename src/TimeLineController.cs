using UnityEngine;
using UnityEngine.Playables;

public class TimeLineController : MonoBehaviour
{
    public  PlayableDirector playableDirector;
    // Start is called before the first frame update
    void Start()
    {
        // Replaces any director set in the Inspector with the one on this GameObject; if there is
        // none, it becomes null and Play or Stop throws.
        playableDirector = GetComponent<PlayableDirector>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayTheTimeLine()
    {
        playableDirector.Play();
    }

    public void StopTheTimeLine()
    {
        playableDirector.Stop();

    }
}
