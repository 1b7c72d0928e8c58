using UnityEngine;

/// <summary>
/// The menu's footer bar: remembers the page it was last shown for, and holds the rate gift badge.
/// </summary>
public class MenuFooter : MonoBehaviour
{
	public MenuPages currentPage;
	public GameObject rateGift;

	public void Show(MenuPages page)
	{
		currentPage = page;
	}

	public void HideRateGift()
	{
		rateGift.SetActive(false);
	}
}
