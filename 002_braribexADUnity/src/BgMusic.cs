using UnityEngine;

public class BgMusic : MonoBehaviour {

	private AudioSource audioSource;
	private float timer;

	// Use this for initialization
	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}
	void Start () {
		audioSource.volume = 0;
		timer = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer < 1.0f)
		{			
			timer += Time.deltaTime;

			audioSource.volume = timer;
		}
	}
}
