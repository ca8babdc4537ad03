/*
 * Runs a dialog box that shows a level's briefing one line at a time. Init builds 11 line lists:
 * index 0 is the introduction, and the others are picked by StaticData.ActualLevel. Init must run
 * first because it creates parts, and it ends by calling ShowText. ShowText chooses a list and
 * shows its first line. Click moves to the next line. After the last intro line the box moves on
 * to level 1's list and saves the cleared first-run flag; after the last line of any other list it
 * hides.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Tutorial : MonoBehaviour
{
	public Text label;

	private List<string>[] parts;
	private int lvl;
	private int part;
	private bool first_time;
	/// <summary>
	/// Click ignores input while false; the showText coroutine clears it during the reveal and sets
	/// it again when done.
	/// </summary>
	private bool can_click = true;

	public void Init() {
		parts = new List<string>[11];
		parts[0] = new List<string>();
		parts[0].Add("Welcome to the army, Son!");
		parts[0].Add("Now you are a military driver. Your mission is to drive different tracks.");
		parts[0].Add("Control the truck with steering wheel and pedals. Use a gear shift to move back and forth, it is easy.");
		parts[0].Add("Also, sometimes you carry a highly explosive cargo and must not hit your truck.");
		parts[0].Add("Soon you’ll have your first mission.\nGood luck!");

		parts[1] = new List<string>();
		parts[1].Add("Hurry up! First task.");
		parts[1].Add("Drive from West Base to the South-West. Be accurate and use a map.");

		parts[2] = new List<string>();
		parts[2].Add("So soon! You surprised me. Let’s have more hard task. Drive to the Northern Base.");

		parts[3] = new List<string>();
		parts[3].Add("Oh, I have just got a secret letter! ");
		parts[3].Add("Hurry! Drive to the West Base. You have only 5 minutes.");

		parts[4] = new List<string>();
		parts[4].Add("It looks like you are a good driver, boy! ");
		parts[4].Add("Now drive to the North-East Base. Soldiers need you there.");

		parts[5] = new List<string>();
		parts[5].Add("Good morning! I have some documents for you.");
		parts[5].Add("Transport them to the East Base.");

		parts[6] = new List<string>();
		parts[6].Add("Today it is a very important day! ");
		parts[6].Add("We participate in a training!");
		parts[6].Add("Drive to the Northern Base within 5 minutes.");

		parts[7] = new List<string>();
		parts[7].Add("Hurry! Emergency situation!");
		parts[7].Add("3 minutes to drive to the West Base! I hope you can do it.");

		parts[8] = new List<string>();
		parts[8].Add("New task is hard, soldier. Honestly, I doubt that even I can do it… ");
		parts[8].Add("Drive to the South-West Base within 90 seconds. ");

		parts[9] = new List<string>();
		parts[9].Add("Deliver a dynamite to the East Base.");
		parts[9].Add("Don't even think to hit your truck more than 3 times!");

		parts[10] = new List<string>();
		parts[10].Add("Our colonel found out about your achievements!");
		parts[10].Add("He trusted you a very important mission.");
		parts[10].Add("Drive to the Northern Base within 5 minutes and don’t hit your truck more than 3 times.");

		ShowText();
	}

	public void ShowText() {
		gameObject.SetActive(true);
		first_time = StaticData.first_time;
		// On a first run the intro is shown whatever level was chosen.
		lvl = first_time ? 0 : StaticData.ActualLevel;
		part = 0;
		_showText();
	}

	IEnumerator showText() {
		label.text = string.Empty;
		can_click = false;
		string message = parts[lvl][part];
		int count = message.Length;

		// Reveals 1, 4, 7... characters, one step per frame; the last step shows the whole message.
		for (int i = 0 ; i < count + 2 ; i += 3) {
			// For a 5-character message, i runs 0, 3 and 6, giving lengths 1, 4 and 5; the clamp
			// stops the last step from running past the end.
			int len = Mathf.Clamp(i + 1, 0, message.Length);
			label.text = message.Substring(0, len);
			yield return null;
		}
		can_click = true;
	}

	/// <summary>
	/// Shows the whole current line at once, with no reveal effect.
	/// </summary>
	void _showText() {
		string message = parts[lvl][part];
		label.text = message;
	}

	public void Click() {
		if (!can_click)
			return;
		++part;
		// After the intro this moves to list 1, not to ActualLevel.
		if (part == parts[lvl].Count) {
			if (first_time) {
				lvl = 1;
				part = 0;

				_showText();

				// Stored and saved so the intro is not shown again on later runs.
				StaticData.first_time = false;
				first_time = false;
				StaticData.Save();
			} else {
				gameObject.SetActive(false);
			}
		}  else
			_showText();
	}
}
