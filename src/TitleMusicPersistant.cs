using UnityEngine;

public class TitleMusicPersistant : MonoBehaviour {

    public AudioSource audioSource;

    private static TitleMusicPersistant _instance = null;
    public static TitleMusicPersistant instance {
        get {
            return _instance;
        }
    }

    void Awake() {
        //Handle if a "singleton" copy of the objekt already exists
        if (instance != null && instance != this) {
            // Restarts the surviving music if it had stopped, so returning to the title keeps it
            // playing without a restart.
            if (!instance.audioSource.isPlaying) {
                instance.audioSource.Play();
            }
            // Only the first copy survives scene loads; later ones remove themselves.
            Destroy(gameObject);
            return;
        }
        
        //Put this objekt in the singleton slot
        _instance = this;
        audioSource = GetComponent<AudioSource>();
        
        audioSource.Play();
        DontDestroyOnLoad(gameObject);
    }

}
