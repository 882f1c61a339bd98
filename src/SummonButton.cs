/*
 * Fills a progress bar while the button is held and calls TriggerSummon once castTime has passed.
 * Releasing the button early cancels the cast and hides the bar.
 */
using QuabeRex;
using UnityEngine;
using UnityEngine.UI;

public class SummonButton : MonoBehaviour {
	public Image progressBar;
	public float castTime;
	public int type;
	private float _startTime;
	private bool _casting;

	// Use this for initialization
	void Start () {
		_casting = false;
		progressBar.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (_casting) {
			var elapsed = Time.time - _startTime;
			var progress = elapsed / castTime;
			// Clamping to 1 lets the equality test below succeed. For example, with a castTime of
			// 2, 1.5 s elapsed fills the bar to 0.75.
			progress = Mathf.Min(1, progress);
			progressBar.fillAmount = progress;
			if(progress == 1){
				_casting = false;
				progressBar.gameObject.SetActive(false);
				TriggerSummon();
			}
		}
	}
	
	void TriggerSummon()
	{
	}
	
	public void OnTouchDown()
	{
		// An active bar means a cast is already running, so repeat presses are ignored.
		if (progressBar.gameObject.activeSelf) {
			return;
		}
		progressBar.fillAmount = 0;
		progressBar.gameObject.SetActive (true);
		_startTime = Time.time;
		_casting = true;	
	}
	
	public void OnTouchUp()
	{
		_casting = false;
		progressBar.gameObject.SetActive (false);
	}
}
