/*
 * On start, SomethingToSay hands its portrait, text and loudness to the SayerManager on the root
 * object SayYouSayMe. Five seconds later it sends OnDie to its object and removes only this
 * component.
 */
using UnityEngine;

public class SayData 
{
	public int Loudness;
	public Texture2D Avatar;
	public string Text;
}

public class SomethingToSay : MonoBehaviour
{
	float time;
	public Texture2D Avatar;
	public string Text;
	public int Loudness;

	SayerManager manager;

	void Start() 
    {
		manager = GameObject.Find("/SayYouSayMe").GetComponent<SayerManager>();
		SayData d = new SayData();
		d.Avatar = Avatar;
		d.Text = Text;
		d.Loudness = Loudness;
		manager.Say(d);
	}
	
	void Update() 
    {
		time += Time.deltaTime;
		if(time > 5.0f)
		{
			gameObject.SendMessage("OnDie", SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}
}
