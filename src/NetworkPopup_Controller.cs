/*
 * Fetches a promotion campaign as JSON from a server, downloads up to five image pairs, and shows
 * them in a popup drawn by its own camera. checkFromServer throttles display using a server
 * interval and the stored lastNetPop time, unless NetworkPopup_Icon set displayFromClick. Each
 * accepted ad starts two downloadImage coroutines, and the popup opens as soon as the first ad has
 * both images. While open, NGUI mouse and touch input is off, clicks are raycast against the popup
 * colliders, and the big picture cycles through the ready ads. The first ad's icon is also written
 * to disk for NetworkPopup_Icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using MiniJSON;

public class NetworkPopup_Controller : MonoBehaviour {
	public GameObject popupGO;
	public GameObject popupBg;
	public GameObject close;
	public GameObject installButton;
	public GameObject outline;
	public GameObject selected;
	public GameObject big;
	public Transform popupContainer;
	public Camera popupCamera;
	public Collider closeCollider;
	public GameObject[] icons;

	/// <summary>
	/// Each entry holds the image, big_image, click and link values, plus big_texture and
	/// icon_texture once they are downloaded.
	/// </summary>
	private List<Hashtable> adsList = new List<Hashtable>();
	private static int waitingDownloads = 0;
	private static int selectedIndex = 0;
	/// <summary>
	/// The minimum number of seconds between automatic displays, taken from the camp_seq field.
	/// </summary>
	private static int minInterval;

	private static string httpURL = "http://gamecenter.example/ad_gate.php";

	public string bundle;
	public bool autoDisplay = true;

	private static NetworkPopup_Controller instance;


	/// <summary>
	/// The mouse and touch flags saved for each NGUI camera before disabling, restored on close.
	/// </summary>
	private Hashtable oldUseMouse = new Hashtable();
	private Hashtable oldUseTouch = new Hashtable();
	

	void Awake(){
		instance = this;
	}

	void disableNGUIClicks(){

		Camera[] cameras = Camera.allCameras;
		foreach(Camera cam in cameras){
			UICamera uiCam = cam.GetComponent<UICamera>();
			if(uiCam != null){
				
				// Hashtable.Add throws on a duplicate key, so any earlier record for this camera
				// is removed and replaced by the current value.
				if(oldUseMouse.Contains(uiCam)){
					oldUseMouse.Remove(uiCam);
				}
				oldUseMouse.Add(uiCam, uiCam.useMouse);
				uiCam.useMouse = false;

				if(oldUseTouch.Contains(uiCam)){
					oldUseTouch.Remove(uiCam);
				}
				oldUseTouch.Add(uiCam, uiCam.useTouch);
				uiCam.useTouch = false;
			}
		}
	}

	void enableNGUIClicks(){
		Camera[] cameras = Camera.allCameras;
		foreach(Camera cam in cameras){
			UICamera uiCam = cam.GetComponent<UICamera>();
			if(uiCam != null){
				// Cameras with no saved value get their input turned back on.
				if(oldUseMouse.Contains(uiCam)){
					uiCam.useMouse = (bool)oldUseMouse[uiCam];
				}else{
					uiCam.useMouse = true;
				}

				if(oldUseTouch.Contains(uiCam)){
					uiCam.useTouch = (bool)oldUseTouch[uiCam];
				}else{
					uiCam.useTouch = true;
				}
			}
		}
	}

	public static bool displayFromClick = false;


	void Start () {
		// Fetches automatically only while autoDisplay is set, no ad has been shown this session,
		// and no fetch or popup is open.
		if(autoDisplay && !NetworkPopup_Variables.didDisplayAd && !instance.isOpen){
			StartCoroutine("checkFromServer");
		}
		// A depth of 200 makes the popup camera draw after lower-depth cameras.
		popupCamera.depth = 200;
	}
	
	public void CheckAd(){
		StartCoroutine("checkFromServer");
		popupCamera.depth = 200;
	}

	public static bool isIconReady()
	{
		return File.Exists(Application.persistentDataPath + "/networkIcon.png");
	}
	
	public static Texture2D getIconTexture()
	{
		Texture2D tex = null;
		
		try{
			byte[] image_data = File.ReadAllBytes(Application.persistentDataPath + "/networkIcon.png");
			// LoadImage replaces the 128x128 placeholder size with the image's own size. If
			// reading or loading fails, the cached file is deleted and null is returned.
			tex = new Texture2D(128, 128, TextureFormat.RGBA32, false);
			tex.LoadImage(image_data);
			
			return tex;
		}catch(Exception e){
			Debug.Log("NetworkPopupException: " + e.ToString());
			File.Delete(Application.persistentDataPath + "/networkIcon.png");
			return null;
		}
	}

	void saveIconTexture(Texture2D texture){
		byte[] bytes = texture.EncodeToPNG();
		
		// FileMode.Create overwrites any earlier icon.
		FileStream fileStream = File.Open(Application.persistentDataPath + "/networkIcon.png",FileMode.Create);
		BinaryWriter bw = new BinaryWriter(fileStream);
		bw.Write(bytes);
		fileStream.Close();
	}

	private static float oldAspect = 0;

	void resizeCamera(){
		// oldAspect is static, so all instances share this check, and the work is skipped until
		// the aspect changes.
		if(oldAspect == popupCamera.aspect){
			return;
		}

		oldAspect = popupCamera.aspect;
		// Keeps 12 world units visible across the narrow side. Aspect 0.5 gives size 12, whose
		// visible width is 2 × 12 × 0.5 = 12; in landscape, size 6 shows 12 units of height.
		if(popupCamera.aspect <= 1f){
			popupCamera.orthographicSize = 6f/popupCamera.aspect;
		}else{
			popupCamera.orthographicSize = 6f;
		}
	}

	public static void displayPopup(){
		// Refuses while a fetch or popup is already open.
		if(instance.isOpen){
			Debug.Log("NetworkPopupAlreadyOpen");
			return;
		}

		instance.StartCoroutine("checkFromServer");
	}

	void iconClicked(int index){
		changeBigPicture(index);
		CancelInvoke("changeSelected");
		// A click restarts the rotation: the first change comes after 5 and then every 2. Invoke
		// uses scaled time, so multiplying by Time.timeScale keeps these near 5 and 2 real seconds
		// at any nonzero scale.
		InvokeRepeating("changeSelected", 5f*Time.timeScale, 2f*Time.timeScale);
	}

	void changeBigPicture(int index){
		selectedIndex = index;
		big.GetComponent<MeshRenderer>().material.mainTexture = getBigTexture(index);
		// The highlight sits at the clicked icon's position, offset 0.5 along z.
		selected.transform.localPosition = icons[index].transform.localPosition + new Vector3(0f,0f,0.5f);
	}

	bool isOpen = false;


	void closeClicked(){
		StartCoroutine(Auto.ScaleTo(popupContainer, new Vector3(0.1f, 0.1f, 0.1f), 0.3f*Time.timeScale) );

		// Hides the popup after the 0.3 shrink has had time to run.
		Invoke("closePopup",0.3f*Time.timeScale);
	}

	void closePopup(){

		setActive(false);
		// isOpen is cleared only here and in the failure paths of checkFromServer.
		instance.isOpen = false;
		CancelInvoke("changeSelected");
		enableNGUIClicks();
	}
	
	void changeSelected(){
		// Wraps to 0 past the number of ready slots; for example, with 3 ready, index 2 moves to
		// 0.
		changeBigPicture((selectedIndex+1) % totalReadyAds());
	}
	
	int totalReadyAds(){
		int total = 0;
		
		for(int i=0; i<5; i++){
			if(slotReady(i)){
				total ++;
			}
		}
		
		return total;
	}

	void showPopup(){
		NetworkPopup_Icon.setSpinning(false);
		disableNGUIClicks();
		// Seconds since 1970 in local time; checkFromServer compares the stored value with the
		// same calculation.
		int timeNow = (int)((DateTime.Now).Subtract(new System.DateTime(1970,1,1)).TotalSeconds);
		PlayerPrefs.SetInt("lastNetPop", timeNow);
		NetworkPopup_Variables.didDisplayAd = true;
		// The popup starts at a tenth of full size and grows to full size over 0.3.
		popupContainer.localScale = Vector3.one * 0.1f;
		setActive(true);
		changeBigPicture(0);
		StartCoroutine(Auto.ScaleTo(popupContainer, Vector3.one, 0.3f*Time.timeScale) );
		InvokeRepeating("changeSelected", 5f*Time.timeScale, 2f*Time.timeScale);
	}

	void setActive(bool isActive){

		popupContainer.gameObject.SetActive(isActive);
		popupBg.SetActive(isActive);
		big.SetActive(isActive);
		close.SetActive(isActive);
		installButton.SetActive(isActive);
		outline.SetActive(isActive);
		selected.gameObject.SetActive(isActive);
		popupCamera.gameObject.SetActive(isActive);
	}

	void bannerClicked(){
		// Requests the ad's click URL without waiting for it, then opens the ad's link.
		new WWW((string)adsList[selectedIndex]["click"]);
		Application.OpenURL((string)adsList[selectedIndex]["link"]);
	}


	void Update () {
		resizeCamera();

		if(Input.GetMouseButtonDown(0)){
			
			Vector3 mp = popupCamera.ScreenToWorldPoint(Input.mousePosition);

			RaycastHit hit;
			// The ray is cast from the click's world point along +z. icons must have at least five
			// entries.
			if (Physics.Raycast (mp, new Vector3(0f,0f,1f), out hit)) {
				if(hit.collider == closeCollider){
					closeClicked();
				}else if(hit.collider == big.collider || hit.collider == installButton.collider){
					bannerClicked();
				}else{
					for (int i=0; i<5; i++){
						if(hit.collider == icons[i].collider){
							iconClicked(i);
						}
					}
				}
			}
		}
	}
	
	IEnumerator checkFromServer(){
		// Set before the request so displayPopup and Start reject repeats while loading.
		instance.isOpen = true;
		string platform = ((Application.platform == RuntimePlatform.IPhonePlayer)? "ios" : "android");
		WWW www = new WWW(httpURL + "?bundle=" + bundle + "&os=" + platform);
		
		yield return www;
		
		try{
			if(www.error != null) {
				
				Debug.Log("NetworkPopupError: " + www.error);
				instance.isOpen = false;
				NetworkPopup_Icon.setSpinning(false);
				
			}else{
				Dictionary<string,object> dict = Json.Deserialize(www.text) as Dictionary<string,object>;
				// An inactive campaign hides the icon and deletes the cached icon file.
				if(!(bool)dict["status"]){	// CAMPAIGN NOT ACTIVE - close popup and icon
					instance.isOpen = false;
					NetworkPopup_Icon.setSpinning(false);
					NetworkPopup_Icon.setActive(false);
					File.Delete(Application.persistentDataPath + "/networkIcon.png");
					yield break;
				}
				
				// MiniJSON yields integers as long, so the value is unboxed as long before
				// narrowing.
				minInterval = (int)((long)dict["camp_seq"]);
				
				DateTime dateNow = DateTime.Now;
				TimeSpan ts = (dateNow - new System.DateTime(1970, 1, 1));     
				int unixTimestamp = (int)ts.TotalSeconds;
				int lastAdTimestamp = PlayerPrefs.GetInt("lastNetPop", 0);
				
				// Waits unless opened by a click. For example, a last display at 1000, an interval
				// of 3600 and a current time of 4000 give 4600 > 4000, so nothing is shown.
				if( (!displayFromClick) && (lastAdTimestamp + minInterval > unixTimestamp) ){
					instance.isOpen = false;
					NetworkPopup_Icon.setSpinning(false);
					Debug.Log("NetworkPopupShouldWait");
					yield break;
				}
				
				displayFromClick = false;
				
				List<object> ads = (List<object>)dict["data"];
				adsList = new List<Hashtable>();
				
				// Takes at most five ads. An entry missing any of the four keys is skipped, so
				// adsList indices can differ from positions in data.
				for(int i=0; i<Mathf.Min(ads.Count, 5); i++){
					object image;
					object big_image;
					object click;
					object link;
					if(((Dictionary<string,object>)ads[i]).TryGetValue("image", out image) && ((Dictionary<string,object>)ads[i]).TryGetValue("big_image", out big_image) && ((Dictionary<string,object>)ads[i]).TryGetValue("click", out click) && ((Dictionary<string,object>)ads[i]).TryGetValue("link", out link) ){
						
						Hashtable ad = new Hashtable();
						ad.Add("image", image);
						ad.Add("big_image", big_image);
						ad.Add("click", click);
						ad.Add("link", link);
						adsList.Add(ad);
						
						// Both downloads carry this entry's adsList index.
						StartCoroutine( downloadImage(adsList.Count - 1, true, (string)big_image) );
						StartCoroutine( downloadImage(adsList.Count - 1, false, (string)image) );
						
						waitingDownloads += 2;
						
					}
					
					Debug.Log("network popup will show");
				}
				// With no usable ad the open flag is released; otherwise it stays set until the
				// popup closes.
				if(adsList.Count == 0){
					instance.isOpen = false;
					NetworkPopup_Icon.setSpinning(false);
				}
			}
		}catch(Exception e){
			Debug.Log("NetworkPopupException: " + e.ToString());
			instance.isOpen = false;
			NetworkPopup_Icon.setSpinning(false);
		}
	}
	
	IEnumerator downloadImage(int id, bool isBig, string url){
		WWW www = new WWW(url);
		yield return www;
		waitingDownloads --;
		Texture2D texture = www.texture;
		
		// Only the first ad's small image is cached on disk.
		if(id == 0 && !isBig){
			saveIconTexture(texture);
		}

		string prefix = (isBig) ? "big":"icon";
		
		if(isBig){
			adsList[id].Add(prefix+"_texture", texture);
		}else{
			adsList[id].Add(prefix+"_texture", texture);
		}
		
		// The popup opens once the first ad has both images, whichever of its downloads finishes
		// last. Later completions only refresh its picture.
		if(slotReady(0)){
			big.GetComponent<MeshRenderer>().material.mainTexture = getBigTexture(0);
			if(!popupContainer.gameObject.activeSelf){
				showPopup();
				NetworkPopup_Icon.setActive(true);
			}
		}
		
		// Each icon appears only when its own slot has both textures.
		if(slotReady(id)){
			icons[id].SetActive(true);
			icons[id].GetComponent<MeshRenderer>().material.mainTexture = getIconTexture(id);
		}
	}
	
	Texture getBigTexture(int index){
		return (Texture)adsList[index]["big_texture"];
	}
	
	Texture getIconTexture(int index){
		return (Texture)adsList[index]["icon_texture"];
	}
	
	bool slotReady(int index){
		// The count check makes out-of-range indices return false instead of throwing.
		if(adsList.Count > index && adsList[index].Contains("big_texture") && adsList[index].Contains("icon_texture") ){
			return true;
		}
		return false;
	}
	
}
