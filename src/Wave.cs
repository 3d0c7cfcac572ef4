using UnityEngine;
using System.Collections;

public class Wave : MonoBehaviour 
{
	public Sprite circle;
	private SpriteRenderer sr;
	private CircleCollider2D cc;

	public float expandFactor;
	public float fadeSpeed;

	void Start () 
	{
		sr = GetComponent<SpriteRenderer>(); //lager en variable som henter nåværende spritedata
		cc = GetComponent<CircleCollider2D>(); //lager en variable som henter den nåværende collideren vår
	}
	
	void Awake () 
	{
		// Started in Awake, but the first wait lets Start assign sr and cc before they are used.
		StartCoroutine("enlarge"); // kaller på enlarge co-routine funksjonen
	}

	IEnumerator enlarge() 
	{
		yield return new WaitForSeconds(.01f); // calls to update after .01 seund, giving us a jump effect instead of smooth out visiualization
		transform.localScale += new Vector3 (expandFactor, expandFactor, 0); //legger til xyz i transform component,
										// + new Vector3 (x, y, 0) må legge til i transform siden vi øker/endrer transform componenten til objektet

		cc.radius = circle.bounds.size.x / 2; //endrer på radius variablen med å halvere sirkel variablen vi har x størrelsen til.

		// Each step lowers alpha by fadeSpeed, so 0.1 from full alpha removes the ring after about
		// ten steps. fadeSpeed must be above zero or the ring never goes away.
		sr.color -= new Color (0, 0, 0, fadeSpeed);
		//endrer fargen ved å trekke fra til den blir transparent, uansett fadespeed eller +=

		if (sr.color.a <= 0) 
		{
			Destroy (gameObject);
			transform.localScale = new Vector3 (1, 1, 1);
			sr.color = new Color (sr.color.r, sr.color.g, sr.color.b, 1);
		} // trigger om fargen blir gjennomsiktig =< 0, destroys that object, resets the scale and regenerates the alpha again.
		else
			yield return StartCoroutine("enlarge"); //returnerer til funksjonen enlarge
	}
}
