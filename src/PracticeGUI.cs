/*
 * Drives a horizontal selector of numbered UILabels under a child named "Container". The selected
 * label is enlarged and tinted yellow, the others get the small grey style, and the container is
 * shifted by -100 units per index to keep the selection in view. SetIndex jumps without animation.
 * Left and Right start a coroutine that tweens one step and wraps between indices 2 and size + 2.
 * The animating flag drops further presses until the 0.15 s step finishes.
 */
using UnityEngine;
using System.Collections;

public class PracticeGUI : MonoBehaviour
{
	public int index;
	public int size;
	public int minFontSize = 40;
	public int maxFontSize = 65;
	public Color grey;
	public Color yellow;
	
	Transform container;
	bool animating;
	
	void Awake()
	{
		container = transform.Find("Container");
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void SetIndex(int i)
	{
		ResetFont(index);
		index = i;
		ActivateFont(index);
		container.localPosition = new Vector3(-100*index, -3, 0);
	}
	
	public void Left()
	{
		StartCoroutine(ChangeIndex(false));
	}
	
	public void Right()
	{
		StartCoroutine(ChangeIndex(true));
	}
	
	IEnumerator ChangeIndex(bool increase)
	{
		if (!animating) {
			animating = true;
			if (increase) {
				// Wrap forward: at the last index, snap without animation to index 2 (x = -200),
				// so the increment below lands on 3. With size 5 the sequence is 7, then 2, then
				// 3.
				if (index == size + 2)
				{
					container.localPosition = new Vector3(-200, -3, 0);
					ResetFont(size + 2);
					ActivateFont(2);
					index = 2;
				}
				yield return new WaitForEndOfFrame();
				ResetFont(index, true);
				index++;
				ActivateFont(index, true);
				TweenPosition.Begin(container.gameObject, .15f, new Vector3(-100*index, -3, 0)).method = UITweener.Method.EaseOut;
			} else {
				// Mirror wrap backward: from index 2, snap to size + 2, so the decrement lands on
				// size + 1.
				if (index == 2)
				{
					container.localPosition = new Vector3(-100*(size + 2), -3, 0);
					ResetFont(2);
					ActivateFont(size + 2);
					index = size + 2;
				}
				yield return new WaitForEndOfFrame();
				ResetFont(index, true);
				index--;
				ActivateFont(index, true);
				TweenPosition.Begin(container.gameObject, .15f, new Vector3(-100*index, -3, 0)).method = UITweener.Method.EaseOut;
			}
			yield return new WaitForSeconds(.15f);
			animating = false;
		}
	}
	
	/// <summary>
	/// Labels are found by using the index as the child name, so the children must be named "0",
	/// "1", and so on. With animate set, only the color is tweened; the font size always changes at
	/// once.
	/// </summary>
	void ResetFont(int number, bool animate = false)
	{
		if (animate) {
			container.Find(number.ToString()).GetComponent<UILabel>().fontSize = minFontSize;
			TweenColor.Begin(container.Find(number.ToString()).gameObject, .15f, grey);
		} else {
			container.Find(number.ToString()).GetComponent<UILabel>().fontSize = minFontSize;
			container.Find(number.ToString()).GetComponent<UILabel>().color = grey;
		}
	}
	
	void ActivateFont(int number, bool animate = false)
	{
		if (animate) {
			container.Find(number.ToString()).GetComponent<UILabel>().fontSize = maxFontSize;
			TweenColor.Begin(container.Find(number.ToString()).gameObject, .15f, yellow);
		} else {
			container.Find(number.ToString()).GetComponent<UILabel>().fontSize = maxFontSize;
			container.Find(number.ToString()).GetComponent<UILabel>().color = yellow;
		}
	}
}
