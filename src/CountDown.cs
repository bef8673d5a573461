/*
 * Counts down from seconds each time the object is enabled and shows the rounded-up remainder. For
 * example, 4.7 seconds left shows "5". overNow is raised once, when the count crosses zero, unless
 * stop is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {
	public static bool overNow, stop;
	public float seconds = 5;
	float left;
	Text countText;
	void OnEnable () {
		left = seconds;
	}
	void Start () {
		countText = GetComponent<Text> ();
	}
	void Update () {
		if (left > 0) {
			left -= Time.deltaTime;
			if (left <= 0 && !stop) {
				overNow = true;
			}
		}
		// Left stops just below zero, and CeilToInt turns that into "0".
		countText.text = "" + Mathf.CeilToInt (left);
	}
}
