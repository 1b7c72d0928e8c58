/*
 * Copies store prices from Setting.iapPrices into UILabels whose GameObject name matches a price
 * key; labels without a key keep their text. updatePrices reaches the instance through a scene
 * object named "PriceUpdater".
 */
using UnityEngine;


public class PriceUpdater : MonoBehaviour {
	public UILabel[] labels;


	public void updatePrice() {
		Debug.Log ("inter update price");
		foreach (UILabel l in labels) {
			string goName = l.gameObject.name;
			if (Setting.iapPrices.ContainsKey(goName)) {
				l.text = Setting.iapPrices[goName];
			}
		}
	}

	public static void updatePrices() {

		Debug.Log ("price updater");
		GameObject.Find("PriceUpdater").GetComponent<PriceUpdater>().updatePrice();
	}
}
