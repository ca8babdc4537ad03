/*
 * Shows the end-of-level screen. Each method sets the sprite, shows the object, plays the matching
 * animator state and sound clip; only the win screen writes the reward into the label.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreenScript : MonoBehaviour
{
	public Sprite win;
	public Sprite loose;
	public Animator anim;
	public Text label;
	public Image image;

	public AudioSource source;
	public AudioClip win_snd;
	public AudioClip lose_snd;

	public void ShowWin(int reward) {
		image.sprite = win;
		// The object is shown before Play is called on its animator.
		gameObject.SetActive(true);
		anim.Play("WinScreen");
		label.text = "YOUR BONUS: " + reward.ToString();
		source.clip = win_snd;
		source.Play();
	}

	public void ShowLoose() {
		image.sprite = loose;
		gameObject.SetActive(true);
		anim.Play("LooseScreen");
		// Swapping the clip and calling Play restarts the source with the new sound.
		source.clip = lose_snd;
		source.Play();
	}
}
