/*
 * Shows one SayData line at a time through the Sayer on the same object, and hides it once it has
 * been visible for longer than Tempo seconds.
 */
using UnityEngine;

public class SayerManager : MonoBehaviour {
	
	SayData current;
	float time_shown = 0;
	Sayer sayer;
	public float Tempo;

	// Use this for initialization
	void Start () {
		sayer = gameObject.GetComponent<Sayer>();
	}
	
	// Update is called once per frame
	void Update ()  {
		if(current != null) {
			time_shown += Time.deltaTime;
			if(time_shown > Tempo) {
				current = null;
				sayer.On = false;
			}
		}
	}

	public void Say(SayData data) {
		
		// A new line replaces the current one only if it is strictly louder, so a line of equal
		// loudness is dropped. Replacing a line restarts the timer.
		if(current == null || current.Loudness < data.Loudness) {
			current = data; 
			time_shown = 0;
			sayer.On = true;
			sayer.avatar = data.Avatar;
			sayer.text = data.Text;
		}
	}
}
