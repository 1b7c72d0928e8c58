// The Menu scene's cross-promotion popup (NetworkPopup_Controller, its camera and pictures, hidden until
// a campaign's images arrive) and its icon button (NetworkPopup_Icon).
using UnityEngine;

public static class NetworkPopupScene
{
	public static void AddToMenu()
	{
		NetworkPopup_Controller c = SceneKit.Add<NetworkPopup_Controller>("NetworkPopup");
		c.bundle = "net.solnozo.flickshootusa";
		// The camera sits on NetworkPopup/Camera and is hidden at the end, together with the
		// container.
		c.popupCamera = SceneKit.Add<Camera>("NetworkPopup/Camera");
		GameObject box = SceneKit.Obj("NetworkPopup/Container");
		c.popupGO = box;
		c.popupContainer = box.transform;
		c.popupBg = SceneKit.Obj("Bg", box);
		c.outline = SceneKit.Obj("Outline", box);
		c.selected = SceneKit.Obj("Selected", box);
		// Each part gets a MeshRenderer and a BoxCollider on one child of the container.
		c.big = Part("Big", box);
		c.installButton = Part("Install", box);
		c.close = Part("Close", box);
		// The collider read here is the one Part has just added to Close.
		c.closeCollider = c.close.collider;
		c.icons = new GameObject[5];
		// The five icons are hidden one by one, and after the loop the container and camera are
		// hidden too.
		for (int i = 0; i < 5; i++)
		{
			c.icons[i] = Part("Icon" + i, box);
			c.icons[i].SetActive(false);
		}
		box.SetActive(false);
		c.popupCamera.gameObject.SetActive(false);

		NetworkPopup_Icon icon = SceneKit.Add<NetworkPopup_Icon>("NetworkIcon");
		// The icon script, the UITexture and the UIButtonMessage all sit on the one NetworkIcon
		// object; the button message calls buttonClicked.
		icon.uiTexture = SceneKit.Add<UITexture>("NetworkIcon");
		icon.uiTexture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
		icon.spinner = SceneKit.Obj("NetworkIcon/Spinner");
		icon.spinnerTexture = SceneKit.Add<UITexture>("NetworkIcon/Spinner");
		icon.uiButtonMessage = SceneKit.Add<UIButtonMessage>("NetworkIcon");
		icon.uiButtonMessage.functionName = "buttonClicked";
	}

	static GameObject Part(string name, GameObject box)
	{
		SceneKit.Add<MeshRenderer>(name, box);
		return SceneKit.Add<BoxCollider>(name, box).gameObject;
	}
}
