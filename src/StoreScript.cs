/*
 * Each Change method loads, from Resources, the texture named by the catalogue entry at Setting's
 * current index and puts it on the menu's stadium, its ball, or one material of the player's
 * outfit. The Buy methods follow a fixed order. They mark an item owned, store the returned index
 * as the current choice, and call Setting.SaveData. Only then do they redraw, so the model shows
 * the index that was just stored.
 */
using UnityEngine;

/// <summary>
/// The store page: shows the saved stadium, ball and outfit on the menu's models, and makes a
/// bought item owned and, unless restored at start, chosen.
/// </summary>
public class StoreScript : MonoBehaviour
{
	public MenuScript menuScript;
	public StoreViews currentView;

	static Texture Load(string path)
	{
		return Resources.Load(path) as Texture;
	}

	Material[] Outfit()
	{
		// The outfit is the player's first skinned mesh. Material 0 takes the crampon texture, 1
		// the short, 2 the jersey and 3 the skin.
		return menuScript.player.GetComponentsInChildren<SkinnedMeshRenderer>()[0].materials;
	}

	public void ChangeStadium(bool saved)
	{
		menuScript.stadium.renderer.material.mainTexture = Load(Setting.storeStadium[Setting.currentStadium].texture);
	}

	public void ChangeBall(bool saved)
	{
		menuScript.ball.renderer.material.mainTexture = Load(Setting.storeBall[Setting.currentBall].texture);
	}

	public void ChangeSkin(bool saved)
	{
		Outfit()[3].SetTexture("_MainTex", Load(Setting.storeSkin[Setting.currentSkin].texture));
	}

	public void ChangeJersey(bool saved)
	{
		Material[] m = Outfit();
		// Shorts have no catalogue of their own and are found by the jersey index; for example,
		// jersey 3 loads Texture/jerseys/short_3.
		m[1].SetTexture("_MainTex", Load("Texture/jerseys/short_" + Setting.currentJersey));
		m[2].SetTexture("_MainTex", Load(Setting.storeJersey[Setting.currentJersey].texture));
	}

	public void ChangeCrampon(bool saved)
	{
		Outfit()[0].SetTexture("_MainTex", Load(Setting.storeCrampon[Setting.currentCrampon].texture));
	}

	public void ChangeView(StoreViews view)
	{
		currentView = view;
	}

	public void GotoBack()
	{
		ChangeView(StoreViews.Store);
	}

	public void Reset()
	{
		ChangeView(StoreViews.Store);
	}

	// Owns item no; a purchase restored at start leaves the current choice as it is.
	static int Buy(StoreItem[] items, string key, int no, bool fromStart, int current)
	{
		items[no].opened = 1;
		UserPrefs.SetInt(key + no + "_Open", 1);
		// For example, buying ball 5 with fromStart false makes 5 the current ball; with true, the
		// current index is returned and rewritten unchanged.
		return fromStart ? current : no;
	}

	public void BallBuy(int no, bool fromStart)
	{
		Setting.currentBall = Buy(Setting.storeBall, "Ball", no, fromStart, Setting.currentBall);
		Setting.SaveData();
		ChangeBall(true);
	}

	public void JerseyBuy(int no, bool fromStart)
	{
		Setting.currentJersey = Buy(Setting.storeJersey, "Jersey", no, fromStart, Setting.currentJersey);
		Setting.SaveData();
		ChangeJersey(true);
	}

	public void CramponBuy(int no, bool fromStart)
	{
		Setting.currentCrampon = Buy(Setting.storeCrampon, "Crampon", no, fromStart, Setting.currentCrampon);
		Setting.SaveData();
		ChangeCrampon(true);
	}
}
