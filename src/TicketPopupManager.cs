/*
 * Runs the ticket panel: buying opens the window on the object named "Ticket", and a watched
 * VideoAd03 video adds one ticket, refreshes both labels, shows the popup and closes the panel. A
 * failed video needs RewardPopupManager's instance to show its notice.
 */
using UnityEngine;

public class TicketPopupManager : MonoBehaviour {

	public static TicketPopupManager instance;
	public  GameObject ticketpanel;
	public UILabel TopTickets;
	public UILabel MiniTickets;
	public GameObject Ticketpopup;
	void Awake(){
		if (instance == null) {
			instance = this;	
		}
		
	}
	public void BuyOnclick(){
		// GameObject.Find searches by name on every click and only finds active objects.
		GameObject.Find ("Ticket").GetComponent<TicketWidow> ().BtnOpenTicket ();
		hidepanel ();

	}
	public void FreeticketOnclick(){
		AdTool.ShowAdAndVideo (AdTool.AdShowType.VideoAd03, () => {
			Setting.playerTicket++;
			refresh();
			Ticketpopup.SetActive(true);
			hidepanel();
		}, () => {
			RewardPopupManager.instance.showVideoFailed();
		});

	}
	public void refresh(){
		if (MiniTickets != null) {
			MiniTickets.text = Setting.playerTicket.ToString ();		
		}
		if (TopTickets != null) {
			TopTickets.text=Setting.playerTicket.ToString ();		
		}
	}
	public void showTicketPanel(){
		ticketpanel.SetActive (true);
		
	}
	public void hidepanel(){
		ticketpanel.SetActive (false);
	}

}
