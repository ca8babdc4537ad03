/*
 * Shows one level condition in a single label and icon: either a broken-barrel counter or a
 * countdown timer. Each Activate method swaps the sprite, fills the label and shows the object.
 * BreakBarrel raises OnBarrelsGone when the count reaches the maximum. The tick coroutine counts
 * down once per second and raises OnTimeGone at zero. Awake publishes the component through the
 * static Instance so other code can reach it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LevelConditionHUD : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static LevelConditionHUD Instance;
	public Text label;
	public event Action OnTimeGone;
	public event Action OnBarrelsGone;
	private int max_time;

	private int max_barrels;
	private int current_barrels;

	public Sprite barrels_img;
	public Sprite time_img;
	public Image image;

	void Awake() {
		Instance = this;
	}

	public void ActivateBarrels(int max_barrels) {
		image.sprite = barrels_img;
		this.max_barrels = max_barrels;
		// Restarts the count, so calling this again begins a new barrel condition from 0.
		current_barrels = 0;
		UpdateBarrelsLabel();
		gameObject.SetActive(true);
	}

	public void BreakBarrel() {
		current_barrels ++;
		UpdateBarrelsLabel();
		// Fires only on exact equality, so breaks past the maximum do not fire it again; with
		// max_barrels 0 it never fires, because the count is already 1 after the first break.
		if (OnBarrelsGone != null && current_barrels == max_barrels) {
			OnBarrelsGone();
		}
	}

	private void UpdateBarrelsLabel() {
		label.text = current_barrels.ToString() + " / " + max_barrels.ToString();
	}

	public void ActivateTime(int value) {
		image.sprite = time_img;
		max_time = value;
		UpdateTimeLabel(value);
		gameObject.SetActive(true);
		// The object is activated on the line before, because a coroutine cannot start on an
		// inactive GameObject. The coroutine runs up to its first yield right away, so a value of
		// 0 or less raises OnTimeGone during this call.
		StartCoroutine("tick");
	}

	private void UpdateTimeLabel(int seconds_left) {
		// Formats as minutes : seconds with the seconds zero-padded, e.g. 125 gives "2 : 05" and
		// 60 gives "1 : 00".
		int sec_on_min = seconds_left % 60;
		label.text = (seconds_left / 60).ToString() + " : " + (sec_on_min < 10 ? "0" : string.Empty) + sec_on_min.ToString();
	}

	IEnumerator tick() {
		int current_time = max_time;
        // One WaitForSeconds object is reused for every one-second wait.
        WaitForSeconds aux_ienum = new WaitForSeconds(1.0f);
        while(current_time > 0) {
            yield return aux_ienum;
            current_time --;
			UpdateTimeLabel(current_time);
        }
        
        if (OnTimeGone != null) {
        	OnTimeGone();
        }
	}
}
